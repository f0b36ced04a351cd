/*
 * Provides a small Grow/Shrink button pair that attaches to a horizontal SplitContainer and moves
 * its splitter in fixed steps. MakeMySpliterResizable walks up from a control to the nearest
 * SplitContainer and skips vertical splitters and containers that already have the buttons. It
 * then adds one instance to the lower panel, or to the control itself when that control sits in
 * the lower panel. AddToSpliter records the position and subscribes to the splitter events, which
 * keep the buttons placed and hide them whenever either panel is too short. A click moves
 * SplitterDistance by 130 pixels, or by 1600 with Ctrl held, clamped so both panels stay usable.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RISr2.velvoNor.ControlIntercept;

namespace Velneto.RISr2.velvoNor.Utils
{
    public partial class ResizableSpliterButtons : UserControl 
    {
        /// <summary>
        /// An mX of -1 means right-aligned placement, recomputed from the parent width on every
        /// splitter move; any other value is a fixed X. mY is always the fixed top offset.
        /// </summary>
        int mX = -1;
        int mY = 0;
        SplitContainer sc = null;

        /// <summary>
        /// The step in pixels for a plain click; DELTA replaces it while Ctrl is held.
        /// </summary>
        const int INIT_DELTA = 130;
        const int DELTA = 1600;

        #region private methods
        public ResizableSpliterButtons()
        {
            InitializeComponent();

            // Replaces the designer's fixed tooltip text with the translated strings.
            this.BackColor = Color.Transparent;        
            toolTip1.SetToolTip(this.btnUp, GUIIntercept.ApplyTranslation("Grow"));
            toolTip1.SetToolTip(this.btnDown, GUIIntercept.ApplyTranslation("Shrink"));

        }

        /// <summary>
        /// This must run before any splitter event or click, because those handlers use sc. With x
        /// == -1 the buttons sit 50 pixels in from the right edge of target; for example, a target
        /// width of 400 and this control's width of 41 give X = 309.
        /// </summary>
        void AddToSpliter(SplitContainer aSc, int x, int y, Control target)
        {
            mX = x;
            mY = y;
            sc = aSc;
            if (x == -1)
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Right;
                Location = new Point(target.Width - Width - 50, y);
            }
            else
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Right;
                Location = new Point(x, y);
            }
            target.Controls.Add(this);

            // Handling both events repositions the buttons while the splitter is being dragged as
            // well as after the drag ends.
            sc.SplitterMoving += new SplitterCancelEventHandler(sc_SplitterMoving);
            sc.SplitterMoved += new SplitterEventHandler(sc_SplitterMoved);
        }

        void sc_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // The buttons are hidden while either panel is shorter than this control, which is 19
            // pixels high as designed.
            if (sc.Panel1.Height < this.Height || sc.Panel2.Height < this.Height)
            {
                Visible = false;

                return;
            }
            else
            {
                Visible = true;
            }

            try
            {
                if (mX != -1)
                {
                    Location = new Point(mX, mY);
                }
                else
                {
                    // In right-to-left layouts the buttons are placed at X = 30 from the left
                    // instead of being measured from the right edge.
                    if(((Control)sender).RightToLeft != RightToLeft.No)
                    {
                        Location = new Point(30, mY);
                    }
                    else
                    {

                        Location = new Point(Parent.Width - Width - 50, mY);
                    }
                }
                
                // Keeps the buttons above the panel's other children after they move.
                BringToFront();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Applies the visibility check from sc_SplitterMoved live while the splitter is being
        /// dragged.
        /// </summary>
        void sc_SplitterMoving(object sender, SplitterCancelEventArgs e)
        {
            sc_SplitterMoved(null, null);
        }

        /// <summary>
        /// Shrink shares the Grow handler. The sender alone selects the direction, so passing null
        /// event args is fine.
        /// </summary>
        private void btnDown_Click(object sender, EventArgs e)
        {
            btnUp_Click(sender, null);
        }

        /// <summary>
        /// A positive delta moves the splitter down, which shrinks Panel2, where the buttons sit;
        /// Grow negates it. The result is clamped to at least Panel1MinSize and this control's
        /// height, then to at most sc.Height - Panel2MinSize - 15 and sc.Height - Height - 15.
        /// Example: with sc.Height 500, Panel2MinSize 25, Height 19 and a distance of 300,
        /// Ctrl+Shrink gives 1900, which is clamped to 460.
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            int oldSpliterDist = sc.SplitterDistance;

            int delta = INIT_DELTA;
            if (Keyboard.IsKeyPressed(Keyboard.VirtualKeyStates.VK_CONTROL))
            {
                delta = DELTA;
            }

            if (sender == btnUp)
            {
                delta = 0 - delta;
            }

            int MARGIN = 15;
            //make sure Panel1 (paste here) don't go to big
            int scDist = sc.SplitterDistance + delta;
            if (scDist < sc.Panel1MinSize)
                scDist = sc.Panel1MinSize;

            if (scDist < Height)
                scDist = Height;

            //makes sure Panel2 (append type two here) don't go to big
            if (scDist > sc.Height - sc.Panel2MinSize - MARGIN)
                scDist = sc.Height - sc.Panel2MinSize - MARGIN;

            //make sure Panel2 don't go unreasonnably small
            if (scDist > sc.Height - Height - MARGIN)
                scDist = sc.Height - Height - MARGIN;

            try
            {
                // The SplitterDistance setter throws when the clamped value is still out of range
                // for a small container, and the catch ignores this. The cursor is then shifted by
                // the distance the splitter actually moved, so it stays over the button.
                sc.SplitterDistance = scDist;
                //adjust mouse position so it stick on the button
                Cursor.Position = new Point(Cursor.Position.X, Cursor.Position.Y - (oldSpliterDist - sc.SplitterDistance));
            }
            catch
            {
            }
        }
        #endregion 

        #region static method

        /// <summary>
        /// The default placement is right-aligned (-1) and 3 pixels from the top.
        /// </summary>
        public static void MakeMySpliterResizable(Control ctr)
        {
            MakeMySpliterResizable(ctr, -1, 3);
        }

        private static void MakeMySpliterResizable(Control ctr, int x, int y)
        {
            Control maybeSpliterCtr = ctr.Parent;
            Control maybePasteCtr = null;
            while (maybeSpliterCtr != null &&
                !(maybeSpliterCtr is SplitContainer))
            {
                if (maybeSpliterCtr.Parent is SplitContainer)
                {
                    if (maybeSpliterCtr is SplitterPanel)
                    {
                        if (((SplitContainer)maybeSpliterCtr.Parent).Panel2 == maybeSpliterCtr)
                            maybePasteCtr = ctr;
                    }
                }
                maybeSpliterCtr = maybeSpliterCtr.Parent;
            }

            // Nothing happens when no SplitContainer is found above ctr.
            if ((maybeSpliterCtr != null))
            {
                SplitContainer sc = (SplitContainer)maybeSpliterCtr;
                if (sc.Orientation == Orientation.Vertical)
                    return;

                // Checking both Panel2 and the chosen control stops repeated calls from adding a
                // second button pair.
                foreach (Control childCtr in sc.Panel2.Controls)
                {
                    if (childCtr is ResizableSpliterButtons)
                        return;
                }

                if (maybePasteCtr != null)
                foreach (Control childCtr in maybePasteCtr.Controls)
                {
                    if (childCtr is ResizableSpliterButtons)
                        return;
                }

                ResizableSpliterButtons rsb = new ResizableSpliterButtons();
                //cheat when initial height of sp2 is too small
                if (sc.Panel2.Height < 60)
                {
                    // A lower panel shorter than 60 pixels is brought to 58 by moving the splitter
                    // up by the difference; for example, a panel height of 40 moves it up by 18.
                    int diff = 58 - sc.Panel2.Height;
                    sc.SplitterDistance -= diff;
                }

                // When ctr does not sit in the lower panel, the buttons go directly on Panel2.
                if (maybePasteCtr == null)
                    maybePasteCtr = sc.Panel2;
                rsb.AddToSpliter(sc, x, y, maybePasteCtr);
            }
        }
        #endregion
    }
}
