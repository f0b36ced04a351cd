namespace Velneto.RISr2.Logging
{
    /// <summary>
    /// The event log every screen writes to: Logger.Log(code[, details]) hands the event to the
    /// current BaseLogger, which writes it through log4net.
    /// </summary>
    public static class Logger
    {
        private sealed class PlainLogger : BaseLogger { }

        private static BaseLogger mLogger;
        private static readonly object mLock = new object();

        /// <summary>
        /// The logger events go to; until one is set, codes are written without lookup text.
        /// </summary>
        public static BaseLogger Implementation
        {
            get
            {
                lock (mLock)
                {
                    if (mLogger == null)
                        mLogger = new PlainLogger();
                    return mLogger;
                }
            }
            set { lock (mLock) { mLogger = value; } }
        }

        public static void Log(decimal aEventCode)
        {
            Log(aEventCode, null);
        }

        public static void Log(decimal aEventCode, object aDetails)
        {
            Implementation.Log(aEventCode, aDetails);
        }
    }
}
