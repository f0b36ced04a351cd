/*
 * Handler signatures for events raised by the scan-document viewer models. They cover check
 * changes and page drops, discards and image deletion. They also cover filter, visibility and drop
 * changes on per-type lists, type and study filter changes, and requests to show an exception or a
 * message box.
 */
using System;
using System.Windows.Forms;

namespace Velneto.RISr2.velvoNor.Scanning.NewScanDocViewer.ViewModel
{
    public delegate void CheckedChangeEventHandler(object subject);

    public delegate void PageDroppedEventHandler(DisplayedPageVM page);

    public delegate void ScanDiscardedEventHandler(object sender, EventArgs e);

    public delegate void ScanDocListByTypeFilterStatusChangedEventHandler(ScanDocListByTypeVM scanDocType);

    public delegate void ScanDocListByTypePageDroppedEventHandler(ScanDocListByTypeVM scanDocType);

    public delegate void ScanDocListByTypeVisibilityChangedEventHandler(ScanDocListByTypeVM scanDocType);

    public delegate void ScanDocViewerImageDeletedEventHandler(object sender, EventArgs e);

    /// <summary>
    /// The bool tells whether the filter applies to patient scans.
    /// </summary>
    public delegate void ScanTypeFilterChangedEventHandler(decimal scanDocTypeKey, bool patientScans);

    public delegate void ShowExceptionEventHandler(object sender, string message, string caption, Exception e);

    /// <summary>
    /// The user's choice comes back through the out DialogResult. With several subscribers, the
    /// raiser sees the value set by the last handler invoked.
    /// </summary>
    public delegate void ShowMessageBoxEventHandler(object sender, string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, out DialogResult res);

    public delegate void StudyFilterChangedEventHandler(string bodyPartKey, string modalityType, string study);
}
