using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Runtime.Serialization;

using log4net;

using Infragistics.Win.UltraWinGrid;
using Infragistics.Shared.Serialization;

using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.velvoNor.Utils;

namespace Velneto.RISr2.velvoNor.Utils
{
    #region Class DateTimeCalendarFilterCondition
    ///<summary>
    ///Created to over-ride standard FilteringCondition and add a calendar control to the grid filter
    ///
    /// For infragistics go to infragistics.com/DevelopmentLibrary/NetAdvantageforWinFormsusers/UltraWinGrid/HowtoUseFilteringinUltraWinGrid.aspx
    ///</summary>
    [Serializable]
    public class DateTimeCalendarFilterCondition : FilterCondition, ISerializable
    {
        /// <summary>
		/// Auto generated constructor
		/// </summary>
		/// <param name="column">UltraGridColumn</param>
		/// <param name="comparisionOperator">FilterComparisionOperator</param>
		/// <param name="compareValue">object</param>
        public DateTimeCalendarFilterCondition(UltraGridColumn column, FilterComparisionOperator comparisionOperator, object compareValue) 
            : this(column, comparisionOperator, compareValue, true)    //calling another constructor with 4 argument 
        {
        }
        /// <summary>
        /// Holds the serialized "TIME_INFORMATION" flag for this column; when true, comparisons
        /// include hours, minutes and seconds, otherwise only the calendar day.
        /// </summary>
        bool mDateIncludesTime = false;
        /// <summary>
        /// Caches the last CompareValue text so a formula is re-evaluated only when the filter
        /// value changes, not once per row.
        /// </summary>
        string mFilteringDateTimePreviousString = "";
        private DateTimeCalendarFilterCondition mCondition = null;
        DateTime mFilteringDateTime;
        /// <summary>
		/// Remote constructor used for serialization & deserialization methods
		/// </summary>
        public DateTimeCalendarFilterCondition(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // Stays empty when no "ColumnName" entry is serialized, which skips the lookup below
            // and leaves the comparison date-only.
            string columnName = string.Empty;
            // Version 0 means the stream carried no "Version" entry; calendar conditions always
            // write 1.
            this.mVersion = 0;         //initilize mVersion to 0
                
            SerializationInfoEnumerator enumerator = info.GetEnumerator();

            // Enumerates the entries instead of calling GetString so that streams missing
            // "ColumnName" or "Version" load without throwing.
            while (enumerator.MoveNext())
            {
                SerializationEntry entry = enumerator.Current;
                switch (entry.Name)
                {
                    case "ColumnName": { columnName = (string)entry.Value; break; }
                    case "Version": { mVersion = int.Parse(entry.Value.ToString()); break; }         //geting the vesion number from Filter Condition
                    default: break;
                }
            }

            this.mColName = columnName;
            if (columnName != string.Empty)
            {
                WorklistSpec worklistSpec = new WorklistSpec();
                worklistSpec = (WorklistSpec)RISDataStore.getInstance().getLookupTable(worklistSpec.DataSetName);

                // Single quotes are doubled so that a column name containing an apostrophe does
                // not break the DataTable.Select expression.
                WorklistSpec.WORKLIST_COLUMNRow[] columnRow = (WorklistSpec.WORKLIST_COLUMNRow[])worklistSpec.WORKLIST_COLUMN.Select(
                    string.Format("{0} = '{1}'", worklistSpec.WORKLIST_COLUMN.GRID_DISPLAY_NAMEColumn.ColumnName, columnName.Replace("'", "''"))); 
                // Time is included only when exactly one column row matches and its flag is "Y";
                // zero or duplicate matches fall back to date-only.
                if (columnRow != null && columnRow.Length == 1 && !columnRow[0].IsTIME_INFORMATIONNull() && columnRow[0].TIME_INFORMATION == "Y")
                {                          
                    this.mDateIncludesTime = true;
                }
            }
        }

