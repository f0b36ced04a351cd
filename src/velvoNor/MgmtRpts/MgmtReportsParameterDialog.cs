/*
 * Builds a modal dialog that prompts for a management report's parameters. Initialize fetches the
 * parameter definitions and fills the two caller-identity parameters from the user context. It
 * then adds one prompt control per remaining parameter, mirrors the layout for right-to-left
 * users, registers the form and sizes it. It returns false when there is nothing to prompt for. On
 * OK every prompt control is validated: invalid ones are listed in one error message and the
 * dialog stays open, otherwise the result is OK. Callers read Parameters afterwards, since the
 * prompt controls hold references to those same MRParameter objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Velneto.RISr2.velvoNor.Controls;
using Velneto.RISr2.velvoNor.Utils;
using System.Linq;
using Velneto.RISr2.velvoNor.ControlIntercept;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.velvoNor.Login;
using Velneto.RISr2.Datastore;

namespace Velneto.RISr2.velvoNor.MgmtRpts
{
	/// <summary>
	/// Summary description for MgmtReportsParameterDialog.
	/// </summary>
	public class MgmtReportsParameterDialog : FormCS
	{
		/// <summary>
		/// Guards AuthorizationManager.Register so repeated Initialize calls register the form only
		/// once.
		/// </summary>
		private bool mIsRegistered;

		private System.Windows.Forms.FlowLayoutPanel parmLayoutPanel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button ButtonCancel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Filled by Initialize. The prompt controls receive these objects, so the results are read
        /// from this array after OK.
        /// </summary>
        public MRParameter[] Parameters { get; private set; }
        /// <summary>
        /// Copied into each date prompt control during layout, so it must be set before Initialize
        /// is called.
        /// </summary>
        public bool ShowScheduleParameterTypes { get; set; }
        public DateTime FutureParamGenerateDateTime { get; set; }
		public MgmtReportsParameterDialog()
		{
			InitializeComponent();
		}

		//-------------------------------------------------------------------------------------------
		public bool Initialize(string strReportFileName, string strReportName)
		{
			string msgTxt;

			this.Text = strReportName;

			// Get parameters for a selected report
			try
			{
				// On failure the dialog sets Abort, closes itself and returns false, so the caller
				// must not show it.
				Parameters = RISDataStore.getInstance().GetMRReportParameters(strReportFileName,
					UserContext.getInstance().userPersonKey,
					RISShellViewDataElements.SectionCode);
			}
			catch (Exception e)
			{
				msgTxt = GUIIntercept.ApplyTranslation("Error determining report parameters: {0}");
				MessageBoxCS.Show(string.Format(msgTxt, e.Message), "Error",
					MessageBoxButtons.OK, MessageBoxIcon.Error, false);
				this.DialogResult = DialogResult.Abort;
				this.Close();
				return false;
			}
			if (Parameters == null)
				return false;
			// The comparison lowercases both sides, so the parameter name matches in any case.
			// This parameter and the person-name one below are filled silently and never get a
			// prompt control.
			Parameters.Where(mrParameter => mrParameter.Name.ToLower() == ("IPParameterGenerateReportPersonKey").ToLower()).ToList().ForEach(mrParameter => mrParameter.Values = new List<MRParameterValue>() { new MRDiscreteParameterValue() { Value = UserContext.getInstance().userPersonKey } }.ToArray());
			Parameters.Where(mrParameter => mrParameter.Name.ToLower() == ("IPGenerateReportPersonName").ToLower()).ToList().ForEach(mrParameter => mrParameter.Values = new List<MRParameterValue>() { new MRDiscreteParameterValue() { Value = UserContext.getInstance().FullName } }.ToArray());

			//no parameters to prompt for. signal this by returning false
			if ((Parameters != null) && (Parameters.Where(mrParameter => mrParameter.Name.ToLower() != ("IPParameterGenerateReportPersonKey").ToLower() && mrParameter.Name.ToLower() != ("IPGenerateReportPersonName").ToLower()).Count() > 0))
			{
				LayoutParameters();

				if (UserPreferenceContainer.getInstance().RightToLeftSetting)
				{
					// The panel itself comes first in the list, followed by matching descendants
					// found by the recursive search.
					ArrayList containers = new ArrayList();
					containers.Add(parmLayoutPanel);
					GetControlsByType(parmLayoutPanel, typeof(System.Windows.Forms.UserControl), containers);
					GetControlsByType(parmLayoutPanel, typeof(System.Windows.Forms.GroupBox), containers);

					MirrorHelper.MirrorContainerList(containers);
				}

				if (!mIsRegistered)
				{
					AuthorizationManager.Register(this);
					mIsRegistered = true;
				}

				// Sizing runs after the prompt controls are added, so the auto-sized panel and
				// form heights already reflect their content.
				SetSize();

				return true;
			}
			return false;
		}

		//-------------------------------------------------------------------------------------------

		private void LayoutParameters()
		{
			// The loop skips the two identity parameters filled in Initialize, using the same
			// case-insensitive name test.
			Cursor.Current = Cursors.WaitCursor;

			// Iterate thru parameters. For each one we will decide which type of
			// Prompt Control to use for user input. We will also set various properties
			foreach (var mrParameter in Parameters.Where(mrParameter => mrParameter.Name.ToLower() != ("IPParameterGenerateReportPersonKey").ToLower() && mrParameter.Name.ToLower() != ("IPGenerateReportPersonName").ToLower()))
			{
				BaseParameterPromptControl parmPromptCtrl = null;

				// Based on the MRValueType, generate one of our prompt controls
				switch (mrParameter.ValueType)
				{
					case MRParameterValueType.Number:
					case MRParameterValueType.Int:
					case MRParameterValueType.Long:
					case MRParameterValueType.String:
					case MRParameterValueType.StringArray:
						// Multi-value? If multi-value and AvailableValues is not null, we can
						// use check boxes. Otherwise we need to supply a text box for input
						if (mrParameter.AllowMultipleValues)
						{
							// Multi-value parameters with a list of available values get a
							// chooser. Without that list, values are typed into a multi-value text
							// box.
							if (mrParameter.AvailableValues != null)
							{
								parmPromptCtrl = new ParmChooserCtrl(mrParameter);
							}
							else
							{
								parmPromptCtrl = new ParmMultiValueTextBoxCtrl(mrParameter);
							}
						}
						else // Not multi-value
						{
							// Single-value scalars take a range control only when the prompting
							// type is Range.
							if (mrParameter.PromptingType == MRParameterPromptingType.Range)
							{
								parmPromptCtrl = new ParmTextBoxRangeCtrl(mrParameter);
							}
							else
							{
								parmPromptCtrl = new ParmTextBoxCtrl(mrParameter);
							}
						}
						break;

					case MRParameterValueType.Boolean:
						parmPromptCtrl = new ParmBooleanCtrl(mrParameter);
						break;

					case MRParameterValueType.DateTime:
					case MRParameterValueType.Date:
					case MRParameterValueType.DateTimeArray:
					case MRParameterValueType.DateRange:
					case MRParameterValueType.DateTimeRange:
					case MRParameterValueType.DateTimeRangeExtended:
						// Date-type parameters pick a range or single picker the same way. Only
						// these controls receive the schedule settings below.
						if (mrParameter.PromptingType == MRParameterPromptingType.Range)
						{
							parmPromptCtrl = new ParmDateRangeCtrl(mrParameter);
						}
						else
						{
							parmPromptCtrl = new ParmDateTimePickerCtrl(mrParameter);
						}
                        

						// Show me the money - no wait, extra parameters!
                        parmPromptCtrl.ShowScheduleParameterTypes = this.ShowScheduleParameterTypes;
						parmPromptCtrl.FutureParamGenerateDateTime = this.FutureParamGenerateDateTime;
						break;

					// Matrix, binary and None types leave parmPromptCtrl null, so those parameters
					// get no prompt and keep their existing values.
					case MRParameterValueType.Matrix:
						break;

					case MRParameterValueType.Binary:          // Not supported by prompt dialog.
					case MRParameterValueType.BinaryArray:     // Not supported by prompt dialog.
					case MRParameterValueType.StringMatrix:    // Not supported by prompt dialog.
					case MRParameterValueType.None:            // Not supported by prompt dialog.
						break;
				}

				// Add new Parameter Prompting Control to layout panel group box
				if (parmPromptCtrl != null) parmLayoutPanel.Controls.Add(parmPromptCtrl);
			}

			Cursor.Current = Cursors.Default;
		}

		//-------------------------------------------------------------------------------------------

		private void buttonOK_Click(object sender, EventArgs e)
		{
			int invalidCnt = 0;
			string strInvalid = null;
			string msgTxt = null;

			// Every control in the panel was added by LayoutParameters, so each one casts to
			// BaseParameterPromptControl.
			foreach (BaseParameterPromptControl c in parmLayoutPanel.Controls)
			{
				if (c.invalidValue() == true)
				{
					invalidCnt++;
					if (invalidCnt > 1)
					{
						// The list of names is newline-separated, with each name indented four
						// spaces. For example, invalid parameters A and B produce "    A\n    B".
						strInvalid += "\n";
					}
					strInvalid += "    " + c.Parameter.Name;
				}
				else
				{
					// Hack to convert masked Key values to uppercase
					foreach (Control pnl in c.Controls)
					{
						// Only the grandchildren of each prompt control are searched. A masked box
						// whose mask equals the configured ID mask has its text uppercased before
						// inputSaved runs.
						foreach (Control ctl in pnl.Controls)
						{
							if (ctl is MaskedTextBox)
							{
								if (((MaskedTextBox) ctl).Mask == GUIConfiguration.getInstance().IDMaskFormat)
								{
									ctl.Text = ctl.Text.ToUpper();
								}
							}
						}
					}
					// Runs for each valid control even when another control is invalid and the
					// dialog stays open.
					c.inputSaved();
				}
			}

			// Do we have any invalid values?
			if (invalidCnt > 0)
			{
				// The wording changes between one and several invalid parameters. The name list
				// fills the {0} placeholder.
				if (invalidCnt == 1)
				{
					msgTxt = GUIIntercept.ApplyTranslation("An invalid value has been supplied for the following parameter: {0}");
				}
				else
				{
					msgTxt = GUIIntercept.ApplyTranslation("Invalid values have been supplied for the following parameters: {0}");
				}
				MessageBoxCS.Show(string.Format(msgTxt, strInvalid),
					GUIIntercept.ApplyTranslation("Error"),
					MessageBoxButtons.OK, MessageBoxIcon.Error,
					false);
			}
			else
			{
				// The dialog closes with OK only when no control reported an invalid value.
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		//-------------------------------------------------------------------------------------------

		private void ButtonCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		//-------------------------------------------------------------------------------------------

		private void SetSize()
		{
			int parmPanelHeight = 0;
			int formHeight = 0;
			int parmPanelWidth = 0;
			int formWidth = 0;

			// Work with screen
			int screenHeight = SystemInformation.PrimaryMonitorSize.Height;

			// The form is capped at 90% of the primary screen height. For example, on a 1000-pixel
			// screen a 1100-pixel form becomes 900 pixels high. The panel becomes 900 − 91 = 809
			// pixels high, and the panel and form both grow 17 pixels wider.
			parmPanelWidth = this.parmLayoutPanel.Width;
			formWidth = this.Width;

			// Adjust FormHeight
			if (this.Height > (screenHeight * 0.90))
			{
				parmPanelHeight = Convert.ToInt32(screenHeight * 0.90 - 91);
				formHeight = Convert.ToInt32(screenHeight * 0.90);
				parmPanelWidth += 17;
				formWidth += 17;
			}
			else
			{
				parmPanelHeight = this.parmLayoutPanel.Height;
				formHeight = this.Height;
			}

			// Set autosize property.
			this.parmLayoutPanel.AutoSize = false;
			// Auto-sizing is switched off first; otherwise the explicit sizes set next would be
			// recalculated from the content.
			this.AutoSize = false;

			// Set final size
			this.Height = formHeight;
			this.Width = formWidth;
			this.parmLayoutPanel.Height = parmPanelHeight;
			this.parmLayoutPanel.Width = parmPanelWidth;
		}

		//-------------------------------------------------------------------------------------------
		private void GetControlsByType(Control root, System.Type aType, ArrayList lst)
		{
			// Recurses through every child, including matched ones. The match compares only the
			// simple runtime type name. A subclass, whose type name differs, is therefore not
			// collected under its base type.
			if ((root == null) || (root.Controls.Count < 1))
				return;
			foreach (Control c in root.Controls)
			{
				if (c.GetType().Name == aType.Name)
					lst.Add(c);
				GetControlsByType(c, aType, lst);
			}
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
		private void InitializeComponent()
		{
			this.parmLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.buttonOK = new System.Windows.Forms.Button();
			this.ButtonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// parmLayoutPanel
			//
			this.parmLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.parmLayoutPanel.AutoScroll = true;
			this.parmLayoutPanel.AutoSize = true;
			this.parmLayoutPanel.Location = new System.Drawing.Point(12, 12);
			this.parmLayoutPanel.MinimumSize = new System.Drawing.Size(50, 20);
			this.parmLayoutPanel.Name = "parmLayoutPanel";
			this.parmLayoutPanel.Size = new System.Drawing.Size(354, 240);
			this.parmLayoutPanel.TabIndex = 0;
			//
			// buttonOK
			//
			this.buttonOK.AccessibleName = "UI.Misc.MgtReports.Parameters.Buttons.OK";
			this.buttonOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.buttonOK.AutoSize = true;
			this.buttonOK.Location = new System.Drawing.Point(210, 258);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "&OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			//
			// ButtonCancel
			//
			this.ButtonCancel.AccessibleName = "JustTranslate";
			this.ButtonCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.ButtonCancel.AutoSize = true;
			this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ButtonCancel.Location = new System.Drawing.Point(291, 258);
			this.ButtonCancel.Name = "ButtonCancel";
			this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
			this.ButtonCancel.TabIndex = 2;
			this.ButtonCancel.Text = "&Cancel";
			this.ButtonCancel.UseVisualStyleBackColor = true;
			this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
			//
			// MgmtReportsParameterDialog
			//
			this.AcceptButton = this.buttonOK;
			this.AccessibleName = "UI.Misc.MgtReports.Parameters.OpenForm";
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.CancelButton = this.ButtonCancel;
			this.ClientSize = new System.Drawing.Size(378, 293);
			this.Controls.Add(this.ButtonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.parmLayoutPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "MgmtReportsParameterDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Enter Report Parameters";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
