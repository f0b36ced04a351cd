using System;
using System.Windows.Forms;
using Velneto.RISr2.velvoNor.Utils;

namespace Velneto.RISr2.velvoNor.Controls
{
    public partial class MirroredUserControl
    {
        private bool mMirrored;

        /// <summary>
        /// When the user's preference is right to left, the control's controls, and those of its
        /// panels, group boxes and tab pages, swap sides through MirrorHelper as it loads, once. A
        /// nested MirroredUserControl mirrors itself. Nothing is mirrored in the designer.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!mMirrored && !DesignMode && UserPreferenceContainer.getInstance().RightToLeftSetting)
            {
                mMirrored = true;
                MirrorContainer(this);
            }
        }

        private static void MirrorContainer(Control container)
        {
            MirrorHelper.Mirror(container);
            foreach (Control child in container.Controls)
            {
                if (child is TabControl)
                {
                    foreach (TabPage page in ((TabControl)child).TabPages)
                        MirrorContainer(page);
                }
                else if ((child is Panel || child is GroupBox) && !(child is MirroredUserControl))
                {
                    MirrorContainer(child);
                }
            }
        }
    }
}