        /// <summary>
		/// Custom constructor to set configure values
		/// </summary>
        public DateTimeCalendarFilterCondition(UltraGridColumn column, FilterComparisionOperator comparisionOperator, object compareValue, bool IsUsedInWorklist = true)
            : base(column, comparisionOperator, compareValue)
        {
            //isUsedInWorklist added to determine whether the calendar has to show date + time or date only. Setting mDateIncludesTime true as default if the calendar is not used for worklist

            if (IsUsedInWorklist)
            {                
                WorklistSpec worklistSpec = new WorklistSpec();
                worklistSpec = (WorklistSpec)RISDataStore.getInstance().getLookupTable(worklistSpec.DataSetName);

                // The grid key is upper-cased here to match GRID_DISPLAY_NAME, the same stored
                // value that the deserializing constructor reads back from "ColumnName".
                WorklistSpec.WORKLIST_COLUMNRow[] columnRow = (WorklistSpec.WORKLIST_COLUMNRow[])worklistSpec.WORKLIST_COLUMN.Select(
                    string.Format("{0} = '{1}'", worklistSpec.WORKLIST_COLUMN.GRID_DISPLAY_NAMEColumn.ColumnName, column.Key.ToUpper().Replace("'", "''")));
                    if (columnRow != null && columnRow.Length == 1 && !columnRow[0].IsTIME_INFORMATIONNull() && columnRow[0].TIME_INFORMATION == "Y")
                    {
                        this.mDateIncludesTime = true;
                    }
            }
            else
            {
                // Outside the worklist there is no column spec to consult, so the full date and
                // time is always compared.
                this.mDateIncludesTime = true;
            }
            
            // Stored upper-cased so that it matches the serialized value the deserializing
            // constructor uses for its lookup.
            this.mColName = column.Key.ToUpper();
            this.mVersion = 1;     //setting version number to filter columns created through calendar condition
        }
 
        #region Member Variables

