/*
 * Drives modal message boxes from within tests. A WinForms Timer polls Application.OpenForms until
 * the modal box is up, then clicks or reads its controls so the blocking Show call returns. The
 * tests cover the returned DialogResult or chosen radio text, the text shown for a server error,
 * the layout of custom buttons, and icon enum values. ShowAndClick is reused by
 * MirrorAndConfigurationTests.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Utils.MessageBoxExLib;
using Velneto.RISr2.velvoNor.Controls;
using Xunit;

namespace RIS.Tests.Core
{
    public class MessageBoxTests
    {
        /// <summary>Shows the box and, once it is up, clicks the named control of it.</summary>
        internal static string ShowAndClick(Func<string> show, params string[] clicks)
        {
            Form shown = null;
            // A Forms Timer ticks on the message loop that the modal dialog runs, so Tick fires
            // while show() is blocked and can safely touch the dialog's controls.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // The form must be modal, visible and hold the first named control as a direct
                // child, which keeps other open forms from matching.
                shown = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible && f.Controls.Find(clicks[0], false).Length > 0);
                if (shown == null)
                    return;
                // Stopping before clicking keeps a later tick from clicking again once the box has
                // closed.
                timer.Stop();
                foreach (string name in clicks)
                    ((Button)shown.Controls.Find(name, false).Single()).PerformClick();
            };
            timer.Start();
            string result = show();
            timer.Dispose();
            return result;
        }

        [Fact]
        public void ShowReturnsTheButtonPressedOrTheChosenRadio()
        {
            DialogResult result = DialogResult.None;
            ShowAndClick(() =>
            {
                // The DialogResult is captured through the closure, and null satisfies the string
                // return of ShowAndClick.
                result = MessageBoxCS.Show("Delete the report?", "Vue RIS", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, false);
                return null;
            }, "btnNo");
            Assert.Equal(DialogResult.No, result);

            string[] choices = { "PDF", "Report viewer" };
            // OK returns the first choice's text, which is selected without any click. Cancel
            // returns the literal "Cancel".
            Assert.Equal("PDF", ShowAndClick(() => MessageBoxCS.Show("Open as", "Vue RIS", false, choices), "btnOk"));
            Assert.Equal("Cancel", ShowAndClick(() => MessageBoxCS.Show("Open as", "Vue RIS", false, choices), "btnCancel"));
        }

        [Fact]
        public void AServerErrorShowsItsOwnTextEvenWithoutAStackLineAfterIt()
        {
            string text = null;
            Exception failure = null;
            // WinForms dialogs need an STA thread. Marking it background keeps a stuck dialog from
            // holding the process open, and Join limits the wait to 20 seconds.
            System.Threading.Thread sta = new System.Threading.Thread(() =>
            {
                Timer timer = new Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    Form shown = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible);
                    if (shown == null) return;
                    timer.Stop();
                    // The label text is read before Close so the displayed wording can be
                    // compared.
                    text = shown.Controls["lblText"].Text;
                    shown.Close();
                };
                timer.Start();
                // The message is only the ORA-20000 prefix and its text, with no line after it.
                // The box is expected to show just the text.
                try { MessageBoxCS.ShowException(null, new Exception("ORA-20000: Order 12 is locked"), "", "", false); }
                catch (Exception ex) { failure = ex; }
                timer.Dispose();
            });
            sta.SetApartmentState(System.Threading.ApartmentState.STA);
            sta.IsBackground = true;
            sta.Start();
            Assert.True(sta.Join(20000));
            Assert.Null(failure);
            Assert.Equal("Order 12 is locked", text);
        }

        [Fact]
        public void ButtonsAreMeasuredInTheirOwnFontAndSitSideBySideInsideTheBox()
        {
            MessageBoxEx box = MessageBoxExManager.CreateMessageBox("");
            box.Caption = "Linked studies hold mismatch";
            box.Text = "How would you like to proceed?";
            foreach (string text in new[] { "Remove Hold", "Extend Hold", "Read Only" })
                box.AddButton(new MessageBoxExCustomButton { Text = text, Value = text.Split(' ')[0] });
            Button[] buttons = null;
            int width = 0;
            Form shown = null;
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                shown = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible);
                if (shown == null) return;
                timer.Stop();
                // Sorting by Left lets the overlap check compare left and right neighbours.
                buttons = shown.Controls.OfType<Button>().OrderBy(b => b.Left).ToArray();
                width = shown.ClientSize.Width;
                // Clicking any button closes the box, so box.Show returns.
                buttons[0].PerformClick();
            };
            timer.Start();
            box.Show();
            timer.Dispose();
            Assert.Equal(3, buttons.Length);
            // Each button must start at or after the right edge of the one before it.
            for (int i = 1; i < buttons.Length; i++)
                Assert.True(buttons[i].Left >= buttons[i - 1].Right, buttons[i - 1].Text + " " + buttons[i - 1].Bounds + " overlaps " + buttons[i].Bounds);
            // The rightmost button must end within the box's client width.
            Assert.True(buttons[2].Right <= width, buttons[2].Bounds + " runs past " + width);
        }

        [Fact]
        public void MessageBoxIconValuesNameTheSameIcons()
        {
            // Each cast compares equal, so a MessageBoxIcon value can be cast straight to
            // MessageBoxExIcon.
            Assert.Equal(MessageBoxExIcon.Warning, (MessageBoxExIcon)MessageBoxIcon.Warning);
            Assert.Equal(MessageBoxExIcon.Error, (MessageBoxExIcon)MessageBoxIcon.Error);
            Assert.Equal(MessageBoxExIcon.Information, (MessageBoxExIcon)MessageBoxIcon.Information);
            Assert.Equal(MessageBoxExIcon.Question, (MessageBoxExIcon)MessageBoxIcon.Question);
        }
    }
}
