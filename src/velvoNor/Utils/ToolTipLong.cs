using System;
using System.Windows.Forms;

namespace Velneto.RISr2.velvoNor.Utils
{
	/// <summary>
	/// Tooltip bound to one control's MouseLeave; the handler clears and restores the text of
	/// whichever control raised the event.
	/// </summary>
	public class ToolTipLong: ToolTip
	{
	    public ToolTipLong(Control ctr)
	    {
	        // Make sure the timer is stopped once the mouse leaves the client area
	        ctr.MouseLeave += new EventHandler(ctr_MouseLeave);
	    }

	    private void ctr_MouseLeave(object sender, EventArgs e)
	    {
	        // Check if the mouse is over a control that tooltip has already been set
	        var theToolTip = GetToolTip((Control) sender);
	        if (theToolTip != null && theToolTip.Length > 0)
	        {
	            // Clear and re-add the tooltip as the act of setting the text
	            // will also stop the ticks of the timer
	            SetToolTip((Control)sender, "");
	            // The text is cleared before the timer stops and then put back, so the control
	            // keeps its tooltip for the next hover.
	            StopTimer();
	            SetToolTip((Control)sender, theToolTip);
	        }
	    }
	}
}
