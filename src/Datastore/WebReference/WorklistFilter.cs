// Stands in for the WorklistFilter type of the paged worklist web service (its proxy code is not
// in the repo): the sorts and filter values one worklist page request carries. Callers build it
// with new WorklistFilter() (UtilsLib.ConvertDisplayLayoutToWorklistFilter) and fill it through
// Lib.Worklist.WorklistContainerHelper (addSort, addFilterValue, deleteFilterValue).
using System.Collections.Generic;

namespace Velneto.RISr2.Datastore.WebReference
{
    public class WorklistFilter
    {
        /// <summary>Sort columns, the first is the primary sort key.</summary>
        public List<WorklistSortItem> Sorts = new List<WorklistSortItem>();

        /// <summary>Filter values; several on one column all apply (AND).</summary>
        public List<WorklistFilterItem> FilterValues = new List<WorklistFilterItem>();
    }

    public class WorklistSortItem
    {
        public string ColumnName;
        /// <summary>Full name of the column's .NET type, e.g. "System.DateTime".</summary>
        public string DataType;
        public bool Descending;
    }

    public class WorklistFilterItem
    {
        public string ColumnName;
        /// <summary>A string (with SQL wildcards), decimal or DateTime.</summary>
        public object Value;
        /// <summary>A FilterComparisionOperator name, e.g. "GreaterThanOrEqualTo"; "Equals" when none is given.</summary>
        public string Operator;
    }
}
