/*
 * Maps incoming URLs to controllers. The Admin route is added first, so any Admin/... path reaches
 * AdminController; for example, "/Admin" runs Admin.Index, which redirects to AdminLogin. The
 * default route sends the bare site root "/" to Account.Login.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace SalonWebsite
{
    public class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            // Requests for .axd handlers bypass MVC routing.
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            routes.MapRoute(
                name: "Admin",
                url: "Admin/{action}/{id}",
                defaults: new { controller = "Admin", action = "Index", id = UrlParameter.Optional }
            );

            routes.MapRoute(
                name: "Default",
                url: "{controller}/{action}/{id}",
                defaults: new { controller = "Account", action = "Login", id = UrlParameter.Optional }
            );
        }
    }
}
