// Stands in for Infragistics (Infragistics.Win.UltraWinExplorerBar): an explorer bar of groups of items,
// with the appearance it resolves.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinExplorerBar
{
    public class UltraExplorerBarItemSettings
    {
        public object Tag { get; set; }
        public DefaultableBoolean Enabled { get; set; }
    }

    public class UltraExplorerBarItem
    {
        public UltraExplorerBarItemSettings Settings { get; } = new UltraExplorerBarItemSettings();
        public bool Visible { get; set; } = true;
    }

    public class UltraExplorerBarGroup
    {
        public AccessibleObject AccessibilityObject { get; } = new GroupAccessibleObject();
        public List<UltraExplorerBarItem> Items { get; } = new List<UltraExplorerBarItem>();
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
    }

    /// <summary>The accessible object of a group; its name is the group's accessible name.</summary>
    internal class GroupAccessibleObject : AccessibleObject
    {
        public override string Name { get; set; }
    }

    public class UltraExplorerBar : Control
    {
        public List<UltraExplorerBarGroup> Groups { get; } = new List<UltraExplorerBarGroup>();
        public bool UseAppStyling { get; set; }
        public DefaultableBoolean UseOsThemes { get; set; }

        /// <summary>Fills in the requested values of the bar's background: the control's back colour, shaded to a lighter second colour.</summary>
        public void ResolveAppearance(ref AppearanceData appData, ref AppearancePropFlags flags)
        {
            if ((flags & AppearancePropFlags.BackColor) != 0) appData.BackColor = BackColor;
            if ((flags & AppearancePropFlags.BackColor2) != 0) appData.BackColor2 = ControlPaint.LightLight(BackColor);
        }
    }
}
