// Files import both log4net and this namespace; the alias makes their plain LogManager this class.
global using LogManager = Velneto.RISr2.Lib.LogWriter.LogManager;
using System.Collections.Concurrent;
using log4net;

namespace Velneto.RISr2.Lib.LogWriter
{
    /// <summary>
    /// Hands out log4net loggers by name, one instance per name. log4net is configured from the
    /// application's configuration file on first use.
    /// </summary>
    public static class LogManager
    {
        private static readonly ConcurrentDictionary<string, ILog> mLoggers = new ConcurrentDictionary<string, ILog>();

        static LogManager()
        {
            if (!log4net.LogManager.GetRepository(typeof(LogManager).Assembly).Configured)
                log4net.Config.XmlConfigurator.Configure(log4net.LogManager.GetRepository(typeof(LogManager).Assembly));
        }

        public static ILog GetCachedLogger(string name)
        {
            return mLoggers.GetOrAdd(name, n => log4net.LogManager.GetLogger(typeof(LogManager).Assembly, n));
        }
    }
}
