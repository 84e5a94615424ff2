// Stand-in for Unity (UnityEngine.Debug, ILogger, LogType): messages go to the console (warnings and errors to stderr)
// and to Application.logMessageReceived; lines are not drawn.

namespace UnityEngine
{
    using System;
    using System.Diagnostics;

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public interface ILogger
    {
        LogType filterLogType { get; set; }
        bool IsLogTypeAllowed(LogType logType);
    }

    public static class Debug
    {
        sealed class ConsoleLogger : ILogger
        {
            public LogType filterLogType { get; set; } = LogType.Log;

            // Exceptions always pass; otherwise a type passes when it is at least as severe as the filter (Error is the most severe).
            public bool IsLogTypeAllowed(LogType logType) =>
                logType == LogType.Exception || filterLogType == LogType.Exception || logType <= filterLogType;
        }

        public static ILogger unityLogger { get; } = new ConsoleLogger();

        public static void Log(object message) => Write(LogType.Log, message);
        public static void Log(object message, Object context) => Write(LogType.Log, message);
        public static void LogWarning(object message) => Write(LogType.Warning, message);
        public static void LogWarning(object message, Object context) => Write(LogType.Warning, message);
        public static void LogError(object message) => Write(LogType.Error, message);
        public static void LogError(object message, Object context) => Write(LogType.Error, message);
        public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args));
        public static void LogFormat(Object context, string format, params object[] args) => Write(LogType.Log, string.Format(format, args));
        public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, string.Format(format, args));
        public static void LogErrorFormat(Object context, string format, params object[] args) => Write(LogType.Error, string.Format(format, args));
        public static void LogException(Exception exception) => Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f, bool depthTest = true) { }

        static void Write(LogType type, object message, string stackTrace = null)
        {
            if (!unityLogger.IsLogTypeAllowed(type))
                return;
            string condition = message == null ? "Null" : message.ToString();
            if (type == LogType.Log)
                Console.Out.WriteLine(condition);
            else
                Console.Error.WriteLine(type + ": " + condition);
            if (Application.HasLogListeners)
                Application.CallLogCallback(condition, stackTrace ?? new StackTrace(2, true).ToString(), type);
        }
    }
}
