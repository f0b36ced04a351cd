/*
 * Checks that registering a form applies the logged-in user's authorization levels to its
 * controls, matched by each control's AccessibleName. It also checks that controls the manager has
 * seen stay listed in the GC tracker after they are disposed. The constructor writes the items,
 * levels and assignments into the data folder, logs in a group-3 user and shows an orders form
 * with three controls for the tests to register.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.velvoNor.Login;
using Xunit;

namespace RIS.Tests.Login
{
    /// <summary>Group 3 (ANN's) may not use Delete, see Notes or open Admin; Print is not secured.</summary>
    [Collection("RIS data folder")]
    public class AuthorizationTests : LoginData
    {
        private readonly Form orders = new Form { Name = "Orders" };
        private readonly Button delete = new Button { Name = "btnDelete", AccessibleName = "UI.Orders.Delete" };
        private readonly TextBox notes = new TextBox { AccessibleName = "UI.Orders.Notes" };
        private readonly Button print = new Button { AccessibleName = "UI.Orders.Print" };

        public AuthorizationTests()
        {
            Store(Table(new AuthItem(), "AUTH_ITEM", "AUTH_ITEM_KEY,NAME", 1m, "UI.Orders.Delete", 2m, "UI.Orders.Notes", 3m, "UI.Admin", 4m, "UI.Orders.Print"));
            Store(Table(new AuthLevel(), "AUTH_LEVEL", "AUTH_LEVEL_KEY,NAME", 1m, "Full", 2m, "Disabled", 3m, "Hidden"));
            // Rows of four values: item 1 (Delete) gets level 2 Disabled, items 2 (Notes) and 3
            // (Admin) get level 3 Hidden, and item 4 (Print) gets level 1 Full, all for group 3.
            Store(Table(new AuthAssignment(), "AUTH_ASSIGNMENT", "AUTH_ASSIGNMENT_KEY,AUTH_ITEM_KEY,USER_GROUP_KEY,AUTH_LEVEL_KEY", 1m, 1m, 3m, 2m, 2m, 2m, 3m, 3m, 3m, 3m, 3m, 3m, 4m, 4m, 3m, 1m));
            LogIn("ann", "Secret1");
            orders.Controls.AddRange(new Control[] { delete, notes, print });
            orders.Show();
        }

        [Fact]
        public void RegisterAppliesTheUsersAuthLevelsAndRefusesAHiddenForm()
        {
            // The delete button is matched by its AccessibleName, not by its control Name.
            AuthorizationManager.Register(orders);
            Assert.False(delete.Enabled);
            Assert.False(notes.Visible);
            Assert.True(print.Enabled && print.Visible);
            delete.Enabled = true;   // the level holds while the form lives
            // Turning the button back on does not stick.
            Assert.False(delete.Enabled);

            Form admin = new Form { AccessibleName = "UI.Admin", Text = "Admin" };
            var seen = Dialogs.Answer(() =>
            {
                admin.Show();
                AuthorizationManager.Register(admin);
                // Pumps messages for at most 20 rounds of 20 ms, about 400 ms, until the refused
                // form is disposed, so its message box comes up and is answered inside the action.
                for (int i = 0; i < 20 && !admin.IsDisposed; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
            });
            Assert.Contains("You do not have permissions to view this screen.", seen.Single());
            Assert.True(admin.IsDisposed);
        }

        [Fact]
        public void DisposedControlStillReferencedShowsInTheGCTracker()
        {
            AuthorizationManager.Register(orders);
            orders.Dispose();
            // With true, the tracker lists disposed controls that are still referenced, and the
            // disposed delete button is among them; with false, it is not.
            Assert.Contains(GCTracker.getGuiObjectsNoGCed(true).Values.Cast<string>(), s => s.Contains("ctrname: btnDelete"));
            Assert.DoesNotContain(GCTracker.getGuiObjectsNoGCed(false).Values.Cast<string>(), s => s.Contains("ctrname: btnDelete"));

            using (var details = new GCTracker.GCTrackerDetails())
            {
                details.Show();
                var listed = (ListBox)details.Controls[0];
                Assert.Contains(listed.Items.Cast<string>(), s => s.EndsWith(".Button"));
                // Double-clicking an object searches what still refers to it (fields of every kind, pointers too).
                listed.SelectedIndex = listed.Items.Cast<string>().ToList().FindIndex(s => s.EndsWith(".Button"));
                // OnDoubleClick is protected, so it is invoked by reflection to act as a
                // double-click on the selected row.
                typeof(Control).GetMethod("OnDoubleClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(listed, new object[] { EventArgs.Empty });
                Assert.Contains(((ListBox)details.Controls[1]).Items.Cast<string>(), s => s.Contains("pathToField: Button."));
            }
            // Keeps the button referenced through the checks above, since the tracker lists only
            // objects that have not been collected.
            GC.KeepAlive(delete);
        }
    }
}
