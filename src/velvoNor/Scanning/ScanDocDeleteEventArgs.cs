/*
 * Carries a request to delete one scanned document, pairing its primary key with the viewer that
 * asked for the deletion.
 */
#region Using Directives

using System;

#endregion

namespace Velneto.RISr2.velvoNor.Scanning
{
	#region ScanDocDeleteEventArgs Class

	// event data identifying a scanned document to delete and the viewer that requested it
	public class ScanDocDeleteEventArgs : EventArgs
	{
		#region Constructor

		//---" Constructor
		public ScanDocDeleteEventArgs(ScanDocViewer viewer, decimal aScanDocumentPrimaryKey)
		{
			ScanDocumentPrimaryKey = aScanDocumentPrimaryKey;
			this.viewer = viewer;
		}

		#endregion  Constructor

		#region Private Data Definitions

		/// <summary>
		/// Set only in the constructor and exposed without a setter, so the initiating viewer
		/// cannot change after construction.
		/// </summary>
		private ScanDocViewer viewer;

		#endregion // Private Data Definitions

		#region Public Properties
		private decimal mScanDocumentPrimaryKey;
		/// <summary>
		/// Unlike the viewer, the key has a public setter, so a handler may replace it after the
		/// event data is built.
		/// </summary>
		public decimal ScanDocumentPrimaryKey
		{
			get { return mScanDocumentPrimaryKey; }
			set { mScanDocumentPrimaryKey = value; }
		}
		public ScanDocViewer ViewerInitiator
		{
		get
			{
				return viewer;
			}
		}

		#endregion // Public Properties
	}
	#endregion
}
