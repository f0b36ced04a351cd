using System;
using System.Data;
using System.IO;
using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;
using Xunit;

namespace RIS.Tests.Worklist
{
    /// <summary>Tests that point the server replacement at their own data folder run one at a time.</summary>
    [CollectionDefinition("RIS data folder")]
    public class DataFolderCollection { }

    static class WorklistData
    {
        /// <summary>Points the server replacement at a fresh data folder holding these lookup tables
        /// (at its top) and server data sets (under Server/).</summary>
        public static string UseFolder(DataSet[] lookups, params DataSet[] server)
        {
            string dir = Path.Combine(Path.GetTempPath(), "ris-worklist-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "Server"));
            foreach (DataSet ds in lookups)
                ds.WriteXml(Path.Combine(dir, ds.DataSetName + ".xml"), XmlWriteMode.WriteSchema);
            foreach (DataSet ds in server)
                ds.WriteXml(Path.Combine(dir, "Server", ds.DataSetName + ".xml"), XmlWriteMode.WriteSchema);
            Environment.SetEnvironmentVariable("RIS_DATA_FOLDER", dir);
            RISDataStore.getInstance().getLookupTableControl(false);
            return dir;
        }

        /// <summary>A WorklistSpec whose START_DATETIME column carries the time and BIRTH_DATE does not.</summary>
        public static WorklistSpec Spec()
        {
            WorklistSpec ds = new WorklistSpec();
            ds.WORKLIST_SPEC.AddWORKLIST_SPECRow(1, "Unread studies");
            ds.WORKLIST_SPEC.AddWORKLIST_SPECRow(2, "My drafts");
            ds.WORKLIST_COLUMN.AddWORKLIST_COLUMNRow(10, 1, "START_DATETIME", "START_DATETIME", "Y", "N", "Y");
            ds.WORKLIST_COLUMN.AddWORKLIST_COLUMNRow(11, 1, "BIRTH_DATE", "BIRTH_DATE", "N", "N", "Y");
            ds.WORKLIST_COLUMN.AddWORKLIST_COLUMNRow(12, 2, "DICTATED_BY_PERSON_KEY", "DICTATED_BY", "N", "N", "Y");
            return ds;
        }
    }
}
