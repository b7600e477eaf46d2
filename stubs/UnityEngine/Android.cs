// Stand-in for Unity's AndroidJavaObject and AndroidJavaClass: every Call is printed as "android: METHOD ARGS" and recorded; nothing answers.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>
        /// Every Call as "METHOD ARG1 ARG2 ..." (what is printed after "android: "), in order.
        /// </summary>
        public static readonly List<string> Calls = new List<string>();

        readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
        }

        public void Call(string methodName, params object[] args)
        {
            string line = methodName;
            if (args != null)
            {
                foreach (object arg in args)
                {
                    line += " " + (arg == null ? "null" : Convert.ToString(arg, CultureInfo.InvariantCulture));
                }
            }
            Console.Out.WriteLine("android: " + line);
            Calls.Add(line);
        }

        /// <summary>
        /// Releases the Java reference; the stand-in holds none.
        /// </summary>
        public void Dispose()
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject(m_ClassName + "." + fieldName);
            }
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
