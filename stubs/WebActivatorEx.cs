// Stand-in for the WebActivatorEx package, which no registry here serves: runs the methods its attributes name at start and shutdown.
using System;
using System.Reflection;
using System.Web.Hosting;

[assembly: System.Web.PreApplicationStartMethod(typeof(WebActivatorEx.PreApplicationStartMethodAttribute), "Run")]

namespace WebActivatorEx
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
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
            foreach (var start in assembly.GetCustomAttributes<PreApplicationStartMethodAttribute>())
            {
                start.method.Invoke(null, null);
            }
            foreach (var stop in assembly.GetCustomAttributes<ApplicationShutdownMethodAttribute>())
            {
                HostingEnvironment.RegisterObject(stop);
            }
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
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
