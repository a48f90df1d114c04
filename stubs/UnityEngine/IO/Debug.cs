// Stand-in for the Unity engine (UnityEngine): Debug, writing the game's log to the console.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Every message goes to standard output, one line each (a multi-line message keeps its
    /// lines): plain for Log, prefixed "WARNING: ", "ERROR: " or "EXCEPTION: " for the others.
    /// Messages from other threads are written whole.
    /// </summary>
    public static class Debug
    {
        private static readonly object gate = new object();

        public static void Log(object message)
        {
            Write(string.Empty, message);
        }

        public static void LogWarning(object message)
        {
            Write("WARNING: ", message);
        }

        public static void LogError(object message)
        {
            Write("ERROR: ", message);
        }

        public static void LogException(Exception exception)
        {
            Write("EXCEPTION: ", exception);
        }

        private static void Write(string prefix, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            lock (gate)
            {
                Console.Out.WriteLine(prefix + text);
                Console.Out.Flush();
            }
        }
    }
}
