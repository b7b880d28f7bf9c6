/*
 * Declares the LogType enumeration and delegateApiLog, a callback taking one message string.
 */
namespace DrataVel.Reader.Api.Utils
{
    public enum LogType
    {
        D = 0,
        I = 1,
        E = 2,
    }

    public delegate void delegateApiLog(string msg);
}
