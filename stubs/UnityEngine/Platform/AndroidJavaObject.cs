// Stand-in for the Unity engine (UnityEngine): AndroidJavaObject, a Java object reached over JNI (no Java VM on this host).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the Java class name and constructor arguments; with no Java VM, no Java object exists,
    /// the raw handles are zero and calls give the default value of their type.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        readonly string className;
        readonly object[] args;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            this.args = args;
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return default(T);
        }

        public IntPtr GetRawObject()
        {
            return IntPtr.Zero;
        }

        public IntPtr GetRawClass()
        {
            return IntPtr.Zero;
        }

        public void Dispose()
        {
        }

        public override string ToString()
        {
            return className;
        }
    }
}
