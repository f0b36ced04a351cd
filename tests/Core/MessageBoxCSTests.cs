using System.Drawing;
using System.Windows.Forms;
using Velneto.RISr2.velvoNor.Controls;
using Velneto.RISr2.velvoNor.Utils;
using Xunit;

namespace RIS.Tests.Core
{
    public class MessageBoxCSTests
    {
        [Fact]
        public void ShowReturnsTheButtonPressed()
        {
            DialogResult result = DialogResult.None;
            MessageBoxTests.ShowAndClick(() =>
            {
                result = MessageBoxCS.Show("Delete the report?", "Vue RIS", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, false);
                return null;
            }, "btnNo");
            Assert.Equal(DialogResult.No, result);

            string choice = MessageBoxTests.ShowAndClick(() => MessageBoxCS.Show("Open as", "Vue RIS", false, new[] { "PDF", "Report viewer" }), "btnCancel");
            Assert.Equal("Cancel", choice);
        }

        [Fact]
        public void MirroredUserControlSwapsSidesForARightToLeftUserOnly()
        {
            DesignTime.setRuntime();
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
                f.ShowDialog();
                Assert.Equal(rtl ? 190 : 10, box.Left);
                Assert.Equal(rtl ? 140 : 10, inBox.Left);
            }
            prefs.RightToLeftSetting = false;
        }
    }
}
