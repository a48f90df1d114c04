// Stand-in for the Unity engine (UnityEngine): AndroidJNI and AndroidJNIHelper, raw JNI calls (no Java VM on this host).
using System;

namespace UnityEngine
{
    /// <summary>With no Java VM, a call reaches no Java object and gives a null reference.</summary>
    public static class AndroidJNI
    {
        public static IntPtr CallObjectMethod(IntPtr obj, IntPtr methodID, jvalue[] args)
        {
            return IntPtr.Zero;
        }
    }

    public static class AndroidJNIHelper
    {
        /// <summary>No Java class is loaded here, so no method is found: the id is zero.</summary>
        public static IntPtr GetMethodID(IntPtr javaClass, string methodName, string signature)
        {
            return IntPtr.Zero;
        }

        /// <summary>Packs each argument into the jvalue field of its type; Java objects by their raw handle.</summary>
        public static jvalue[] CreateJNIArgArray(object[] args)
        {
            jvalue[] result = new jvalue[args.Length];
            for (int n = 0; n < args.Length; n++)
            {
                switch (args[n])
                {
                    case bool v: result[n].z = v; break;
                    case sbyte v: result[n].b = v; break;
                    case char v: result[n].c = v; break;
                    case short v: result[n].s = v; break;
                    case int v: result[n].i = v; break;
                    case long v: result[n].j = v; break;
                    case float v: result[n].f = v; break;
                    case double v: result[n].d = v; break;
                    case AndroidJavaObject v: result[n].l = v.GetRawObject(); break;
                    default: result[n].l = IntPtr.Zero; break;
                }
            }
            return result;
        }
    }
}
