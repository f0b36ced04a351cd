using System;

namespace Velneto.RISr2.velvoNor
{
    /// <summary>
    /// This is defined to hold the configuration of a column as shown on a datawindow, banded or normal
    /// </summary>
    [Serializable]
    public class ColumnDisplayFormat
    {
        /// <summary>
        /// Because the class is [Serializable], these private field names form part of any
        /// serialized form, so renaming one breaks reading data written earlier.
        /// </summary>
        private int _position;
        private string _band;
        private string _columnName;
        private bool _hidden;
        private bool _allowFilter;
        private bool _allowSort;
        /// <summary>
        /// The current position notation for the col, 1 being left most
        /// </summary>
        public int Position
        {
            get { return _position; }
            set { _position = value; }
        }
        /// <summary>
        /// The name of the particular column
        /// </summary>
        public string ColumnName
        {
            get { return _columnName; }
            set { _columnName = value; }
        }
        /// <summary>
        /// For banded tables this has the name of the band otherwise an empty string
        /// </summary>
        public string Band
        {
            get { return _band; }
            set { _band = value; }
        }
        /// <summary>
        /// Whether or not a column should be hidden
        /// </summary>
        public bool Hidden
        {
            get { return _hidden; }
            set { _hidden = value; }
        }

        /// <summary>
        /// Whether or not a column should have its filter showing
        /// </summary>
        public bool AllowFilter
        {
            get { return _allowFilter; }
            set { _allowFilter = value; }
        }

        /// <summary>
        /// WHether or not a column should have its sorting allowed
        /// </summary>
        public bool AllowSort
        {
            get { return _allowSort; }
            set { _allowSort = value; }
        }

        /// <summary>
        /// In the constructor, the name of the column,its position, hidden or not, and the band its contained within is set
        /// </summary>
        /// <param name="strColumnName">The name of the column</param>
        /// <param name="strBandTableName">The band to which this column belongs</param>
        /// <param name="nPosition">The position to which this column belongs</param>
        /// <param name="bHidden">Whether or not this column is hidden</param>
        /// <param name="bAllowFilter">Set State of filter row, true to show</param>
        /// <param name="bAllowSort">Set State of sorting for a column, true to allow sorting</param>
        public ColumnDisplayFormat(string strColumnName, string strBandTableName, int nPosition, bool bHidden, bool bAllowFilter, bool bAllowSort)
        {
            // Values are stored as given, without validation. A null band or a position below 1 is
            // kept, even though the property comments expect an empty string and a 1-based
            // position.
            _position = nPosition;
            _columnName = strColumnName;
            _hidden = bHidden;
            _band = strBandTableName;
            _allowFilter = bAllowFilter;
            _allowSort = bAllowSort;
        }
    }
}
