/*
 * Contract for a scanned-document viewer that can also print. It provides a Windows Forms or a WPF
 * control and loads bitmaps tagged with ScanDoc keys or raw image bytes. It pages among images and
 * applies cleanup and geometry edits such as deskew, noise removal, crop, resize and rotation. It
 * also controls zoom, fit and device DPI. Printing and page-drop requests are reported through
 * ScanPrinted and DropPageRequested.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Velneto.RISr2.Lib.Scanning;
using Velneto.RISr2.velvoNor.Peripherals.Printing;

namespace Velneto.RISr2.velvoNor.Scanning
{
    public interface IScanDocViewingSystem : IPrintingSystem
    {
        event ScanPrintedHandler ScanPrinted;
        event EventHandler DropPageRequested;
        System.Windows.Forms.Control ProvideEditorControl();
        System.Windows.Controls.UserControl ProvideWPFEditorControl();
        void xOpen(List<Bitmap_With_ScanDocKey> xBitmap, ScanDocType aScanDocType, bool _ApplyScanDocTypeConfig);
        void OpenImage(byte[] bmp, ScanDocType aScanDocType);
        void ReleaseViewer();
        List<Bitmap> GetBitmaps();
        byte[] GetCurrentImage();
        void Save();
        void SetCurrentDevice(ScanDevice dev);
        void SaveAs(string aFile);
        /// <summary>
        /// Redeclared with new using the same signature as IPrintingSystem.Print, so one public
        /// method satisfies both interfaces.
        /// </summary>
        new void Print(string Printer, int NumCopies);
        void MoveToFirstImage();
        void MoveToPreviousImage();
        void MoveToNextImage();
        int MoveToLastImage();
        /// <summary>
        /// Takes the index to drop and returns an int, in the same way that MoveToLastImage returns
        /// one.
        /// </summary>
        int DropCurrentPage(int IndexToDrop);
        void AutoDeskew();
        void RemoveNoise();
        void AutoCrop();
        void Despeckle();
        void ReSize_Apply();
        void ReSizeManual_Apply(Size bounds);
        void DefineActionRegion();
        void Rotate(double degrees);
        void RotateAll(double degrees);
        void CropArea_Apply();
        void ResetMouseTool();
        void FitToScreen();
        void FitToWidth();
        void FullSize();
        void Zoom(double zoom);
        double GetZoom();
        void PanDocument_Click();
        void ZoomDocument_Click();
        void SetCurrentDeviceDPI(float DPI);
        float GetCurrentDeviceDPI();
    }

    /// <summary>
    /// Page fit modes numbered from FULL_SIZE 0 to FIT_TO_PAGE 3.
    /// </summary>
    public enum PageFitMode
    {
        FULL_SIZE = 0,
        DEFAULT_ZOOM_LEVEL = 1,
        FIT_TO_WIDTH = 2,
        FIT_TO_PAGE = 3
    }

    /// <summary>
    /// Adds the printer name to the usual sender and EventArgs pair.
    /// </summary>
    public delegate void ScanPrintedHandler(object sender, EventArgs e, string PrinterName);
}
