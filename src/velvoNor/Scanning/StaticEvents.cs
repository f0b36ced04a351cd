using System;
using Velneto.RISr2.velvoNor.Scanning.NewScanDocViewer.ViewModel;

namespace Velneto.RISr2.velvoNor.Scanning
{
    /// <summary>
    /// Process-wide notifications of the scanned-document viewers.
    /// </summary>
    public static class StaticEvents
    {
        /// <summary>Raised after a viewer dropped a scan document (deleted or discarded a draft).</summary>
        public static event ScanDocViewerImageDeletedEventHandler ScanDocViewerImageDeleted;

        public static void NotifyScanDocViewerImageDeleted(object sender, EventArgs e)
        {
            ScanDocViewerImageDeleted?.Invoke(sender, e);
        }
    }
}
