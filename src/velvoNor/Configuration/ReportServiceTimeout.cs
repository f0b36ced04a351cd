using System.Configuration;
using System.Globalization;

namespace Velneto.RISr2.velvoNor.Configuration
{
    /// <summary>
    /// How long (ms) a management-report service call may take: the appSettings entry
    /// "ReportServiceTimeout" of the program's configuration file, else 5 minutes.
    /// </summary>
    public class ReportServiceTimeout
    {
        private static readonly ReportServiceTimeout mInstance = new ReportServiceTimeout();

        public static ReportServiceTimeout getInstance()
        {
            return mInstance;
        }

        public decimal ReportServiceTimeoutValue
        {
            get
            {
                decimal value;
                string setting = ConfigurationManager.AppSettings["ReportServiceTimeout"];
                if (setting != null && decimal.TryParse(setting, NumberStyles.Number, CultureInfo.InvariantCulture, out value))
                    return value;
                return 300000;
            }
        }
    }
}
