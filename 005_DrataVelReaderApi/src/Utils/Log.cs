using System;

namespace DrataVel.Reader.Api.Utils
{
    /// <summary>
    /// The API's log. Each line is formatted as "[type] time text" and handed to OnApiLog; with no
    /// handler the line is dropped.
    /// </summary>
    public static class Log
    {
        public static delegateApiLog OnApiLog;

        public static void Info(string msg)
        {
            Write(LogType.I, msg);
        }

        public static void Error(string msg)
        {
            Write(LogType.E, msg);
        }

        private static void Write(LogType type, string msg)
        {
            delegateApiLog handler = OnApiLog;
            if (handler == null)
            {
                return;
            }
            try
            {
                handler("[" + type + "] " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + msg);
            }
            catch
            {
            }
        }
    }
}
