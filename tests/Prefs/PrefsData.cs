/*
 * Builds a throwaway server data folder for the preferences tests, fills it with users and lookup
 * tables, points the data store at it and logs ANN in. The constructor runs before each test of a
 * derived class, and Dispose afterwards closes every open form and deletes the folder. ReadLookup
 * reloads a stored table so that a related table can be added to the same typed data set. Stored
 * rereads a user from the server rather than from the logged-in cache.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RIS.Tests.Login;
using static RIS.Tests.Login.LoginData;
using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.Lib.util;
using Velneto.RISr2.velvoNor.Login;
using Velneto.RISr2.velvoNor.Utils;

namespace RIS.Tests.Prefs
{
    /// <summary>
    /// A server data folder with ANN (scheduling groups 1, the default, and 2) and BOB (group 3, none
    /// flagged default), the lookups the preferences view reads, and ANN logged in.
    /// </summary>
    public class PrefsData : IDisposable
    {
        /// <summary>
        /// A new GUID for each instance, so every test gets its own empty folder.
        /// </summary>
        private readonly string Folder = Path.Combine(Path.GetTempPath(), "ris-prefs-" + Guid.NewGuid().ToString("N"));

        public PrefsData()
        {
            DesignTime.setRuntime();
            Directory.CreateDirectory(Folder);
            // Set before any table is stored, because ReadLookup and the data store both find the
            // folder through this variable.
            Environment.SetEnvironmentVariable("RIS_DATA_FOLDER", Folder);
            ApplicationUser au = new ApplicationUser();
            AddUser(au, 7, "ANN");
            AddUser(au, 8, "BOB");
            // ANN (7) gets group 1 as the default with study filter "5" and group 2 as not
            // default; BOB (8) gets only group 3, also not default.
            au.USER_X_MOD_SCHED_GROUP.AddUSER_X_MOD_SCHED_GROUPRow(7, 1, "Y", "5");
            au.USER_X_MOD_SCHED_GROUP.AddUSER_X_MOD_SCHED_GROUPRow(7, 2, "N", null);
            au.USER_X_MOD_SCHED_GROUP.AddUSER_X_MOD_SCHED_GROUPRow(8, 3, "N", null);
            Store(au);
            Store(Table(new Configuration(), "CONFIGURATION", "NAME,VALUE", "PasswordMinLength", "6", "UseExternalReporting", "N"));
            Store(Table(new Language(), "LANGUAGE", "LANGUAGE_KEY,LANGUAGE,ACTIVE,RIGHT_TO_LEFT", 0m, "English", "Y", "N", 1m, "Français", "Y", "N"));
            Store(Table(new ModalityScheduleGroup(), "MODALITY_SCHEDULE_GROUP", "MODALITY_SCHEDULE_GROUP_KEY,NAME", 1m, "CT", 2m, "MR", 3m, "US"));
            Store(Table(new PatientClass(), "PATIENT_CLASS", "PATIENT_CLASS_KEY,DESCRIPTION,ACTIVE", 10m, "Inpatient", "Y", 11m, "Outpatient", "Y", 12m, "Emergency", "Y", 13m, "Retired", "N"));
            // The link table between groups and patient classes is added to the stored
            // schedule-group data set, so this line must follow the one that stores
            // MODALITY_SCHEDULE_GROUP. Class 10 is group 1's default and class 12 is group 3's.
            Store(Table(ReadLookup("ModalityScheduleGroup"), "MOD_SCHED_GRP_X_PAT_CLASS", "MODALITY_SCHEDULE_GROUP_KEY,PATIENT_CLASS_KEY,ISDEFAULT", 1m, 10m, "Y", 1m, 13m, "N", 2m, 10m, "N", 2m, 11m, "N", 3m, 12m, "Y"));
            Store(Table(new GuiScreenDetail(), "GUI_ACTION", "GUI_ACTION_KEY,SHELL_ACTION,ACTIVE,DESCRIPTION", 1m, "SpeechMikeButtonAction", "Y", "Open next", 2m, "SpeechMikeButtonAction", "Y", "Sign report"));
            Store(Table(new OrganizationStructure(), "ORG_STRUCTURE", "ORG_STRUCTURE_KEY,CODE,DESCRIPTION", 5m, "NH", "North Hospital", 6m, "SC", "South Clinic"));
            Store(Table(new UserGroup(), "USER_GROUP", "USER_GROUP_KEY,NAME", 3m, "Radiologists"));
            Store(Table(new WorklistSpec(), "WORKLIST_COLUMN", "WORKLIST_COLUMN_KEY,GRID_DISPLAY_NAME,MANDATORY,ACTIVE", 1m, "Accession", "Y", "Y"));
            Store(Table(new Printer(), "PRINTER", "NAME_IN_RIS,FULL_PATH", "PDF", "PDF"));
            // The store is configured only after every table is in the folder, and the cached user
            // detail is cleared so the login below loads ANN afresh.
            RISDataStore.getInstance().Configure(Url);
            UserContext.getInstance().userDetail = null;
            LogIn("ann", "Secret1");
        }

        public virtual void Dispose()
        {
            // The list is copied first because disposing a form removes it from OpenForms while
            // the collection is being walked.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                f.Dispose();
            Directory.Delete(Folder, true);
        }

        private static void AddUser(ApplicationUser au, decimal key, string id)
        {
            var u = au.APPLICATION_USER.NewAPPLICATION_USERRow();
            // The person key and the user key share one value, which the schedule-group rows in
            // the constructor refer to.
            u.PERSON_KEY = key; u.APPLICATION_USER_KEY = key; u.USERID = id; u.FILE_SCHEMA = 1;
            // Hashed from the user ID and the same password the constructor logs in with.
            u.PASSWORD = PasswordGenerator.GeneratePassword(id, "Secret1");
            u.LAST_PASSWORD_CHANGE_DATE = DateTime.Today;
            au.APPLICATION_USER.AddAPPLICATION_USERRow(u);
            au.PERSON.AddPERSONRow(key, id, null, "Lee", null);
        }

        private static DataSet ReadLookup(string name)
        {
            // Creates the typed data set from its class name in the WebReference namespace;
            // ReadSchema loads the schema saved with the file, and a missing file throws.
            DataSet ds = (DataSet)Activator.CreateInstance(typeof(ApplicationUser).Assembly.GetType("Velneto.RISr2.Datastore.WebReference." + name));
            ds.ReadXml(Path.Combine(Environment.GetEnvironmentVariable("RIS_DATA_FOLDER"), name + ".xml"), XmlReadMode.ReadSchema);
            return ds;
        }

        /// <summary>The user's stored row as the server has it now.</summary>
        protected static ApplicationUser Stored(string userId)
        {
            return RISDataStore.getInstance().getUserDetailByUserID(userId);
        }
    }
}
