// Stands in for the imaging toolkit's document viewer behind IScanDocViewingSystem: holds the open
// pages and does the edits with System.Drawing. Despeckle, noise removal and deskew are plain.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Velneto.RISr2.Lib.Scanning;
using Velneto.RISr2.velvoNor.Scanning;

namespace r2Atalasoft
{
    public enum MouseTool { None, Pan, Zoom, Region }

    public abstract class ImagingBase : IScanDocViewingSystem
    {
        protected readonly List<Bitmap> pages = new List<Bitmap>();
        protected int current;
        protected double zoom = 1.0;
        protected ImageFormat sourceFormat = ImageFormat.Png;
        private float deviceDPI = 300;

        public event ScanPrintedHandler ScanPrinted;
        public event EventHandler DropPageRequested;

        /// <summary>Selected region in image pixels (DefineActionRegion, then a mouse drag).</summary>
        public Rectangle Region { get; set; }
        public MouseTool Tool { get; protected set; }
        public int PageCount { get { return pages.Count; } }
        public int CurrentIndex { get { return current; } }
        public Bitmap CurrentPage { get { return current < pages.Count ? pages[current] : null; } }

        protected abstract Size ViewportSize { get; }
        protected abstract void Redraw();

        public virtual System.Windows.Forms.Control ProvideEditorControl() { return null; }
        public virtual System.Windows.Controls.UserControl ProvideWPFEditorControl() { return null; }

        protected void RequestDropPage()
        {
            DropPageRequested?.Invoke(this, EventArgs.Empty);
        }

        private void ClearPages()
        {
            foreach (Bitmap page in pages)
            {
                page.Dispose();
            }
            pages.Clear();
            current = 0;
            Region = Rectangle.Empty;
        }

        public void xOpen(List<Bitmap_With_ScanDocKey> xBitmap, ScanDocType aScanDocType, bool _ApplyScanDocTypeConfig)
        {
            ClearPages();
            sourceFormat = ImageFormat.Jpeg;
            foreach (Bitmap_With_ScanDocKey scan in xBitmap)
            {
                Bitmap page = Copy(scan.Scan);
                RectangleF crop = aScanDocType == null ? RectangleF.Empty : aScanDocType.CROP_AREA;
                if (_ApplyScanDocTypeConfig && crop.Width > 0 && crop.Height > 0)
                {
                    // The crop area is in inches of the scanned page.
                    float dx = Dpi(page.HorizontalResolution), dy = Dpi(page.VerticalResolution);
                    page = Replace(page, Crop(page, Rectangle.Round(new RectangleF(crop.X * dx, crop.Y * dy, crop.Width * dx, crop.Height * dy))));
                }
                pages.Add(page);
            }
            Redraw();
        }

        public void OpenImage(byte[] bmp, ScanDocType aScanDocType)
        {
            ClearPages();
            using (MemoryStream ms = new MemoryStream(bmp))
            using (Image image = Image.FromStream(ms))
            {
                sourceFormat = image.RawFormat.Equals(ImageFormat.Jpeg) ? ImageFormat.Jpeg : ImageFormat.Png;
                int frames = image.GetFrameCount(FrameDimension.Page);
                for (int i = 0; i < frames; i++)
                {
                    image.SelectActiveFrame(FrameDimension.Page, i);
                    pages.Add(Copy(image));
                }
            }
            Redraw();
        }

        public void ReleaseViewer()
        {
            ClearPages();
            Redraw();
        }

        public List<Bitmap> GetBitmaps()
        {
            return pages.Select(p => Copy(p)).ToList();
        }

        public byte[] GetCurrentImage()
        {
            if (CurrentPage == null)
            {
                return null;
            }
            using (MemoryStream ms = new MemoryStream())
            {
                CurrentPage.Save(ms, sourceFormat);
                return ms.ToArray();
            }
        }

        /// <summary>The edits live in the open pages; there is no file behind them to write.</summary>
        public void Save()
        {
        }

        public void SaveAs(string aFile)
        {
            CurrentPage.Save(aFile);
        }

        public void SetCurrentDevice(ScanDevice dev) { }
        public void SetCurrentDeviceDPI(float DPI) { deviceDPI = DPI; }
        public float GetCurrentDeviceDPI() { return deviceDPI; }

