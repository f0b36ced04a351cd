// Stands in for Infragistics (Infragistics.Win.UltraWinToolTip): a tool-tip manager that shows the tips
// set on controls, on the Windows Forms ToolTip.
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolTip
{
    public class UltraToolTipInfo : Component
    {
        public string ToolTipText { get; set; }
    }

    public class UltraToolTipManager : Component
    {
        private readonly ToolTip tip = new ToolTip();

        public ToolTipDisplayStyle DisplayStyle { get; set; }
        public int InitialDelay { get { return tip.InitialDelay; } set { tip.InitialDelay = value; } }

        public void SetUltraToolTip(Control control, UltraToolTipInfo info)
        {
            tip.SetToolTip(control, info?.ToolTipText);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) tip.Dispose();
            base.Dispose(disposing);
        }
    }
}
