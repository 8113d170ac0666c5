/*
 * Handles the customer account pages: GET actions only render views, while POST actions read form
 * fields, pass them to a new UserAccount and redirect. Sign-in state lives in Session["UserName"].
 * Login seeds it with "Default", SignIn sets it to "1" and Logout clears it, and Login sends a "1"
 * session straight to Home. The two JSON lookups instead require Session["Admin"], which
 * AdminController sets. SendMail builds a message from the contact form and sends it through a
 * fixed SMTP host.
 */
using SalonWebsite.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Web;
using System.Web.Mvc;

namespace SalonWebsite.Controllers
{
    public class AccountController : Controller
    {
        // GET: Account
        public ActionResult Index()
        {
            return View();
        }
        public ActionResult SignUp()
        {
            return View();
        }
        public ActionResult Contact()
        {
            return View();
        }
        public ActionResult Booking()
        {
            return View();
        }
        /// <summary>
        /// Clearing the value makes the next Login visit reseed it to "Default", so the login view
        /// is shown again.
        /// </summary>
        public ActionResult Logout()
        {
            Session["UserName"] = null;
            return RedirectToAction("Login", "Account");
        }
        /// <summary>
        /// Only the exact string "1" counts as signed in; null is replaced by "Default", and any
        /// other value falls through to the login view.
        /// </summary>
        public ActionResult Login()
        {
            if (Session["UserName"] == null)
            {
                Session["UserName"] = "Default";
            }
            else if (Session["UserName"].ToString() == "1")
            {
                return RedirectToAction("Index", "Home");
            }
            return View();
        }
        public ActionResult Panel()
        {
            return View();
        }
        /// <summary>
        /// Stores the contact and time against the user id looked up by name; an unknown name is
        /// stored with id 0, as FindUserId returns 0 when nothing matches.
        /// </summary>
        [HttpPost]
        public ActionResult Booking (string username, string contact, string time)
        {
            UserAccount ac = new UserAccount();
            ac.AddInfo(username, contact, time);
            return RedirectToAction("Index", "Home");
        }
        [HttpPost]
        public ActionResult SignIn(string username,string password)
        {
            UserAccount ac = new UserAccount();
            // True when at least one row has exactly this user name and password; on false the
            // user goes back to Login and the session is left unchanged.
            bool check = ac.UserValidate(username, password);
            if( check ==  true)
            {
                ViewBag.uname = username;
                // Login checks for this marker to skip the login view.
                Session["UserName"] = "1";
                return RedirectToAction("Index", "Home");
            }
            return RedirectToAction("Login");
        }
        public ActionResult wrap()
        {
            return RedirectToAction("Index","Home");
        }
        /// <summary>
        /// Builds a User from the sign-up form and saves it; nothing is checked here, so whatever
        /// the form posts, nulls included, goes to AddUser.
        /// </summary>
        [HttpPost]
        public ActionResult SignUp1(string first, string last, string email, string username, string password )
        {
            User u = new User();
            u.FirstName = first;
            u.LastName = last;
            u.Email = email;
            u.Password = password;
            u.UserName = username;
            UserAccount ac = new UserAccount();
            ac.AddUser(u);
            return RedirectToAction("Login","Account");
        }
        /// <summary>
        /// Unlike SignIn, a match here redirects without setting Session["UserName"], so Login
        /// still shows its view afterwards.
        /// </summary>
        [HttpPost]
        public ActionResult Validate(string username,string password)
        {
            UserAccount ac = new UserAccount();
            List<User> u = ac.FindUser(username, password);
            if (u.Count != 0)
            {
                ViewBag.uname = username;
                return RedirectToAction("Index", "home");
            }
            return RedirectToAction("Login","Account");
        }
        /// <summary>
        /// Returns each user with exactly this user name as "UserName Password"; two matches give a
        /// two-entry array, none gives an empty one. The 401 is thrown before any database access
        /// when no admin session exists.
        /// </summary>
        public JsonResult Validatetheuser(string username)
        {
            if (Session["Admin"] == null)
            {
                throw new HttpException(401, "Unauthorized");
            }
            UserAccount ac = new UserAccount();
            List<User> users = ac.FindUser(new User() { UserName = username });
            if(users.Count !=0)
            {
                ViewBag.uname = username;


            }
            string[] val = new string[users.Count];
            int i = 0;
            foreach (User user in users)
            {
                val[i] = user.UserName + " " + user.Password;
                i += 1;
            }
            // DenyGet makes the JsonResult refuse GET requests, so callers must POST to receive
            // the array.
            return Json(val, JsonRequestBehavior.DenyGet);
        }
        /// <summary>
        /// Same admin check and output format as Validatetheuser, but over every user.
        /// </summary>
        public JsonResult Validatetheuser1()
        {
            if (Session["Admin"] == null)
            {
                throw new HttpException(401, "Unauthorized");
            }
            UserAccount ac = new UserAccount();
            List<User> users = ac.FindAllUsers();
            string[] val = new string[users.Count];
            int i = 0;
            foreach (User user in users)
            {
                val[i] = user.UserName + " " + user.Password;
                i += 1;
            }
            return Json(val, JsonRequestBehavior.DenyGet);
        }
        /// <summary>
        /// The sender address comes from EEmail; an empty or malformed value makes MailAddress
        /// throw before sending, and an SMTP failure throws from Send, so the redirect is not
        /// reached.
        /// </summary>
        [HttpPost]
        public ActionResult SendMail(string EName, string EEmail, string EPhone, string Emessage)
        {
            MailMessage mail = new MailMessage();
            mail.From = new MailAddress(EEmail);
            mail.To.Add(new MailAddress("me@domain.com"));
            mail.CC.Add(new MailAddress("copy@domain.com"));
            mail.Subject = "Message via My Site from " + EName;
            mail.Body = Emessage;
            SmtpClient smtp = new SmtpClient();
            smtp.Host = "127.0.0.1";
            smtp.Send(mail);
            return RedirectToAction("Login", "Account");
        }
    }
}