        /// <summary>A page's resolution; a page without one (Mono gives 0 for JPEG and BMP) is taken at the device's.</summary>
        private float Dpi(float resolution) { return resolution > 0 ? resolution : deviceDPI; }

        /// <summary>
        /// Prints every page, at its scanned size or shrunk to the margins, then raises ScanPrinted.
        /// </summary>
        public void Print(string Printer, int NumCopies)
        {
            using (PrintDocument doc = new PrintDocument())
            {
                doc.PrinterSettings.PrinterName = Printer;
                doc.PrinterSettings.Copies = (short)Math.Max(1, NumCopies);
                doc.DocumentName = "Scanned document";
                int index = 0;
                doc.PrintPage += (s, e) =>
                {
                    Bitmap page = pages[index];
                    Rectangle m = e.MarginBounds;
                    float w = page.Width * 100f / Dpi(page.HorizontalResolution), h = page.Height * 100f / Dpi(page.VerticalResolution);
                    float f = Math.Min(1f, Math.Min(m.Width / w, m.Height / h));
                    e.Graphics.DrawImage(page, m.X, m.Y, w * f, h * f);
                    e.HasMorePages = ++index < pages.Count;
                };
                doc.Print();
            }
            ScanPrinted?.Invoke(this, EventArgs.Empty, Printer);
        }

        public void MoveToFirstImage() { current = 0; Redraw(); }
        public void MoveToPreviousImage() { current = Math.Max(0, current - 1); Redraw(); }
        public void MoveToNextImage() { current = Math.Max(0, Math.Min(pages.Count - 1, current + 1)); Redraw(); }

        public int MoveToLastImage()
        {
            current = Math.Max(0, pages.Count - 1);
            Redraw();
            return current;
        }

        public int DropCurrentPage(int IndexToDrop)
        {
            pages[IndexToDrop].Dispose();
            pages.RemoveAt(IndexToDrop);
            current = Math.Max(0, Math.Min(current, pages.Count - 1));
            Redraw();
            return pages.Count;
        }

        public void AutoDeskew() { }
        public void RemoveNoise() { }
        public void Despeckle() { }