        private string mColName = "";
        private int mVersion = 0;
        #endregion

       
        #region Infragistics (ISerializable) function overrides

        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writes the base tag first, then the operator and value under the names the base
            // deserializing constructor reads, then this class's own two entries.
            this.SerializeTag(info);

            Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ComparisionOperator", this.ComparisionOperator);
            Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "CompareValue", this.CompareValue);
            info.AddValue("ColumnName", this.mColName);
            info.AddValue("Version", mVersion);
        }

        ///<summary>
        ///property added to get the version number of the filter condition to identify calendar conditions
        ///</summary>
        public int Version
        {
            get { return this.mVersion; }
            set { this.mVersion = value; }
        }

        /// <summary>
        /// Indicates if the specified row meets this FilterCondition's criteria.
        /// </summary>
        /// 
        public override bool MeetsCriteria(UltraGridRow row)
        {

                // Runs for every row, but the cached string means the formula or date is only
                // parsed once per change of CompareValue.
                SetFilteringDateTime(this);                    //converts the range string into valid date as per system date+time/date only format on which user might have modified from control panel
                // MinValue marks a value that could not be parsed, and then every row passes, so
                // the filter has no effect.
                if (mFilteringDateTime == DateTime.MinValue)  //If the range has been selected as none, blank date time will be set to mFilteringDateTime
                {                                   
                    return true;
                }

                string cellDateTimeValue = row.Cells[this.Column.Key].Text.ToString();   // returns the cells date & time value in string format

                // Rows with an empty cell never pass, whatever the operator is.
                if (cellDateTimeValue == null || cellDateTimeValue.Equals(string.Empty)) return false;

                try
                {
                    // The cell text is parsed with the current culture; a cell that cannot be
                    // parsed fails the filter through the catch below.
                    DateTime cellDateTime = DateTime.Parse(cellDateTimeValue, getCulturedFormatProvider(), DateTimeStyles.NoCurrentDateDefault);

                    DateTime determiningDateTime;
                    DateTime determinedDateTime;

                    if (mDateIncludesTime)
                    {
                        // Rebuilding from parts drops milliseconds, so 10:15:30.900 equals a
                        // filter of 10:15:30.
                        determiningDateTime = new DateTime(
                            mFilteringDateTime.Year,
                            mFilteringDateTime.Month,
                            mFilteringDateTime.Day,
                            mFilteringDateTime.Hour,
                            mFilteringDateTime.Minute,
                            mFilteringDateTime.Second);               //Creating a new date based on selected filtering condition

                        determinedDateTime = new DateTime(
                            cellDateTime.Year,
                            cellDateTime.Month,
                            cellDateTime.Day,
                            cellDateTime.Hour,
                            cellDateTime.Minute,
                            cellDateTime.Second);
                    }
                    else
                    {
                        // Date-only mode keeps just year, month and day, so any time on the same
                        // day compares as equal.
                        determiningDateTime = new DateTime(
                            mFilteringDateTime.Year,
                            mFilteringDateTime.Month,
                            mFilteringDateTime.Day);               //Creating a new date based on selected filtering condition 

                        determinedDateTime = new DateTime(
                            cellDateTime.Year,
                            cellDateTime.Month,
                            cellDateTime.Day);
                    }


                    // The cell value is on the left: a positive result means the cell is later
                    // than the filter date.
                    Int32 compare = determinedDateTime.CompareTo(determiningDateTime);             // compares the dates

                    // Any operator not listed here, including Equals, falls through to an exact
                    // match.
                    if (mCondition.ComparisionOperator == FilterComparisionOperator.NotEquals)
                    {
                            return (compare != 0);
                    }
                    else if (mCondition.ComparisionOperator == FilterComparisionOperator.GreaterThan)
                    {
                        return (compare > 0);
                    }
                    else if (mCondition.ComparisionOperator == FilterComparisionOperator.LessThan)
                    {
                        return (compare < 0);
                    }
                    else if (mCondition.ComparisionOperator == FilterComparisionOperator.LessThanOrEqualTo)
                    {
                        return (compare <= 0);
                    }
                    else if (mCondition.ComparisionOperator == FilterComparisionOperator.GreaterThanOrEqualTo)
                    {
                        return (compare >= 0);
                    }
                    else
                    {
                        return (compare == 0);
                    }
                }
                catch (FormatException)
                {
                    return false;
                }

        }

        /// <summary>
        /// Accepts either a plain date, a braced date, or a braced formula such as {Today-2d-4h};
        /// for example, at 09:00 on a Wednesday, {WeekStartMonday+1d} yields Tuesday at midnight.
        /// </summary>
        public static DateTime GetDateTimeFromCustomFormula(string formula)
        {
            DateTime result = DateTime.Today;

            if(DateTime.TryParse(formula, out result))
            {
                return result;
            }

            // This assumes one enclosing character on each side; a string shorter than two
            // characters throws here.
            string formulaWithoutCurlyBraces = formula.Substring(1, formula.Length - 2);
            if (DateTime.TryParse(formulaWithoutCurlyBraces, out result))
            {
                return result;
            }

            // Expecting valid format: {Today + 3M - 2h}
            // operators are '+' and '-', and no spaces between tokens
            // valid tokens are:
            //      Today       --reset to midnight
            //      Now
            //      MonthStart  --sets date to month start and time to midnight will not add/sub time
            //      WeekStartMonday --sets date to last monday +/- offset
            //      WeekStartSunday --similar to above
            //      YearStart       --similar to above

            //      M   --Minutes
            //      h   --hours
            //      d   --days
            //      w   --weeks
            //      m   --months
            //      y   --years
            //examples: {Today-2d-4h}, {YearStart-14m}

            string[] tokens = formulaWithoutCurlyBraces.Split(new char[] { '+', '-' }, StringSplitOptions.RemoveEmptyEntries);

            // A basis that is not recognised leaves result at the value of the failed TryParse,
            // and offsets are applied to that.
            string basisToken = tokens[0];

            if (basisToken == "Today")
            {
                result = DateTime.Today;
            }
            else if (basisToken == "Now" || basisToken == "Last" || basisToken == "Next")
            {
                // "Last" and "Next" start from the current time, just like "Now".
                result = DateTime.Now;
            }
            else if (basisToken == "MonthStart")
            {
                result = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1, 00, 00, 00);
            }
            else if (basisToken == "YearStart")
            {
                result = new DateTime(DateTime.Today.Year, 01, 01, 00, 00, 00);
            }
            else if (basisToken == "WeekStartMonday")
            {
                result = DateTime.Today;

                while (result.DayOfWeek != DayOfWeek.Monday)
                {
                    result = result.AddDays(-1);
                }
            }
            else if (basisToken == "WeekStartSunday")
            {
                result = DateTime.Today;
                // Steps back at most six days, and a Sunday returns itself.
                while (result.DayOfWeek != DayOfWeek.Sunday)
                {
                    result = result.AddDays(-1);
                }
            }

            //count occurances of operators to determine number additional tokens
            char[] operators = formulaWithoutCurlyBraces.Where(c => c.Equals('+') | c.Equals('-')).ToArray<char>();

            // The operator at i-1 pairs with token i because the basis has no sign before it. A
            // leading '-' would shift this pairing, and an unknown unit letter is ignored.
            if (tokens.Length > 1)
            {
                for (int i = 1; i < tokens.Length; i++)
                {
                    //parse trailers
                    char unit = tokens[i][tokens[i].Length - 1];
                    // Each offset must be digits followed by one unit letter; anything else throws
                    // FormatException, which the caller turns into "no filter".
                    int quantity = int.Parse(tokens[i].Substring(0, tokens[i].Length - 1));
                    char op = operators[i - 1]; //because first token is basis, operator strings should map directly, will break if first token is not 'Today', 'Now', '...Start', etc...

                    if (op.Equals('-'))
                    {
                        quantity = (-1 * quantity);
                    }

                    if (unit == 'd') //'d' means days
                    {
                        result = result.AddDays(quantity);
                    }
                    if (unit == 'w') //'w' means weeks
                    {
                        result = result.AddDays(quantity * 7);
                    }
                    if (unit == 'm') //'m' means months
                    {
                        // AddMonths clamps to the end of the month, so January 31 plus 1m gives
                        // February 28 or 29.
                        result = result.AddMonths(quantity);
                    }
                    if (unit == 'y') //'y' means years
                    {
                        result = result.AddYears(quantity);
                    }
                    if (unit == 'h') //'h' means hours
                    {
                        result = result.AddHours(quantity);
                    }
                    if (unit == 'M') //'M' means minutes
                    {
                        result = result.AddMinutes(quantity);
                    }
                }
            }

            return result;
        }

        private void SetFilteringDateTime(DateTimeCalendarFilterCondition condition)
        {
            mCondition = condition;
            // The cache is compared by text, so the relative formulas such as Today and Now are
            // evaluated only once and are not refreshed while the value stays the same.
            if (mFilteringDateTimePreviousString != condition.CompareValue.ToString())
            {
                try
                {
                    //customRange is the range menu available in worklist screen
                    string customRangeFormula = condition.CompareValue.ToString();
                    if (customRangeFormula.StartsWith("{") && customRangeFormula.EndsWith("}"))
                    {
                        mFilteringDateTime = GetDateTimeFromCustomFormula(customRangeFormula);
                    }
                    else
                    {
                        mFilteringDateTime = DateTime.Parse(condition.CompareValue.ToString(), getCulturedFormatProvider(), DateTimeStyles.NoCurrentDateDefault);         //returns new datetime based on the selected filtering date
                    }
                }
                catch (FormatException)
                {
                    // A value that cannot be parsed is treated as no filter.
                    mFilteringDateTime = DateTime.MinValue;
                }
                catch (ArgumentOutOfRangeException)
                {
                    // A date pushed outside the supported range is treated the same way.
                    mFilteringDateTime = DateTime.MinValue;
                }
                // Updated even after a failure, so a bad value is not parsed again for every row.
                mFilteringDateTimePreviousString = condition.CompareValue.ToString(); 
            }
        }

        //this is what DateTime.Parse uses when formatting a provider = null
        private static readonly string mDATETIME_COL_FORMAT_CULTURE = System.Globalization.CultureInfo.CurrentCulture.Name;

        /// <summary>
        /// Built from the culture name captured at type load, with user overrides on, so changes
        /// made later in Control Panel are not picked up until restart.
        /// </summary>
        static IFormatProvider getCulturedFormatProvider()
        {
            //Use this only if the grid has a non-culture format string
            return new System.Globalization.CultureInfo(mDATETIME_COL_FORMAT_CULTURE, true);
        }

        #endregion
    }
    #endregion
    
}
