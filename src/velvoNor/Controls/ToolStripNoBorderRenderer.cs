/*
 * A system-style tool strip renderer whose border painting is empty, so strips draw without a
 * border.
 */
using System.Windows.Forms;

namespace Velneto.RISr2.velvoNor.Controls
{
    public class ToolStripNoBorderRenderer : ToolStripSystemRenderer
    {
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            // Do not paint.
        }
    }
}
