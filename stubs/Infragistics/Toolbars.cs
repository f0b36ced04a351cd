// Stands in for Infragistics (Infragistics.Win.UltraWinToolbars): the tools and ribbon tabs whose texts,
// names and states the RIS client reads and sets.
namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>The properties all instances of a tool share.</summary>
    public class SharedProps
    {
        public string AccessibleName { get; set; }
        public string AccessibleDescription { get; set; }
        public string Caption { get; set; }
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
    }

    public class ToolBase
    {
        public SharedProps SharedProps { get; } = new SharedProps();
    }

    /// <summary>A tool that opens a popup (menu) of tools.</summary>
    public class PopupToolBase : ToolBase
    {
    }

    public class RibbonTabSettings
    {
        public object Tag { get; set; }
    }

    public class RibbonTab
    {
        public string Caption { get; set; }
        public bool Visible { get; set; } = true;
        public RibbonTabSettings Settings { get; } = new RibbonTabSettings();
    }
}
