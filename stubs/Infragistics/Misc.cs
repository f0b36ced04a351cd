// Stands in for Infragistics (Infragistics.Win.Misc and Infragistics.Win.Peek): group boxes and the peek
// popup, which shows its content next to a UI element, built on Windows Forms.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Peek;

namespace Infragistics.Win.Misc
{
    public enum GroupBoxExpansionIndicator { Default, None }
    public enum GroupBoxCaptionAlignment { Default, Center }

    public class UltraGroupBox : GroupBox, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class UltraExpandableGroupBox : UltraGroupBox
    {
        /// <summary>
        /// Both settings are only stored, so the box draws as a plain GroupBox with no expansion
        /// indicator and cannot collapse, unlike the Infragistics expandable group box.
        /// </summary>
        public GroupBoxExpansionIndicator ExpansionIndicator { get; set; }
        public GroupBoxCaptionAlignment CaptionAlignment { get; set; }
    }

    /// <summary>Shows its Content in a popup beside an element until closed (or AutoHideDelay ms pass).</summary>
    public class UltraPeekPopup : Component, IPeekOwner
    {
        private ToolStripDropDown popup;
        private Timer hideTimer;

        public Control Content { get; set; } = new Panel();
        public int AutoHideDelay { get; set; }
        public PeekLocation PeekLocation { get; set; }
        public bool IsDisplayed { get { return popup != null && popup.Visible; } }

        public void Show(UIElement element, PeekLocation location)
        {
            Close();
            PeekLocation = location;
            Rectangle r = element.Control.RectangleToScreen(element.Rect);
            Size size = PeekControl.SizeFor(this);
            Point p;
            switch (location)
            {
                case PeekLocation.LeftOfItem: p = new Point(r.Left - size.Width, r.Top); break;
                case PeekLocation.AboveItem: p = new Point(r.Left, r.Top - size.Height); break;
                case PeekLocation.BelowItem: p = new Point(r.Left, r.Bottom); break;
                // Automatic, like RightOfItem, always places the popup to the right of the
                // element, and no free screen space is checked, unlike Infragistics, which picks a
                // side for Automatic.
                default: p = new Point(r.Right, r.Top); break;
            }
            popup = new ToolStripDropDown { AutoClose = false, Padding = Padding.Empty };
            popup.Items.Add(new ToolStripControlHost(Content) { AutoSize = false, Size = size, Margin = Padding.Empty, Padding = Padding.Empty });
            popup.Show(p);
            if (AutoHideDelay > 0)
            {
                hideTimer = new Timer { Interval = AutoHideDelay };
                hideTimer.Tick += delegate { Close(); };
                hideTimer.Start();
            }
        }

        public void Close()
        {
            hideTimer?.Dispose();
            hideTimer = null;
            if (popup == null) return;
            ToolStripDropDown p = popup;
            popup = null;
            p.Close();
            ((ToolStripControlHost)p.Items[0]).Control.Parent = null;
            p.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }
    }
}

namespace Infragistics.Win.Peek
{
    public enum PeekLocation { Automatic, LeftOfItem, RightOfItem, AboveItem, BelowItem }

    /// <summary>Something that shows a peek: its content.</summary>
    public interface IPeekOwner
    {
        Control Content { get; }
    }

    /// <summary>The control a peek is shown in; it takes the size of its owner's content.</summary>
    public class PeekControl : Control
    {
        private IPeekOwner owner;

        public IPeekOwner PeekOwner
        {
            get { return owner; }
            set { owner = value; if (value != null) Size = SizeFor(value); }
        }

        internal static Size SizeFor(IPeekOwner owner)
        {
            Control c = owner.Content;
            if (c == null) return Size.Empty;
            Size s = c.PreferredSize;
            return new Size(Math.Max(s.Width, c.Width), Math.Max(s.Height, c.Height));
        }
    }
}
