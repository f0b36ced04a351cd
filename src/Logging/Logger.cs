using System;
using System.Collections.Generic;
using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;

namespace Velneto.RISr2.Logging
{
    /// <summary>
    /// The event log every screen writes to: Logger.Log(code[, details]) hands the event to a
    /// GUILogger, which looks the code up in the TRACE_EVENT lookup and writes it through
    /// log4net. Until the lookups can be read (no server yet), events are written with their code
    /// only, and the next event tries the lookups again; when the server reports the trace
    /// lookups changed, the next event reads them anew.
    /// </summary>
    public static class Logger
    {
        private sealed class PlainLogger : BaseLogger { }

        private static readonly BaseLogger mPlainLogger = new PlainLogger();
        private static BaseLogger mLogger;
        private static bool mWatchingLookups;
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
                            if (!mWatchingLookups)
                            {
                                RISDataStore.getInstance().LookupTableChanged += Logger_LookupTableChanged;
                                mWatchingLookups = true;
                            }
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

        private static void Logger_LookupTableChanged(List<string> lookups)
        {
            if (lookups.Contains(new TraceEvent().DataSetName.ToUpper()) || lookups.Contains(new TraceLevel().DataSetName.ToUpper()))
            {
                lock (mLock)
                    mLogger = null;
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
