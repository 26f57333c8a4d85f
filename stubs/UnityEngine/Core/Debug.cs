// Stand-in for Unity's UnityEngine.Debug: log lines go to standard error.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        private static void Write(string level, object message, Object context)
        {
            string text = message == null ? "Null" : message.ToString();
            // Unity does not add the context to the message text; it only links the log entry to
            // that object.
            if (!ReferenceEquals(context, null))
                text += " (" + context.name + ")";
            Console.Error.WriteLine(level == null ? text : level + ": " + text);
        }

        public static void Log(object message)
        {
            Write(null, message, null);
        }

        public static void LogWarning(object message)
        {
            Write("Warning", message, null);
        }

        public static void LogError(object message)
        {
            Write("Error", message, null);
        }

        public static void LogError(object message, Object context)
        {
            Write("Error", message, context);
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            Write("Error", string.Format(format, args), null);
        }

        public static void LogErrorFormat(Object context, string format, params object[] args)
        {
            Write("Error", string.Format(format, args), context);
        }

        public static void LogException(Exception exception)
        {
            Write("Exception", exception, null);
        }

        public static void LogException(Exception exception, Object context)
        {
            Write("Exception", exception, context);
        }
    }
}
