using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.Peek;
using Infragistics.Win.UltraWinToolTip;

namespace Velneto.RISr2.velvoNor.Controls
{
    /// <summary>
    /// Hover popup whose delayed show and timed close run on a one-shot timer thread instead of the
    /// Infragistics auto-hide.
    /// </summary>
    public class PeekPopupControl : UltraPeekPopup
    {
        #region Private Fields

        /// <summary>
        /// Signalled by Hide, by a new Show or by Dispose to end the wait in Processing.
        /// </summary>
        private ManualResetEvent mreHide = new ManualResetEvent(false);
        /// <summary>
        /// Starts signalled and stays reset while Processing runs, so Dispose can wait for it to
        /// finish.
        /// </summary>
        private ManualResetEvent mreProcessingTerminated = new ManualResetEvent(true);
        private object mShowLock = new object();
        private object mHideLock = new object();
        private bool disposed = false;

        #endregion //Private Fields

        #region Constructor

        /// <summary>
        /// Constructors an instance of <see cref="PeekPopupControl"/>.
        /// </summary>
        /// <param name="ctrl">Associated control of the popup.</param>
        public PeekPopupControl(Control ctrl)
        {
            // Both delays are in milliseconds.
            AutoPopDelay = 10000;
            InitialDelay = 500;

            Parent = ctrl;

            // Does not use AutoHide mechanism provided by Infragistics,
            // because it has some issues. Therefore, autohiding functionality is
            // handled in Local Thread, and disable Infragistics autohide.
            AutoHideDelay = 0;
        }

        #endregion //Constructor

        #region Public Properties

        /// <summary>
        /// Gets or sets amount of time a popup stays visible before being hidden.
        /// </summary>
        public int AutoPopDelay
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets amount of wait time before showing a Control.
        /// </summary>
        public int InitialDelay
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets amount of time a popup stays visible after being automatically displayed.
        /// </summary>
        public new int AutoHideDelay
        {
            get
            {
                return base.AutoHideDelay;
            }
            set
            {
                base.AutoHideDelay = value;
            }
        }
        #endregion //Public Properties

        #region Public Methods

        /// <summary>
        /// Displays pop-up for an UIElement
        /// </summary>
        /// <param name="owningElement">UIElement to display the pop-up for.</param>
        /// <param name="peekLocation">Area of the owning control the Peek control will be displayed in.</param>
        public void Show(UIElement owningElement, PeekLocation peekLocation = PeekLocation.Automatic)
        {
            lock (mShowLock)
            {
                // Pulsing the event wakes any Processing still waiting on an earlier popup, so
                // that popup closes before the new one is scheduled.
                mreHide.Set();
                mreHide.Reset();
                OwningElement = owningElement;
                PeekLocation = peekLocation;
                if (Watcher != null)
                    Watcher.Dispose();
                // A period of -1 makes the timer fire once, after InitialDelay, and only the
                // newest Show's timer survives.
                Watcher = new System.Threading.Timer(Processing, this, InitialDelay, -1);
            }
        }
        /// <summary>
        /// Close the Tooltip
        /// </summary>
        public void Hide()
        {
            mreHide.Set();
        }

        /// <summary>
        /// Picks black or white text for a background from its weighted luma. For example, white
        /// gives y = 0, so the text is black; grey 128 gives y ≈ 0.498, which is still black.
        /// </summary>
        public static Color ContrastColor(Color color)
        {
            double y = 1 - (0.299 * color.R + 0.587 * color.G + 0.114 * color.B) / 255;
            int d = y < 0.5 ? 0 : 255;
            return Color.FromArgb(d, d, d);
        }

        /// <summary>
        /// Not supported in derived control.
        /// </summary>
        /// <param name="peekLocation">Area of the owning control the Peek control will be displayed in.</param>
        public new void Show(PeekLocation peekLocation = PeekLocation.Automatic)
        {
            throw new NotSupportedException();
        }

        public virtual void Show(PopupInfo info)
        {
            throw new NotSupportedException();
        }

