/*
 * Holds a delegate type and one static logger shared by every preferences view instance, plus a
 * list item that keeps a fixed identifier and derives its display text by translating it.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Velneto.RISr2.Configuration;
using Velneto.RISr2.Lib.LogWriter;
using Velneto.RISr2.velvoNor.ControlIntercept;
using Velneto.RISr2.velvoNor.Controls;
using Velneto.RISr2.velvoNor.Utils;
using log4net;

namespace Velneto.RISr2.velvoNor.Utils
{
	public partial class UserPreferencesView : MirroredUserControl
	{
		public delegate void SchedulingSettingsChanges( object sender, EventArgs e );

		public static readonly ILog userPreferencesViewLogger = Lib.LogWriter.LogManager.GetCachedLogger("velvoNor.UserPreferences.UserPreferencesView");
	}

	internal class CheckListBoxItem
	{
		private string identifier;
		public CheckListBoxItem(string identifier)
		{
			this.identifier = identifier;
		}

		public string Identifier
		{
			get
			{
				return identifier;
			}
		}

		public string DisplayName
		{
			get
			{
				// Not cached: each read calls GUIIntercept again, so the text reflects the
				// translation in effect at that moment.
				return GUIIntercept.ApplyTranslation(identifier);
			}
		}
	}
}
