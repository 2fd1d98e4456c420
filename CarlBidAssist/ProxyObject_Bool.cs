using System;
using System.Reflection;

namespace CarlBidAssist
{
    //在独立的应用程序域中加载程序集，调用其中返回bool的公有方法
    public class ProxyObject_Bool : MarshalByRefObject
    {
        private Assembly _assembly;

        public void LoadAssembly(string assemblyFile)
        {
            _assembly = Assembly.LoadFrom(assemblyFile);
        }

        public bool Invoke(string fullClassName, string methodName, object[] args)
        {
            Type type = _assembly.GetType(fullClassName, true);
            object instance = Activator.CreateInstance(type);
            return (bool)type.GetMethod(methodName).Invoke(instance, args);
        }
    }
}
