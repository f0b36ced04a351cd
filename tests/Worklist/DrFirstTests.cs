/*
 * Checks the worklist panel of prescription indicators: data sets in the data folder define user
 * groups and per-user notifications, the panel fills its indicators in the background, and a click
 * on an indicator opens a modal page window. The test polls until the indicators appear, inspects
 * the popup from an Application.Idle handler, and reads the page file that the server writes.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.velvoNor.Utils;
using Velneto.RISr2.velvoNor.WorkListIndicators;
using Xunit;

namespace RIS.Tests.Worklist
{
    [Collection("RIS data folder")]
    public class DrFirstTests
    {
        /// <summary>Group 3 is "Physicians"; ann has 2 prescriptions to sign, 1 pending and 2 refill requests.</summary>
        static string UseDrFirstData()
        {
            UserGroup groups = new UserGroup();
            groups.USER_GROUP.AddUSER_GROUPRow(3, "Physicians");
            groups.USER_GROUP.AddUSER_GROUPRow(4, "Clerks");
            DataSet server = new DataSet("DrFirstNotifications");
            DataTable t = server.Tables.Add("NOTIFICATION");
            t.Columns.Add("USERID");
            t.Columns.Add("TYPE");
            // The first user has two rows to sign, one pending and two refills; the other user's
            // single refill must not count.
            foreach (string type in new[] { "rx_need_signing", "rx_need_signing", "rx_pending", "refill", "refill" })
                t.Rows.Add("ann", type);
            t.Rows.Add("bob", "refill");
            string folder = WorklistData.UseFolder(new DataSet[] { groups }, server);
            DesignTime.setRuntime();
            return folder;
        }

        [Fact]
        public void PhysicianSeesPrescriptionAndRefillCountsAndTheClickOpensThePortalPage()
        {
            string folder = UseDrFirstData();
            // The user name is given in upper case while the data uses lower case, and role "3" is
            // the Physicians group.
            DrFirstIndicatorPanel panel = new DrFirstIndicatorPanel("ANN", "Physicians,Nurses", "3", 640, 480);
            IndicatorTests.WaitFor(() => panel.Controls.Count == 2);
            // The 3 prescriptions are the two to sign plus the one pending.
            Assert.Equal("num of Prescriptions: 3", ((WorkListIndicator)panel.Controls["NumOfPrescriptions"]).ToolTip);
            Assert.Equal("num of renewal requests: 2", ((WorkListIndicator)panel.Controls["numOfRenewalRequests"]).ToolTip);

            // The click opens a modal window whose browser is sent to the portal page the server gives.
            string page = Path.Combine(folder, "Server", "DrFirst", "ann_RefillRequests.html");
            string title = null;
            Size gap = Size.Empty;
            EventHandler idle = null;
            // Runs while the modal popup's message loop is idle: it waits until the popup is open
            // and the page file exists, records the title and the gap between the window size and
            // the browser size, detaches itself and closes the popup so that the click returns.
            idle = (s, e) =>
            {
                Form popup = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (popup == null || !File.Exists(page)) return;
                title = popup.Text;
                gap = popup.Size - popup.Controls.OfType<WebBrowser>().Single().Size;
                Application.Idle -= idle;
                popup.Close();
            };
            Application.Idle += idle;
            IndicatorTests.Click(panel.Controls["numOfRenewalRequests"]);
            Assert.Equal("Refill Requests", title);
            // Splitting on <li> yields one more part than there are items, which gives 2 items,
            // one for each refill.
            Assert.Equal(2, File.ReadAllText(page).Split(new[] { "<li>" }, StringSplitOptions.None).Length - 1);
            Assert.Equal(new Size(15, 83), gap);

            // With no size given the popup keeps its own, and the browser fills it above the Close button all the same.
            DrFirstIndicatorPanel unsized = new DrFirstIndicatorPanel("ANN", "Physicians,Nurses", "3", 0, 0);
            IndicatorTests.WaitFor(() => unsized.Controls.Count == 2);
            Application.Idle += idle;
            IndicatorTests.Click(unsized.Controls["numOfRenewalRequests"]);
            Assert.Equal(new Size(15, 83), gap);

            // A role outside the named groups shows nothing.
            panel.refreshDrFirstIndicatorPanel("4");
            IndicatorTests.WaitFor(() => panel.Controls.Count == 0);
        }
    }
}
