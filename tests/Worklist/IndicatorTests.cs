/*
 * Tests the worklist indicator panels against the server replacement that WorklistData.UseFolder
 * points at a temporary data folder. UseIndicatorData writes the indicator sets, groups, icon
 * ranges, a GUI action, a user and a site worklist table to that folder. Each test then builds
 * panels and calls WaitFor, which pumps the UI thread until the count answers arrive. A panel
 * counts as answered once it holds exactly one child WorkListIndicator, and the test asserts on
 * that indicator. Click raises the protected mouse handler so no real input is needed, and every
 * panel shares the one RISDataStore instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.velvoNor.Utils;
using Velneto.RISr2.velvoNor.WorkListIndicators;
using Xunit;

namespace RIS.Tests.Worklist
{
    /// <summary>
    /// WorklistFilterTests is in the same collection, so the two classes never change
    /// RIS_DATA_FOLDER under each other.
    /// </summary>
    [Collection("RIS data folder")]
    public class IndicatorTests
    {
        /// <summary>
        /// Builds a 16x16 PNG filled with one colour; the tests tell icons apart by IndicatorKey,
        /// not by their pixels.
        /// </summary>
        public static byte[] Icon(Color c)
        {
            using (Bitmap b = new Bitmap(16, 16))
            using (MemoryStream ms = new MemoryStream())
            {
                // The inner using ends the drawing before the bitmap is encoded.
                using (Graphics g = Graphics.FromImage(b)) g.Clear(c);
                b.Save(ms, ImageFormat.Png);
                // ToArray copies the bytes out before the stream is disposed.
                return ms.ToArray();
            }
        }

        /// <summary>Role 5 watches "Unread studies" (icons for 0, 1-3 and 4 or more rows); person 77 watches
        /// "My drafts" filtered on its DICTATED_BY column. The server holds 3 unread rows in section 1, 1 in
        /// section 2, and drafts dictated by 77 (two) and 78 (one). Role 6 watches "My drafts" unfiltered.</summary>
        public static void UseIndicatorData()
        {
            IndicatorSet ind = new IndicatorSet();
            // Set 1 belongs to role 5 only, because its person key is nulled; set 2 is the
            // reverse, person 77 with no user group.
            ind.INDICATOR_SET.AddINDICATOR_SETRow(1, 5, -1).SetPERSON_KEYNull();
            ind.INDICATOR_SET.AddINDICATOR_SETRow(2, -1, 77).SetUSER_GROUP_KEYNull();
            ind.INDICATOR_SET.AddINDICATOR_SETRow(3, 6, -1).SetPERSON_KEYNull();
            // The 12 in group 20 is the WORKLIST_COLUMN key of DICTATED_BY_PERSON_KEY in Spec,
            // which limits that group to the user's own rows; groups 10 and 30 have it nulled and
            // count every row.
            ind.INDICATOR_GROUP.AddINDICATOR_GROUPRow(10, 1, 1, 100, 1, -1).SetUSER_SPECIFIC_COLUMN_KEYNull();
            ind.INDICATOR_GROUP.AddINDICATOR_GROUPRow(20, 2, 1, 100, 2, 12);
            ind.INDICATOR_GROUP.AddINDICATOR_GROUPRow(30, 3, 1, 100, 2, -1).SetUSER_SPECIFIC_COLUMN_KEYNull();
            // Group 10 ranges run 0..0 green, 1..3 yellow and 4 and up red, where a null MAX_VALUE
            // leaves the range open; so 3 unread rows pick 102 and 4 pick 103.
            ind.INDICATOR.AddINDICATORRow(101, 10, 0, 0, Icon(Color.Green));
            ind.INDICATOR.AddINDICATORRow(102, 10, 1, 3, Icon(Color.Yellow));
            ind.INDICATOR.AddINDICATORRow(103, 10, 4, -1, Icon(Color.Red)).SetMAX_VALUENull();
            ind.INDICATOR.AddINDICATORRow(201, 20, 1, -1, Icon(Color.Blue)).SetMAX_VALUENull();
            ind.INDICATOR.AddINDICATORRow(301, 30, 1, -1, Icon(Color.Blue)).SetMAX_VALUENull();
            GuiScreenDetail gui = new GuiScreenDetail();
            // Clicking a group with action 100 is expected to give "WL=Unread;SORT=NAME", the SORT
            // item of the third string taking the place of the one in the second.
            gui.GUI_ACTION.AddGUI_ACTIONRow(100, "OpenWorklist", "WL=Unread;SORT=DATE", "SORT=NAME", "Y", "Y", "Open");

            DataSet server = new DataSet("SiteWorklist");
            DataTable t = server.Tables.Add("SITE_WORKLIST");
            t.Columns.Add("WORKLIST_NAME");
            t.Columns.Add("SECTION_CODE", typeof(decimal));
            t.Columns.Add("DICTATED_BY_PERSON_KEY", typeof(decimal));
            foreach (var r in new object[][] { new object[] { "Unread studies", 1m, null }, new object[] { "Unread studies", 1m, null },
                new object[] { "Unread studies", 1m, null }, new object[] { "Unread studies", 2m, null }, new object[] { "My drafts", 1m, 77m },
                new object[] { "My drafts", 2m, 77m }, new object[] { "My drafts", 1m, 78m } })
                t.Rows.Add(r[0], r[1], r[2] ?? DBNull.Value);

            ApplicationUser au = new ApplicationUser();
            var u = au.APPLICATION_USER.NewAPPLICATION_USERRow();
            // USERID "ANN" is the name the user panels show in their tooltips.
            u.PERSON_KEY = 77; u.APPLICATION_USER_KEY = 770; u.USERID = "ANN"; u.PASSWORD = "x"; u.FILE_SCHEMA = 1;
            u.PREFERENCES = "<UserPreferencesDS><GUI /></UserPreferencesDS>";
            au.APPLICATION_USER.AddAPPLICATION_USERRow(u);
            // The lookup sets go at the top of the folder and the SiteWorklist set goes under
            // Server/; the runtime flag and user context are set afterwards for the panels to
            // read.
            WorklistData.UseFolder(new DataSet[] { ind, WorklistData.Spec(), gui, au, new ResourceRole(), new OrganizationStructure() }, server);
            DesignTime.setRuntime();
            UserContext.getInstance().userDetail = au;
        }

        /// <summary>Pumps the UI thread (where the count answers arrive) until the condition holds.</summary>
        public static void WaitFor(Func<bool> done)
        {
            // Waits at most ten seconds; the final assert fails the test when the condition never
            // held.
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!done() && DateTime.Now < end)
            {
                // DoEvents runs the queued count callbacks, which are delivered on this thread.
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            Assert.True(done());
        }

        public static void Click(Control c)
        {
            // OnMouseClick is protected, so it is invoked by reflection with a left click at (5,
            // 5).
            typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
        }

        static WorkListIndicator Shown(Control panel)
        {
            // Returns null while the panel has no child, or more than one.
            return panel.Controls.Count == 1 ? (WorkListIndicator)panel.Controls[0] : null;
        }

        [Fact]
        public void RolePanelShowsTheIconWhoseRangeHoldsTheServerCountAndRaisesTheClickedAction()
        {
            UseIndicatorData();
            // Role key "5" and section 1 give 3 unread rows, which fall in the 1..3 range of
            // indicator 102.
            WorklistIndicatorPanel panel = new WorklistIndicatorPanel("5", 1);
            WaitFor(() => Shown(panel) != null);
            Assert.Equal("102", Shown(panel).IndicatorKey);
            Assert.Equal("Unread studies : 3 rows", Shown(panel).ToolTip);

            // Passing -1 counts every section: 3 + 1 = 4 rows, which moves the panel to red
            // indicator 103.
            panel.refreshWorklistIndicatorPanel(-1);
            WaitFor(() => Shown(panel).IndicatorKey == "103");
            Assert.Equal("Unread studies : 4 rows", Shown(panel).ToolTip);

            List<string> action = null;
            panel.WorklistIndicatorGroupClickedEvent += (s, e) => { Assert.Same(panel, s); action = e.RisAction; };
            Click(Shown(panel));
            Assert.Equal(new[] { "OpenWorklist", "WL=Unread;SORT=NAME" }, action);

            // Panels of two sections wait for their counts at once; each shows its own section's.
            WorklistIndicatorPanel second = new WorklistIndicatorPanel("5", 2);
            WorklistIndicatorPanel first = new WorklistIndicatorPanel("5", 1);
            WaitFor(() => Shown(first) != null && Shown(second) != null);
            Assert.Equal("Unread studies : 3 rows", Shown(first).ToolTip);
            Assert.Equal("Unread studies : 1 rows", Shown(second).ToolTip);
        }

        [Fact]
        public void UserPanelCountsOnlyTheUsersRows()
        {
            UseIndicatorData();
            // A null section counts 77's drafts in both sections: 2 rows.
            UserWorklistIndicatorPanel panel = new UserWorklistIndicatorPanel(77, null);
            Assert.True(panel.HasUserWorklistIndicators);
            WaitFor(() => Shown(panel) != null);
            Assert.Equal("My drafts for ANN: 2 rows", Shown(panel).ToolTip);
            // No indicator set names person 78 yet, so this panel has nothing to show.
            Assert.False(new UserWorklistIndicatorPanel(78, null).HasUserWorklistIndicators);

            // Panels waiting at once each take their own answer: 77's in all sections and in section 1, and role 6's
            // (sent once the section 1 answer is in) beside them.
            UserWorklistIndicatorPanel all = new UserWorklistIndicatorPanel(77, null), first = new UserWorklistIndicatorPanel(77, 1);
            System.Threading.Thread.Sleep(500);
            WorklistIndicatorPanel role = new WorklistIndicatorPanel("6", 1);
            WaitFor(() => Shown(all) != null && Shown(first) != null && Shown(role) != null);
            Assert.Equal("My drafts for ANN: 2 rows", Shown(all).ToolTip);
            // 77 has 1 draft in section 1, and role 6's unfiltered count there is 2, covering the
            // rows of both 77 and 78.
            Assert.Equal("My drafts for ANN: 1 rows", Shown(first).ToolTip);
            Assert.Equal("My drafts : 2 rows", Shown(role).ToolTip);

            // Updated to user 78 (given 77's set here), the panel counts 78's rows.
            ((IndicatorSet)RISDataStore.getInstance().getLookupTable("IndicatorSet")).INDICATOR_SET.FindByINDICATOR_SET_KEY(2).PERSON_KEY = 78;
            // The set in the lookup table was changed in place, so the update finds it for 78,
            // whose one draft gives 1 row.
            all.updateUserWorklistIndicatorPanel(78, -1);
            WaitFor(() => Shown(all) != null);
            Assert.Equal("My drafts for ANN: 1 rows", Shown(all).ToolTip);

            // Disposing its form lets go of the data store's event.
            Form form = new Form();
            form.Controls.Add(all);
            form.Dispose();
            // Reads the data store's private event field; the test passes only if none of its
            // handlers still targets the disposed panel.
            var handlers = (Delegate)typeof(ServiceWse).GetField("getSiteWorklistsCountCompleted", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(RISDataStore.getInstance());
            Assert.DoesNotContain(handlers.GetInvocationList(), d => d.Target == all);
        }

        [Fact]
        public void CountAnswerLogsTheWholeRoundTrip()
        {
            UseIndicatorData();
            // Attaches a memory appender to the "VSDebug" logger in the panel assembly's
            // repository; Configured is set so that log4net actually emits the events.
            var log = (log4net.Repository.Hierarchy.Logger)log4net.LogManager.GetLogger(typeof(WorklistIndicatorPanel).Assembly, "VSDebug").Logger;
            var mem = new log4net.Appender.MemoryAppender();
            log.AddAppender(mem);
            log.Level = log4net.Core.Level.Debug;
            log.Hierarchy.Configured = true;
            try
            {
                WorklistIndicatorPanel panel = new WorklistIndicatorPanel("5", 1);
                // The answer is left unhandled for 1300 ms before pumping starts, so every logged
                // duration should be at least that long.
                System.Threading.Thread.Sleep(1300);
                WaitFor(() => Shown(panel) != null);
                // Panels of earlier tests still listen to the shared data store, and log the answer too.
                var took = mem.GetEvents().Select(e => e.RenderedMessage).Where(m => m.StartsWith("WorklistsCount response took")).ToList();
                Assert.NotEmpty(took);
                // Takes the fourth word of each message, strips "ms" and checks it lies between
                // 1300 and 9999.
                Assert.All(took, m => Assert.InRange(long.Parse(m.Split(' ')[3].Replace("ms", "")), 1300, 9999));
            }
            finally
            {
                log.RemoveAppender(mem);
                // A null level makes the logger inherit its level again, so later tests stop
                // logging at Debug.
                log.Level = null;
            }
        }
    }
}
