using System;
using Velneto.RISr2.velvoNor.ControlIntercept;
using Velneto.RISr2.velvoNor.Utils;

namespace Velneto.RISr2.velvoNor.Controls
{
    public partial class FormCS
    {
        /// <summary>
        /// Once the form has loaded, before it first shows, its texts are translated into the
        /// user's language and a right-to-left user gets its right-to-left layout (GUIIntercept).
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!DesignTime.Check)
                GUIIntercept.BeforeGUIObjectDisplayed(this);
        }
    }
}
