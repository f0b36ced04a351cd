using System;

namespace Velneto.RISr2.Logging
{
    /// <summary>
    /// The event log every screen writes to: Logger.Log(code[, details]) hands the event to a
    /// GUILogger, which looks the code up in the TRACE_EVENT lookup and writes it through
    /// log4net. Until the lookups can be read (no server yet), events are written with their code
    /// only, and the next event tries the lookups again.
    /// </summary>
    public static class Logger
    {
        private sealed class PlainLogger : BaseLogger { }

        private static readonly BaseLogger mPlainLogger = new PlainLogger();
        private static BaseLogger mLogger;
        private static readonly object mLock = new object();

        private static BaseLogger Implementation
        {
            get
            {
                lock (mLock)
                {
                    if (mLogger == null)
                    {
                        try
                        {
                            mLogger = new velvoNor.Logging.GUILogger();
                        }
                        catch (Exception)
                        {
                            return mPlainLogger;
                        }
                    }
                    return mLogger;
                }
            }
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
