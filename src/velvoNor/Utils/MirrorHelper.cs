using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;

namespace Velneto.RISr2.velvoNor.Utils
{

    /// <summary>
    /// Helpers that mirror control layouts for right-to-left display.
    /// </summary>
    public class MirrorHelper
    {
        /// <summary>
        /// Mirrors only the direct children of the container; nested containers are left alone and
        /// have to be passed in separately, for example through MirrorContainerList.
        /// </summary>
        public static void Mirror(Control con)
        {
            // The children are copied first because SetChildIndex reorders con.Controls, which
            // would break an enumeration over the live collection.
            List<Control> controlsToMove = new List<Control>();
            foreach (Control ctrl in con.Controls)
                controlsToMove.Add(ctrl);

            foreach (Control ctrlObj in controlsToMove)
            {

                if (ctrlObj is Label)
                {
                    Label lbl = (Label)ctrlObj;

                    // Need to disable AutoSize because otherwise the text alignment won't stick.
                    lbl.AutoSize = false;
                    lbl.TextAlign = MirrorTextAlignment(lbl.TextAlign);

                    // Keep the label at the back of the list.
                    con.Controls.SetChildIndex(ctrlObj, (con.Controls.Count - 1));
                }

                if (ctrlObj is CheckBox)
                {
                    CheckBox chk = (CheckBox)ctrlObj;

                    // Need to disable AutoSize because otherwise the text alignment won't stick.
                    chk.AutoSize = false;

                    // Keep the checkbox at the front of the list for proper tab order.
                    // We do not have to do the TextAlignment for Checkbox.
                    con.Controls.SetChildIndex(ctrlObj, 0);
                }

                // New X is the distance from the right edge: with a width of 400, a control at
                // X=10 and 100 wide moves to 400-(10+100)=290.
                ctrlObj.Location = new Point(con.Size.Width - (ctrlObj.Location.X + ctrlObj.Size.Width), ctrlObj.Location.Y);

                // Docked controls are skipped because their anchor does not apply, and
                // MirrorDocking is never called here, so their dock side stays unchanged.
                if (ctrlObj.Dock == DockStyle.None)
                {
                    // Make sure we don't change the size of the control.
                    Size savedSize = ctrlObj.Size;
                    // Changing the anchor can make the layout engine resize the control, so the
                    // size saved just before is restored afterwards.
                    ctrlObj.Anchor = MirrorAnchor(ctrlObj.Anchor);
                    ctrlObj.Size = savedSize;
                }

                // Expand the Labels and CheckBoxes if they need to be to avoid having their text mangled.
                if ((ctrlObj is Label || ctrlObj is CheckBox) && ctrlObj.Text.Trim() != string.Empty)
                {
                    // The extra 30 pixels are added on the left, so the right edge keeps its
                    // mirrored position: a label at X=290 and 100 wide becomes X=260 and 130 wide.
                    ctrlObj.Size = new Size(ctrlObj.Size.Width + 30, ctrlObj.Size.Height);
                    ctrlObj.Location = new Point(ctrlObj.Location.X - 30, ctrlObj.Location.Y);
                }

            } // End for

        }
        /// <summary>
        /// Only right alignments are flipped, so left alignments stay left and a second pass does
        /// not turn them back.
        /// </summary>
        private static ContentAlignment MirrorTextAlignment(ContentAlignment alignment)
        {
            ContentAlignment toAlign = alignment;
            switch (alignment)
            {
                case ContentAlignment.TopRight:
                    toAlign = ContentAlignment.TopLeft;
                    break;
                case ContentAlignment.MiddleRight:
                    toAlign = ContentAlignment.MiddleLeft;
                    break;
                case ContentAlignment.BottomRight:
                    toAlign = ContentAlignment.BottomLeft;
                    break;
            } // End switch

            return toAlign;
        }
        /// <summary>
        /// Swaps the Left and Right flags and keeps Top and Bottom; Left|Top becomes Right|Top, and
        /// Left|Right stays as it is.
        /// </summary>
        public static AnchorStyles MirrorAnchor(AnchorStyles anchor)
        {
            bool hasLeft = (anchor & AnchorStyles.Right) == AnchorStyles.Right;
            bool hasRight = (anchor & AnchorStyles.Left) == AnchorStyles.Left;

            if (hasLeft)
                anchor |= AnchorStyles.Left;
            else
                anchor &= ~AnchorStyles.Left;

            if (hasRight)
                anchor |= AnchorStyles.Right;
            else
                anchor &= ~AnchorStyles.Right;

            return anchor;
        }
        static private DockStyle MirrorDocking(DockStyle inDock)
        {
            switch (inDock)
            {
                case DockStyle.Left:
                    return DockStyle.Right;
                case DockStyle.Right:
                    return DockStyle.Left;
                default:
                    return inDock;
            }
        }
        /// <summary>
        /// Each entry must be a Control, or the cast in the foreach throws InvalidCastException.
        /// </summary>
        public static void MirrorContainerList(System.Collections.ArrayList subContainers)
        {
            foreach (Control formContainer in subContainers)
            {
                MirrorHelper.Mirror(formContainer);
            }
        }

        /// <summary>
        /// Sets the text alignment of the grid according to its RightToLeft setting.
        /// </summary>
        /// <param name="control">UltraGrid</param>
        public static void UltraGridRightToLeftChange(UltraGrid control)
        {
            if (control.RightToLeft == RightToLeft.Yes)
            {
                control.DisplayLayout.Override.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                control.DisplayLayout.Override.FilterRowAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                control.DisplayLayout.Override.HeaderAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
            }
            else
            {
                // Default returns alignment to the grid's normal behaviour instead of forcing
                // Left.
                control.DisplayLayout.Override.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Default;
                control.DisplayLayout.Override.FilterRowAppearance.TextHAlign = Infragistics.Win.HAlign.Default;
                control.DisplayLayout.Override.HeaderAppearance.TextHAlign = Infragistics.Win.HAlign.Default;
            }
        }

        /// <summary>
        /// A null group box is ignored. The expansion indicator is hidden and the caption centred,
        /// so neither is left at a left-hand position when mirrored.
        /// </summary>
        public static void UltraExpandableGroupBoxRightToLeft(Infragistics.Win.Misc.UltraExpandableGroupBox ultraExpandableGroupBox)
        {
            if (ultraExpandableGroupBox != null)
            {
                ultraExpandableGroupBox.ExpansionIndicator = Infragistics.Win.Misc.GroupBoxExpansionIndicator.None;
                ultraExpandableGroupBox.CaptionAlignment = Infragistics.Win.Misc.GroupBoxCaptionAlignment.Center;
            }
        }
    }
}
