// Stands in for PresentationFramework at run time under Mono (see the project file): the WPF types the
// scanning classes name in fields, signatures and the code paths that run without a window.
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;

namespace System.Windows
{
    public class FrameworkElement : DependencyObject
    {
        public double Width { get; set; } = double.NaN;
        public double Height { get; set; } = double.NaN;
    }

    public enum WindowStartupLocation { Manual, CenterScreen, CenterOwner }

    /// <summary>A window cannot be shown under Mono: ShowDialog refuses.</summary>
    public class Window : FrameworkElement
    {
        public double Left { get; set; }
        public double Top { get; set; }
        public bool ShowInTaskbar { get; set; } = true;
        public WindowStartupLocation WindowStartupLocation { get; set; }
        public bool? DialogResult { get; set; }

        public bool? ShowDialog()
        {
            throw new PlatformNotSupportedException("WPF windows cannot be shown under Mono.");
        }

        /// <summary>
        /// Does nothing here, whereas WPF's Close closes the window and raises Closing and Closed.
        /// </summary>
        public void Close()
        {
        }
    }
}

namespace System.Windows.Interop
{
    public sealed class WindowInteropHelper
    {
        /// <summary>
        /// The window is ignored and Owner only stores its value, whereas WPF's helper sets the
        /// owner handle of that window.
        /// </summary>
        public WindowInteropHelper(Window window)
        {
        }

        public IntPtr Owner { get; set; }
    }
}

namespace System.Windows.Controls
{
    public class Control : FrameworkElement { }
    public class ContentControl : Control { }
    public class UserControl : ContentControl { }
    public class HeaderedContentControl : ContentControl { }
    public class Expander : HeaderedContentControl { }
    public class ItemsControl : Control { }
    public class Selector : ItemsControl { }
    public class ComboBox : Selector { }
    public class Panel : FrameworkElement { }
    public class DockPanel : Panel { }
    public class ScrollViewer : ContentControl { }
    public class Image : FrameworkElement { }
}

namespace System.Windows.Shapes
{
    public class Shape : FrameworkElement { }
    public class Rectangle : Shape { }
}

namespace System.Windows.Controls.Primitives
{
    public class ButtonBase : System.Windows.Controls.ContentControl { }
    public class ToggleButton : ButtonBase { }
}

namespace System.Windows.Data
{
    /// <summary>One sorted, filtered view per source collection, as WPF keeps it.</summary>
    public class CollectionViewSource
    {
        private static readonly ConditionalWeakTable<object, ICollectionView> views = new ConditionalWeakTable<object, ICollectionView>();

        public static ICollectionView GetDefaultView(object source)
        {
            return source == null ? null : views.GetValue(source, s => new ListCollectionView((IEnumerable)s));
        }
    }

    public class ListCollectionView : ICollectionView
    {
        private readonly IEnumerable source;
        private List<object> items = new List<object>();

        public ListCollectionView(IEnumerable source)
        {
            this.source = source;
            SortDescriptions = new SortDescriptionCollection();
            GroupDescriptions = new System.Collections.ObjectModel.ObservableCollection<GroupDescription>();
            if (source is INotifyCollectionChanged changing)
            {
                changing.CollectionChanged += (s, e) => Refresh();
            }
            Refresh();
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;
        public event CurrentChangingEventHandler CurrentChanging;
        public event EventHandler CurrentChanged;

        public CultureInfo Culture { get; set; }
        public IEnumerable SourceCollection { get { return source; } }
        /// <summary>
        /// Setting Filter or changing SortDescriptions does not refresh the view here as it does in
        /// WPF; only Refresh or disposing DeferRefresh applies them.
        /// </summary>
        public Predicate<object> Filter { get; set; }
        public bool CanFilter { get { return true; } }
        public SortDescriptionCollection SortDescriptions { get; private set; }
        public bool CanSort { get { return true; } }
        /// <summary>
        /// Unlike WPF's ListCollectionView, this one does no grouping: CanGroup is false, Groups is
        /// null and GroupDescriptions is ignored.
        /// </summary>
        public bool CanGroup { get { return false; } }
        public System.Collections.ObjectModel.ObservableCollection<GroupDescription> GroupDescriptions { get; private set; }
        public System.Collections.ObjectModel.ReadOnlyObservableCollection<object> Groups { get { return null; } }
        public bool IsEmpty { get { return items.Count == 0; } }
        public object CurrentItem { get { return CurrentPosition >= 0 && CurrentPosition < items.Count ? items[CurrentPosition] : null; } }
        /// <summary>
        /// Starts at 0 even when the source is empty, and Refresh leaves it there; WPF starts on
        /// the first item, or at -1 when empty.
        /// </summary>
        public int CurrentPosition { get; private set; }
        public bool IsCurrentAfterLast { get { return CurrentPosition >= items.Count; } }
        public bool IsCurrentBeforeFirst { get { return CurrentPosition < 0; } }

        public bool Contains(object item) { return items.Contains(item); }

        /// <summary>Re-reads the source, keeps what Filter accepts and orders it by SortDescriptions.</summary>
        public void Refresh()
        {
            IEnumerable<object> result = source.Cast<object>().Where(i => Filter == null || Filter(i));
            IOrderedEnumerable<object> ordered = null;
            foreach (SortDescription sort in SortDescriptions)
            {
                string name = sort.PropertyName;
                Func<object, object> key = i => i.GetType().GetProperty(name)?.GetValue(i);
                bool desc = sort.Direction == ListSortDirection.Descending;
                ordered = ordered == null
                    ? (desc ? result.OrderByDescending(key, Comparer<object>.Default) : result.OrderBy(key, Comparer<object>.Default))
                    : (desc ? ordered.ThenByDescending(key, Comparer<object>.Default) : ordered.ThenBy(key, Comparer<object>.Default));
            }
            items = (ordered ?? result).ToList();
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public IDisposable DeferRefresh() { return new Deferral(this); }

        public bool MoveCurrentTo(object item) { return MoveCurrentToPosition(items.IndexOf(item)); }
        public bool MoveCurrentToFirst() { return MoveCurrentToPosition(0); }
        public bool MoveCurrentToLast() { return MoveCurrentToPosition(items.Count - 1); }
        public bool MoveCurrentToNext() { return MoveCurrentToPosition(CurrentPosition + 1); }
        public bool MoveCurrentToPrevious() { return MoveCurrentToPosition(CurrentPosition - 1); }

        /// <summary>
        /// Takes any position, without the range check WPF makes. It never raises CurrentChanging
        /// and returns false on a null item.
        /// </summary>
        public bool MoveCurrentToPosition(int position)
        {
            CurrentPosition = position;
            CurrentChanged?.Invoke(this, EventArgs.Empty);
            return CurrentItem != null;
        }

        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }

        private class Deferral : IDisposable
        {
            private readonly ListCollectionView view;
            public Deferral(ListCollectionView view) { this.view = view; }
            public void Dispose() { view.Refresh(); }
        }
    }
}

namespace System.Windows.Markup
{
    public interface IStyleConnector
    {
        void Connect(int connectionId, object target);
    }
}
