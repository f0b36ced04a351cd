using System.Diagnostics;
using log4net;

namespace Velneto.RISr2.r2Lib.util
{
    /// <summary>
    /// Debug output: to an attached debugger and to the "VSDebug" log4net logger at Debug level.
    /// </summary>
    public static class VSDebug
    {
        private static readonly ILog mLogger = Lib.LogWriter.LogManager.GetCachedLogger("VSDebug");

        public static bool AttachedToVS()
        {
            return Debugger.IsAttached;
        }

        /// <summary>
        /// True when a debugger listens or the VSDebug logger writes Debug messages, so callers
        /// can skip building a message nobody reads.
        /// </summary>
        public static bool ShouldWriteLogs
        {
            get { return Debugger.IsAttached || mLogger.IsDebugEnabled; }
        }

        public static void WriteLine(string message)
        {
            Debug.WriteLine(message);
            if (mLogger.IsDebugEnabled)
                mLogger.Debug(message);
        }
    }
}
