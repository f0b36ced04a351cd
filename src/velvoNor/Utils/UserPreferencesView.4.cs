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
		/// <summary>
		/// Raised when the scheduling settings change, so listeners can refresh.
		/// </summary>
		public delegate void SchedulingSettingsChanges( object sender, EventArgs e );

		/// <summary>
		/// Named functions the user can associate with buttons that are interpreted as macros for
		/// what usually is the associated "soft" button or menu item press.  Fulfilling these macros
		/// , however, is app specific.
		/// These should stay internationally agnostic so as not to impact anything that uses them.
		/// </summary>
		public enum PEDAL_FUNCTIONS_
		{
			/// <summary>
			/// NONE is zero, so an unset or default value means no function is assigned.
			/// </summary>
			NONE = 0,
			PLAY = 1,
			RECORD = 2,
			FRWD = 3,
			FFWD = 4,
			STOP = 5
		} // enum PEDAL_FUNCTIONS_
		/// <summary>
		/// Static and shared by all instances, so every view writes under the same logger name.
		/// </summary>
		public static readonly ILog userPreferencesViewLogger = LogWriter.LogManager.GetCachedLogger("velvoNor.UserPreferences.UserPreferencesView");
	}

	/// <summary>
	/// Wraps a checklist entry so the list can show a translated name while code keeps the
	/// untranslated identifier for lookups and matching.
	/// </summary>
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
				// Translated on every read, not cached, so the display follows the current
				// language.
				return GUIIntercept.ApplyTranslation(identifier);
			}
		}
	}
}
