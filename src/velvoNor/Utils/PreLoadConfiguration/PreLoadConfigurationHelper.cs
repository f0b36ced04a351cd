using System.Data;
using System.IO;
using Velneto.RISr2.Lib.util;
using Velneto.RISr2.velvoNor.Utils.PreLoadConfiguration.DataSet;

namespace Velneto.RISr2.velvoNor.Utils.PreLoadConfiguration
{
    /// <summary>
    /// The pre-load actions file: plug-in installs and removals queued for the next start, kept as
    /// PreLoadConfigurationDS XML in the plug-in folder.
    /// </summary>
    public static class PreLoadConfigurationHelper
    {
        public const string FileName = "PreLoadConfiguration.xml";

        public static string FilePath
        {
            get { return Path.Combine(FolderHelper.getRISDirectoryPath(FolderHelper.RISFolders.PluginFolder), FileName); }
        }

        /// <summary>The queued actions; empty when no file has been saved yet.</summary>
        public static PreLoadConfigurationDS getPreLoadActionsFile()
        {
            PreLoadConfigurationDS ds = new PreLoadConfigurationDS();
            if (File.Exists(FilePath))
                ds.ReadXml(FilePath);
            ds.AcceptChanges();
            return ds;
        }

        public static void saveNewPreLoadActionsFile(PreLoadConfigurationDS ds)
        {
            ds.AcceptChanges();
            ds.WriteXml(FilePath, XmlWriteMode.IgnoreSchema);
        }
    }
}
