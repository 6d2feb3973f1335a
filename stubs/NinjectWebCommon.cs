// Stand-in for the Ninject.Web.Common package, which no registry here serves.
using System;
using System.Web;
using System.Web.Mvc;

namespace Ninject.Web.Common
{
    public class Bootstrapper
    {
        static IKernel kernel;

        public IKernel Kernel => kernel;

        public void Initialize(Func<IKernel> createKernelCallback)
        {
            kernel = createKernelCallback();
            DependencyResolver.SetResolver(t => kernel.TryGet(t), t => kernel.GetAll(t));
        }

        public void ShutDown()
        {
            kernel.Dispose();
        }
    }

    public class NinjectHttpModule : IHttpModule
    {
        public void Init(HttpApplication context) { }

        public void Dispose() { }
    }

    /// <summary>
    /// Inherits an empty Init here. Ninject's version releases request-scoped objects when each
    /// request ends.
    /// </summary>
    public class OnePerRequestHttpModule : NinjectHttpModule { }

    public class HttpApplicationInitializationHttpModule : NinjectHttpModule { }
}
