using System;
using System.Windows.Forms;

namespace Velneto.RISr2.velvoNor.Popup
{
    /// <summary>
    /// A form that hosts a control as a popup and closes when it loses focus, except while
    /// mKeepOpen is set (a dialog opened from the popup sets it for as long as it is shown).
    /// </summary>
    public class PopupForm : Form
    {
        public static bool mKeepOpen = false;

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            if (!mKeepOpen)
                Close();
        }
    }
}
