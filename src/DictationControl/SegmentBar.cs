/*
 * Draws up to two time segments as translucent bars on a strip laid over a TrackBar, and lets the
 * mouse focus, click and resize them. Segment start and end values use the same units as the
 * TrackBar range. calculateXPosition and calculatePosition convert between those values and pixels
 * on the strip. The mouse handlers on the inner PictureBox share the mResizingSegment and
 * mResizingSegmentStart flags: MouseDown sets them near an edge, MouseMove then moves that edge of
 * mSegments[1] and sets Value, and MouseUp clears them. Changing Value or invalidating the bar
 * repaints the strip through segmentBar_Invalidated and mPictureBox_Paint.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;



namespace Velneto.RISr2.DictationControl
{
    /// <summary>
    /// A TrackBar with ticks turned off whose lower area carries a PictureBox strip; callers fill
    /// segments and listen to events raised with a Segment as sender.
    /// </summary>
    public class SegmentBar : TrackBar
    {
        public SegmentBar()
        {
            InitializeComponent();

            TickStyle = TickStyle.None;
            // Create the Picture Box
            mPictureBox = new PictureBox();
            mPictureBox.SizeMode = PictureBoxSizeMode.Normal;
            // Set the position of the PictureBox
            mPictureBox.Location = new Point(Left + 13, Bottom - 22);
            // Set the Name of the PictureBox
            mPictureBox.Name = "pictureBox";
            // Set the Size of the PictureBox
            mPictureBox.Width = Width - 27;
            // A height of 10 fits the drawing exactly: the bar outline spans y 3 to 9 and the edge
            // markers start at y 0.
            mPictureBox.Height = 10;
            // Add Paint handler
            mPictureBox.Paint += new PaintEventHandler(mPictureBox_Paint);
            // Mouse handling happens on the strip, so the coordinates in these handlers are strip
            // pixels that the calculate methods map to values.
            mPictureBox.MouseMove += new MouseEventHandler(mPictureBox_MouseMove);
            mPictureBox.MouseClick += new MouseEventHandler(mPictureBox_MouseClick);
            mPictureBox.MouseLeave += new EventHandler(mPictureBox_MouseLeave);
            mPictureBox.MouseDown += new MouseEventHandler(mPictureBox_MouseDown);
            mPictureBox.MouseUp += new MouseEventHandler(mPictureBox_MouseUp);


            // The fills are translucent (alpha 100 and 150); red marks locked segments and orange
            // outlines the hovered one.
            mFillColor = Color.FromArgb(100, Color.Green);
            mFillLockedColor = Color.FromArgb(150, Color.Red);
            mOutlineInactiveColor = Color.FromKnownColor(KnownColor.ButtonShadow);
            mOutlineActiveColor = Color.FromArgb(150, Color.Orange);

            // Brushes and pens are built once here and picked per segment in drawSegments, not
            // created on each paint.
            mBrush = new SolidBrush(mFillColor);
            mBrushLocked = new SolidBrush(mFillLockedColor);
            mPen = new Pen(mOutlineInactiveColor, 1.0f);
            mPenFocused = new Pen(mOutlineActiveColor, 1.0f);

            // Invalidations of the bar are forwarded to the strip, so the plain Invalidate() in
            // OnResize also repaints the segments.
            Invalidated += new InvalidateEventHandler(segmentBar_Invalidated);
            // Add the PictureBox to the control
            Controls.Add(mPictureBox);
        }

        /// <summary>
        /// Ends a drag started in mPictureBox_MouseDown; OnSegment_AfterResize fires only if a
        /// resize was in progress, with the strip as sender, and the cursor is reset either way.
        /// </summary>
        private void mPictureBox_MouseUp(object sender, MouseEventArgs e)
        {
            if (mResizingSegment)
            {
                mResizingSegment = false;

                if (OnSegment_AfterResize != null)
                    OnSegment_AfterResize(sender, e);
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Starts a resize when a left press lands within 2 pixels inside an unlocked segment's
        /// start or end edge. Example: start pixel 50 grabs at x 50 to 52, and end pixel 120 grabs
        /// at x 118 to 120. The start is checked first, and every segment is checked, so a later
        /// match overwrites mResizingSegmentStart; MouseMove then edits mSegments[1].
        /// </summary>
        private void mPictureBox_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                foreach (Segment s in mSegments)
                {
                    if (s != null && !s.locked)
                    {
                        if (calculateXPosition(s.start) <= e.X && e.X <= calculateXPosition(s.start) + 2)
                        {
                            mResizingSegmentStart = true;
                            mResizingSegment = true;
                            Cursor.Current = Cursors.VSplit;
                            if (OnSegment_BeforeResize != null)
                                OnSegment_BeforeResize(s, e);
                        }
                        else if (calculateXPosition(s.end) >= e.X && e.X >= calculateXPosition(s.end) - 2)
                        {
                            mResizingSegmentStart = false;
                            mResizingSegment = true;
                            Cursor.Current = Cursors.VSplit;
                            if (OnSegment_BeforeResize != null)
                                OnSegment_BeforeResize(s, e);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Click events are raised with the clicked Segment as sender and the MouseEventArgs as
        /// args.
        /// </summary>
        public event EventHandler OnSegmentFirstHalf_Clicked;

        public event EventHandler OnSegmentSecondHalf_Clicked;

        public event EventHandler OnSegment_RightClicked;

        /// <summary>
        /// BeforeResize and Resize pass a Segment as sender; AfterResize passes the PictureBox.
        /// </summary>
        public event EventHandler OnSegment_BeforeResize;
        public event EventHandler OnSegment_Resize;
        public event EventHandler OnSegment_AfterResize;

        /// <summary>
        /// Hidden from the designer. The control starts with a two-element array of nulls and the
        /// handlers index 0 and 1 directly, so a replacement array needs two elements and a
        /// non-null element 1 before resizing.
        /// </summary>
        [Browsable(false)]
        public Segment[] segments
        {
            get { return mSegments; }
            set { mSegments = value; }
        }

        /// <summary>
        /// Draws one segment as a filled bar between its pixel positions, inset 1 pixel at the
        /// start and 2 in width, with a 1-pixel marker at the edges. Example: start pixel 50 and
        /// end pixel 120 give a rectangle at x 51, width 68.
        /// </summary>
        private void drawSegments(Graphics aGraphics, Segment aSegment)
        {
            int x = 0;
            int width = 0;
            // Calculate the start position for this segment
            x = calculateXPosition(aSegment.start) + 1;
            // Calculate the width of this segment
            if (aSegment.end == aSegment.start)
            {
                // if this segment is a point then set its length to the distance from 
                // this point to the current position
                Control ctrl = Parent;
                // A zero-length segment is stretched up to the recorder's current position. That
                // position is found by walking up from Parent.Parent until a SoundRecorderUI is
                // reached, so the direct parent itself is never matched.
                do
                {
                    ctrl = ctrl.Parent;
                }
                while (ctrl.GetType() != typeof(SoundRecorderUI));
                width = (calculateXPosition(((SoundRecorderUI)ctrl).SoundRecorder.position) - calculateXPosition(aSegment.start) - 2);
            }
            else if (aSegment.end != aSegment.start)
            {
                width = (calculateXPosition(aSegment.end) - calculateXPosition(aSegment.start) - 2);
            }
            Rectangle rect = new Rectangle(x, mSEGMENT_Y, width, mSEGMENT_HEIGHT);
            // Locked segments get the red brush and the hovered one gets the orange pen.
            mCurrentBrush = aSegment.locked ? mBrushLocked : mBrush;
            mCurrentPen = aSegment.hasFocus ? mPenFocused : mPen;
            //Draw the segment
            aGraphics.FillRectangle(mCurrentBrush, rect);
            aGraphics.DrawRectangle(mCurrentPen, rect);
            // The start marker rises 3 pixels above the bar; only segments with distinct start and
            // end also get an end marker.
            aGraphics.DrawRectangle(mCurrentPen, rect.X, rect.Y - 3, 1, rect.Height + 3);
            if (aSegment.start != aSegment.end)
            {
                aGraphics.DrawRectangle(mCurrentPen, rect.Width + rect.X - 1, rect.Y - 3, 1, rect.Height + 3);
            }
        }

        /// <summary>
        /// Maps a value to a strip pixel by its share of Maximum - Minimum, without offsetting by
        /// Minimum. Example: range 60000 and strip width 200 put 15000 at 0.25 × 200 = 50.
        /// </summary>
        private int calculateXPosition(int aMSPosition)
        {
            // Calculate the start position for this segment
            int range = Maximum - Minimum;
            float positionPercentage = ((float)aMSPosition / (float)range);
            return (int)(mPictureBox.Width * positionPercentage);
        }

        /// <summary>
        /// Reverses calculateXPosition: pixel 50 on a 200-pixel strip with range 60000 gives 15000.
        /// Both truncate, so a round trip can lose up to one pixel's worth of value (300 here).
        /// </summary>
        private int calculatePosition(int aPosition)
        {
            int PicBoxWidth = mPictureBox.Width;
            float positionPercentage = ((float)aPosition / (float)PicBoxWidth);
            int range = Maximum - Minimum;
            return (int)(range * positionPercentage);
        }

        /// <summary>
        /// Keeps the strip in step with every invalidation of the TrackBar.
        /// </summary>
        private void segmentBar_Invalidated(object sender, InvalidateEventArgs e)
        {
            mPictureBox.Invalidate();
        }

        /// <summary>
        /// Clears hover focus from all segments when the pointer leaves the strip, refreshing once
        /// for each segment that had it.
        /// </summary>
        private void mPictureBox_MouseLeave(object sender, EventArgs e)
        {
            foreach (Segment s in mSegments)
            {
                if (s != null)
                {
                    if (s.hasFocus)
                    {
                        s.hasFocus = false;
                        Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Clicks are ignored while a resize is active. MouseClick arrives before MouseUp, so the
        /// click that ends a drag still sees mResizingSegment set.
        /// </summary>
        private void mPictureBox_MouseClick(object sender, MouseEventArgs e)
        {
            if (!mResizingSegment)
            {
                switch (e.Button)
                {
                    case MouseButtons.Left:
                        foreach (Segment s in mSegments)
                        {
                            if (s != null)
                            {
                                // The midpoint is taken in value units with integer division and
                                // then mapped: start 1000 and end 5000 give 3000. A click exactly
                                // on halfPoint matches neither half, and overlapping segments each
                                // raise their own event.
                                int halfPoint = calculateXPosition(((s.end - s.start) / 2) + s.start);
                                if (calculateXPosition(s.start) <= e.X && e.X < halfPoint)
                                {
                                    if (OnSegmentFirstHalf_Clicked != null)
                                        OnSegmentFirstHalf_Clicked(s, e);
                                }
                                else if (halfPoint < e.X && e.X <= calculateXPosition(s.end))
                                {
                                    if (OnSegmentSecondHalf_Clicked != null)
                                        OnSegmentSecondHalf_Clicked(s, e);
                                }
                            }
                        }

                        break;
                    case MouseButtons.Right:
                        foreach (Segment s in mSegments)
                        {
                            if (s != null && !s.locked)
                            {
                                // Right clicks count only strictly inside an unlocked segment, so
                                // the edges themselves and zero-length segments never match.
                                if (calculateXPosition(s.start) < e.X && e.X < calculateXPosition(s.end))
                                {
                                    if (OnSegment_RightClicked != null)
                                        OnSegment_RightClicked(s, e);
                                }
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// While resizing inside the strip, moves one edge of mSegments[1] and sets Value to it,
        /// which repaints via OnValueChanged; otherwise it updates hover focus and the split
        /// cursor.
        /// </summary>
        private void mPictureBox_MouseMove(object sender, MouseEventArgs e)
        {

            if (mResizingSegment && e.X <= mPictureBox.Width && e.X >= 0)
            {
                if (mResizingSegmentStart)
                {
                    // With no preceding segment the start may move anywhere left of the end; the
                    // 2-pixel offset keeps it about 2 pixels short of the end.
                    if (mSegments[0] == null)
                    {
                        if (calculatePosition(e.X + 2) < mSegments[1].end)
                        {
                            mSegments[1].start = calculatePosition(e.X);
                            Value = mSegments[1].start;
                            if (OnSegment_Resize != null)
                                OnSegment_Resize(mSegments[1], e);
                        }
                    }
                    else if (e.X > calculateXPosition(mSegments[0].end) && calculatePosition(e.X + 2) < mSegments[1].end)
                    {
                        // Here the start must also stay right of mSegments[0].end, so segment 1
                        // cannot be dragged over segment 0.
                        mSegments[1].start = calculatePosition(e.X);
                        Value = mSegments[1].start;
                        if (OnSegment_Resize != null)
                            OnSegment_Resize(mSegments[1], e);
                    }
                }
                else
                {
                    // The end is kept about 2 pixels past the start; beyond the strip width no
                    // upper limit applies.
                    if (calculatePosition(e.X - 2) > mSegments[1].start)
                    {
                        mSegments[1].end = calculatePosition(e.X);
                        Value = mSegments[1].end;
                        if (OnSegment_Resize != null)
                            OnSegment_Resize(mSegments[1], e);
                    }
                }

                mPictureBox.Invalidate();
            }
            else
            {
                foreach (Segment s in mSegments)
                {
                    if (s != null)
                    {
                        // Hover uses the same 2-pixel edge zones as MouseDown, and Refresh runs
                        // only when focus changes, so plain movement does not repaint.
                        if (calculateXPosition(s.start) <= e.X && e.X <= calculateXPosition(s.end))
                        {
                            if (!s.hasFocus)
                            {
                                s.hasFocus = true;
                                Refresh();
                            }

                            if (!s.locked)
                            {
                                if (calculateXPosition(s.start) <= e.X && e.X <= calculateXPosition(s.start) + 2)
                                {
                                    Cursor.Current = Cursors.VSplit;
                                }
                                else if (calculateXPosition(s.end) >= e.X && e.X >= calculateXPosition(s.end) - 2)
                                {
                                    Cursor.Current = Cursors.VSplit;
                                }
                                else
                                {
                                    // The cursor is reset only if it is the split cursor, which
                                    // leaves other cursors alone.
                                    if (Cursor.Current == Cursors.VSplit)
                                    {
                                        Cursor.Current = Cursors.Default;
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (s.hasFocus)
                            {
                                s.hasFocus = false;
                                Refresh();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// An exception while drawing any segment ends the pass silently, so the segments after it
        /// are not drawn that time.
        /// </summary>
        private void mPictureBox_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // Paint each of the positions on the PictureBox
                foreach (Segment s in mSegments)
                {
                    if (s != null)
                        drawSegments(e.Graphics, s);
                }
            }
            catch { }
        }

        /// <summary>
        /// Keeps the strip width in step with the bar, leaving a 26-pixel margin.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            mPictureBox.Width = Width - 26;
            Invalidate();
        }

        protected override void OnValueChanged(EventArgs e)
        {
            base.OnValueChanged(e);
            // Invalidate(true) also invalidates the strip child, so a new Value, as set during a
            // resize drag, redraws the segments.
            Invalidate(true);
        }

        /// <summary>
        /// Disposes only the components container before the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Variables

        PictureBox mPictureBox;

        private const int mSEGMENT_HEIGHT = 6;
        private const int mSEGMENT_Y = 3;
        /// <summary>
        /// Fixed at two slots: index 0 is the preceding segment and index 1 is the one that
        /// resizing edits.
        /// </summary>
        private Segment[] mSegments = new Segment[2];
        /// <summary>
        /// Set by MouseDown near an edge and cleared by MouseUp; while it is set, MouseMove resizes
        /// and MouseClick is ignored.
        /// </summary>
        private bool mResizingSegment = false;
        /// <summary>
        /// True when the start edge was grabbed and false for the end edge.
        /// </summary>
        private bool mResizingSegmentStart = false;
        private Color mFillColor;
        private Color mFillLockedColor;
        private Color mOutlineInactiveColor;
        private Color mOutlineActiveColor;
        /// <summary>
        /// Working brush and pen, chosen per segment in drawSegments.
        /// </summary>
        private Brush mCurrentBrush;
        private Brush mBrush;
        private Brush mBrushLocked;
        private Pen mCurrentPen;
        private Pen mPen;
        private Pen mPenFocused;


        private System.ComponentModel.IContainer components = null;
	    #endregion

        #region Code

        /// <summary>
        /// Designer-style initialization with nothing between BeginInit and EndInit.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
} 
