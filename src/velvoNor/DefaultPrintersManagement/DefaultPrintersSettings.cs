/*
 * The constructor builds the form, then adds one table row per consumer from
 * DefaultPrintersFactory, sorted by identifier, each with a label and a drop-down of installed
 * printers; mChoices pairs each consumer with its drop-down. Nothing is written until OK, which
 * copies each selection into the consumer's DefaultPrinter and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Velneto.RISr2.velvoNor.Controls;
using Velneto.RISr2.velvoNor.Peripherals.Printing;

namespace Velneto.RISr2.velvoNor.DefaultPrintersManagement
{
    /// <summary>
    /// Lists each printing consumer with the installed printers, preselecting its stored default
    /// printer, else the system's default. OK stores every choice; Cancel stores nothing.
    /// </summary>
    public partial class DefaultPrintersSettings : FormCS
    {
        /// <summary>
        /// Filled only in PopulateConsumers; OK walks it to write the choices back.
        /// </summary>
        private readonly Dictionary<IDefaultPrinter, ComboBox> mChoices = new Dictionary<IDefaultPrinter, ComboBox>();

        public DefaultPrintersSettings()
        {
            InitializeComponent();
            PopulateConsumers();
        }

        private void PopulateConsumers()
        {
            string[] installed = PrintEngine.GetInstalledPrinters();
            string systemDefault = PrintEngine.GetDefaultPrinter();

            foreach (IDefaultPrinter consumer in DefaultPrintersFactory.Instance.GetConsumers().OrderBy(c => c.getFactoryIdentifier()))
            {
                Label label = new Label();
                label.Text = consumer.getFactoryIdentifier();
                label.AutoSize = true;
                label.Anchor = AnchorStyles.Left;

                ComboBox combo = new ComboBox();
                combo.DropDownStyle = ComboBoxStyle.DropDownList;
                combo.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                combo.Items.AddRange(installed);
                string stored = consumer.DefaultPrinter;
                // A stored printer that is not installed, or an empty one, falls back to the
                // system default; e.g. a stored "" preselects the system's default printer.
                combo.SelectedItem = Array.IndexOf(installed, stored) >= 0 ? stored : systemDefault;

                // RowCount grows first so the new row's index is RowCount - 1; the designer starts
                // it at 0.
                tlpConsumers.RowCount++;
                tlpConsumers.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                tlpConsumers.Controls.Add(label, 0, tlpConsumers.RowCount - 1);
                tlpConsumers.Controls.Add(combo, 1, tlpConsumers.RowCount - 1);
                mChoices.Add(consumer, combo);
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            foreach (KeyValuePair<IDefaultPrinter, ComboBox> choice in mChoices)
            {
                // A drop-down with no selection leaves that consumer's stored printer unchanged.
                if (choice.Value.SelectedItem != null)
                    choice.Key.DefaultPrinter = (string)choice.Value.SelectedItem;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
