/*
 * Builds a throwaway server data folder for the clinical tests, sets RIS_DATA_FOLDER to it, and
 * fills typed DataSets one table at a time through Rows. Each set is written out as XML with its
 * schema. Only then does the constructor ask RISDataStore for the lookup tables and put ANN's
 * details into UserContext. Dispose undoes that in reverse: it clears the user first, then removes
 * the folder with everything in it.
 */
using System;
using System.Data;
using System.IO;
using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.velvoNor.Utils;

namespace RIS.Tests.Clinical
{
    /// <summary>
    /// A server data folder with the organisation tree SITE(1) &gt; RAD(2, facility) &gt; CT(3), MR(4), both
    /// allowing protocols, and SITE &gt; CARD(5); modality CT1(30) in CT; protocols 11 (CT: studies 100 and
    /// 101), 12 (CT: study 100), 13 (MR, inactive: 100 and 101); and ANN, with a role in CT, logged in.
    /// </summary>
    public class ClinicalData : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, so each instance gets its own folder
        /// under the temp path.
        /// </summary>
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "ris-clinical-" + Guid.NewGuid().ToString("N"));

        public ClinicalData()
        {
            DesignTime.setRuntime();
            Directory.CreateDirectory(Folder);
            // Environment variables are process-wide, so two instances alive in one process both
            // see the folder of whichever constructor ran last.
            Environment.SetEnvironmentVariable("RIS_DATA_FOLDER", Folder);
            var org = new OrganizationStructure();
            // Six columns per row, so these 30 values make five rows; SITE's null parent is stored
            // as DBNull by Rows.
            Rows(org.ORG_STRUCTURE, "ORG_STRUCTURE_KEY,PARENT_ORG_STRUCTURE_KEY,CODE,DESCRIPTION,FACILITY_FLAG,ALLOW_PROTOCOLS",
                1m, null, "SITE", "Site", "N", "N", 2m, 1m, "RAD", "Radiology", "Y", "N", 3m, 2m, "CT", "CT room", "N", "Y",
                4m, 2m, "MR", "MR room", "N", "Y", 5m, 1m, "CARD", "Cardiology", "N", "N");
            var modality = new Modality();
            Rows(modality.MODALITY, "MODALITY_KEY,CODE,ORG_STRUCTURE_KEY", 30m, "CT1", 3m);
            var protocol = new Protocol();
            Rows(protocol.PROTOCOL, "PROTOCOL_KEY,ACTIVE,ORG_STRUCTURE,LOCAL_DESCRIPTION", 11m, "Y", 3m, "Chest and abdomen", 12m, "Y", 3m, "Chest", 13m, "N", 4m, "Old MR");
            Rows(protocol.PROTOCOL_X_STUDY, "PROTOCOL_KEY,SPS_CODE_KEY", 11m, 100m, 11m, 101m, 12m, 100m, 13m, 100m, 13m, 101m);
            var prefs = new Velneto.RISr2.Lib.UserPreferencesDS();
            // One default GUI row goes into the preferences set, which is stored only as the
            // PREFERENCES XML string of ANN's user row and is not written as a file of its own.
            prefs.GUI.AddGUIRow(prefs.GUI.NewGUIRow());
            var users = new ApplicationUser();
            Rows(users.APPLICATION_USER, "PERSON_KEY,APPLICATION_USER_KEY,USERID,FILE_SCHEMA,PREFERENCES", 7m, 70m, "ANN", 1m, prefs.GetXml());
            Rows(users.PERSON, "PERSON_KEY,FIRST_NAME,LAST_NAME", 7m, "Ann", "Lee");
            Rows(users.RESOURCE_ID, "RESOURCE_ID_KEY,PERSON_KEY,RESOURCE_ROLE_KEY,ORG_STRUCTURE_KEY,RESOURCE_ID,ACTIVE", 700m, 7m, 1m, 3m, "ANN-CT", "Y");
            var roles = new ResourceRole();
            Rows(roles.RESOURCE_ROLE, "RESOURCE_ROLE_KEY,DESCRIPTION", 1m, "Radiologist");
            var resources = new PersonResource();
            Rows(resources.RESOURCE_ID, "RESOURCE_ID_KEY,PERSON_KEY,ORG_STRUCTURE_KEY", 700m, 7m, 3m);
            // Each set is saved with its schema, in a file named after its DataSetName.
            foreach (DataSet ds in new DataSet[] { org, modality, protocol, users, resources, roles })
                ds.WriteXml(Path.Combine(Folder, ds.DataSetName + ".xml"), XmlWriteMode.WriteSchema);
            RISDataStore.getInstance().getLookupTableControl(false);
            UserContext.getInstance().userDetail = RISDataStore.getInstance().getUserDetailByUserID("ANN", true);
        }

        public void Dispose()
        {
            // The user is cleared before the folder is deleted, so nothing after the test still
            // holds ANN.
            UserContext.getInstance().userDetail = null;
            Directory.Delete(Folder, true);
        }

        /// <summary>Adds rows of the named columns to the table, values given row after row.</summary>
        protected static void Rows(DataTable table, string columns, params object[] values)
        {
            string[] cols = columns.Split(',');
            // The loop steps by the column count. With PROTOCOL_X_STUDY's 2 columns and 10 values,
            // i runs 0, 2, 4, 6, 8 and adds five rows. A value count that is not a multiple of the
            // column count makes values[i + c] throw.
            for (int i = 0; i < values.Length; i += cols.Length)
            {
                DataRow r = table.NewRow();
                for (int c = 0; c < cols.Length; c++)
                    r[cols[c]] = values[i + c] ?? DBNull.Value;
                table.Rows.Add(r);
            }
        }
    }
}
