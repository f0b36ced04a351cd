// Stands in for the imaging toolkit's WinForms document viewer (r2Atalasoft.DocumentImaging).
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace r2Atalasoft
{
    public class DocumentImaging : ImagingBase
    {
        private readonly EditorControl control;

        public DocumentImaging()
        {
            control = new EditorControl(this);
        }

        public override Control ProvideEditorControl() { return control; }

        protected override Size ViewportSize { get { return control.ClientSize; } }

        protected override void Redraw()
        {
            Bitmap page = CurrentPage;
            control.AutoScrollMinSize = page == null ? Size.Empty : new Size((int)(page.Width * zoom), (int)(page.Height * zoom));
            control.Invalidate();
        }

        /// <summary>The page at the current zoom, with the selected region; the mouse follows the tool.</summary>
        private class EditorControl : ScrollableControl
        {
            private readonly DocumentImaging owner;
            private Point dragStart;
            private bool dragging;

            public EditorControl(DocumentImaging owner)
            {
                this.owner = owner;
                AutoScroll = true;
                DoubleBuffered = true;
                BackColor = Color.DarkGray;
            }

            private Point ToImage(Point p)
            {
                return new Point((int)((p.X - AutoScrollPosition.X) / owner.zoom), (int)((p.Y - AutoScrollPosition.Y) / owner.zoom));
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                Bitmap page = owner.CurrentPage;
                if (page == null)
                {
                    return;
                }
                e.Graphics.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
                e.Graphics.ScaleTransform((float)owner.zoom, (float)owner.zoom);
                e.Graphics.DrawImage(page, 0, 0, page.Width, page.Height);
                if (!owner.Region.IsEmpty)
                {
                    using (Pen pen = new Pen(Color.Red, (float)(2 / owner.zoom)) { DashStyle = DashStyle.Dash })
                    {
                        e.Graphics.DrawRectangle(pen, owner.Region);
                    }
                }
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                base.OnMouseDown(e);
                Focus();
                dragging = true;
                dragStart = owner.Tool == MouseTool.Region ? ToImage(e.Location) : e.Location;
                if (owner.Tool == MouseTool.Zoom)
                {
                    owner.ZoomClick(e.Button == MouseButtons.Left);
                }
            }

            protected override void OnMouseMove(MouseEventArgs e)
            {
                base.OnMouseMove(e);
                if (!dragging)
                {
                    return;
                }
                if (owner.Tool == MouseTool.Region)
                {
                    Point p = ToImage(e.Location);
                    owner.Region = Rectangle.FromLTRB(System.Math.Min(p.X, dragStart.X), System.Math.Min(p.Y, dragStart.Y), System.Math.Max(p.X, dragStart.X), System.Math.Max(p.Y, dragStart.Y));
                    Invalidate();
                }
                else if (owner.Tool == MouseTool.Pan)
                {
                    AutoScrollPosition = new Point(-AutoScrollPosition.X - (e.X - dragStart.X), -AutoScrollPosition.Y - (e.Y - dragStart.Y));
                    dragStart = e.Location;
                }
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                base.OnMouseUp(e);
                dragging = false;
            }

            protected override void OnKeyDown(KeyEventArgs e)
            {
                base.OnKeyDown(e);
                if (e.KeyCode == Keys.Delete)
                {
                    owner.RequestDropPage();
                }
            }
        }
    }
}
