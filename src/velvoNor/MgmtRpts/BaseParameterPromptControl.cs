/*
 * Defines the shared base for the report-parameter prompt controls. Each control wraps one
 * MRParameter, and the hosting dialog adds it to its panel and drives it through three virtual
 * methods. On OK the dialog asks invalidValue to reject input. For valid input it then calls
 * inputSaved. The defaults accept any value, report success, and return the m_valueChanged flag,
 * which starts false.
 */
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.velvoNor.Controls;

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace Velneto.RISr2.velvoNor.MgmtRpts
{
//===========================================================================================================
//===========================================================================================================

	//BaseParameterPromptControl is inherited by the
	//		ParmBooleanCtrl,
	//		ParmChooserCtrl,
	//		ParmDateTimePickerCtrl or ParmDateRangeCtrl
	//		ParmMultiValueTextBoxCtrl,
	//		ParmTextBoxCtrl and
	//		ParmTextBoxRangeCtrl

	public class BaseParameterPromptControl : MirroredUserControl
	{
		/// <summary>
		/// MgmtReportsParameterDialog copies its own value into this property only for date and
		/// date-range prompt controls, as it does with FutureParamGenerateDateTime. Other prompt
		/// controls keep the defaults.
		/// </summary>
		public bool ShowScheduleParameterTypes { get; set; }
		public DateTime FutureParamGenerateDateTime { get; set; }
		/// <summary>
		/// Set once by the constructor. Subclasses may replace it, and the dialog reads its Name
		/// when listing invalid entries.
		/// </summary>
		public MRParameter Parameter { get; protected set; }

		/// <summary>
		/// Starts false. Only subclasses can set it, and valueChanged reports it unless overridden.
		/// </summary>
		protected bool m_valueChanged;

		//-------------------------------------------------------------------------------------------

		protected BaseParameterPromptControl(MRParameter mrParameter)
		{
			InitializeComponent();

			Parameter = mrParameter;
			m_valueChanged = false;
		}

		//-------------------------------------------------------------------------------------------

		public virtual bool invalidValue()
		{
			// The default of false makes a control with no validation always count as valid in the
			// OK handler.
			return false;
		}

		//-------------------------------------------------------------------------------------------

		public virtual bool inputSaved()
		{
			// The OK handler calls this for every valid control and ignores the returned value.
			return true;
		}

		//-------------------------------------------------------------------------------------------

		public virtual bool valueChanged()
		{
			return m_valueChanged;
		}

		//-------------------------------------------------------------------------------------------

		#region Component Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
		}
		#endregion
	}
//===========================================================================================================
//===========================================================================================================
}
