// Stands in for the imaging toolkit's WPF document viewer (r2Atalasoft.DocumentImagingUC_WPF) that
// AtalaSoftViewerWrapper hosts.
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

namespace r2Atalasoft
{
    public class DocumentImagingUC_WPF : ImagingBase
    {
        private readonly UserControl control = new UserControl();
        private readonly ScrollViewer scroller = new ScrollViewer { HorizontalScrollBarVisibility = ScrollBarVisibility.Auto, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
        private readonly Image image = new Image { Stretch = Stretch.Fill };
        private readonly Rectangle region = new Rectangle { Stroke = Brushes.Red, StrokeThickness = 2, StrokeDashArray = new DoubleCollection { 4, 2 } };
        private System.Drawing.Point dragStart;
        private Point panStart;
        private bool dragging;

        public DocumentImagingUC_WPF()
        {
            Canvas canvas = new Canvas();
            canvas.Children.Add(image);
            canvas.Children.Add(region);
            scroller.Content = canvas;
            control.Content = scroller;
            canvas.MouseDown += Canvas_MouseDown;
            canvas.MouseMove += Canvas_MouseMove;
            canvas.MouseUp += (s, e) => dragging = false;
            control.KeyDown += (s, e) => { if (e.Key == Key.Delete) RequestDropPage(); };
        }

        public override UserControl ProvideWPFEditorControl() { return control; }

        protected override System.Drawing.Size ViewportSize
        {
            get { return new System.Drawing.Size((int)scroller.ViewportWidth, (int)scroller.ViewportHeight); }
        }

        protected override void Redraw()
        {
            System.Drawing.Bitmap page = CurrentPage;
            if (page == null)
            {
                image.Source = null;
                region.Visibility = Visibility.Collapsed;
                return;
            }
            BitmapImage source = new BitmapImage();
            using (MemoryStream ms = new MemoryStream())
            {
                page.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                ms.Position = 0;
                source.BeginInit();
                source.CacheOption = BitmapCacheOption.OnLoad;
                source.StreamSource = ms;
                source.EndInit();
            }
            image.Source = source;
            image.Width = page.Width * zoom;
            image.Height = page.Height * zoom;
            Canvas canvas = (Canvas)scroller.Content;
            canvas.Width = image.Width;
            canvas.Height = image.Height;
            region.Visibility = Region.IsEmpty ? Visibility.Collapsed : Visibility.Visible;
            Canvas.SetLeft(region, Region.X * zoom);
            Canvas.SetTop(region, Region.Y * zoom);
            region.Width = Region.Width * zoom;
            region.Height = Region.Height * zoom;
        }

        private System.Drawing.Point ToImage(Point p)
        {
            return new System.Drawing.Point((int)(p.X / zoom), (int)(p.Y / zoom));
        }

        private void Canvas_MouseDown(object sender, MouseButtonEventArgs e)
        {
            control.Focus();
            dragging = true;
            dragStart = ToImage(e.GetPosition(image));
            panStart = e.GetPosition(scroller);
            if (Tool == MouseTool.Zoom)
            {
                ZoomClick(e.ChangedButton == MouseButton.Left);
            }
        }

        private void Canvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (!dragging)
            {
                return;
            }
            if (Tool == MouseTool.Region)
            {
                System.Drawing.Point p = ToImage(e.GetPosition(image));
                Region = System.Drawing.Rectangle.FromLTRB(Math.Min(p.X, dragStart.X), Math.Min(p.Y, dragStart.Y), Math.Max(p.X, dragStart.X), Math.Max(p.Y, dragStart.Y));
                Redraw();
            }
            else if (Tool == MouseTool.Pan)
            {
                Point p = e.GetPosition(scroller);
                scroller.ScrollToHorizontalOffset(scroller.HorizontalOffset - (p.X - panStart.X));
                scroller.ScrollToVerticalOffset(scroller.VerticalOffset - (p.Y - panStart.Y));
                panStart = p;
            }
        }
    }
}
