// Stand-in for UnityEngine (Unity engine): Debug, logging to the console and to Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public static class Debug
    {
        static readonly object gate = new object();
        [ThreadStatic] static bool inHandler;

        static void Write(LogType type, string condition, string stackTrace, string consoleText)
        {
            lock (gate)
            {
                Console.Out.WriteLine(type == LogType.Log ? consoleText : "[" + type + "] " + consoleText);
                Console.Out.Flush();
            }
            if (inHandler) return; // a handler that logs does not recurse
            inHandler = true;
            try { Application.RaiseLog(condition, stackTrace, type); }
            catch (Exception e)
            {
                lock (gate) Console.Out.WriteLine("[Exception] in a log handler: " + e);
            }
            finally { inHandler = false; }
        }

        static string Text(object message) { return message == null ? "Null" : message.ToString(); }

        public static void Log(object message) { Write(LogType.Log, Text(message), "", Text(message)); }
        /// <summary>
        /// The context object is ignored here; Unity uses it to select that object in the editor
        /// when the message is clicked.
        /// </summary>
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Write(LogType.Warning, Text(message), "", Text(message)); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogWarningFormat(Object context, string format, params object[] args) { LogWarning(string.Format(format, args), context); }
        public static void LogError(object message) { Write(LogType.Error, Text(message), "", Text(message)); }
        public static void LogError(object message, Object context) { LogError(message); }

        public static void LogException(Exception exception)
        {
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", exception.ToString());
        }

        public static void LogException(Exception exception, Object context) { LogException(exception); }
    }
}
