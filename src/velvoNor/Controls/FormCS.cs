using System.Windows.Forms;

namespace Velneto.RISr2.velvoNor.Controls
{
    /// <summary>
    /// The base of the client's dialogs and windows: translated and laid out for the user as it
    /// loads (FormCS.Translation.cs, which builds with GUIIntercept). A user switch closes every
    /// open FormCS.
    /// </summary>
    public partial class FormCS : Form
    {
    }
}
