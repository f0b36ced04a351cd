/*
 * Pairs a decimal key with a scanned image, held either as a Bitmap or as a MemoryStream, so the
 * two can be passed around together. Both classes keep the object they are given rather than a
 * copy, and their Dispose releases only that wrapped object.
 */
using System.IO;
using System.Drawing;


namespace Velneto.RISr2.velvoNor.Scanning
{
    public class Bitmap_With_ScanDocKey
    {
        private decimal mKey;
        private Bitmap mScan;

        public decimal Key
        {
            get { return mKey; }
            set { mKey = value; }
        }

        public Bitmap Scan
        {
            get { return mScan; }
            set { mScan = value; }
        }

        public Bitmap_With_ScanDocKey(decimal aKey, Bitmap aScan)
        {
            this.Key = aKey;
            this.Scan = aScan;
        }

        /// <summary>
        /// Neither class implements IDisposable, so this must be called explicitly, and it throws
        /// if Scan is null.
        /// </summary>
        public void Dispose()
        {
            Scan.Dispose();
        }
    }

    public class MemoryStream_With_ScanDocKey
    {
        private decimal mKey;
        private MemoryStream mScan;

        public decimal Key
        {
            get { return mKey; }
            set { mKey = value; }
        }

        public MemoryStream  Scan
        {
            get { return mScan; }
            set { mScan = value; }
        }

        public MemoryStream_With_ScanDocKey(decimal aKey, MemoryStream aScan)
        {
            this.Key = aKey;
            this.Scan = aScan;
        }

        /// <summary>
        /// Same rule as the bitmap version: call it explicitly, and Scan must not be null.
        /// </summary>
        public void Dispose()
        {
            Scan.Dispose();
        }
    }
}
