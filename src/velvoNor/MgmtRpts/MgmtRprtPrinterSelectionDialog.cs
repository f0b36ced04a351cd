/*
 * Shows a printer picker and a copy count for printing a named report. On load it lists the
 * installed printers and preselects the report's preferred printer when an installed name matches
 * it exactly, or else the first printer. Both handlers copy the choices into fields that the
 * caller reads after the dialog closes with OK. The first layout pass registers the form with the
 * authorization manager once.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.ComponentModel;

using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.velvoNor.Controls;

namespace Velneto.RISr2.velvoNor.MgmtRpts
{
	/// <summary>
	/// Summary description for PrinterSelectionDialog.
	/// </summary>
	public class MgmtRprtPrinterSelectionDialog : FormCS
	{
		private System.Windows.Forms.ComboBox printerSelectionCB;
		private System.Windows.Forms.Label SelectPrinterlabel;
		private System.Windows.Forms.Label CopiesLabel;
		private System.Windows.Forms.NumericUpDown numCopiesUpDown;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// Passed to GetPreferredPrinter to look up this report's preferred printer.
		/// </summary>
		private string rptName = string.Empty;
		/// <summary>
		/// Stays empty when no printers are installed, because no selection ever fires the change
		/// handler.
		/// </summary>
		private string m_selectedPrinter = string.Empty;
		/// <summary>
		/// Starts at 1, matching the up-down control's initial value, so it is correct even if the
		/// user never changes the count.
		/// </summary>
		private int m_nCopies = 1;

		/// <summary>
		/// Designer variable
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private MgmtRprtPrinterSelectionDialog()
		{
			InitializeComponent();
		}

		public MgmtRprtPrinterSelectionDialog(string rptName)
		{
			InitializeComponent();
			this.rptName = rptName;
		}

		void MgmtRprtPrinterSelectionDialog_Layout(object sender, LayoutEventArgs e)
		{
			Form frm = sender as Form;
			if (frm != null)
			{
				// Unsubscribing before registering keeps later layout passes from registering the
				// form again.
				frm.Layout -= new LayoutEventHandler(MgmtRprtPrinterSelectionDialog_Layout);
				Login.AuthorizationManager.Register(frm);
			}
		}

		//-------------------------------------------------------------------------------------------
		// Get preferred printer and set it as default
		private void printerDlgOnLoad(object sender, System.EventArgs e)
		{
			string printerName = MgmtRptsUtils.GetPreferredPrinter(rptName);

			foreach (string name in PrinterSettings.InstalledPrinters)
			{
				this.printerSelectionCB.Items.Add(name);
				// Exact, case-sensitive match; a preferred name that is not installed selects
				// nothing here.
				if ((printerName != null) && (name == printerName))
				{
					// Setting SelectedIndex raises SelectedValueChanged, so m_selectedPrinter is
					// filled during load without user action.
					printerSelectionCB.SelectedIndex =
						printerSelectionCB.Items.IndexOf(name);
				}
			}

			// no preferred printer installed ... choose the first one if available
			if ((printerSelectionCB.SelectedIndex < 0) && (printerSelectionCB.Items.Count > 0))
			{
				printerSelectionCB.SelectedIndex = 0;
			}
		}
		//-------------------------------------------------------------------------------------------

		private void OnPrinterSelectionChanged(object sender, EventArgs e)
		{
			m_selectedPrinter = printerSelectionCB.SelectedItem.ToString();
		}
		//-------------------------------------------------------------------------------------------

		private void OnCopiesValueChanged(object sender, EventArgs e)
		{
			// The up-down control is limited to 1 through 99, so this cast always yields a whole
			// number in that range.
			m_nCopies = (int)numCopiesUpDown.Value;
		}
		//-------------------------------------------------------------------------------------------

		public int getNumCopies()
		{
			return m_nCopies;
		}
		//-------------------------------------------------------------------------------------------

		public string getSelectedPrinter()
		{
			return m_selectedPrinter;
		}

		//-------------------------------------------------------------------------------------------

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		//===========================================================================================================
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.printerSelectionCB = new System.Windows.Forms.ComboBox();
			this.SelectPrinterlabel = new System.Windows.Forms.Label();
			this.CopiesLabel = new System.Windows.Forms.Label();
			this.numCopiesUpDown = new System.Windows.Forms.NumericUpDown();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numCopiesUpDown)).BeginInit();
			this.SuspendLayout();
			//
			// printerSelectionCB
			//
			this.printerSelectionCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.printerSelectionCB.FormattingEnabled = true;
			this.printerSelectionCB.Location = new System.Drawing.Point(24, 37);
			this.printerSelectionCB.Name = "printerSelectionCB";
			this.printerSelectionCB.Size = new System.Drawing.Size(224, 21);
			this.printerSelectionCB.TabIndex = 0;
			this.printerSelectionCB.SelectedValueChanged += new System.EventHandler(this.OnPrinterSelectionChanged);
			//
			// SelectPrinterlabel
			//
			this.SelectPrinterlabel.AccessibleName = "UI.Misc.MgtReports.Print.OpenForm";
			this.SelectPrinterlabel.AutoSize = true;
			this.SelectPrinterlabel.Location = new System.Drawing.Point(23, 20);
			this.SelectPrinterlabel.Name = "SelectPrinterlabel";
			this.SelectPrinterlabel.Size = new System.Drawing.Size(73, 13);
			this.SelectPrinterlabel.TabIndex = 1;
			this.SelectPrinterlabel.Text = "Select Printer:";
			//
			// CopiesLabel
			//
			this.CopiesLabel.AccessibleName = "UI.Misc.MgtReports.Print.OpenForm";
			this.CopiesLabel.AutoSize = true;
			this.CopiesLabel.Location = new System.Drawing.Point(23, 69);
			this.CopiesLabel.Name = "CopiesLabel";
			this.CopiesLabel.Size = new System.Drawing.Size(94, 13);
			this.CopiesLabel.TabIndex = 3;
			this.CopiesLabel.Text = "Number of Copies:";
			//
			// numCopiesUpDown
			//
			this.numCopiesUpDown.Location = new System.Drawing.Point(194, 67);
			this.numCopiesUpDown.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
			this.numCopiesUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numCopiesUpDown.Name = "numCopiesUpDown";
			this.numCopiesUpDown.Size = new System.Drawing.Size(54, 20);
			this.numCopiesUpDown.TabIndex = 4;
			this.numCopiesUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numCopiesUpDown.ValueChanged += new System.EventHandler(this.OnCopiesValueChanged);
			//
			// btnOK
			//
			this.btnOK.AccessibleName = "UI.Misc.MgtReports.Print.Buttons.OK";
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(287, 35);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 5;
			this.btnOK.Text = "&OK";
			this.btnOK.UseVisualStyleBackColor = true;
			//
			// btnCancel
			//
			this.btnCancel.AccessibleName = "";
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(287, 64);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			//
			// MgmtRprtPrinterSelectionDialog
			//
			this.AcceptButton = this.btnOK;
			this.AccessibleName = "UI.Misc.MgtReports.Print.OpenForm";
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(390, 122);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.numCopiesUpDown);
			this.Controls.Add(this.CopiesLabel);
			this.Controls.Add(this.SelectPrinterlabel);
			this.Controls.Add(this.printerSelectionCB);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "MgmtRprtPrinterSelectionDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Printing Options";
			this.Load += new System.EventHandler(this.printerDlgOnLoad);
			this.Layout += new LayoutEventHandler(MgmtRprtPrinterSelectionDialog_Layout);
			((System.ComponentModel.ISupportInitialize)(this.numCopiesUpDown)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
	//=====================  E O F  O F  =====  =====  =====  =====  =====  =====  =====  =====  ====
}
