// Stands in for Infragistics (Infragistics.Win.UltraWinGrid): enums, event arguments, rows, cells and
// filter conditions of the grid.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// Several of these enums list only some of the members Infragistics defines for them, so code
    /// that names any other member does not compile against this stub.
    /// </summary>
    public enum AllowAddNew { Default, No }
    public enum AllowColMoving { Default, NotAllowed }
    public enum Activation { AllowEdit, Disabled }
    public enum AutoFitStyle { None, ResizeAllColumns, ExtendLastColumn }
    public enum CellClickAction { Default, RowSelect, EditAndSelectText }
    public enum ColumnStyle { Default, DropDown, DateTimeWithoutDropDown }
    public enum FilterOperatorDefaultValue { Default, StartsWith }
    public enum FilterUIType { Default, FilterRow }
    public enum HeaderClickAction { Default, SortSingle, SortMulti }
    public enum PerformAutoSizeType { None }
    public enum RowConnectorStyle { Default, None }
    public enum RowSelectorHeaderStyle { Default, ColumnChooserButtonFixedSize }
    public enum ScrollBounds { Default, ScrollToLastItem }
    public enum ScrollStyle { Default, Immediate }
    public enum SelectType { Default, None, Extended, SingleAutoDrag }
    public enum ShowExpansionIndicator { Default, Never }
    public enum SortIndicator { None, Ascending, Descending }
    public enum ViewStyle { Default, SingleBand }
    public enum FilterLogicalOperator { And, Or }

    public enum FilterComparisionOperator
    {
        Equals, NotEquals, GreaterThan, GreaterThanOrEqualTo, LessThan, LessThanOrEqualTo,
        Contains, DoesNotContain, StartsWith, DoesNotStartWith, EndsWith, DoesNotEndWith, Like
    }

    public delegate void CellEventHandler(object sender, CellEventArgs e);
    public delegate void RowScrollRegionEventHandler(object sender, RowScrollRegionEventArgs e);
    public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);

    public class CellEventArgs : EventArgs
    {
        public CellEventArgs(UltraGridCell cell) { Cell = cell; }
        public UltraGridCell Cell { get; }
    }

    /// <summary>
    /// These arguments carry nothing in this stub, while the Infragistics arguments also give the
    /// row scroll region that the event is about.
    /// </summary>
    public class RowScrollRegionEventArgs : EventArgs
    {
    }

    public class InitializeLayoutEventArgs : EventArgs
    {
        public InitializeLayoutEventArgs(UltraGridLayout layout) { Layout = layout; }
        public UltraGridLayout Layout { get; }
    }

    /// <summary>A row of the grid: one item of its data source.</summary>
    public class UltraGridRow
    {
        internal readonly object Item;
        internal readonly UltraGridBand Band;

        internal UltraGridRow(UltraGridBand band, object item)
        {
            Band = band;
            Item = item;
            Cells = new CellsCollection(this);
        }

        public CellsCollection Cells { get; }
    }

    public class CellsCollection
    {
        private readonly UltraGridRow row;
        internal CellsCollection(UltraGridRow row) { this.row = row; }
        public UltraGridCell this[string key] { get { return new UltraGridCell(row, row.Band.Columns[key]); } }
    }

    /// <summary>A cell: the value of a row in a column.</summary>
    public class UltraGridCell
    {
        internal UltraGridCell(UltraGridRow row, UltraGridColumn column)
        {
            Row = row;
            Column = column;
        }

        internal UltraGridRow Row { get; }
        public UltraGridColumn Column { get; }

        public object Value
        {
            get { object v = Column.Field.GetValue(Row.Item); return v is DBNull ? null : v; }
            set
            {
                Column.Field.SetValue(Row.Item, value ?? (Row.Item is System.Data.DataRowView ? DBNull.Value : null));
                Row.Band.Layout.Grid?.Invalidate();
            }
        }

        /// <summary>The value as the cell shows it (with the column's format).</summary>
        public string Text
        {
            get
            {
                object v = Value;
                if (v == null) return "";
                IFormattable f = v as IFormattable;
                return f != null && !string.IsNullOrEmpty(Column.Format) ? f.ToString(Column.Format, CultureInfo.CurrentCulture) : v.ToString();
            }
        }

        /// <summary>The value the cell had before the current edit.</summary>
        public object OriginalValue
        {
            get
            {
                UltraGrid grid = Row.Band.Layout.Grid;
                return grid != null && grid.EditItem == Row.Item && grid.EditColumn == Column ? grid.EditOriginalValue : Value;
            }
        }

        /// <summary>The grid shows no filter row, so no cell belongs to one.</summary>
        public bool IsFilterRowCell { get { return false; } }
    }

    /// <summary>A condition on a column's values; the grid shows a row only when its filters' conditions are met.</summary>
    [Serializable]
    public class FilterCondition : ISerializable
    {
        public FilterCondition(UltraGridColumn column, FilterComparisionOperator comparisionOperator, object compareValue)
        {
            Column = column;
            ComparisionOperator = comparisionOperator;
            CompareValue = compareValue;
        }

        protected FilterCondition(SerializationInfo info, StreamingContext context)
        {
            foreach (SerializationEntry entry in info)
            {
                if (entry.Name == "ComparisionOperator")
                    ComparisionOperator = (FilterComparisionOperator)Enum.ToObject(typeof(FilterComparisionOperator), entry.Value);
                else if (entry.Name == "CompareValue")
                    CompareValue = entry.Value;
                else if (entry.Name == "Tag")
                    Tag = entry.Value;
            }
        }

        public UltraGridColumn Column { get; }
        public FilterComparisionOperator ComparisionOperator { get; set; }
        public object CompareValue { get; set; }
        public object Tag { get; set; }

        /// <summary>Writes the Tag, when there is one.</summary>
        protected void SerializeTag(SerializationInfo info)
        {
            if (Tag != null) info.AddValue("Tag", Tag);
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializeTag(info);
            info.AddValue("ComparisionOperator", ComparisionOperator);
            info.AddValue("CompareValue", CompareValue);
        }

        /// <summary>Compares the row's cell in the column with CompareValue (text comparisons ignore case).</summary>
        public virtual bool MeetsCriteria(UltraGridRow row)
        {
            UltraGridCell cell = row.Cells[Column.Key];
            object value = cell.Value;
            string text = cell.Text, pattern = CompareValue == null || CompareValue is DBNull ? "" : CompareValue.ToString();
            CompareInfo ci = CultureInfo.CurrentCulture.CompareInfo;
            switch (ComparisionOperator)
            {
                case FilterComparisionOperator.Equals: return Compare(value) == 0;
                case FilterComparisionOperator.NotEquals: return Compare(value) != 0;
                case FilterComparisionOperator.GreaterThan: return value != null && Compare(value) > 0;
                case FilterComparisionOperator.GreaterThanOrEqualTo: return value != null && Compare(value) >= 0;
                case FilterComparisionOperator.LessThan: return value != null && Compare(value) < 0;
                case FilterComparisionOperator.LessThanOrEqualTo: return value != null && Compare(value) <= 0;
                case FilterComparisionOperator.Contains: return ci.IndexOf(text, pattern, CompareOptions.IgnoreCase) >= 0;
                case FilterComparisionOperator.DoesNotContain: return ci.IndexOf(text, pattern, CompareOptions.IgnoreCase) < 0;
                case FilterComparisionOperator.StartsWith: return ci.IsPrefix(text, pattern, CompareOptions.IgnoreCase);
                case FilterComparisionOperator.DoesNotStartWith: return !ci.IsPrefix(text, pattern, CompareOptions.IgnoreCase);
                case FilterComparisionOperator.EndsWith: return ci.IsSuffix(text, pattern, CompareOptions.IgnoreCase);
                case FilterComparisionOperator.DoesNotEndWith: return !ci.IsSuffix(text, pattern, CompareOptions.IgnoreCase);
                default:
                    string regex = "^" + Regex.Escape(pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$";
                    return Regex.IsMatch(text, regex, RegexOptions.IgnoreCase);
            }
        }

        /// <summary>Orders the cell value against CompareValue, converted to the cell's type; null sorts first.</summary>
        private int Compare(object value)
        {
            object other = CompareValue is DBNull ? null : CompareValue;
            if (value == null || other == null) return value == null ? (other == null ? 0 : -1) : 1;
            if (value is string) return string.Compare((string)value, other.ToString(), StringComparison.CurrentCultureIgnoreCase);
            try
            {
                if (other.GetType() != value.GetType()) other = Convert.ChangeType(other, value.GetType(), CultureInfo.CurrentCulture);
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
            {
                return string.Compare(value.ToString(), other.ToString(), StringComparison.CurrentCultureIgnoreCase);
            }
            return Comparer.Default.Compare(value, other);
        }
    }

    public class FilterConditionsCollection : IEnumerable
    {
        private readonly List<FilterCondition> items = new List<FilterCondition>();
        private readonly ColumnFilter owner;
        internal FilterConditionsCollection(ColumnFilter owner) { this.owner = owner; }

        public int Count { get { return items.Count; } }
        public void Add(FilterCondition condition) { items.Add(condition); owner.Changed(); }
        public void Clear() { items.Clear(); owner.Changed(); }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        internal IList<FilterCondition> Items { get { return items; } }
    }

    /// <summary>The conditions on one column, joined by the logical operator.</summary>
    public class ColumnFilter
    {
        private FilterLogicalOperator logicalOperator;

        internal ColumnFilter(UltraGridColumn column)
        {
            Column = column;
            FilterConditions = new FilterConditionsCollection(this);
        }

        public UltraGridColumn Column { get; }
        public FilterConditionsCollection FilterConditions { get; }
        public FilterLogicalOperator LogicalOperator { get { return logicalOperator; } set { logicalOperator = value; Changed(); } }

        internal void Changed() { Column.Band.Layout.Grid?.ApplyFilters(); }

        internal bool Passes(UltraGridRow row)
        {
            if (FilterConditions.Count == 0) return true;
            foreach (FilterCondition c in FilterConditions.Items)
            {
                bool met = c.MeetsCriteria(row);
                if (logicalOperator == FilterLogicalOperator.Or ? met : !met) return met;
            }
            return logicalOperator == FilterLogicalOperator.And;
        }
    }

    public class ColumnFiltersCollection : IEnumerable
    {
        internal readonly List<ColumnFilter> Items = new List<ColumnFilter>();
        public int Count { get { return Items.Count; } }
        public ColumnFilter this[int index] { get { return Items[index]; } }
        public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
    }

    /// <summary>The columns the band is sorted by, first one first.</summary>
    public class SortedColumnsCollection : IEnumerable
    {
        internal readonly List<UltraGridColumn> Items = new List<UltraGridColumn>();
        internal readonly Dictionary<UltraGridColumn, bool> Descending = new Dictionary<UltraGridColumn, bool>();
        private readonly UltraGridBand band;
        internal SortedColumnsCollection(UltraGridBand band) { this.band = band; }

        public int Count { get { return Items.Count; } }
        public UltraGridColumn this[int index] { get { return Items[index]; } }
        public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }

        public void Add(UltraGridColumn column, bool descending)
        {
            if (!Items.Contains(column)) Items.Add(column);
            Descending[column] = descending;
            band.Layout.Grid?.ApplySort();
        }

        public void Clear()
        {
            Items.Clear();
            Descending.Clear();
            band.Layout.Grid?.ApplySort();
        }

        internal void Remove(UltraGridColumn column)
        {
            Items.Remove(column);
            Descending.Remove(column);
            band.Layout.Grid?.ApplySort();
        }
    }
}
