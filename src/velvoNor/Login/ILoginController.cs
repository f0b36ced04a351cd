using System.Windows.Forms;

namespace Velneto.RISr2.velvoNor.Login
{
    /// <summary>What the login window hands on to its controller.</summary>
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
