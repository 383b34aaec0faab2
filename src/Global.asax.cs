/*
 * Runs the MVC application's start-up and shutdown. Start-up registers areas, Web API, global
 * filters and routes, then binds last_rows_affected on each SQLite connection opened afterwards.
 * Shutdown stops NinjectWebCommon.
 */
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;
using movie_project.App_Start;

namespace movie_project
{
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            AreaRegistration.RegisterAllAreas();
            WebApiConfig.Register(GlobalConfiguration.Configuration);
            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            RouteConfig.RegisterRoutes(RouteTable.Routes);
            // This runs after route set-up and before any request opens a connection.
            SQLiteLastRowsAffected.Install();
        }

        protected void Application_End()
        {
            NinjectWebCommon.Stop();
        }
    }
}
