/*
 * Shows the admin login form and checks the posted email and password against the AdminEmail and
 * AdminPassword app settings. On a match it sets Session["Admin"] to "1". That marker gates
 * AdminTableView here and the JSON user lookups in AccountController, which redirect or refuse the
 * caller without it.
 */
using SalonWebsite.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Configuration;
using System.Web.Mvc;

namespace SalonWebsite.Controllers
{
    public class AdminController : Controller
    {
        // GET: Admin
        public ActionResult Index()
        {
            return RedirectToAction("AdminLogin", "Admin");
        }
        public ActionResult AdminLogin()
        {
            return View();
        }
        [HttpPost]
        public ActionResult AdminValidate(string AEmail,string APassword)
        {
            if(AEmail == WebConfigurationManager.AppSettings["AdminEmail"] && APassword == WebConfigurationManager.AppSettings["AdminPassword"])
            {
                Session["Admin"] = "1";
                return RedirectToAction("AdminTableView", "Admin");
            }
            return RedirectToAction("AdminLogin", "Admin");
        }
        public ActionResult AdminTableView()
        {
            if (Session["Admin"] == null)
            {
                return RedirectToAction("AdminLogin", "Admin");
            }
            // ToList runs inside the using block, so the query executes before the context is
            // disposed.
            List<User> users = new List<User>();
            using (Database1Entities1 db = new Database1Entities1())
            {
                users = db.Users.ToList();
            }
            return View(users);
        }
    }
}
