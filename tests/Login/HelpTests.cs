/*
 * Checks context help. A control with no context id of its own uses its parent form's id. The help
 * folder comes from the HelpFilesLocation configuration entry. An empty folder gives a message,
 * and a filled folder opens a topic window without any dialog.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.velvoNor.ContextSensitiveHelp;
using Xunit;

namespace RIS.Tests.Login
{
    [Collection("RIS data folder")]
    public class HelpTests : LoginData
    {
        [Fact]
        public void HelpFindsTheContextIdUpTheParentsAndReportsAnEmptyHelpFolder()
        {
            // The save button's CONTEXT_ID is null, so its help must come from the form's id,
            // 2201.
            Store(Table(new AuthItem(), "AUTH_ITEM", "AUTH_ITEM_KEY,NAME,CONTEXT_ID", 1m, "UI.Orders", 2201m, 2m, "UI.Orders.Save", null));
            LogIn("ann", "Secret1");
            string help = Directory.CreateDirectory(Path.Combine(Folder, "WebHelp")).FullName;
            Configuration cfg = (Configuration)RISDataStore.getInstance().getLookupTable("Configuration");
            Table(cfg, "CONFIGURATION", "NAME,VALUE", "HelpFilesLocation", help);
            // Saves the changed configuration through the data store, so the help code reads the
            // new folder.
            RISDataStore.getInstance().updateLookupTable(cfg);

            Form orders = new Form { AccessibleName = "UI.Orders" };
            Button save = new Button { AccessibleName = "UI.Orders.Save" };
            orders.Controls.Add(save);
            orders.Show();
            var seen = Dialogs.Answer(() => new ContextHelp().getHelpForActiveControl(save));
            Assert.Contains("The folder is empty.", seen.Single());
            Assert.Contains("serviceportal.example", seen.Single());

            File.WriteAllText(Path.Combine(help, "index.htm"), "<html><body>Orders</body></html>");
            // With index.htm in place, no dialog comes up; instead, a window whose title holds the
            // context id opens.
            Assert.Empty(Dialogs.Answer(() => new ContextHelp().getHelpForActiveControl(save)));
            Form topic = Application.OpenForms.Cast<Form>().Single(f => f.Text.Contains("2201"));
            // The topic address is the index page, with the context id in its fragment.
            Assert.EndsWith("/WebHelp/index.htm#context-id=2201", topic.Controls[0].Text);

            Form other = new Form { AccessibleName = "UI.Other" };
            other.Show();
            Assert.Empty(Dialogs.Answer(() => new ContextHelp().getHelpForActiveControl(other)));   // no context id: no help
        }
    }
}
