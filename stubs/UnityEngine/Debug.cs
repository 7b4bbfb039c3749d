// Stand-in for Unity's UnityEngine.Debug: logs go to stderr so stdout stays the host's screen.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Write("", message);
        public static void LogFormat(string format, params object[] args) => Write("", string.Format(format, args));
        public static void LogError(object message) => Write("Error: ", message);
        public static void LogException(Exception exception) => Write("Exception: ", exception);

        static void Write(string prefix, object message) => Console.Error.WriteLine(prefix + (message ?? "Null"));
    }
}
