/*
 * Shows the management report tree browser in two modes. In user mode it lists only reports linked
 * to the user's groups, and in admin mode it shows every report of the user's file schema with its
 * locks. Each test builds a fresh browser over the data folder from ReportsData.LogOn. The tests
 * check the order of folders and reports, the menu translation, the naming of added reports and
 * folders, and deleting. Dialogs answers the confirmation boxes that delete raises by clicking
 * their buttons from a timer.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using Velneto.RISr2.velvoNor.Controls;
using Velneto.RISr2.velvoNor.Utils;
using Xunit;
using Id = Velneto.RISr2.velvoNor.Controls.BaseManagementReportBrowser.NodeIdentifier;

namespace RIS.Tests.Reports
{
    public class ReportTreeTests : ReportsTest
    {
        /// <summary>
        /// Node captions in the order the collection holds them, so the assertions also check sort
        /// order.
        /// </summary>
        internal static string[] Texts(TreeNodesCollection nodes) { return nodes.Cast<UltraTreeNode>().Select(n => n.Text).ToArray(); }

        /// <summary>
        /// Every call logs on again, so each browser reads a new data folder and no test sees rows
        /// another one added.
        /// </summary>
        private static BaseManagementReportBrowser Browser(bool userMode)
        {
            ReportsData.LogOn();
            var b = new BaseManagementReportBrowser { UserMode = userMode, Dock = DockStyle.Fill };
            var form = new Form();
            form.Controls.Add(b);
            form.Show(); // Load fills the tree
            return b;
        }

        [Fact]
        public void UserModeShowsTheReportsOfTheUsersGroupsFoldersFirst()
        {
            var b = Browser(true);
            // Only Zeta (2) and Alpha (3) are linked to group 3. Admin holds nothing else the user
            // may see, Audit is an empty folder, and Other belongs to schema 2, so none of them
            // show.
            Assert.Equal(new[] { "Finance", "Zeta" }, Texts(b.ultraTree1.Nodes));
            Assert.Equal(new[] { "Alpha" }, Texts(b.GetNodeByKey(Id.Folder, 1).Nodes));
            // In user mode Zeta counts as unlocked, even though person 800 holds its file.
            Assert.False(b.IsNodeLocked(b.GetNodeByKey(Id.Report, 2)));
            // The dataset the browser exposes must be the same instance registered under
            // MANAGEMENT_REPORTS, so edits through either one reach the other.
            Assert.Same(b.ReportsDataset, b.Datasets["MANAGEMENT_REPORTS"]);

            // The menu texts are translated once, not again on each later layout (translated as
            // at run time, marked by deLocalize).
            var add = (ToolStripMenuItem)typeof(BaseTreeViewBrowser).GetField("addToolStripMenuItem", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(b);
            // The private menu item is taken from the base class by reflection, and its caption is
            // recorded before the extra layout.
            string text = add.Text;
            // DesignTime keeps a private static flag; it is forced to false so the run-time
            // translation path runs during PerformLayout.
            FieldInfo designTime = typeof(DesignTime).GetField("mDesignTime", BindingFlags.Static | BindingFlags.NonPublic);
            // The old value is kept so the finally block can restore it for the tests that follow.
            object wasDesignTime = designTime.GetValue(null);
            designTime.SetValue(null, false);
            UserPreferenceContainer.getInstance().deLocalize = true;
            try { b.PerformLayout(); }
            finally
            {
                // Both static settings are restored even if the layout throws, because other tests
                // share them.
                UserPreferenceContainer.getInstance().deLocalize = false;
                designTime.SetValue(null, wasDesignTime);
            }
            Assert.Equal(text, add.Text);
        }

        [Fact]
        public void AdminModeShowsTheSchemaLocksAndAddsUniqueNames()
        {
            var b = Browser(false);
            // Folders sort before reports at each level, so Admin and Finance come ahead of the
            // report Zeta. For the same reason Audit comes before Alpha inside Finance.
            Assert.Equal(new[] { "Admin", "Finance", "Zeta" }, Texts(b.ultraTree1.Nodes));
            Assert.Equal(new[] { "Audit", "Alpha" }, Texts(b.GetNodeByKey(Id.Folder, 1).Nodes));
            // zeta.rpt is locked by another person, alpha.rpt by the user himself.
            Assert.True(b.IsNodeLocked(b.GetNodeByKey(Id.Report, 2)));
            Assert.False(b.IsNodeLocked(b.GetNodeByKey(Id.Report, 3)));

            // A report added beside the root report Zeta goes at the root; names clash ignoring case.
            b.ActiveNode = b.GetNodeByKey(Id.Report, 2);
            b.AddReportNode("ZETA", "zeta2.rpt");
            // The new report is the only row in the Added state, so Single finds it.
            var added = b.ReportsDataset.MANAGEMENT_REPORTS.Single(r => r.RowState == System.Data.DataRowState.Added);
            // "ZETA" clashes with the sibling "Zeta" ignoring case, so the browser appends " 1" to
            // the name.
            Assert.Equal("ZETA 1", added.NODE_NAME);
            Assert.True(added.IsPARENT_REPORT_NODE_KEYNull());
            // Reports have REPORT_TYPE 1 and folders 0, the same values ReportsData.Node uses.
            Assert.Equal(1m, added.REPORT_TYPE);

            // Folders added under Finance (the parent of the active report Alpha).
            b.ActiveNode = b.GetNodeByKey(Id.Report, 3);
            b.ActiveNode.Selected = true;
            b.FolderToolStripMenuItem_Click(null, EventArgs.Empty);
            // Alpha is made active and selected again, so the second folder is placed from Alpha
            // exactly as the first was.
            b.ActiveNode = b.GetNodeByKey(Id.Report, 3);
            b.ActiveNode.Selected = true;
            b.FolderToolStripMenuItem_Click(null, EventArgs.Empty);
            var folders = b.ReportsDataset.MANAGEMENT_REPORTS.Where(r => r.RowState == System.Data.DataRowState.Added && r.REPORT_TYPE == 0).ToList();
            // The second new folder clashes with "New Folder" and is given the next suffix, 1.
            Assert.Equal(new[] { "New Folder", "New Folder 1" }, folders.Select(f => f.NODE_NAME));
            // Both folders go under Finance (key 1), Alpha's parent, and not under the report
            // Alpha itself.
            Assert.All(folders, f => Assert.Equal(1m, f.PARENT_REPORT_NODE_KEY));

            var folder = b.GetNodeByKey(Id.Folder, folders[0].REPORT_NODE_KEY);
            Assert.True(b.IsNameUnique(folder));
            // "audit" differs from the sibling folder Audit only in case, and that still counts as
            // a clash.
            folder.Text = "audit";
            Assert.False(b.IsNameUnique(folder));
        }

        [Fact]
        public void DeletingALeafDropsItsRowAndGroupLinks()
        {
            var b = Browser(false);
            b.ActiveNode = b.GetNodeByKey(Id.Report, 5); // Beta, linked to group 9
            // The answer is armed before the delete because the confirmation box blocks until one
            // of its buttons is clicked.
            Dialogs.Answer("Yes");
            b.DeleteToolStripMenuItem_Click(null, EventArgs.Empty);
            Assert.Null(b.GetNodeByKey(Id.Report, 5));
            // A deleted row throws on reads of its current values, so the key is read from the
            // Original version.
            Assert.Equal(System.Data.DataRowState.Deleted, b.ReportsDataset.MANAGEMENT_REPORTS.Rows.Cast<System.Data.DataRow>().Single(r => (decimal)r["REPORT_NODE_KEY", System.Data.DataRowVersion.Original] == 5).RowState);
            // Beta's only group link, to group 9, goes with it.
            Assert.Empty(b.ReportsDataset.MANAGMNT_REPORTS_X_USER_GROUP.Select("REPORT_KEY = 5"));

            // A folder that still holds items is refused.
            b.ActiveNode = b.GetNodeByKey(Id.Folder, 1);
            // Finance still holds Alpha and Audit, so delete only shows a message, which is
            // answered with OK.
            Dialogs.Answer("OK");
            b.DeleteToolStripMenuItem_Click(null, EventArgs.Empty);
            Assert.NotNull(b.GetNodeByKey(Id.Folder, 1));
        }
    }

    /// <summary>Answers the next message box by clicking its button with the given text, as the user would.</summary>
    internal static class Dialogs
    {
        /// <summary>
        /// The caller must arm this before the call that opens the box. Once started, the timer
        /// keeps ticking every 200 ms until a matching button turns up.
        /// </summary>
        public static void Answer(string button)
        {
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // OpenForms is copied to a list because clicking a button can close a form while
                // the loop is still running.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    foreach (Button btn in f.Controls.OfType<Button>())
                        if (btn.Text.Replace("&", "") == button) { timer.Stop(); timer.Dispose(); btn.PerformClick(); return; }
            };
            // The button text is compared with '&' removed, since '&' only marks the mnemonic
            // letter in the caption. The timer stops before the click, so each call answers a
            // single box.
            timer.Start();
        }
    }
}
