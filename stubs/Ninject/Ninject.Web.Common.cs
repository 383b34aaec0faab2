// Stand-in for Ninject.Web.Common and Ninject.MVC5, which NuGet does not serve here: only the members this site calls.
// Bootstrapper keeps the one kernel and, as Ninject.MVC5 does, hands it to MVC's DependencyResolver to build the controllers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace Ninject.Web.Common
{
    public class Bootstrapper : IDependencyResolver
    {
        private static IKernel kernel;

        public IKernel Kernel
        {
            get { return kernel; }
        }

        public void Initialize(Func<IKernel> createKernelCallback)
        {
            kernel = createKernelCallback();
            DependencyResolver.SetResolver(this);
        }

        public void ShutDown()
        {
            kernel.Dispose();
        }

        public object GetService(Type serviceType)
        {
            return kernel.TryGet(serviceType);
        }

        // No service is bound more than once here, so MVC keeps its own lists of providers.
        public IEnumerable<object> GetServices(Type serviceType)
        {
            return Enumerable.Empty<object>();
        }
    }

    // Starts the IHttpModule that the kernel binds, for each application instance.
    public class NinjectHttpModule : IHttpModule
    {
        /// <summary>
        /// Only one bound module is started here, while Ninject's own module starts every one the
        /// kernel binds.
        /// </summary>
        public void Init(HttpApplication context)
        {
            ((IHttpModule)new Bootstrapper().Kernel.TryGet(typeof(IHttpModule))).Init(context);
        }

        public void Dispose() { }
    }

    // Real Ninject injects the application's [Inject] members here; this site has none.
    public class HttpApplicationInitializationHttpModule : IHttpModule
    {
        public void Init(HttpApplication context) { }

        public void Dispose() { }
    }

    // Real Ninject releases request-scoped objects here; this site binds nothing in that scope.
    public class OnePerRequestHttpModule : IHttpModule
    {
        public void Init(HttpApplication context) { }

        public void Dispose() { }
    }
}
