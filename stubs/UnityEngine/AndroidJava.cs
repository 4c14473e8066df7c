// Part of the Unity stand-in: Unity's Java bridge. The Java class is the C# class whose full name is the
// class name, found among the loaded assemblies; its methods are called by name with the arguments given.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private readonly Type _type;
        private readonly object _target;
        
        internal AndroidJavaObject(Type type, object target)
        {
            _type = type;
            _target = target;
        }
        
        public void Call(string methodName, params object[] args)
        {
            Call<object>(methodName, args);
        }
        
        // An object that the call returns comes back wrapped, as a Java object does.
        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            object result = _type.GetMethod(methodName).Invoke(_target, BindingFlags.DoNotWrapExceptions, null, args, null);
            if(typeof(ReturnType) == typeof(AndroidJavaObject))
            {
                return (ReturnType)(object)new AndroidJavaObject(result.GetType(), result);
            }
            return (ReturnType)result;
        }
    }
    
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(FindClass(className), null)
        {
        }
        
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return Call<ReturnType>(methodName, args);
        }
        
        private static Type FindClass(string className)
        {
            foreach(Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(className);
                if(type != null)
                {
                    return type;
                }
            }
            throw new Exception("Java class not found: " + className);
        }
    }
}
