// WebActivatorEx is not served: System.Web's own attribute runs NinjectWebCommon.Start before start-up.
[assembly: System.Web.PreApplicationStartMethod(typeof(movie_project.App_Start.NinjectWebCommon), "Start")]
