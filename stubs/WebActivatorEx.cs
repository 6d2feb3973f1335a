// Stand-in for the WebActivatorEx package, which no registry here serves: runs the start and shutdown methods its attributes name.
using System;
using System.Reflection;
using System.Web.Hosting;

[assembly: System.Web.PreApplicationStartMethod(typeof(WebActivatorEx.ActivationManager), "Run")]

namespace WebActivatorEx
{
    public abstract class MethodAttribute : Attribute
    {
        readonly Type type;
        readonly string methodName;

        protected MethodAttribute(Type type, string methodName)
        {
            this.type = type;
            this.methodName = methodName;
        }

        public void Invoke()
        {
            type.GetMethod(methodName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, null);
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class PreApplicationStartMethodAttribute : MethodAttribute
    {
        public PreApplicationStartMethodAttribute(Type type, string methodName) : base(type, methodName) { }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class ApplicationShutdownMethodAttribute : MethodAttribute
    {
        public ApplicationShutdownMethodAttribute(Type type, string methodName) : base(type, methodName) { }
    }

    public class ActivationManager : IRegisteredObject
    {
        public static void Run()
        {
            InvokeAll<PreApplicationStartMethodAttribute>();
            HostingEnvironment.RegisterObject(new ActivationManager());
        }

        static void InvokeAll<T>() where T : MethodAttribute
        {
            foreach (T attribute in typeof(ActivationManager).Assembly.GetCustomAttributes<T>())
            {
                attribute.Invoke();
            }
        }

        public void Stop(bool immediate)
        {
            HostingEnvironment.UnregisterObject(this);
            InvokeAll<ApplicationShutdownMethodAttribute>();
        }
    }
}
