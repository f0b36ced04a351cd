using System.Windows.Forms;

namespace Velneto.RISr2.velvoNor.Controls
{
    /// <summary>
    /// The base of the client's dialogs and windows. A user switch closes every open FormCS.
    /// </summary>
    public class FormCS : Form
    {
    }
}
