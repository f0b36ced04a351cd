/*
 * Previews a report for a list of IDs. When the viewer loads, the code fetches the report's
 * parameter definitions and fills the first parameter with one discrete value per ID. It then
 * saves the rendered report to a local file and loads that file into a ReportDocument shown by the
 * embedded viewer. The first layout pass registers the form with the authorization manager and
 * then unhooks itself, so registration happens once.
 */
using Velneto.RISr2.velvoNor.Controls;

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Security.AccessControl;
using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.velvoNor.Utils;
using CrystalDecisions.CrystalReports.Engine;

namespace Velneto.RISr2.velvoNor.MgmtRpts
{
	//===========================================================================================================
	//===========================================================================================================
	/// <summary>
	/// Summary description for LabelsAndReportsPreviewDLG.
	/// </summary>
	public class LabelsAndReportsPreviewDLG : FormCS
	{
		private CrystalDecisions.Windows.Forms.CrystalReportViewer PreviewCRV;

		/// <summary>
		/// Report name, used both for the parameter lookup and as both name arguments to
		/// SaveReportToFile.
		/// </summary>
		private string m_rptName;
		/// <summary>
		/// Every entry becomes one discrete value of the first report parameter, in list order.
		/// </summary>
		private ArrayList m_spsIDs;

		//-------------------------------------------------------------------------------------------
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		//-------------------------------------------------------------------------------------------

		public LabelsAndReportsPreviewDLG(string rptName, ArrayList spsIDs)
		{
			m_rptName = rptName;
			m_spsIDs = spsIDs;

			InitializeComponent();
		}
		//-------------------------------------------------------------------------------------------

		private LabelsAndReportsPreviewDLG()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		//-------------------------------------------------------------------------------------------


		void LabelsAndReportsPreviewDLG_Layout(object sender, LayoutEventArgs e)
		{
			// The designer subscribes this handler to the form's own Layout event, so sender is
			// normally this form.
			Form frm = sender as Form;
			if (frm != null)
			{
				// Unsubscribing before registering means later layout passes, such as on resize,
				// do not register the form again.
				frm.Layout -= new LayoutEventHandler(LabelsAndReportsPreviewDLG_Layout);
				Login.AuthorizationManager.Register(frm);
			}
		}

		//===========================================================================================================
		/// <param name="e">Not being used</param>
		private void onLoad(object sender, System.EventArgs e)
		{
			//get the parameters for the report
			MRParameter[] parameters = RISDataStore.getInstance().GetMRReportParameters(m_rptName,
															UserContext.getInstance().userPersonKey,
															RISShellViewDataElements.SectionCode);

			// For example, three IDs give a Values array of length three. An empty list gives a
			// zero-length array, and the report is still requested.
			int spCount = m_spsIDs.Count;

			if (parameters.Length > 0)
			{
				// Only parameters[0] is filled; any further parameters keep whatever the server
				// returned.
				parameters[0].Values = new MRParameterValue[spCount];
				for (int idx = 0; idx < spCount; idx++)
				{
					MRDiscreteParameterValue v = new MRDiscreteParameterValue(); ;
					v.Value = m_spsIDs[idx];
					parameters[0].Values[idx] = v;
				}
			}
			else
			{
				// An empty parameter array means the report cannot be bound to the IDs, so the
				// dialog closes before any save is attempted.
				MessageBoxCS.Show("Report was not loaded from server or has missing parameter definition.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Close();
				return;
			}
			try
			{
				//save the report from the database to the local system
				string filePath = MgmtRptsUtils.SaveReportToFile(m_rptName, m_rptName, parameters, MRFormatType.Crv);

				//if the file exists and is a valid size, display it in SAP Crystal Reports
				if ((File.Exists(filePath)) &&
					(((new FileInfo(filePath)).Length) > 0))
				{
					//load the report into a report document for viewing.
					//both show and export take a file path that they use to load a report, but not an opened report
					ReportDocument CrptDocument = new ReportDocument();
					// If the saved file is missing or zero bytes, this block is skipped and the
					// viewer stays empty with the dialog open.
					CrptDocument.Load(filePath);

					PreviewCRV.ReportSource = CrptDocument;
					PreviewCRV.Focus();
				}
			}
			catch (Exception ex)
			{
				// A failure while saving or loading the report is shown to the user, and then the
				// dialog closes.
				MessageBoxCS.ShowException(ex);
				Close();
			}
		}
		//===========================================================================================================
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
			this.PreviewCRV = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
			this.SuspendLayout();
			//
			// PreviewCRV
			//
			this.PreviewCRV.AccessibleName = "";
			this.PreviewCRV.ActiveViewIndex = -1;
			this.PreviewCRV.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.PreviewCRV.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PreviewCRV.Location = new System.Drawing.Point(0, 0);
			this.PreviewCRV.Name = "PreviewCRV";
			this.PreviewCRV.Size = new System.Drawing.Size(825, 483);
			this.PreviewCRV.TabIndex = 0;
			this.PreviewCRV.Load += new System.EventHandler(this.onLoad);
			//
			// LabelsAndReportsPreviewDLG
			//
			this.AccessibleName = "";
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(825, 483);
			this.Controls.Add(this.PreviewCRV);
			this.Name = "LabelsAndReportsPreviewDLG";
			this.Text = "Preview";
			Layout += new LayoutEventHandler(LabelsAndReportsPreviewDLG_Layout);
			this.ResumeLayout(false);
		}
		#endregion
	}
	//===========================================================================================================
	//===========================================================================================================
}
