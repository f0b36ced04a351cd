using System.Windows.Forms;

namespace Velneto.RISr2.velvoNor.Controls
{
    /// <summary>
    /// A UserControl that lays itself out right to left for a right-to-left user
    /// (MirroredUserControl.RightToLeft.cs, which builds with the user's preferences).
    /// </summary>
    public partial class MirroredUserControl : UserControl
    {
    }
}
