// Stand-in for the WebActivatorEx package, which no registry here serves.
using System;
using System.Reflection;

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
            typeof(PreApplicationStartMethodAttribute).Assembly.GetCustomAttribute<PreApplicationStartMethodAttribute>().method.Invoke(null, null);
        }
    }

    public class ApplicationShutdownMethodAttribute : Attribute
    {
        /// <summary>
        /// Both arguments are ignored here, while WebActivatorEx calls the named method at
        /// application shutdown.
        /// </summary>
        public ApplicationShutdownMethodAttribute(Type type, string methodName) { }
    }
}
