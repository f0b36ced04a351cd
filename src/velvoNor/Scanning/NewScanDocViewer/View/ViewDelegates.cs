/*
 * Event handler signatures for the WPF scan-document viewer: loaded, closing, closed, and another
 * scan document opened from a given control with its type key.
 */
using System;

namespace Velneto.RISr2.velvoNor.Scanning.NewScanDocViewer.View
{
    public delegate void AnotherScanDocOpenedEventHandler(NewScanDocViewerUC_WPF openedFromUC, decimal scanDocTypeKey);

    public delegate void NewScanDocViewerClosedEventHandler(object sender, EventArgs e);

    public delegate void NewScanDocViewerClosingEventHandler(object sender, EventArgs e);

    public delegate void NewScanDocViewerLoadedEventHandler(object sender, EventArgs e);
}
