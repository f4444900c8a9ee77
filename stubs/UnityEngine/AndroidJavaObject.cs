/*
 * Stands in for the Unity engine's bridge to Java and so for the app's native Android UI: a call
 * on the activity prints `native: method(arg, ...)`.
 */
using System;
using System.Globalization;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args)
        {
            string[] shown = new string[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                shown[i] = args[i] is string ? "\"" + args[i] + "\"" : Convert.ToString(args[i], CultureInfo.InvariantCulture);
            }
            Console.WriteLine("native: " + methodName + "(" + string.Join(", ", shown) + ")");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new()
        {
            return new T();
        }
    }
}
