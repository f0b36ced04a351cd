/*
 * Drives PrintEngine.Print through the print dialog. PressOnDialog waits on Application.Idle for
 * the visible dialog, optionally adjusts it, then clicks a button. PrintToPrinter records the
 * printer and copy count it is handed and prints a one-page rectangle there. Each test gets its
 * own temp data folder holding an empty AuthItem table, which the constructor loads through the
 * data store's lookups. Dispose clears the variable and deletes the folder, and the stored
 * default-printer choice is set through DefaultPrintersTests.WithStoredChoice.
 */
using System;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Velneto.RISr2.velvoNor.Peripherals.Printing;
using Xunit;
using PrintDialog = Velneto.RISr2.velvoNor.Peripherals.Printing.PrintDialog;

namespace RIS.Tests.Platform
{
    /// <summary>The print dialog applies the user's rights (AuthorizationManager), read from the server's lookups.</summary>
    public class PrintingTests : IDisposable
    {
        private readonly string mFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ris-print-" + Guid.NewGuid().ToString("N"));

        public PrintingTests()
        {
            System.IO.Directory.CreateDirectory(mFolder);
            Environment.SetEnvironmentVariable("RIS_DATA_FOLDER", mFolder);
            // AuthItem is written with its schema and no rows, so the lookup read that follows
            // finds a file to load.
            new Velneto.RISr2.Datastore.WebReference.AuthItem().WriteXml(System.IO.Path.Combine(mFolder, "AuthItem.xml"), System.Data.XmlWriteMode.WriteSchema);
            Velneto.RISr2.Datastore.RISDataStore.getInstance().getLookupTableControl(false);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("RIS_DATA_FOLDER", null);
            System.IO.Directory.Delete(mFolder, true);
        }

        private class PrintToPrinter : IPrintingSystem
        {
            public string Printer;
            public int Copies;
            public void Print(string printer, int numCopies)
            {
                Printer = printer;
                Copies = numCopies;
                using (var doc = new PrintDocument())
                {
                    doc.PrinterSettings.PrinterName = printer;
                    // PrinterSettings.Copies is a short, so the count is cast down.
                    doc.PrinterSettings.Copies = (short)numCopies;
                    doc.PrintPage += (s, e) => e.Graphics.DrawRectangle(System.Drawing.Pens.Black, 50, 50, 200, 100);
                    doc.Print();
                }
            }
        }

        /// <summary>
        /// Presses a button of the print dialog as soon as it is shown.
        /// </summary>
        private static void PressOnDialog(string button, Action<Form> before = null)
        {
            // The variable is declared before the lambda is assigned, so the lambda can refer to
            // itself when it unsubscribes.
            EventHandler idle = null;
            idle = (s, e) =>
            {
                // Idle can fire many times before the dialog is up. Until a visible PrintDialog is
                // open, the handler returns and stays subscribed.
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is PrintDialog && f.Visible);
                if (dialog == null) return;
                // Unsubscribing before the click means the button is pressed once, even though
                // Idle keeps firing while the dialog closes.
                Application.Idle -= idle;
                before?.Invoke(dialog);
                ((Button)dialog.Controls.Find(button, true)[0]).PerformClick();
            };
            Application.Idle += idle;
        }

        [Fact]
        public void PrintShowsTheDialogPreselectingTheDefaultPrintersChoiceAndPrintsToIt()
        {
            string printer = PrintEngine.GetInstalledPrinters().Last();
            var system = new PrintToPrinter();
            DefaultPrintersTests.WithStoredChoice(printer, () =>
            {
                // The copy count is set to 2 in the dialog before OK is pressed, and the test then
                // checks that the printing system received 2.
                PressOnDialog("btnOk", d => ((NumericUpDown)d.Controls.Find("nudNumCopies", true)[0]).Value = 2);
                // Print shows the dialog, and the Idle handler registered just above presses OK
                // while the dialog is open.
                PrintEngine.Print(system);
            });

            Assert.Equal(printer, system.Printer);
            Assert.Equal(2, system.Copies);
            Assert.Equal(printer, PrintEngine.SelectedPrinter);
        }

        [Fact]
        public void CancelPrintsNothingAndDistributeIsTakenOnlyOnOk()
        {
            var system = new PrintToPrinter();
            PrintEngine.toBeDistributed = false;
            DefaultPrintersTests.WithStoredChoice("", () =>   // no choice stored: the system default
            {
                PressOnDialog("btnCancel");
                PrintEngine.Print(system, true, true);
                // After Cancel, no printer reached the printing system and toBeDistributed kept
                // its false value.
                Assert.Null(system.Printer);
                Assert.False(PrintEngine.toBeDistributed);

                PressOnDialog("btnOk");
                PrintEngine.Print(system, true, true);
            });
            // With an empty stored choice, the OK pass prints to the system default and sets
            // toBeDistributed.
            Assert.Equal(PrintEngine.GetDefaultPrinter(), system.Printer);
            Assert.True(PrintEngine.toBeDistributed);
        }
    }
}
