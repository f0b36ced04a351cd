/*
 * Shows one clickable 17×17 icon for a worklist count range, with a hover tooltip. The constructor
 * stores the range bounds, decodes the icon bytes into a standalone bitmap through IconBytes and
 * Icon, and registers the tooltip text with the indicator's own tooltip manager. The owning group
 * later picks which indicator is current by comparing counts against MinValue and MaxValue, and
 * rewrites ToolTip as counts change.
 */
using System.IO;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolTip;

namespace Velneto.RISr2.velvoNor.WorkListIndicators
{
    /// <summary>
    /// Summary description for WorklistIndicator
    /// </summary>
    public class WorkListIndicator : PictureBox, System.IDisposable
    {
        /// <summary>
        /// Each indicator owns its tooltip manager and info; Dispose releases both before the base
        /// control.
        /// </summary>
        private UltraToolTipManager toolTipNormal = null;
        private UltraToolTipInfo toolTipInfo = null;

        private string mIndicatorKey = null;
        private string mGroupKey = null;
        private decimal mMinValue = decimal.Zero;
        private decimal mMaxValue = decimal.Zero;
        private byte[] mIconBytes = null;
        private System.Drawing.Image mIcon = null;
        private string mToolTip = null;

        public WorkListIndicator(string aIndicatorKey
                               , string aGroupKey
                               , decimal? aMinValue
                               , decimal? aMaxValue
                               , byte[] aIconBytes
                               , string aToolTip)
        {
            toolTipNormal = new UltraToolTipManager();
            toolTipNormal.DisplayStyle = ToolTipDisplayStyle.Standard;
            toolTipNormal.InitialDelay = 500;

            toolTipInfo = new UltraToolTipInfo();
            
            IndicatorKey = aIndicatorKey;
            GroupKey = aGroupKey;
            // A null bound defaults to 0 for the minimum and 999999999 for the maximum, so an
            // indicator with neither bound covers every count from 0 up to 999999999.
            if (aMinValue != null)
            {
                MinValue = aMinValue.Value;
            }
            else
            {
                MinValue = System.Decimal.Zero;
            }
            if (aMaxValue != null)
            {
                MaxValue = aMaxValue.Value;
            }
            else
            {
                MaxValue = 999999999;
            }
            // Setting IconBytes decodes the image at once, so null bytes make the MemoryStream
            // constructor throw here.
            IconBytes = aIconBytes;
            ToolTip = aToolTip;
        }

        /// <summary>
        /// Copies the decoded image into a new Bitmap so the result no longer depends on the
        /// stream; an image from Image.FromStream needs its stream kept open, and this stream is
        /// closed in the finally block.
        /// </summary>
        private System.Drawing.Image getImageFromBytes(byte[] aBytes)
        {
            MemoryStream ms = new MemoryStream(aBytes);
            try
            {
                using (System.Drawing.Image img = System.Drawing.Image.FromStream(ms))
                {
                    return new System.Drawing.Bitmap(img);
                }
            }
            finally
            {
                ms.Close();
                ms.Dispose();
            }
        }

        /// <summary>
        /// This delegate is declared for GetThumbnailImage because the function
        /// requires a delegate argument. The function doesn't do anything.
        /// </summary>
        /// <returns></returns>
        protected bool ThumbnailImageAbortDelegate()
        {
            return false;
        }

        public string IndicatorKey
        {
            get { return mIndicatorKey; }
            set { mIndicatorKey = value; }
        }

        public string GroupKey
        {
            get { return mGroupKey; }
            set { mGroupKey = value; }
        }

        public decimal MinValue
        {
            get { return mMinValue; }
            set { mMinValue = value; }
        }

        public decimal MaxValue
        {
            get { return mMaxValue; }
            set { mMaxValue = value; }
        }

        public byte[] IconBytes
        {
            set
            {
                mIconBytes = value;
                Icon = getImageFromBytes(mIconBytes);
            }
        }

        public System.Drawing.Image Icon
        {
            get { return mIcon; }
            set
            {
                mIcon = value;
                // Every icon is forced to 17×17 and stretched, whatever the source size.
                this.Size = new System.Drawing.Size(17, 17);
                this.SizeMode = PictureBoxSizeMode.StretchImage;
                this.Image = mIcon;

            }
        }

        public string ToolTip
        {
            get { return mToolTip; }
            set
            {
                // The text is put into the info and re-registered with the manager on each set, so
                // tooltip changes from the group take effect at once.
                mToolTip = value;
                this.toolTipInfo.ToolTipText = mToolTip;
                this.toolTipNormal.SetUltraToolTip(this, this.toolTipInfo);
            }
        }

        #region Implement IDisposable
        /// <summary>
        /// Declared with new, so it runs only through a WorkListIndicator reference; nulling the
        /// fields keeps a second call from disposing them again.
        /// </summary>
        public new void Dispose()
        {
            if (this.toolTipNormal != null)
            {
                this.toolTipNormal.Dispose();
                this.toolTipNormal = null;
            }
            if (this.toolTipInfo != null)
            {
                this.toolTipInfo.Dispose();
                this.toolTipInfo = null;
            }

            base.Dispose();
        }
        #endregion
    }
}
