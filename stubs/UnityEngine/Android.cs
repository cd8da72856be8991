// Part of the plain stand-in for the Unity engine: the Java bridge. There is no Android device
// here, so each call prints one line naming it and returns the default value.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Console.WriteLine(GetType().Name + " " + className + " (no device)");
        }

        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("AndroidJavaObject.Call " + className + "." + methodName + " (no device)");
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Console.WriteLine("AndroidJavaObject.Call " + className + "." + methodName + " (no device)");
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string fieldName)
        {
            Console.WriteLine("AndroidJavaClass.GetStatic " + className + "." + fieldName + " (no device)");
            return default(T);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Console.WriteLine("AndroidJavaClass.CallStatic " + className + "." + methodName + " (no device)");
            return default(T);
        }
    }
}