        public new void Show(PopupInfo info, PeekLocation peekLocation)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not supported in derived control.
        /// </summary>
        /// <param name="owner">The Control receiving the peek.</param>
        /// <param name="peekLocation">Area of the owning control the Peek control will be displayed in.</param>
        public new void Show(Control owner, PeekLocation peekLocation = PeekLocation.Automatic)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not supported in derived control.
        /// </summary>
        /// <param name="location">Exact on-screen coordinates' you want the popup to appear at, as opposed to the autocalculated-based on the properties nearest TooltipInfo.</param>
        /// <param name="peekLocation">Area of the owning control the Peek control will be displayed in.</param>
        public new void Show(Point location, PeekLocation peekLocation = PeekLocation.Automatic)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not supported in derived control.
        /// </summary>
        /// <param name="owner">The Control receiving the peek.</param>
        /// <param name="exclusionRect">The Area of owner that will not be covered by the Peek control.</param>
        /// <param name="peekLocation">Area of the owning control the Peek control will be displayed in</param>
        public new void Show(Control owner, Rectangle exclusionRect, PeekLocation peekLocation = PeekLocation.Automatic)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not supported in derived control.
        /// </summary>
        /// <param name="owner">The Control receiving the Peek.</param>
        /// <param name="location">The location to display the Peek in, in terms of owner's Parent.</param>
        /// <param name="peekLocation">The location to calculate the Peek's coordinates from.</param>
        public new void Show(Control owner, Point location, PeekLocation peekLocation = PeekLocation.Automatic)
        {
            throw new NotSupportedException();
        }

        #endregion //Public Methods

        #region Private Properties

        private System.Threading.Timer Watcher { get; set; }
        private UIElement OwningElement { get; set; }
        private Control Parent { get; set; }

        #endregion //Private
        /// <summary>
        /// Runs on the timer thread and blocks it until the popup closes.
        /// </summary>
        private void Processing(object param)
        {
            mreProcessingTerminated.Reset();
            ShowTooltip();
            // With AutoPopDelay set to -1, the popup stays open until it is closed from elsewhere.
            if (AutoPopDelay != -1)
            {
                bool containsCursorPos = false;
                do
                {
                    // Dispose may already have closed the event, so it is checked before waiting
                    // on it.
                    if (mreHide.SafeWaitHandle.IsClosed)
                        break;
                    
                    // A signal means a hide was requested; a timeout means the delay has elapsed.
                    if (mreHide.WaitOne(AutoPopDelay))
                        break;

                    if (IsDisplayed)
                    {
                        if (Content.TopLevelControl != null && !Content.TopLevelControl.IsDisposed)
                        {
                            // While the cursor is over the popup, it stays open for another full
                            // AutoPopDelay. With the default, that is 10 s more per check.
                            containsCursorPos = Content.TopLevelControl.Bounds.Contains(Cursor.Position);
                        }
                    }
                } while (containsCursorPos);

                if (IsDisplayed)
                    HideTooltip();
            }
            // Dispose closes this event after it is set, so it is not touched once closed.
            if (!mreProcessingTerminated.SafeWaitHandle.IsClosed)
                mreProcessingTerminated.Set();
        }

        private void ShowTooltip()
        {
            // The popup must be shown on the UI thread of the parent control, and this call blocks
            // until it is shown.
            if (Parent.InvokeRequired)
            {
                Parent.Invoke((MethodInvoker)(() =>
                {
                    ShowTooltip();
                }));
            }
            else
            {
                ShowOnCalculatedLocation();
            }
        }

        /// <summary>
        /// Measures the popup by attaching the owner to a temporary PeekControl, then detaches it
        /// before disposing.
        /// </summary>
        private Size GetPeekSize(IPeekOwner peekOwner)
        {
            using (PeekControl peekControl = new PeekControl())
            {
                peekControl.PeekOwner = peekOwner;
                Size retVal = peekControl.Size;
                peekControl.PeekOwner = null;
                return retVal;
            }
        }
        
        private void HideTooltip()
        {
            if (Parent.InvokeRequired)
            {
                // Invoking on a disposed parent would throw, so the close is skipped in that case.
                if (!(Parent.Disposing || Parent.IsDisposed))
                {
                    Parent.Invoke((MethodInvoker)(() =>
                    {
                        HideTooltip();
                    }));
                }
            }
            else
            {
                lock (mHideLock)
                {
                    if (IsDisplayed)
                    {
                        base.Close();   
                    }
                }
            }
        }

