using System;
using log4net;

namespace Velneto.RISr2.Logging
{
    /// <summary>
    /// Writes an event code with its details to log4net. A derived logger supplies the message,
    /// category and level of each code (GUILogger reads them from the TRACE_EVENT lookup); the
    /// level keys are 1 Fatal, 2 Error, 3 Warn, 4 Info, 5 Debug, and an unknown code (0) is
    /// written at Debug.
    /// </summary>
    public abstract class BaseLogger
    {
        public const string DefaultCategory = "RIS";

        public virtual string getEventMessage(decimal aEventCode)
        {
            return null;
        }

        public virtual string getEventCategory(decimal aEventCode)
        {
            return null;
        }

        public virtual decimal getEventLevel(decimal aEventCode)
        {
            return 0;
        }

        public virtual void Log(decimal aEventCode, object aDetails)
        {
            string category = getEventCategory(aEventCode);
            ILog log = Lib.LogWriter.LogManager.GetCachedLogger(string.IsNullOrEmpty(category) ? DefaultCategory : category);
            string message = getEventMessage(aEventCode);
            string text = aEventCode.ToString() + ": " + (message ?? "(no message)");
            if (aDetails != null)
                text += " - " + aDetails;
            Exception ex = aDetails as Exception;
            switch ((int)getEventLevel(aEventCode))
            {
                case 1: log.Fatal(text, ex); break;
                case 2: log.Error(text, ex); break;
                case 3: log.Warn(text, ex); break;
                case 4: log.Info(text, ex); break;
                default: log.Debug(text, ex); break;
            }
        }
    }
}
