// Stand-in for UnityEngine.Debug: messages go to the console with a level prefix
// ("[Log] ", "[Warning] ", "[Error] ", "[Exception] ") and, for messages of the main thread (the one that
// called Host.Init), to Application.RegisterLogCallback's handler, as in Unity.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        private static readonly object s_Lock = new object();
        [ThreadStatic] private static bool t_InCallback;
        internal static int s_MainThread = Environment.CurrentManagedThreadId;

        public static void Log(object message) { Write(LogType.Log, message, null); }
        public static void LogWarning(object message) { Write(LogType.Warning, message, null); }
        public static void LogError(object message) { Write(LogType.Error, message, null); }
        public static void LogException(Exception exception)
        {
            Write(LogType.Exception, exception.GetType().FullName + ": " + exception.Message, exception.StackTrace ?? "");
        }

        private static void Write(LogType type, object message, string stackTrace)
        {
            string text = message == null ? "Null" : message.ToString();
            lock (s_Lock)
            {
                Console.WriteLine("[" + type + "] " + text + (type == LogType.Exception ? Environment.NewLine + stackTrace : ""));
                Application.LogCallback cb = Application.s_LogCallback;
                if (cb == null || t_InCallback || Environment.CurrentManagedThreadId != s_MainThread) return;
                t_InCallback = true;
                try { cb(text, stackTrace ?? "", type); }
                catch (Exception e) { Console.WriteLine("[Exception] in log callback: " + e); }
                finally { t_InCallback = false; }
            }
        }
    }
}
