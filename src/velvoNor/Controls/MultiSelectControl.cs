using System.Windows.Forms;

namespace Velneto.RISr2.velvoNor.Controls
{
    /// <summary>
    /// Base of the controls a MultiSelectForm hosts: the user moves items between an available and a
    /// selected list.
    /// </summary>
    public class MultiSelectControl : UserControl
    {
    }
}
