/*
 * Returning the current AutoScrollPosition keeps the panel from scrolling when a child control is
 * activated.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Velneto.RISr2.velvoNor.Controls
{
    public class NoScrollToControlFlowLayoutPanel : FlowLayoutPanel
    {
        protected override Point ScrollToControl(Control activeControl)
        {
            return AutoScrollPosition;
        }
    }
}
