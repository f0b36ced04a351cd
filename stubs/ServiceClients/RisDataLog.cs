// Stands in for the RisDataLog library (data logs shipped to the RIS services): a plain stand-in that writes
// each entry, with its public properties, to the log4net logger named after the log.
using System.Linq;
using log4net;

namespace RisDataLog.Interfaces
{
    public interface IRisDataLog<T>
    {
        bool IsEnabled { get; }
        void Log(T data);
    }
}

namespace RisDataLog
{
    public class DataLog<T> : Interfaces.IRisDataLog<T>
    {
        private readonly ILog mLog;

        public DataLog(string name)
        {
            mLog = LogManager.GetLogger(typeof(DataLog<T>).Assembly, name);
        }

        public bool IsEnabled { get { return true; } }

        public void Log(T data)
        {
            mLog.Info(string.Join("; ", typeof(T).GetProperties().Select(p => p.Name + "=" + p.GetValue(data, null))));
        }
    }
}
