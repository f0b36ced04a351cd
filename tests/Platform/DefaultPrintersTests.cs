/*
 * Exercises the default-printers settings form against the registry-backed choice of the
 * print-dialog consumer. The choice is saved on OK, kept on Cancel and shown again on reopen, and
 * the combo shows the system default when the stored printer is not installed. WithStoredChoice
 * sets the registry value for one action and writes back the earlier value in finally;
 * PrintingTests reuses it. ComboFor finds a consumer's combo box through the row of its label in
 * the tlpConsumers table.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Velneto.RISr2.velvoNor.DefaultPrintersManagement;
using Velneto.RISr2.velvoNor.Peripherals.Printing;
using Velneto.RISr2.velvoNor.Utils;
using Xunit;

namespace RIS.Tests.Platform
{
    public class DefaultPrintersTests
    {
        internal static IDefaultPrinter PrintDialogConsumer()
        {
            // Single fails if the factory lists no PrintDialog consumer, or more than one.
            return DefaultPrintersFactory.Instance.GetConsumers().Single(c => c is Velneto.RISr2.velvoNor.Peripherals.Printing.PrintDialog);
        }

        /// <summary>Runs the action with this choice stored for the consumer, then puts back the choice stored before.</summary>
        internal static void WithStoredChoice(string printer, Action action, string consumer = "Print Setup")
        {
            // The earlier value is read first so that finally can restore it, even if the action
            // throws.
            string saved = RegistryUtils.getDefaultPrinter(consumer);
            RegistryUtils.setDefaultPrinter(consumer, printer);
            try { action(); }
            finally { RegistryUtils.setDefaultPrinter(consumer, saved); }
        }

        private static ComboBox ComboFor(Form form, IDefaultPrinter consumer)
        {
            var table = (TableLayoutPanel)form.Controls.Find("tlpConsumers", true)[0];
            Control label = table.Controls.Cast<Control>().Single(c => c is Label && c.Text == consumer.getFactoryIdentifier());
            // The combo box sits in column 1 of the row whose label text equals the consumer's
            // factory identifier.
            return (ComboBox)table.GetControlFromPosition(1, table.GetRow(label));
        }

        private static void Click(Form form, string button)
        {
            ((Button)form.Controls.Find(button, true)[0]).PerformClick();
        }

        [Fact]
        public void ChoiceIsStoredOnOkAndShownOnReopen()
        {
            IDefaultPrinter consumer = PrintDialogConsumer();
            // Needs at least one installed printer, because Last throws on an empty list.
            string printer = PrintEngine.GetInstalledPrinters().Last();
            WithStoredChoice("", () =>
            {
                using (var form = new DefaultPrintersSettings())
                {
                    form.Show();
                    ComboFor(form, consumer).SelectedItem = printer;
                    Click(form, "btnOk");
                    Assert.Equal(DialogResult.OK, form.DialogResult);
                }
                // DefaultPrinter is read after the form has been disposed, so it reflects what OK
                // stored.
                Assert.Equal(printer, consumer.DefaultPrinter);

                using (var form = new DefaultPrintersSettings())
                    Assert.Equal(printer, ComboFor(form, consumer).SelectedItem);
            });
        }

        [Fact]
        public void CancelKeepsTheStoredChoiceAndAnUninstalledChoiceShowsTheSystemDefault()
        {
            IDefaultPrinter consumer = PrintDialogConsumer();
            WithStoredChoice("No such printer", () =>
            {
                using (var form = new DefaultPrintersSettings())
                {
                    form.Show();
                    ComboBox combo = ComboFor(form, consumer);
                    // "No such printer" is not an installed printer, so the combo shows the system
                    // default instead of the stored value.
                    Assert.Equal(PrintEngine.GetDefaultPrinter(), combo.SelectedItem);
                    combo.SelectedItem = PrintEngine.GetInstalledPrinters().First();
                    Click(form, "btnCancel");
                }
                // Cancel leaves the stored value alone, even though the combo was changed to
                // another printer.
                Assert.Equal("No such printer", consumer.DefaultPrinter);
            });
        }

        [Fact]
        public void EachConsumerIsMadeOnce()
        {
            // Assert.Same checks that two lookups return one and the same instance.
            Assert.Same(PrintDialogConsumer(), PrintDialogConsumer());
        }
    }
}
