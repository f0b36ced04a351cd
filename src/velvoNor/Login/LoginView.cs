using System;
using System.Windows.Forms;

namespace Velneto.RISr2.velvoNor.Login
{
    /// <summary>
    /// The login screen: user ID, password, server (typed, or picked when cboWebServers is shown),
    /// LDAP domain and compression. Its LoginController reads the fields, logs in and sets the
    /// DialogResult (OK, Retry after a failure the user may correct, Cancel).
    /// </summary>
    public class LoginView : Form
    {
        public TextBox txtUserID;
        public TextBox txtPassword;
        public TextBox txtWebServer;
        public ComboBox cboWebServers;
        public ComboBox cboDomainLDAP;
        public CheckBox chkCompression;
        public Button btn_Login;
        private Button btnCancel;
        private Label lblStatus;
        private readonly ILoginController mController;

        public LoginView()
        {
            InitializeComponent();
            mController = new LoginController(this);
            Activated += delegate { mController.LoginView_Activated(); };
            btn_Login.Click += delegate { lblStatus.Text = ""; mController.LoginClick(); };
            cboWebServers.KeyUp += delegate { mController.cboWebServers_KeyUp(); };
            cboWebServers.KeyDown += (s, e) => mController.cboWebServers_KeyDown(e);
            chkCompression.CheckedChanged += delegate { mController.compressionCheck(); };
        }

        /// <summary>The server accepted the user; the lookups and preferences load next.</summary>
        public void UserLoginSuccessful()
        {
            lblStatus.Text = "Loading...";
            lblStatus.Refresh();
        }

        /// <summary>Closes the windows this view opened (a failed login leaves none open).</summary>
        public void CloseChildWindows()
        {
            foreach (Form child in OwnedForms)
                child.Close();
        }

        private void InitializeComponent()
        {
            TableLayoutPanel layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(10) };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            txtUserID = new TextBox { Name = "txtUserID", AccessibleName = "UI.Login.UserID", Dock = DockStyle.Fill };
            txtPassword = new TextBox { Name = "txtPassword", AccessibleName = "UI.Login.Password", PasswordChar = '*', Dock = DockStyle.Fill };
            txtWebServer = new TextBox { Name = "txtWebServer", AccessibleName = "UI.Login.WebServer", Dock = DockStyle.Fill };
            cboWebServers = new ComboBox { Name = "cboWebServers", Visible = false, Dock = DockStyle.Fill };
            cboDomainLDAP = new ComboBox { Name = "cboDomainLDAP", DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
            chkCompression = new CheckBox { Name = "chkCompression", Text = "Compression", AutoSize = true };
            btn_Login = new Button { Name = "btn_Login", Text = "&Login", AccessibleName = "UI.Login.Login" };
            btnCancel = new Button { Name = "btnCancel", Text = "&Cancel", DialogResult = DialogResult.Cancel };
            lblStatus = new Label { Name = "lblStatus", AutoSize = true };
            AddRow(layout, "User ID", txtUserID);
            AddRow(layout, "Password", txtPassword);
            AddRow(layout, "Server", txtWebServer);
            AddRow(layout, "", cboWebServers);
            AddRow(layout, "Domain", cboDomainLDAP);
            AddRow(layout, "", chkCompression);
            FlowLayoutPanel buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill, AutoSize = true };
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btn_Login);
            AddRow(layout, "", buttons);
            AddRow(layout, "", lblStatus);

            AcceptButton = btn_Login;
            CancelButton = btnCancel;
            AccessibleName = "UI.Login.OpenForm";
            ClientSize = new System.Drawing.Size(380, 240);
            Controls.Add(layout);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "LoginView";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Login";
        }

        private static void AddRow(TableLayoutPanel layout, string label, Control control)
        {
            layout.RowCount++;
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            if (label.Length > 0)
                layout.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, 0, layout.RowCount - 1);
            layout.Controls.Add(control, 1, layout.RowCount - 1);
        }
    }
}
