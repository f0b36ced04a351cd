using System;
using Velneto.RISr2.Datastore.WebReference;

namespace Velneto.RISr2.Lib.Worklist
{
    /// <summary>
    /// Fills the sorts and filter values of a worklist page request.
    /// </summary>
    public class WorklistContainerHelper
    {
        /// <summary>Adds a sort after those already there (the first added is the primary sort).</summary>
        public void addSort(WorklistFilter filter, string columnName, Type dataType, bool descending)
        {
            filter.Sorts.Add(new WorklistSortItem { ColumnName = columnName, DataType = dataType == null ? null : dataType.FullName, Descending = descending });
        }

        /// <summary>Drops every filter value on the column.</summary>
        public void deleteFilterValue(WorklistFilter filter, string columnName)
        {
            filter.FilterValues.RemoveAll(f => f.ColumnName == columnName);
        }

        /// <summary>Adds a filter value with a FilterComparisionOperator name; values on one column all apply.</summary>
        public void addFilterValue(WorklistFilter filter, string columnName, object value, string comparisonOperator)
        {
            filter.FilterValues.Add(new WorklistFilterItem { ColumnName = columnName, Value = value, Operator = comparisonOperator });
        }

        /// <summary>Adds a filter value the column must equal.</summary>
        public void addFilterValue(WorklistFilter filter, string columnName, object value)
        {
            addFilterValue(filter, columnName, value, "Equals");
        }
    }
}
