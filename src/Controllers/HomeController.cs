/*
 * Serves the home page view that AccountController redirects to after sign-in or booking.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace SalonWebsite.Controllers
{
    public class HomeController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }

    }
}
