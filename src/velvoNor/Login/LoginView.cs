using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RISr2.velvoNor.ControlIntercept;
using Velneto.RISr2.velvoNor.Utils;

namespace Velneto.RISr2.velvoNor.Login
{
    /// <summary>
    /// The login window driven by LoginController: user ID, password, LDAP domain, web server and
    /// compression. Shown with ShowDialog; its DialogResult is OK after a login, Retry when the user has no
    /// user group and Cancel when switching user was declined. A plain Form, not a FormCS: switching user
    /// closes every open FormCS.
    /// </summary>
    public class LoginView : Form
    {
        public TextBox txtUserID = new TextBox { AccessibleName = "UI.Login.UserID" };
        public TextBox txtPassword = new TextBox { UseSystemPasswordChar = true };
        public ComboBox cboDomainLDAP = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        public ComboBox cboWebServers = new ComboBox { Visible = false };
        public TextBox txtWebServer = new TextBox();
        public CheckBox chkCompression = new CheckBox { Text = "Compression", AccessibleName = "UI.Login.Compression", AutoSize = true };
        public Button btn_Login = new Button { Text = "Login", AccessibleName = "UI.Login.Login" };
        private readonly ILoginController mController;

        public LoginView()
        {
            Name = "LoginView";
            Text = "Vue RIS Login";
            AccessibleName = "UI.Login";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(360, 210);
            AcceptButton = btn_Login;
            string[] labels = { "User ID:", "Password:", "Domain:", "Web server:" };
            Control[] fields = { txtUserID, txtPassword, cboDomainLDAP, txtWebServer };
            for (int i = 0; i < fields.Length; i++)
            {
                Controls.Add(new Label { Text = labels[i], AccessibleName = "UI.Login.Label", Location = new Point(12, 15 + i * 32), AutoSize = true });
                fields[i].SetBounds(100, 12 + i * 32, 245, 23);
                Controls.Add(fields[i]);
            }
            cboWebServers.Bounds = txtWebServer.Bounds;
            Controls.Add(cboWebServers);
            chkCompression.Location = new Point(100, 140);
            btn_Login.SetBounds(265, 170, 80, 28);
            Controls.AddRange(new Control[] { chkCompression, btn_Login });
            cboDomainLDAP.DataSource = new List<string> { "NONE" };

            Dictionary<string, string> lastServer = RegistryUtils.getLastUsedWebServerNameAndURL();
            foreach (string url in lastServer.Values)
                txtWebServer.Text = url;

            mController = new LoginController(this);
            btn_Login.Click += btn_Login_Click;
            Activated += (s, e) => mController.LoginView_Activated();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                GUIIntercept.BeforeGUIObjectDisplayed(this, null, GUIIntercept.getRightToLeft(), 0, true);
                foreach (Control c in Controls)
                    GUIIntercept.BeforeGUIObjectDisplayed(c, null, GUIIntercept.getRightToLeft(), 0, true);
            }
            catch (Exception)
            {
                // The server can't be reached (the user is to type its URL here): the texts stay as they are,
                // and the Login button reports the server.
            }
            FirstTimeLoginInfo.DidIInitializeLoginScreen = true;
        }

        private void btn_Login_Click(object sender, EventArgs e)
        {
            mController.LoginClick();
            // A user whose password has expired changes it before going on (cancelling ends the program).
            var user = DialogResult == DialogResult.OK ? UserContext.getInstance().userDetail.APPLICATION_USER[0] : null;
            if (user != null && !user.IsLAST_PASSWORD_CHANGE_DATENull() && (user.IsPASSWORD_NEVER_EXPIRENull() || user.PASSWORD_NEVER_EXPIRE != "Y") && PasswordTools.PasswordExpired)
                new PasswordChange(false, true).ShowDialog(this);
        }

        /// <summary>The server took the credentials: remember the web server for the next start.</summary>
        public void UserLoginSuccessful()
        {
            RegistryUtils.setLastUsedWebServerURL(txtWebServer.Text, cboWebServers.Visible ? cboWebServers.Text : txtWebServer.Text);
        }

        /// <summary>Closes the windows this one opened (e.g. a password change) after a failed login.</summary>
        public void CloseChildWindows()
        {
            foreach (Form f in OwnedForms)
                f.Close();
        }
    }
}
