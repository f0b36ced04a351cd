/*
 * Shows a fixed-size, always-on-top dialog where the current user enters the old password and then
 * the new one twice. On load it reads the password rules through PasswordTools and lists them in
 * the rules box. As each text box is validated, the handlers record problems in an error provider,
 * where an empty string means no error. Submit reruns those checks, confirms the old password
 * through PasswordTools and only then saves the second new entry and closes. Cancel, and Alt+F4
 * which is routed to it, either closes the dialog or ends the application when the password has
 * expired, depending on the constructor flags.
 */
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.Lib.util;
using Velneto.RISr2.velvoNor.ControlIntercept;
using Velneto.RISr2.velvoNor.Controls;
using Velneto.RISr2.velvoNor.Login;
using Velneto.RISr2.velvoNor.Utils;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Velneto.RISr2.velvoNor.Login
{
	public class PasswordChange : FormCS
	{
	private GroupBox gbPasswordRules;
    private Label lblPasswordRules;
    private Label lblOldPass;
    private Label lblNewPass2;
    private Label lblNewPass1;
    private TextBox txtOldPass;
    private TextBox txtNewPass1;
    private TextBox txtNewPass2;
    private Button btnSubmit;
    private Button btnCancel;
    private GroupBox gbPasswordChange;
    private ErrorProviderFixed epPasswordIntegrity;
    private Panel panel1;
    /// <summary>
    /// Set only by the constructors; btnCancel_Click reads these flags to decide whether cancelling
    /// with an expired password closes the form or ends the application.
    /// </summary>
    private bool mFastUserSwitch = false;
    private bool mPreLogin = false;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Leaves both flags false, so Cancel only ever closes the form.
    /// </summary>
    public PasswordChange()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

   		public PasswordChange(bool bFastUserSwitch)
			{
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();

      mFastUserSwitch = bFastUserSwitch;

		}

    public PasswordChange(bool bFastUserSwitch, bool bPreLogin)
    {
      InitializeComponent();
      mFastUserSwitch = bFastUserSwitch;
      mPreLogin = bPreLogin;
    }

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.gbPasswordRules = new System.Windows.Forms.GroupBox();
      this.lblPasswordRules = new System.Windows.Forms.Label();
      this.lblOldPass = new System.Windows.Forms.Label();
      this.lblNewPass2 = new System.Windows.Forms.Label();
      this.lblNewPass1 = new System.Windows.Forms.Label();
      this.txtOldPass = new System.Windows.Forms.TextBox();
      this.txtNewPass1 = new System.Windows.Forms.TextBox();
      this.txtNewPass2 = new System.Windows.Forms.TextBox();
      this.btnSubmit = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.gbPasswordChange = new System.Windows.Forms.GroupBox();
      this.epPasswordIntegrity = new ErrorProviderFixed(this.components);
      this.panel1 = new System.Windows.Forms.Panel();
      this.gbPasswordRules.SuspendLayout();
      this.gbPasswordChange.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.epPasswordIntegrity)).BeginInit();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // gbPasswordRules
      // 
      this.gbPasswordRules.AccessibleName = "UI.Misc.PasswordChange.OpenForm";
      this.gbPasswordRules.Controls.Add(this.lblPasswordRules);
      this.gbPasswordRules.Location = new System.Drawing.Point(291, 15);
      this.gbPasswordRules.Name = "gbPasswordRules";
      this.gbPasswordRules.Size = new System.Drawing.Size(215, 157);
      this.gbPasswordRules.TabIndex = 0;
      this.gbPasswordRules.TabStop = false;
      this.gbPasswordRules.Text = "Password Rules";
      // 
      // lblPasswordRules
      // 
      this.lblPasswordRules.AutoSize = true;
      this.lblPasswordRules.Location = new System.Drawing.Point(13, 19);
      this.lblPasswordRules.MaximumSize = new System.Drawing.Size(190, 124);
      this.lblPasswordRules.MinimumSize = new System.Drawing.Size(190, 124);
      this.lblPasswordRules.Name = "lblPasswordRules";
      this.lblPasswordRules.Size = new System.Drawing.Size(190, 124);
      this.lblPasswordRules.TabIndex = 0;
      // 
      // lblOldPass
      // 
      this.lblOldPass.AccessibleName = "UI.Misc.PasswordChange.OpenForm";
      this.lblOldPass.AutoSize = true;
      this.lblOldPass.Location = new System.Drawing.Point(5, 31);
      this.lblOldPass.Name = "lblOldPass";
      this.lblOldPass.Size = new System.Drawing.Size(75, 13);
      this.lblOldPass.TabIndex = 1;
      this.lblOldPass.Text = "Old Password:";
      // 
      // lblNewPass2
      // 
      this.lblNewPass2.AccessibleName = "UI.Misc.PasswordChange.OpenForm";
      this.lblNewPass2.AutoSize = true;
      this.lblNewPass2.Location = new System.Drawing.Point(5, 121);
      this.lblNewPass2.Name = "lblNewPass2";
      this.lblNewPass2.Size = new System.Drawing.Size(111, 13);
      this.lblNewPass2.TabIndex = 2;
      this.lblNewPass2.Text = "New Password Again:";
      // 
      // lblNewPass1
      // 
      this.lblNewPass1.AccessibleName = "UI.Misc.PasswordChange.OpenForm";
      this.lblNewPass1.AutoSize = true;
      this.lblNewPass1.Location = new System.Drawing.Point(5, 76);
      this.lblNewPass1.Name = "lblNewPass1";
      this.lblNewPass1.Size = new System.Drawing.Size(81, 13);
      this.lblNewPass1.TabIndex = 3;
      this.lblNewPass1.Text = "New Password:";
      // 
      // txtOldPass
      // 
      this.txtOldPass.Location = new System.Drawing.Point(122, 28);
      this.txtOldPass.Name = "txtOldPass";
      this.txtOldPass.PasswordChar = '•';
      this.txtOldPass.Size = new System.Drawing.Size(122, 20);
      this.txtOldPass.TabIndex = 1;
      this.txtOldPass.Validated += new System.EventHandler(this.txtOldPass_Validated);
      // 
      // txtNewPass1
      // 
      this.txtNewPass1.Location = new System.Drawing.Point(122, 73);
      this.txtNewPass1.Name = "txtNewPass1";
      this.txtNewPass1.PasswordChar = '•';
      this.txtNewPass1.Size = new System.Drawing.Size(122, 20);
      this.txtNewPass1.TabIndex = 2;
      this.txtNewPass1.Validated += new System.EventHandler(this.txtNewPass1_Validated);
      // 
      // txtNewPass2
      // 
      this.txtNewPass2.Location = new System.Drawing.Point(122, 118);
      this.txtNewPass2.Name = "txtNewPass2";
      this.txtNewPass2.PasswordChar = '•';
      this.txtNewPass2.Size = new System.Drawing.Size(122, 20);
      this.txtNewPass2.TabIndex = 3;
      this.txtNewPass2.Validated += new System.EventHandler(this.txtNewPass2_Validated);

			// btnSubmit
			// 
		this.btnSubmit.AccessibleName = "UI.Misc.PasswordChange.Buttons.Submit";
		this.btnSubmit.Location = new System.Drawing.Point(49, 0);
		this.btnSubmit.Name = "btnSubmit";
		this.btnSubmit.Size = new System.Drawing.Size(75, 25);
		this.btnSubmit.TabIndex = 1;
		this.btnSubmit.Text = "Submit";
		this.btnSubmit.UseVisualStyleBackColor = true;
		this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
      // 
      // btnCancel
      // 
      this.btnCancel.AccessibleName = "UI.Misc.PasswordChange.Buttons.Cancel";
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(431, 178);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 25);
      this.btnCancel.TabIndex = 5;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // gbPasswordChange
      // 
      this.gbPasswordChange.AccessibleName = "UI.Misc.PasswordChange.OpenForm";
      this.gbPasswordChange.Controls.Add(this.txtOldPass);
      this.gbPasswordChange.Controls.Add(this.lblOldPass);
      this.gbPasswordChange.Controls.Add(this.txtNewPass2);
      this.gbPasswordChange.Controls.Add(this.lblNewPass2);
      this.gbPasswordChange.Controls.Add(this.txtNewPass1);
      this.gbPasswordChange.Controls.Add(this.lblNewPass1);
      this.gbPasswordChange.Location = new System.Drawing.Point(12, 15);
      this.gbPasswordChange.Name = "gbPasswordChange";
      this.gbPasswordChange.Size = new System.Drawing.Size(273, 157);
      this.gbPasswordChange.TabIndex = 1;
      this.gbPasswordChange.TabStop = false;
      this.gbPasswordChange.Text = "Password Change";
      // 
      // epPasswordIntegrity
      // 
      this.epPasswordIntegrity.ContainerControl = this;
      // 
      // panel1
      // 
      this.panel1.AccessibleName = "UI.Misc.PasswordChange.OpenForm";
      this.panel1.Controls.Add(this.btnSubmit);
      this.panel1.Location = new System.Drawing.Point(296, 178);
	  this.panel1.Name = "panel1";
	  this.panel1.Size = new System.Drawing.Size(123, 27);
	  this.panel1.TabIndex = 4;

	  // 
	  // PasswordChange
	  // 
	  this.AccessibleName = "UI.Misc.PasswordChange.OpenForm";
      this.AcceptButton = this.btnSubmit;
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(518, 211);
      this.ControlBox = false;
	  this.Controls.Add(this.panel1);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.gbPasswordChange);
      this.Controls.Add(this.gbPasswordRules);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "PasswordChange";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Text = "Password Change";
      this.TopMost = true;
      this.Load += new System.EventHandler(this.PasswordChange_Load);
	  this.Layout += new System.Windows.Forms.LayoutEventHandler(this.PasswordChange_Layout);
	  this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PasswordChange_KeyDown);
      this.gbPasswordRules.ResumeLayout(false);
      this.gbPasswordRules.PerformLayout();
      this.gbPasswordChange.ResumeLayout(false);
      this.gbPasswordChange.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.epPasswordIntegrity)).EndInit();
      this.panel1.ResumeLayout(false);
      this.ResumeLayout(false);

    }
		#endregion

	  /// <summary>
	  /// Unhooks itself before registering, so the form is registered with AuthorizationManager
	  /// once, on its first layout pass, although Layout fires many times.
	  /// </summary>
	  private void PasswordChange_Layout(object sender, LayoutEventArgs e)
	  {
		  if (sender is Form f)
		  {
			  f.Layout -= new System.Windows.Forms.LayoutEventHandler(this.PasswordChange_Layout);
		      AuthorizationManager.Register(f);
		  }
	  }
        
    /// <summary>
    /// DiffOldNew runs first so that its same-as-old error is already on txtNewPass1 when
    /// ValidateNewPass looks at it, and that error is then kept. The match check waits until the
    /// second box has text.
    /// </summary>
    private void txtNewPass1_Validated(object sender, System.EventArgs e)
    {
      this.DiffOldNew(this.txtNewPass1.Text, this.txtOldPass.Text);
      ValidateNewPass(this.txtNewPass1);

      if (this.txtNewPass2.Text != "")
        MatchNewPassword(this.txtNewPass1.Text, this.txtNewPass2.Text);
    }
    
    private void txtNewPass2_Validated(object sender, System.EventArgs e)
    {
      ValidateNewPass(this.txtNewPass2);
      MatchNewPassword(this.txtNewPass1.Text, this.txtNewPass2.Text);
    }

    /// <summary>
    /// Called from both the old and first-new handlers, so editing either box rechecks the pair;
    /// equal strings, two empty ones included, set the error on txtNewPass1.
    /// </summary>
    private void DiffOldNew(string newPass, string oldPass)
    {
      if (newPass != oldPass)
        this.epPasswordIntegrity.SetError(this.txtNewPass1, "");    
      else
        this.epPasswordIntegrity.SetError(this.txtNewPass1, "The new password cannot be the same as the old password.");
    }

    /// <summary>
    /// Writes only when the box has no error yet: a passing password keeps the empty error, a
    /// failing one gets the translated rules message, and an existing error such as the same-as-old
    /// message is left as it is.
    /// </summary>
    private void ValidateNewPass(TextBox txtNewPass)
    {
      if (PasswordTools.PasswordIntegrityCheck(txtNewPass.Text) && this.epPasswordIntegrity.GetError(txtNewPass) == "")
        this.epPasswordIntegrity.SetError(txtNewPass, "");
      else if (this.epPasswordIntegrity.GetError(txtNewPass) == "")
        this.epPasswordIntegrity.SetError(txtNewPass, 
          GUIIntercept.ApplyTranslation("This password does not follow the defined password rules."));
    }

    /// <summary>
    /// While txtNewPass1 carries the rules message neither branch runs and txtNewPass2 keeps
    /// whatever error it had; otherwise equal entries clear its error and different ones set the
    /// mismatch message.
    /// </summary>
    private void MatchNewPassword(string newPass1, string newPass2)
    {
      if (newPass1 == newPass2 &&
        this.epPasswordIntegrity.GetError(this.txtNewPass1) != GUIIntercept.ApplyTranslation("This password does not follow the defined password rules.")
      )
        this.epPasswordIntegrity.SetError(this.txtNewPass2, "");
      else if ((newPass1 != newPass2) && this.epPasswordIntegrity.GetError(this.txtNewPass1) != GUIIntercept.ApplyTranslation("This password does not follow the defined password rules."))
        this.epPasswordIntegrity.SetError(this.txtNewPass2, 
          GUIIntercept.ApplyTranslation("The new passwords provided do not match"));    
    }

    private void PasswordChange_Load(object sender, System.EventArgs e)
    {
      // Must run before any validation, because PasswordIntegrityCheck reads the static rule
      // values this fills in. Example: a minimum of 8 adds "● password must contain at least 8
      // characters.", a minimum of 1 uses the singular text, and 0 adds no length line.
      PasswordTools.LoadProperties();
      this.lblPasswordRules.Text = GUIIntercept.ApplyTranslation("All new passwords must conform to the following criteria:") + "\n\n";

      if (PasswordTools.PasswordMinLength > 0)
      {
        if(PasswordTools.PasswordMinLength == 1)
        {
          string sMinChar = GUIIntercept.ApplyTranslation("password must contain at least {0} character.");
          this.lblPasswordRules.Text += "● " + string.Format(sMinChar, PasswordTools.PasswordMinLength.ToString()) + "\n";
        }
        else
        {
          string sMinChars = GUIIntercept.ApplyTranslation("password must contain at least {0} characters.");
          this.lblPasswordRules.Text += "● " + string.Format(sMinChars, PasswordTools.PasswordMinLength.ToString()) + "\n";
        }
      }

      if (PasswordTools.PasswordCapsRequired)
        this.lblPasswordRules.Text += "● " + GUIIntercept.ApplyTranslation("password must contain at least one capital letter.") + "\n";

      if (PasswordTools.PasswordNumRequired)
        this.lblPasswordRules.Text += "● " + GUIIntercept.ApplyTranslation("password must contain at least one numeric character.") + "\n";
    }

    private void btnCancel_Click(object sender, System.EventArgs e)
    {
      // Expiry on today's date counts as expired, as in PasswordTools.PasswordExpired. Before
      // login an expired password ends the process with exit code 1; with fast user switching it
      // exits the application; every other case closes.
      if (mPreLogin)
      {
        if (UserContext.getInstance().passwordExpiryDate <= DateTime.Today)
        {
          Environment.Exit(1);
        }
        else
        {
          Close();
        }
      }
      else if (mFastUserSwitch && (UserContext.getInstance().passwordExpiryDate <= DateTime.Today))
        Application.Exit();
      else
        Close();
    }

    private void btnSubmit_Click(object sender, System.EventArgs e)
    {
        // Reruns both handlers so the error provider matches the current text even if a box never
        // lost focus.
        this.txtNewPass1_Validated(null, null);
        this.txtNewPass2_Validated(null, null);

      // With both errors empty the entries are equal, since the mismatch check runs whenever
      // txtNewPass1 has no rules error. If only rule errors remain, nothing more happens here and
      // the provider shows why.
      if ((this.epPasswordIntegrity.GetError(this.txtNewPass1)=="") && (this.epPasswordIntegrity.GetError(this.txtNewPass2)=="") &&
        (PasswordTools.PasswordValid(this.txtOldPass.Text)))
      {
        PasswordTools.SaveNewPassword(this.txtNewPass2.Text);
        this.Close();        
      }
      else if (!PasswordTools.PasswordValid(this.txtOldPass.Text))
      {
        MessageBoxCS.Show(
          "The old password you supplied is incorrect. Please re-enter your old password.", 
          "Password Change Failed", 
          MessageBoxButtons.OK, 
          MessageBoxIcon.Hand);
      }
    }

    private void txtOldPass_Validated(object sender, System.EventArgs e)
    {
      this.DiffOldNew(this.txtNewPass1.Text, this.txtOldPass.Text);
    }

    /// <summary>
    /// The form has no control box, so Alt+F4 goes through the cancel logic and the expiry handling
    /// still applies.
    /// </summary>
    private void PasswordChange_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      if(e.Alt & (e.KeyCode==Keys.F4))
        this.btnCancel_Click(null, null);
    }
	}
}
