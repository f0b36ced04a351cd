// Stands in for Infragistics (Infragistics.Win.UltraWinTabControl): a tab control whose tabs hold pages,
// built on the Windows Forms TabControl.
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabControl
{
    public enum ViewStyle { Default, VisualStudio2005 }

    /// <summary>The page of one tab; controls added to it show when the tab is selected.</summary>
    public class UltraTabPageControl : Panel
    {
    }

    /// <summary>The page whose controls all tabs share.</summary>
    public class UltraTabSharedControlsPage : Panel
    {
    }

    public class UltraTab
    {
        internal readonly TabPage Page;

        internal UltraTab(UltraTabControl control, string key, string text)
        {
            TabControl = control;
            Key = key;
            Page = new TabPage(text) { Name = key, Tag = this };
            TabPage = new UltraTabPageControl { Dock = DockStyle.Fill };
            Page.Controls.Add(TabPage);
        }

        public string Key { get; }
        public UltraTabControl TabControl { get; }
        public UltraTabPageControl TabPage { get; }
    }

    public class UltraTabsCollection : IEnumerable
    {
        private readonly UltraTabControl owner;
        internal UltraTabsCollection(UltraTabControl owner) { this.owner = owner; }

        public UltraTab Add(string key, string text)
        {
            UltraTab tab = new UltraTab(owner, key, text);
            owner.Inner.TabPages.Add(tab.Page);
            return tab;
        }

        public void Remove(UltraTab tab)
        {
            if (tab == null) return;
            owner.Inner.TabPages.Remove(tab.Page);
            tab.Page.Dispose();
        }

        public IEnumerator GetEnumerator()
        {
            foreach (TabPage p in owner.Inner.TabPages) yield return p.Tag;
        }
    }

    public class UltraTabControl : Control, ISupportInitialize
    {
        internal readonly TabControl Inner = new TabControl { Dock = DockStyle.Fill };

        public UltraTabControl()
        {
            Tabs = new UltraTabsCollection(this);
            Controls.Add(Inner);
        }

        public UltraTabsCollection Tabs { get; }
        /// <summary>
        /// This page is only stored and is never added to the control, so its controls do not show
        /// on every tab as they do in Infragistics.
        /// </summary>
        public UltraTabSharedControlsPage SharedControlsPage { get; set; }
        /// <summary>
        /// These settings are only stored and nothing in this stub reads them, so tabs cannot be
        /// dragged and the view style leaves the look unchanged.
        /// </summary>
        public bool AllowTabMoving { get; set; }
        public DefaultableBoolean ShowTabListButton { get; set; }
        public DefaultableBoolean ShowPartialTabs { get; set; }
        public DefaultableBoolean UseFlatMode { get; set; }
        public DefaultableBoolean UseHotTracking { get; set; }
        public TextRenderingMode TextRenderingMode { get; set; }
        public ViewStyle ViewStyle { get; set; }

        public UltraTab SelectedTab
        {
            get { return Inner.SelectedTab?.Tag as UltraTab; }
            set { if (value != null) Inner.SelectedTab = value.Page; }
        }

        /// <summary>The tab whose header holds the point (in this control's coordinates), or null.</summary>
        public UltraTab TabFromPoint(Point point)
        {
            Point p = Inner.PointToClient(PointToScreen(point));
            for (int i = 0; i < Inner.TabCount; i++)
                if (Inner.GetTabRect(i).Contains(p)) return Inner.TabPages[i].Tag as UltraTab;
            return null;
        }

        protected override void OnContextMenuStripChanged(System.EventArgs e)
        {
            // The menu opens over the tabs too.
            Inner.ContextMenuStrip = ContextMenuStrip;
            base.OnContextMenuStripChanged(e);
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
