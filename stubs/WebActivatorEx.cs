// Stand-in for the WebActivatorEx package, which no registry here serves.
using System;
using System.Reflection;
using System.Web.Hosting;

[assembly: System.Web.PreApplicationStartMethod(typeof(WebActivatorEx.PreApplicationStartMethodAttribute), "Run")]

namespace WebActivatorEx
{
    public class PreApplicationStartMethodAttribute : Attribute
    {
        MethodInfo method;

        public PreApplicationStartMethodAttribute(Type type, string methodName)
        {
            method = type.GetMethod(methodName);
        }

        public static void Run()
        {
            Assembly assembly = typeof(PreApplicationStartMethodAttribute).Assembly;
            assembly.GetCustomAttribute<PreApplicationStartMethodAttribute>().method.Invoke(null, null);
            HostingEnvironment.RegisterObject(assembly.GetCustomAttribute<ApplicationShutdownMethodAttribute>());
        }
    }

    public class ApplicationShutdownMethodAttribute : Attribute, IRegisteredObject
    {
        MethodInfo method;

        public ApplicationShutdownMethodAttribute(Type type, string methodName)
        {
            method = type.GetMethod(methodName);
        }

        public void Stop(bool immediate)
        {
            HostingEnvironment.UnregisterObject(this);
            method.Invoke(null, null);
        }
    }
}
