using System.IO;

namespace Velneto.RISr2.velvoNor.Reporting
{
    /// <summary>
    /// Reporting settings shared by the report editor and the viewers.
    /// </summary>
    public static partial class ReportingSettings
    {
        /// <summary>
        /// Folder (ending with a separator) for the temporary files of reports and viewed PDFs.
        /// </summary>
        public static string ReportingPath = Path.GetTempPath();
    }
}
