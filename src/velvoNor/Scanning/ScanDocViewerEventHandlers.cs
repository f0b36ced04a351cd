/*
 * Declares the delegate signatures for viewer events; the delete-image handler alone receives
 * ScanDocDeleteEventArgs and no sender.
 */
using System;

namespace Velneto.RISr2.velvoNor.Scanning
{
	public delegate void ScanDocViewerShownEventHandler(object sender, EventArgs e);
	public delegate void ScanDocViewerClosingEventHandler(object sender, EventArgs e);
	public delegate void ScanDocViewerDeleteImageEventHandler(ScanDocDeleteEventArgs e);
	public delegate void ScanDocViewerAfterDeleteImageEventHandler(object sender, EventArgs e);

}