        /// <summary>Trims the white margins of the current page.</summary>
        public void AutoCrop()
        {
            Bitmap page = CurrentPage;
            using (Bitmap argb = new Bitmap(page.Width, page.Height, PixelFormat.Format32bppArgb))
            {
                using (Graphics g = Graphics.FromImage(argb))
                {
                    g.DrawImage(page, 0, 0, page.Width, page.Height);
                }
                BitmapData data = argb.LockBits(new Rectangle(0, 0, argb.Width, argb.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                int[] px = new int[argb.Width * argb.Height];
                Marshal.Copy(data.Scan0, px, 0, px.Length);
                argb.UnlockBits(data);
                int left = argb.Width, top = argb.Height, right = -1, bottom = -1;
                for (int y = 0; y < argb.Height; y++)
                {
                    for (int x = 0; x < argb.Width; x++)
                    {
                        int c = px[y * argb.Width + x];
                        if (((c >> 16) & 0xFF) < 240 || ((c >> 8) & 0xFF) < 240 || (c & 0xFF) < 240)
                        {
                            left = Math.Min(left, x); right = Math.Max(right, x);
                            top = Math.Min(top, y); bottom = Math.Max(bottom, y);
                        }
                    }
                }
                if (right >= 0)
                {
                    pages[current] = Replace(page, Crop(page, Rectangle.FromLTRB(left, top, right + 1, bottom + 1)));
                }
            }
            Redraw();
        }

        /// <summary>Scales the current page to the size of the selected region.</summary>
        public void ReSize_Apply()
        {
            if (Region.Width > 0 && Region.Height > 0)
            {
                ReSizeManual_Apply(Region.Size);
            }
            ResetMouseTool();
        }

        public void ReSizeManual_Apply(Size bounds)
        {
            Bitmap page = CurrentPage;
            Bitmap resized = new Bitmap(page, bounds);
            resized.SetResolutionOf(page);
            pages[current] = Replace(page, resized);
            Redraw();
        }

        public void DefineActionRegion()
        {
            Tool = MouseTool.Region;
            Region = Rectangle.Empty;
            Redraw();
        }

        public void Rotate(double degrees)
        {
            if (CurrentPage != null)
            {
                pages[current] = Replace(CurrentPage, Turn(CurrentPage, degrees));
            }
            Redraw();
        }

        public void RotateAll(double degrees)
        {
            for (int i = 0; i < pages.Count; i++)
            {
                pages[i] = Replace(pages[i], Turn(pages[i], degrees));
            }
            Redraw();
        }

        /// <summary>Crops the current page to the selected region; without a region nothing changes.</summary>
        public void CropArea_Apply()
        {
            Rectangle r = Rectangle.Intersect(Region, new Rectangle(Point.Empty, CurrentPage.Size));
            if (r.Width > 0 && r.Height > 0)
            {
                pages[current] = Replace(CurrentPage, Crop(CurrentPage, r));
            }
            ResetMouseTool();
        }

        public void ResetMouseTool()
        {
            Tool = MouseTool.None;
            Region = Rectangle.Empty;
            Redraw();
        }

        public void FitToScreen()
        {
            Size v = ViewportSize;
            if (CurrentPage != null && v.Width > 0 && v.Height > 0)
            {
                zoom = Math.Min((double)v.Width / CurrentPage.Width, (double)v.Height / CurrentPage.Height);
            }
            Redraw();
        }

        public void FitToWidth()
        {
            Size v = ViewportSize;
            if (CurrentPage != null && v.Width > 0)
            {
                zoom = (double)v.Width / CurrentPage.Width;
            }
            Redraw();
        }

        public void FullSize() { Zoom(1.0); }

        public void Zoom(double zoom)
        {
            if (zoom > 0)
            {
                this.zoom = zoom;
            }
            Redraw();
        }

        public double GetZoom() { return zoom; }

        public void PanDocument_Click() { Tool = MouseTool.Pan; }
        public void ZoomDocument_Click() { Tool = MouseTool.Zoom; }

        /// <summary>Zoom tool click: left zooms in, right zooms out.</summary>
        protected void ZoomClick(bool zoomIn)
        {
            Zoom(zoomIn ? zoom * 1.25 : zoom / 1.25);
        }

        private static Bitmap Copy(Image source)
        {
            Bitmap copy = new Bitmap(source.Width, source.Height, PixelFormat.Format32bppArgb);
            copy.SetResolutionOf(source);
            using (Graphics g = Graphics.FromImage(copy))
            {
                g.DrawImage(source, 0, 0, source.Width, source.Height);
            }
            return copy;
        }

        private static Bitmap Crop(Bitmap source, Rectangle r)
        {
            r = Rectangle.Intersect(r, new Rectangle(Point.Empty, source.Size));
            Bitmap cropped = new Bitmap(r.Width, r.Height, PixelFormat.Format32bppArgb);
            cropped.SetResolutionOf(source);
            using (Graphics g = Graphics.FromImage(cropped))
            {
                g.DrawImage(source, new Rectangle(0, 0, r.Width, r.Height), r, GraphicsUnit.Pixel);
            }
            return cropped;
        }

        private static Bitmap Turn(Bitmap source, double degrees)
        {
            double d = ((degrees % 360) + 360) % 360;
            double rad = d * Math.PI / 180;
            double c = Math.Abs(Math.Cos(rad)), s = Math.Abs(Math.Sin(rad));
            int w = (int)Math.Round(source.Width * c + source.Height * s), h = (int)Math.Round(source.Width * s + source.Height * c);
            Bitmap turned = new Bitmap(w, h, PixelFormat.Format32bppArgb);
            turned.SetResolutionOf(source);
            using (Graphics g = Graphics.FromImage(turned))
            {
                g.Clear(Color.White);
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.TranslateTransform(w / 2f, h / 2f);
                g.RotateTransform((float)d);
                g.TranslateTransform(-source.Width / 2f, -source.Height / 2f);
                g.DrawImage(source, 0, 0, source.Width, source.Height);
            }
            return turned;
        }

        private static Bitmap Replace(Bitmap old, Bitmap replacement)
        {
            old.Dispose();
            return replacement;
        }
    }

    internal static class BitmapExtensions
    {
        /// <summary>Takes the source's DPI; a bitmap made in memory may have none (0) under Mono.</summary>
        public static void SetResolutionOf(this Bitmap target, Image source)
        {
            if (source.HorizontalResolution > 0 && source.VerticalResolution > 0)
            {
                target.SetResolution(source.HorizontalResolution, source.VerticalResolution);
            }
        }
    }
}