        /// <summary>
        /// Not supported in derived control.
        /// </summary>
        public new void Close()
        {
            throw new NotSupportedException();
        }

        ///<summary>
        ///Show the tooltip on proper location
        ///</summary>
        private void ShowOnCalculatedLocation()
        {
            // Candidate order: the preferred side, then the opposite side, then the two
            // perpendicular sides. Automatic is treated as RightOfItem.
            List<PeekLocation> lst = new List<PeekLocation>();
            if (PeekLocation == PeekLocation.Automatic)
                PeekLocation = PeekLocation.RightOfItem;
            lst.Add(PeekLocation);

            if (PeekLocation == PeekLocation.LeftOfItem || PeekLocation == PeekLocation.RightOfItem)
            {
                lst.AddRange(new PeekLocation[] { PeekLocation == PeekLocation.LeftOfItem ? PeekLocation.RightOfItem : PeekLocation.LeftOfItem, PeekLocation.AboveItem, PeekLocation.BelowItem });
            }
            else
            {
                lst.AddRange(new PeekLocation[] { PeekLocation == PeekLocation.AboveItem ? PeekLocation.BelowItem : PeekLocation.AboveItem, PeekLocation.RightOfItem, PeekLocation.LeftOfItem });
            }

            // If no side fits, PeekLocation keeps the first candidate.
            foreach (PeekLocation location in lst)
            {
                if (IsSpaceEnough(location))
                {
                    PeekLocation = location;
                    break;
                }
            }

            base.Show(OwningElement, PeekLocation);
        }
        /// <summary>
        /// Check if there is enough space to show the control
        /// </summary>
        /// <param name="location">Location</param>
        /// <returns>True/False </returns>
        private bool IsSpaceEnough(PeekLocation location)
        {
            bool result = false;
            Size peekSize = GetPeekSize(this);
            Rectangle elementRect = OwningElement.Rect;

            // The element's top-left corner is converted to coordinates relative to its own
            // screen's origin, so the checks also hold on secondary monitors.
            Point point = OwningElement.Control.PointToScreen(new Point(elementRect.X, elementRect.Y));
            Rectangle bounds = Screen.FromControl(OwningElement.Control).Bounds;
            point = new Point(point.X - bounds.X, point.Y - bounds.Y);

            Rectangle region = Screen.FromControl(OwningElement.Control).WorkingArea;

            if (location == PeekLocation.LeftOfItem)
            {
                if (peekSize.Width < point.X)
                    result = true;
            }
            else if (location == PeekLocation.RightOfItem)
            {
                // For example, an element at X 900 that is 100 wide with a 300-wide popup gives
                // 1300, which fits within a 1920 working area.
                if ((point.X + elementRect.Width + peekSize.Width) < region.Width)
                    result = true;
            }
            else if (location == PeekLocation.AboveItem)
            {
                if (peekSize.Height < point.Y)
                    result = true;
            }
            else if (location == PeekLocation.BelowItem)
            {
                if ((point.Y + elementRect.Height + peekSize.Height) < region.Height)
                    result = true;
            }
            return result;
        }

        #region Dispose Pattern
        /// <summary>
        /// Releases the unmanaged resources and allows any unmanaged resources to be 
        /// released before an instance of the <see cref="PeekPopupControl"/> class is reclaimed by 
        /// garbage collection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // The popup is closed here, and Processing is woken so it can finish before
                    // the events are disposed.
                    HideTooltip();
                    mreHide.Set();
                    if (Watcher != null)
                    {
                        Watcher.Dispose();
                        // Blocks until any running Processing call has set the event.
                        if (!mreProcessingTerminated.WaitOne(0))
                        {
                            mreProcessingTerminated.WaitOne();
                        }
                        mreHide.Dispose();
                        mreProcessingTerminated.Dispose();
                    }
                }
                disposed = true;
                base.Dispose(disposing);
            }
        }
        #endregion
    }
}
