/*
 * Feeds lookup tables to code that reads the server's settings. Each dataset is written as XML
 * with its schema into a temp folder named by RIS_DATA_FOLDER, and the data store is then asked to
 * reload. Config turns name/value pairs into CONFIGURATION rows. The tests cover how rule-set
 * triggers are mapped from web method names and the containers table, how the VueMotion token is
 * encrypted with the configured key, and how UseExternalReporting chooses between the site setting
 * and each user's own preference. Dispose clears the variable and deletes the folder.
 */
using System;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.Lib;
using Velneto.RISr2.velvoNor;
using Velneto.RISr2.velvoNor.Utils;
using Xunit;

namespace RIS.Tests.Platform
{
    /// <summary>Settings and session state read from the server's lookups (Configuration and others).</summary>
    public class SettingsTests : IDisposable
    {
        private readonly string mFolder = Path.Combine(Path.GetTempPath(), "ris-settings-" + Guid.NewGuid().ToString("N"));

        /// <summary>The configuration change is announced (GUIConfiguration reloads on it); the other tables are only re-read.</summary>
        private void UseLookups(Configuration config, params DataSet[] lookups)
        {
            Directory.CreateDirectory(mFolder);
            Environment.SetEnvironmentVariable("RIS_DATA_FOLDER", mFolder);
            // Each file is named after its DataSetName, here "Configuration.xml" style names, so
            // the store can find each table by that name.
            config.WriteXml(Path.Combine(mFolder, config.DataSetName + ".xml"), XmlWriteMode.WriteSchema);
            // The configuration is written and reloaded on its own first. The other tables are
            // written afterwards and re-read with false.
            RISDataStore.getInstance().getLookupTableControl(true);
            foreach (DataSet ds in lookups)
                ds.WriteXml(Path.Combine(mFolder, ds.DataSetName + ".xml"), XmlWriteMode.WriteSchema);
            RISDataStore.getInstance().getLookupTableControl(false);
        }

        private static Configuration Config(params string[] nameValues)
        {
            Configuration config = new Configuration();
            // Steps through the pairs two at a time: ("A", "1", "B", "2") gives rows A=1 and B=2.
            // An odd count throws when it reads past the last name.
            for (int i = 0; i < nameValues.Length; i += 2)
                config.CONFIGURATION.AddCONFIGURATIONRow(nameValues[i], nameValues[i + 1]);
            return config;
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("RIS_DATA_FOLDER", null);
            if (Directory.Exists(mFolder))
                Directory.Delete(mFolder, true);
        }

        [Fact]
        public void RuleSetsFollowTheConfiguredTriggerAndTheContainersTable()
        {
            RuleSetEventContainers containers = new RuleSetEventContainers();
            containers.RULESET_CONTAINERS.AddRULESET_CONTAINERSRow("Order", "OnSave", "CheckA,CheckB", "Validation");
            containers.RULESET_CONTAINERS.AddRULESET_CONTAINERSRow("Order", "OnSign", null, "Validation");
            // The spaces around "=" and the trailing ";" are tolerated: "SaveOrder = OnSave" still
            // maps to OnSave.
            UseLookups(Config("MapWebMethodToRuleSetTriggerName", "SaveOrder = OnSave;SignOrder=OnSign;"), containers);

            string trigger = RuleSetConfiguration.MapWebMethodToTriggerName("SaveOrder");
            Assert.Equal("OnSave", trigger);
            // A method with no mapping comes back as its own name.
            Assert.Equal("CancelOrder", RuleSetConfiguration.MapWebMethodToTriggerName("CancelOrder"));

            string type = "";
            // The comma list "CheckA,CheckB" is split into two names, and the row's type comes
            // back through the ref argument.
            Assert.Equal(new[] { "CheckA", "CheckB" }, RuleSetConfiguration.GetRuleSetNamesForEvent("Order", trigger, ref type));
            Assert.Equal("Validation", type);
            // A null list gives an empty result, and so does an object with no container row at
            // all.
            Assert.Empty(RuleSetConfiguration.GetRuleSetNamesForEvent("Order", "OnSign"));
            Assert.Empty(RuleSetConfiguration.GetRuleSetNamesForEvent("Visit", "OnSave"));
        }

        [Fact]
        public void VueMotionTokenIsTheParametersEncryptedWithTheConfiguredKey()
        {
            byte[] key = new byte[32];
            // A fixed 32-byte key built from i * 7, so the test can decrypt with the same bytes.
            for (int i = 0; i < key.Length; i++) key[i] = (byte)(i * 7);
            UseLookups(Config("VueMotionEncryptedTokenKey", Convert.ToBase64String(key)));

            string token = new VueMotionHelper().GetEncryptedToken("user=ann&patient=42");

            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                // The test decrypts with a 16-byte IV of zeros and Aes's default mode and padding,
                // so the token only passes if it was made the same way.
                aes.IV = new byte[16];
                // The token is Base64 that has been URL-encoded, so it is URL-decoded before the
                // Base64 decoding.
                byte[] cipher = Convert.FromBase64String(HttpUtility.UrlDecode(token));
                string plain = Encoding.ASCII.GetString(aes.CreateDecryptor().TransformFinalBlock(cipher, 0, cipher.Length));
                // The helper appends session_time. The check stops after the date, so the time
                // part can be anything.
                Assert.StartsWith("user=ann&patient=42&session_time=" + DateTime.Now.ToString("yyyy-MM-dd"), plain);
            }
        }

        [Fact]
        public void ExternalReportingIsTheSiteSettingOrWithPTheUsersPreference()
        {
            ApplicationUser users = new ApplicationUser();
            // ANN (key 1) prefers external reporting and BOB (key 2) does not. Each preference is
            // stored as GUI XML in the user's PREFERENCES column.
            foreach (var u in new[] { new { Key = 1m, Id = "ANN", External = true }, new { Key = 2m, Id = "BOB", External = false } })
            {
                UserPreferencesDS prefs = new UserPreferencesDS();
                var gui = prefs.GUI.NewGUIRow();
                gui.UseExternalReporting = u.External;
                prefs.GUI.AddGUIRow(gui);
                var row = users.APPLICATION_USER.NewAPPLICATION_USERRow();
                row.PERSON_KEY = u.Key; row.APPLICATION_USER_KEY = u.Key; row.USERID = u.Id; row.FILE_SCHEMA = 1;
                row.PREFERENCES = prefs.GetXml();
                users.APPLICATION_USER.AddAPPLICATION_USERRow(row);
            }
            // With "P", each user's own preference decides. Key 3 has no user row and gets false.
            UseLookups(Config("UseExternalReporting", "P"), users);
            Assert.True(ReportingModeHelper.IsExternalReportingUser(1));
            Assert.False(ReportingModeHelper.IsExternalReportingUser(2));
            Assert.False(ReportingModeHelper.IsExternalReportingUser(3));

            // The folder is deleted so the second load starts from a fresh folder.
            Directory.Delete(mFolder, true);
            UseLookups(Config("UseExternalReporting", "Y"), users);
            // With "Y", the site setting applies, so BOB counts as external despite his
            // preference.
            Assert.True(ReportingModeHelper.IsExternalReportingUser(2));
        }
    }
}
