/*
 * Supplies two background colours taken from the current application style. An Infragistics
 * explorer bar is built off-screen, and its resolved appearance is read into two fields that the
 * read-only properties return. Both colours stay AntiqueWhite at design time or if resolving
 * throws, and Initialize reads them again.
 */
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win;

using Velneto.RISr2.Lib.LogWriter;
using log4net;
using Velneto.RISr2.velvoNor.Utils;
namespace Velneto.RISr2.velvoNor.Utils
{
	public class ColourManager
	{
		#region Private Members
		/// <summary>
		/// Shared instance, created on the first getInstance call; the public constructor can still
		/// create separate instances.
		/// </summary>
		private static ColourManager mInstance = null;
		   
		private Color mBackColour = Color.AntiqueWhite;
		private Color mBackColour2 = Color.AntiqueWhite;


		#endregion

		public ColourManager()
		{
            if (!DesignTime.Check)
            {
                
                init();
            }
		}


		#region Public Members

        public static ColourManager getInstance()
        {
            if (mInstance == null)
            {
                mInstance = new ColourManager();
            }
            return mInstance;
        }

        public void Initialize()
        {
            if (!DesignTime.Check)
            {
                init();
            }
           
        }
        #region Properties

        public System.Drawing.Color BackColour
        { 
            get
            { 
                return mBackColour;
            } 
        }
        public System.Drawing.Color BackColour2
        { 
            get
            { 
                return mBackColour2;
            } 
        }
		#endregion
		#endregion

		
		#region Private Methods
		
		
		private void init()
		{
			
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar uex = new UltraExplorerBar();
			Infragistics.Win.AppearanceData theAppData = new AppearanceData();
			AppearancePropFlags theFlag = (AppearancePropFlags)0;
			try
			{
				uex.UseAppStyling = true;
				uex.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
				theFlag = AppearancePropFlags.BackColor;
				// The resolved BackColor goes into mBackColour2 and the resolved BackColor2 into
				// mBackColour, so BackColour returns the style's second colour and BackColour2 its
				// first.
				uex.ResolveAppearance(ref theAppData, ref theFlag);
				mBackColour2 = theAppData.BackColor;
				theFlag = AppearancePropFlags.BackColor2;
				uex.ResolveAppearance(ref theAppData, ref theFlag);
				mBackColour = theAppData.BackColor2;
			}
			catch
			{
			    // Any failure while resolving resets both colours, including one the first resolve
			    // had already set.
			    mBackColour2 = mBackColour = Color.AntiqueWhite;
			}
		}
		#endregion
	}
}
