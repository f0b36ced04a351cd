using System.Drawing;

namespace Velneto.RISr2.Lib.Scanning
{
    /// <summary>
    /// A scan document type as the scanner and the viewers use it: one SCAN_DOC_TYPES row
    /// (ScanningController.PopulateDocumentTypeList fills it).
    /// </summary>
    public class ScanDocType
    {
        public decimal Key { get; set; }
        public string NAME { get; set; }
        public bool Active { get; set; }
        public float DPI { get; set; }
        /// <summary>Document size (DOC_WIDTH x DOC_HEIGHT).</summary>
        public RectangleF AREA { get; set; }
        /// <summary>Crop region applied with the type's configuration; empty when not set.</summary>
        public RectangleF CROP_AREA { get; set; }
        public decimal COLOR_DEPTH { get; set; }
        /// <summary>2 = TIFF, otherwise JPEG.</summary>
        public decimal PALETTE { get; set; }
        public decimal DocLevel { get; set; }
        public bool AllowScanOnAllLevels { get; set; }
        /// <summary>Degrees every page is turned after opening.</summary>
        public double ORIENTATION { get; set; }
    }
}
