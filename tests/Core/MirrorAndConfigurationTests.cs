/*
 * Checks that MirroredUserControl flips child positions only when the right-to-left preference is
 * on. Also checks that GUIConfiguration reads typed settings, defaults and a bad-number warning
 * from a Configuration lookup file placed in a temp RIS_DATA_FOLDER. Both rely on singletons and
 * an environment variable, which the tests restore when done.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Velneto.RISr2.Configuration;
using Velneto.RISr2.velvoNor.Controls;
using Velneto.RISr2.velvoNor.Utils;
using Xunit;

namespace RIS.Tests.Core
{
    /// <summary>
    /// Sharing this collection stops parallel runs with other classes that set RIS_DATA_FOLDER.
    /// </summary>
    [Collection("RIS data folder")]
    public class MirrorAndConfigurationTests
    {
        [Fact]
        public void MirroredUserControlSwapsSidesForARightToLeftUserOnly()
        {
            UserPreferenceContainer prefs = UserPreferenceContainer.getInstance();
            foreach (bool rtl in new[] { true, false })
            {
                prefs.RightToLeftSetting = rtl;
                MirroredUserControl uc = new MirroredUserControl { Size = new Size(400, 200) };
                GroupBox box = new GroupBox { Location = new Point(10, 10), Size = new Size(200, 100) };
                Button inBox = new Button { Location = new Point(10, 20), Size = new Size(50, 23) };
                box.Controls.Add(inBox);
                uc.Controls.Add(box);
                Form f = new Form { ClientSize = new Size(400, 200) };
                f.Controls.Add(uc);
                f.Shown += (s, e) => f.Close();
                // Showing the form and closing it from Shown lets the control lay out and mirror
                // its children once.
                f.ShowDialog();
                // Mirroring maps left to width minus left minus control width. For the box this is
                // 400 − 10 − 200 = 190. For the button inside the box it is 200 − 10 − 50 = 140.
                Assert.Equal(rtl ? 190 : 10, box.Left);
                Assert.Equal(rtl ? 140 : 10, inBox.Left);
            }
            // Reset so later tests see the left-to-right default.
            prefs.RightToLeftSetting = false;
        }

        [Fact]
        public void GUIConfigurationReadsTheSettingsOfTheConfigurationLookup()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ris-config-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Velneto.RISr2.Datastore.WebReference.Configuration config = new Velneto.RISr2.Datastore.WebReference.Configuration();
            config.CONFIGURATION.AddCONFIGURATIONRow("PasswordMinLength", "8");
            config.CONFIGURATION.AddCONFIGURATIONRow("UseExternalReporting", "P");
            config.CONFIGURATION.AddCONFIGURATIONRow("SUMS", "y");
            config.CONFIGURATION.AddCONFIGURATIONRow("TabsTitleContent", "ID");
            // A non-numeric value, used to test the fallback when reading warning days.
            config.CONFIGURATION.AddCONFIGURATIONRow("PasswordWarningDays", "soon");
            config.WriteXml(Path.Combine(folder, config.DataSetName + ".xml"), System.Data.XmlWriteMode.WriteSchema);
            Environment.SetEnvironmentVariable("RIS_DATA_FOLDER", folder);
            try
            {
                GUIConfiguration c = GUIConfiguration.getInstance();
                Assert.Equal(8, c.PasswordMinLength);
                Assert.Equal("P", c.UseExternalReporting);
                // A lower-case y is read as true.
                Assert.True(c.SUMS);
                Assert.Equal(SystemConfiguration.TabsTitleContentType.ID, c.TabsTitleContent);
                // Settings absent from the file fall back to defaults: "N" here, and a space for
                // the char read below.
                Assert.Equal("N", c.AllowSideBySideReporting);
                Assert.Equal(' ', c.getChar("PreferPrimaryPatientIdOverFirstPatientId"));
                int warningDays = -1;
                // Reading the bad value shows a modal box, which ShowAndClick dismisses through
                // btnOk. The property then yields 0.
                MessageBoxTests.ShowAndClick(() => { warningDays = c.PasswordWarningDays; return null; }, "btnOk");
                Assert.Equal(0, warningDays);
            }
            finally
            {
                Environment.SetEnvironmentVariable("RIS_DATA_FOLDER", null);
                Directory.Delete(folder, true);
            }
        }
    }
}
