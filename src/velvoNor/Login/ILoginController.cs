using System.Windows.Forms;

namespace Velneto.RISr2.velvoNor.Login
{
    /// <summary>
    /// What the login view asks of its controller (LoginController).
    /// </summary>
    public interface ILoginController
    {
        void LoginClick();
        void LoginView_Activated();
        void cboWebServers_KeyUp();
        void cboWebServers_KeyDown(KeyEventArgs e);
        void AddWebServer();
        void compressionCheck();
    }
}
