// Stand-in for UnityEngine.Debug (Unity 4 API): each line to the console and EngineHost.Log; see README.md.
using System;

namespace UnityEngine
{
    public sealed class Debug
    {
        public static bool isDebugBuild { get { return true; } }

        internal static void Write(string line)
        {
            EngineHost.Log.Add(line);
            Console.WriteLine(line);
        }

        public static void Log(object message)
        {
            Write(message == null ? "Null" : message.ToString());
        }

        public static void LogWarning(object message)
        {
            Write("Warning: " + (message == null ? "Null" : message.ToString()));
        }

        public static void LogWarning(object message, Object context)
        {
            // The context is ignored; Unity uses it to highlight that object when the console
            // entry is selected.
            LogWarning(message);
        }

        public static void LogError(object message)
        {
            Write("Error: " + (message == null ? "Null" : message.ToString()));
        }

        public static void LogException(Exception exception)
        {
            while (exception is System.Reflection.TargetInvocationException && exception.InnerException != null)
                exception = exception.InnerException;
            string trace = exception.StackTrace ?? "";
            int end = trace.IndexOf('\n');
            Write("Exception: " + exception.GetType().Name + ": " + exception.Message + " " + (end < 0 ? trace : trace.Substring(0, end)).Trim());
        }
    }
}
