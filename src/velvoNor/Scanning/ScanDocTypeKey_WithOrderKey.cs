/*
 * Combines an order key and a scanned-document type key into one value that compares equal to
 * another instance with the same pair of keys.
 */
using System;

namespace Velneto.RISr2.velvoNor.Scanning
{
		#region ScanDocTypeKey_WithOrderKey Class	

	public class ScanDocTypeKey_WithOrderKey
	{
		#region	Constructor
		//---" Constructor
		public ScanDocTypeKey_WithOrderKey(decimal aOrderKey, decimal aScanDocTypeKey)
		{
			OrderKey	= aOrderKey;
			ScanDocTypeKey = aScanDocTypeKey;
		}

		#endregion	Constructor
		#region Private Data Definitions

		//---" Members
		private decimal mOrderKey;
		private decimal mScanDocTypeKey;
		#endregion

		#region Public Methods
		public override bool Equals(Object obj)
		{
			if (obj is ScanDocTypeKey_WithOrderKey) {
				// Both decimals must match, for example (5, 2) equals (5, 2) but not (5, 3); null
				// or any other type yields false.
				return ((mOrderKey == ((ScanDocTypeKey_WithOrderKey)obj).OrderKey)
					&& (mScanDocTypeKey == ((ScanDocTypeKey_WithOrderKey)obj).ScanDocTypeKey));
			}
			else
				return false;
		}

		
		public override int GetHashCode()
		{
			// A constant hash keeps equal instances hashing alike, even after a key property
			// changes; lookups therefore depend on Equals alone.
			return 1;
		}
		#endregion

	#region Public Properties

		//---" Properties
		public decimal OrderKey
		{
			get
			{
				return mOrderKey;
			}
			set
			{
				mOrderKey = value;
			}
		}

		public decimal ScanDocTypeKey
		{
			get
			{
				return mScanDocTypeKey;
			}
			set
			{
				mScanDocTypeKey = value;
			}
		}
		#endregion
	}
	#endregion
}
