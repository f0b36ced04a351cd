/*
 * Tests RISDataStore against files of typed DataSets, each written with its schema as
 * "DataSetName.xml" in the test's folder. Logon uses Basic credentials whose password is already a
 * hash. Lookup updates are written to disk and announced through LookupTableChanged, and another
 * store instance only hears of them on its next control check. User preferences are saved into the
 * user record and read back. The authorisation level is worked out across the user's groups. Tests
 * that replace UserContext.userDetail put the previous value back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.Lib;
using Velneto.RISr2.Lib.util;
using Velneto.RISr2.velvoNor.Login;
using Velneto.RISr2.velvoNor.Utils;
using Xunit;

namespace RIS.Tests.Data
{
    /// <summary>Each test gets its own server data folder, made through the typed DataSets.</summary>
    [Collection("RIS data folder")]
    public class DataStoreTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own folder.
        /// </summary>
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "ris-data-" + Guid.NewGuid().ToString("N"));

        public DataStoreTests()
        {
            Directory.CreateDirectory(Folder);
            // The variable is process-wide, which is why the class shares the data-folder
            // collection.
            Environment.SetEnvironmentVariable("RIS_DATA_FOLDER", Folder);
        }

        public void Dispose()
        {
            Directory.Delete(Folder, true);
        }

        /// <summary>
        /// Credentials are keyed on the store's Url with the Basic scheme, replacing any earlier
        /// ones on the store.
        /// </summary>
        protected static void SignIn(RISDataStore store, string user, string password)
        {
            CredentialCache cc = new CredentialCache();
            cc.Add(new Uri(store.Url), "Basic", new NetworkCredential(user, password));
            store.Credentials = cc;
        }

        /// <summary>
        /// Writes one user with person key 7 and user key 70, the matching person row and
        /// membership of group 3. Preferences are set only when given.
        /// </summary>
        protected void StoreUser(string userId, string passwordHash, string preferences = null)
        {
            ApplicationUser au = new ApplicationUser();
            var u = au.APPLICATION_USER.NewAPPLICATION_USERRow();
            u.PERSON_KEY = 7; u.APPLICATION_USER_KEY = 70; u.USERID = userId; u.PASSWORD = passwordHash; u.FILE_SCHEMA = 1;
            if (preferences != null) u.PREFERENCES = preferences;
            au.APPLICATION_USER.AddAPPLICATION_USERRow(u);
            au.PERSON.AddPERSONRow(7, "Ann", null, "Lee", null);
            au.USER_X_USER_GROUP.AddUSER_X_USER_GROUPRow(7, 3);
            au.WriteXml(Path.Combine(Folder, au.DataSetName + ".xml"), System.Data.XmlWriteMode.WriteSchema);
        }

        [Fact]
        public void LogonAcceptsTheRightPasswordAndRefusesAWrongOne()
        {
            // The hash is stored for the upper-case ID. Signing in lower case still matches
            // because the hash ignores the user name's case.
            StoreUser("ANN", PasswordGenerator.GeneratePassword("ANN", "Secret1"));
            RISDataStore store = new RISDataStore();

            SignIn(store, "ann", PasswordGenerator.GeneratePassword("ann", "Secret1"));
            ApplicationUser user = store.logon();
            Assert.Equal("ANN", user.APPLICATION_USER[0].USERID);
            Assert.Equal(1, user.USER_X_USER_GROUP.Count);

            SignIn(store, "ann", PasswordGenerator.GeneratePassword("ann", "secret1"));
            // A wrong password case is refused with a WebException naming 401. An unknown user is
            // refused as well.
            WebException refused = Assert.Throws<WebException>(() => store.logon());
            Assert.Contains("401", refused.Message);
            SignIn(store, "bob", PasswordGenerator.GeneratePassword("bob", "Secret1"));
            Assert.Throws<WebException>(() => store.logon());
        }

        [Fact]
        public void LookupUpdateIsWrittenToTheFolderAndRaisesLookupTableChanged()
        {
            UserGroup groups = new UserGroup();
            groups.USER_GROUP.AddUSER_GROUPRow(1, "Radiologists");
            groups.USER_GROUP.AddUSER_GROUPRow(2, "Clerks");
            groups.WriteXml(Path.Combine(Folder, "UserGroup.xml"), System.Data.XmlWriteMode.WriteSchema);

            // Two stores read the same folder independently.
            RISDataStore writer = new RISDataStore(), other = new RISDataStore();
            // Reading here gives the other store a copy made before the change.
            Assert.Equal("Clerks", ((UserGroup)other.getLookupTable("UserGroup")).USER_GROUP.FindByUSER_GROUP_KEY(2).NAME);
            List<string> seenByWriter = null, seenByOther = null;
            writer.LookupTableChanged += l => seenByWriter = l;
            other.LookupTableChanged += l => seenByOther = l;

            UserGroup ug = (UserGroup)writer.getLookupTable("UserGroup");
            ug.USER_GROUP.FindByUSER_GROUP_KEY(2).NAME = "Front desk";
            ug.USER_GROUP.FindByUSER_GROUP_KEY(1).Delete();
            ug.USER_GROUP.AddUSER_GROUPRow(3, "Technologists");
            // The rename, deletion and addition are written to the folder, and the writer's
            // handler receives the upper-cased table name.
            writer.updateLookupTable(ug);

            Assert.Equal(new[] { "USERGROUP" }, seenByWriter);
            // The other store only raises its event when it checks the lookup control.
            other.getLookupTableControl();
            Assert.Equal(new[] { "USERGROUP" }, seenByOther);
            // A fresh store confirms the file holds the deletion and the rename.
            UserGroup reread = (UserGroup)new RISDataStore().getLookupTable("UserGroup");
            Assert.Null(reread.USER_GROUP.FindByUSER_GROUP_KEY(1));
            Assert.Equal("Front desk", reread.USER_GROUP.FindByUSER_GROUP_KEY(2).NAME);
            // After the control check, the other store returns the added row.
            Assert.Equal("Technologists", ((UserGroup)other.getLookupTable("UserGroup")).USER_GROUP.FindByUSER_GROUP_KEY(3).NAME);
        }
    
        [Fact]
        public void UserPreferencesAreSavedInTheUserAndReadBack()
        {
            StoreUser("ANN", "hash-of-secret");
            RISDataStore store = new RISDataStore();
            SignIn(store, "ann", "hash-of-secret");
            ApplicationUser previous = UserContext.getInstance().userDetail;
            UserContext.getInstance().userDetail = store.logon();
            UserPreferenceContainer upc = UserPreferenceContainer.getInstance();
            upc.FavoriteProtocols = "12,15";
            upc.DocumentZoom = 150;
            upc.RightToLeftSetting = true;
            upc.SavedScanTypeZoom.AddScanDeviceRow("Requisition", "75", "10", "20", "600", "400");
            // Marks modality schedule group 4 as the default, with a filter string.
            upc.UpdateDefaultModalityGroupAndStudyFilters(4, "ORG=1");
            // Writes the preferences into the user record, together with the default group flag.
            upc.saveUserPreferences(false);

            ApplicationUser reread = new RISDataStore().getUserDetailByUserID("ann", true);
            Assert.Equal("Y", reread.USER_X_MOD_SCHED_GROUP.FindByAPPLICATION_USER_KEYMODALITY_SCHEDULE_GROUP_KEY(70, 4).IS_DEFAULT);
            UserPreferencesDS stored = new UserPreferencesDS();
            // PREFERENCES holds UserPreferencesDS XML.
            stored.ReadXml(new StringReader(reread.APPLICATION_USER[0].PREFERENCES));
            Assert.True(stored.GUI[0].RightToLeft);
            // Reloads the singleton from the stored record.
            upc.setStoredDS(reread);
            Assert.Equal("12,15", upc.FavoriteProtocols);
            Assert.Equal(150, upc.DocumentZoom);
            Assert.Equal("75", upc.SavedScanTypeZoom[0].DEFAULT_ZOOM);
            // A preference never set reads as decimal.MinValue.
            Assert.Equal(decimal.MinValue, upc.DefaultPatientClass);
            UserContext.getInstance().userDetail = previous;
        }
    
        [Fact]
        public void AuthLevelIsTheLeastRestrictiveOfTheUsersGroups()
        {
            void Write(System.Data.DataSet ds) => ds.WriteXml(Path.Combine(Folder, ds.DataSetName + ".xml"), System.Data.XmlWriteMode.WriteSchema);
            AuthItem items = new AuthItem();
            items.AUTH_ITEM.AddAUTH_ITEMRow(1, "UI.Misc.Locks.ViewLockHolder", null, 0);
            items.AUTH_ITEM.AddAUTH_ITEMRow(2, "UI.SPS.Protocoling.OverrideProtocolHold", null, 0);
            Write(items);
            AuthLevel levels = new AuthLevel();
            levels.AUTH_LEVEL.AddAUTH_LEVELRow(10, "Hidden");
            levels.AUTH_LEVEL.AddAUTH_LEVELRow(11, "Disabled");
            Write(levels);
            AuthAssignment assigned = new AuthAssignment();
            assigned.AUTH_ASSIGNMENT.AddAUTH_ASSIGNMENTRow(1, 1, 3, 10);
            assigned.AUTH_ASSIGNMENT.AddAUTH_ASSIGNMENTRow(2, 1, 5, 11);
            assigned.AUTH_ASSIGNMENT.AddAUTH_ASSIGNMENTRow(3, 2, 3, 10);
            Write(assigned);
            StoreUser("ANN", "h");
            ApplicationUser previous = UserContext.getInstance().userDetail;
            ApplicationUser user = RISDataStore.getInstance().getUserDetailByUserID("ann", true);
            UserContext.getInstance().userDetail = user;
            RISDataStore.getInstance().getLookupTableControl();

            // Only group 3 applies so far, and the item is Hidden.
            Assert.Equal(AuthLevelEnum.Hidden, AuthorizationManager.GetAuthLevelCurrentUser("UI.Misc.Locks.ViewLockHolder"));
            // Adding group 5 to the in-memory user changes the answer at once to Disabled.
            user.USER_X_USER_GROUP.AddUSER_X_USER_GROUPRow(7, 5);
            Assert.Equal(AuthLevelEnum.Disabled, AuthorizationManager.GetAuthLevelCurrentUser("UI.Misc.Locks.ViewLockHolder"));
            Assert.Equal(AuthLevelEnum.Full, AuthorizationManager.GetAuthLevelCurrentUser("UI.SPS.Protocoling.OverrideProtocolHold"));
            // An item missing from AUTH_ITEM gets Full.
            Assert.Equal(AuthLevelEnum.Full, AuthorizationManager.GetAuthLevelCurrentUser("UI.Not.Secured"));
            // Restored so other tests see the earlier user detail.
            UserContext.getInstance().userDetail = previous;
        }
    }
}
