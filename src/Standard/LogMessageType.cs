/*
 * Log message severities, ordered from Trace (0) up to FatalError (5).
 */
namespace Quarovan.WTIStability.Data.Standard
{
    public enum LogMessageType
    {
        Trace,
        Debug,
        Info,
        Warning,
        Error,
        FatalError,
    }
}
