/*
 * Captures an UltraGrid's first-band column filters and sorts with GetGridFiltersAndSorts and puts
 * them back with ReloadGridFiltersAndSorts, so a caller can keep them across a change to the grid.
 * Filters are matched to the band's column filters by position, and sorts are matched to columns
 * by index. The band therefore needs the same column layout at restore time as when the snapshot
 * was taken.
 */
using System;
using System.Collections.Generic;
using Infragistics.Win.UltraWinGrid;

namespace Velneto.RISr2.velvoNor.Utils
{
    public static class UltraGridFilterHelper
    {
        /// <summary>
        ///     Reloads previous Columns Filters and Sorts
        /// </summary>
        /// <param name="ultraGrid">ultragrid to set</param>
        /// <param name="filterColumns">Filters to set</param>
        /// <param name="sortedColumnDesc">Sorted to set</param>
        public static void ReloadGridFiltersAndSorts(UltraGrid ultraGrid,
            List<FilterConditionAndLogicalOp> filterColumns,
            Dictionary<int, bool> sortedColumnDesc)
        {
            //Reload the filters
            for (int f = 0; f < ultraGrid.DisplayLayout.Bands[0].ColumnFilters.Count; ++f)
            {
                // Clearing first keeps restored conditions from adding to existing ones;
                // filterColumns must hold an entry for every position f.
                ultraGrid.DisplayLayout.Bands[0].ColumnFilters[f].FilterConditions.Clear();
                var fc = filterColumns[f].Filters;
                ultraGrid.DisplayLayout.Bands[0].ColumnFilters[f].LogicalOperator = filterColumns[f].Operator;
                foreach (FilterCondition item in fc)
                {
                    // Recreates each condition as the concrete type recorded in the snapshot,
                    // through its (column, operator, value) constructor.
                    var i = (FilterCondition) Activator.CreateInstance(filterColumns[f].FilterConditionType,
                        item.Column, item.ComparisionOperator, item.CompareValue);
                    ultraGrid.DisplayLayout.Bands[0].ColumnFilters[f].FilterConditions.Add(i);
                }
            }

            //Reload the sorts
            ultraGrid.DisplayLayout.Bands[0].SortedColumns.Clear();
            // The bool value picks descending (true) or ascending (false).
            foreach (int columnIndex in sortedColumnDesc.Keys)
                ultraGrid.DisplayLayout.Bands[0].SortedColumns.Add(
                    ultraGrid.DisplayLayout.Bands[0].Columns[columnIndex], sortedColumnDesc[columnIndex]);
        }

        /// <summary>
        ///     Gets the current column filters and column sorting
        /// </summary>
        /// <param name="ultraGrid">The ultragrid to store.</param>
        /// <param name="filterColumns">The column filters.</param>
        /// <param name="sortedColumnDesc">The column sorts.</param>
        public static void GetGridFiltersAndSorts(UltraGrid ultraGrid,
            out List<FilterConditionAndLogicalOp> filterColumns, out Dictionary<int, bool> sortedColumnDesc)
        {
            //Save off the filters
            filterColumns = new List<FilterConditionAndLogicalOp>();
            for (int f = 0; f < ultraGrid.DisplayLayout.Bands[0].ColumnFilters.Count; ++f)
            {
                var fn = new FilterConditionAndLogicalOp();
                var filterList = new List<FilterCondition>();
                // Copies each condition so the snapshot does not share instances with the grid,
                // whose conditions Reload clears.
                foreach (FilterCondition item in ultraGrid.DisplayLayout.Bands[0].ColumnFilters[f].FilterConditions)
                {
                    filterList.Add(new FilterCondition(item.Column, item.ComparisionOperator, item.CompareValue));
                    // Records the conditions' runtime type for Reload; the last condition's type
                    // wins. A filter with no conditions leaves it null, which Reload never uses
                    // because there is nothing to rebuild.
                    fn.FilterConditionType = item.GetType();
                }
                fn.Filters = filterList;
                fn.Operator = ultraGrid.DisplayLayout.Bands[0].ColumnFilters[f].LogicalOperator;
                filterColumns.Add(fn);
            }

            //Save off the Sorts
            sortedColumnDesc = new Dictionary<int, bool>();
            if (ultraGrid.DisplayLayout.Bands[0].HasSortedColumns)
            {
                var sorted = ultraGrid.DisplayLayout.Bands[0].SortedColumns;
                for (int numSorts = 0; numSorts < sorted.Count; ++numSorts)
                {
#pragma warning disable 612,618
                    var descending = sorted[numSorts].SortIndicator == SortIndicator.Descending;
#pragma warning restore 612,618
                    // Keyed by the column's index in the band, which Reload uses to find the
                    // column again.
                    sortedColumnDesc.Add(sorted[numSorts].Index, descending);
                }
            }
        }
    }

    /// <summary>
    /// One saved column filter: its copied conditions, their logical operator and the type to
    /// rebuild them as.
    /// </summary>
    public class FilterConditionAndLogicalOp
    {
        private List<FilterCondition> filters;
        private FilterLogicalOperator op;
        private Type filterConditionType;

        public List<FilterCondition> Filters { get; set; }

        public FilterLogicalOperator Operator { get; set; }

        public Type FilterConditionType { get; set; }
    }
}
