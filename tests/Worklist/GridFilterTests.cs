/*
 * Tests the date-time filter condition used on worklist grids: its custom formulas, its date
 * comparison for columns with and without a time part, its binary serialization, and how grid
 * filters and sorts survive a rebind. A helper grid holds three rows with the same times in two
 * columns, and each filter call replaces all earlier conditions, so only one condition applies at
 * a time. The worklist spec data set placed in the data folder decides which columns carry a time.
 * The last test sends a boolean filter expression through XmlSerializer and reads it back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using System.Xml.Serialization;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.velvoNor.Utils;
using Velneto.RISr2.velvoNor.Utils.DataSet;
using Xunit;

namespace RIS.Tests.Worklist
{
    [Collection("RIS data folder")]
    public class GridFilterTests
    {
        /// <summary>
        /// This is the cut-off for the comparison tests: noon of the day that holds the 8:00 and
        /// 16:00 rows, with the 9:00 row on the next day.
        /// </summary>
        static readonly DateTime Noon5th = new DateTime(2026, 3, 5, 12, 0, 0);

        /// <summary>A worklist grid whose START_DATETIME and BIRTH_DATE columns hold the same three times.</summary>
        static UltraGrid Grid()
        {
            DataTable t = new DataTable("SITE_WORKLIST");
            t.Columns.Add("START_DATETIME", typeof(DateTime));
            t.Columns.Add("BIRTH_DATE", typeof(DateTime));
            foreach (DateTime d in new[] { new DateTime(2026, 3, 5, 8, 0, 0), new DateTime(2026, 3, 6, 9, 0, 0), new DateTime(2026, 3, 5, 16, 0, 0) })
                t.Rows.Add(d, d);
            UltraGrid g = new UltraGrid();
            Form f = new Form();
            f.Controls.Add(g);
            f.Show();
            g.SetDataBinding(t, null);
            return g;
        }

        /// <summary>The shown rows, in order, as "day hour".</summary>
        static string Shown(UltraGrid g)
        {
            // Lists only the visible rows, in their current grid order, each written as day and
            // hour; the 8:00 row on the 5th becomes 05 08.
            return string.Join(",", g.Rows.Cast<DataGridViewRow>().Where(r => r.Visible).Select(r => ((DateTime)r.Cells[0].Value).ToString("dd HH")));
        }

        static DateTimeCalendarFilterCondition Filter(UltraGrid g, string column, FilterComparisionOperator op, object value)
        {
            UltraGridBand band = g.DisplayLayout.Bands[0];
            var c = new DateTimeCalendarFilterCondition(band.Columns[column], op, value);
            // Every column's conditions are cleared first, so each call leaves only the new
            // condition in force.
            foreach (ColumnFilter f in band.ColumnFilters)
                f.FilterConditions.Clear();
            band.ColumnFilters[band.Columns[column].Index].FilterConditions.Add(c);
            return c;
        }

        [Fact]
        public void FormulaBases()
        {
            DateTime today = DateTime.Today;
            Assert.Equal(today, DateTimeCalendarFilterCondition.GetDateTimeFromCustomFormula("{Today}"));
            foreach (string now in new[] { "{Now}", "{Last}", "{Next}" })
                Assert.InRange(DateTimeCalendarFilterCondition.GetDateTimeFromCustomFormula(now), DateTime.Now.AddSeconds(-5), DateTime.Now);
            Assert.Equal(new DateTime(today.Year, today.Month, 1), DateTimeCalendarFilterCondition.GetDateTimeFromCustomFormula("{MonthStart}"));
            Assert.Equal(new DateTime(today.Year, 1, 1), DateTimeCalendarFilterCondition.GetDateTimeFromCustomFormula("{YearStart}"));
            DateTime monday = DateTimeCalendarFilterCondition.GetDateTimeFromCustomFormula("{WeekStartMonday}");
            DateTime sunday = DateTimeCalendarFilterCondition.GetDateTimeFromCustomFormula("{WeekStartSunday}");
            Assert.Equal(DayOfWeek.Monday, monday.DayOfWeek);
            Assert.Equal(DayOfWeek.Sunday, sunday.DayOfWeek);
            // Each week start lies 0 to 6 days back, so it is the most recent Monday or Sunday,
            // today included.
            Assert.InRange((today - monday).TotalDays, 0, 6);
            Assert.InRange((today - sunday).TotalDays, 0, 6);
            // A plain or braced date is taken as it is.
            Assert.Equal(new DateTime(2026, 3, 5), DateTimeCalendarFilterCondition.GetDateTimeFromCustomFormula("2026-03-05"));
            Assert.Equal(new DateTime(2026, 3, 5, 14, 30, 0), DateTimeCalendarFilterCondition.GetDateTimeFromCustomFormula("{2026-03-05 14:30}"));
        }

        [Fact]
        public void FormulaUnits()
        {
            DateTime today = DateTime.Today;
            // Offsets chain from the base from left to right: back 2 days, then back 4 more hours.
            Assert.Equal(today.AddDays(-2).AddHours(-4), DateTimeCalendarFilterCondition.GetDateTimeFromCustomFormula("{Today-2d-4h}"));
            // Capital M is minutes and lower-case m is months, so +90M is an hour and a half.
            Assert.Equal(today.AddMinutes(90), DateTimeCalendarFilterCondition.GetDateTimeFromCustomFormula("{Today+90M}"));
            Assert.Equal(today.AddDays(14), DateTimeCalendarFilterCondition.GetDateTimeFromCustomFormula("{Today+2w}"));
            Assert.Equal(new DateTime(today.Year, 1, 1).AddMonths(-14), DateTimeCalendarFilterCondition.GetDateTimeFromCustomFormula("{YearStart-14m}"));
            Assert.Equal(today.AddYears(1).AddDays(-1), DateTimeCalendarFilterCondition.GetDateTimeFromCustomFormula("{Today+1y-1d}"));
            // A non-numeric amount raises FormatException rather than being ignored.
            Assert.Throws<FormatException>(() => DateTimeCalendarFilterCondition.GetDateTimeFromCustomFormula("{Today-xd}"));
        }

        [Fact]
        public void MeetsCriteriaComparesTheTimeOnlyWhereTheWorklistColumnCarriesIt()
        {
            WorklistData.UseFolder(new DataSet[] { WorklistData.Spec() });
            UltraGrid g = Grid();
            // START_DATETIME carries a time, so "after noon" keeps the 9:00 row of the next day
            // and the 16:00 row, while "at or before noon" keeps only the 8:00 row.
            Filter(g, "START_DATETIME", FilterComparisionOperator.GreaterThan, Noon5th);
            Assert.Equal("06 09,05 16", Shown(g));
            Filter(g, "START_DATETIME", FilterComparisionOperator.LessThanOrEqualTo, Noon5th);
            Assert.Equal("05 08", Shown(g));

            // Date only: 16:00 on the 5th is not after noon on the 5th, and both times that day equal it.
            Filter(g, "BIRTH_DATE", FilterComparisionOperator.GreaterThan, Noon5th);
            Assert.Equal("06 09", Shown(g));
            Filter(g, "BIRTH_DATE", FilterComparisionOperator.Equals, Noon5th);
            Assert.Equal("05 08,05 16", Shown(g));
            // A value that is no date filters nothing out.
            Filter(g, "BIRTH_DATE", FilterComparisionOperator.Equals, "soon");
            Assert.Equal("05 08,06 09,05 16", Shown(g));
            // Nor does a formula whose basis is misspelt, with an offset taken off it.
            Filter(g, "BIRTH_DATE", FilterComparisionOperator.Equals, "{Tody-2d}");
            Assert.Equal("05 08,06 09,05 16", Shown(g));
        }

        static DateTimeCalendarFilterCondition SaveAndLoad(object condition)
        {
            BinaryFormatter f = new BinaryFormatter();
            using (MemoryStream ms = new MemoryStream())
            {
                f.Serialize(ms, condition);
                ms.Position = 0;
                return (DateTimeCalendarFilterCondition)f.Deserialize(ms);
            }
        }

        [Fact]
        public void SavedConditionKeepsOperatorValueAndColumnAcrossReloads()
        {
            WorklistData.UseFolder(new DataSet[] { WorklistData.Spec() });
            UltraGrid g = Grid();
            var saved = new DateTimeCalendarFilterCondition(g.DisplayLayout.Bands[0].Columns["Start_DateTime"], FilterComparisionOperator.GreaterThanOrEqualTo, "{Today-2d-4h}");
            // Serializing the loaded copy again checks that a condition which has been reloaded
            // still saves its operator, formula and column.
            DateTimeCalendarFilterCondition twice = SaveAndLoad(SaveAndLoad(saved));
            Assert.Equal(FilterComparisionOperator.GreaterThanOrEqualTo, twice.ComparisionOperator);
            Assert.Equal("{Today-2d-4h}", twice.CompareValue);
            Assert.Equal(1, twice.Version);
            // GetObjectData is called directly to read the stored column name, which is upper case
            // although the column was looked up as Start_DateTime.
            SerializationInfo info = new SerializationInfo(typeof(DateTimeCalendarFilterCondition), new FormatterConverter());
            ((ISerializable)twice).GetObjectData(info, new StreamingContext());
            Assert.Equal("START_DATETIME", info.GetString("ColumnName"));
        }

        [Fact]
        public void GridFiltersAndSortsComeBackAfterTheGridIsReloaded()
        {
            WorklistData.UseFolder(new DataSet[] { WorklistData.Spec() });
            UltraGrid g = Grid();
            // The cut-off is 9:00 on the first day, so only the 8:00 row is hidden.
            Filter(g, "START_DATETIME", FilterComparisionOperator.GreaterThan, Noon5th.AddHours(-3));
            // Passing true sorts descending, as the reload assert confirms, giving 06 09 before 05
            // 16.
            g.DisplayLayout.Bands[0].SortedColumns.Add(g.DisplayLayout.Bands[0].Columns["START_DATETIME"], true);
            Assert.Equal("06 09,05 16", Shown(g));

            List<FilterConditionAndLogicalOp> filters;
            Dictionary<int, bool> sorts;
            UltraGridFilterHelper.GetGridFiltersAndSorts(g, out filters, out sorts);
            // Binding a copy of the table drops the filter and the sort, so all three rows show
            // again in table order.
            g.SetDataBinding(((DataTable)g.DataSource).Copy(), null);
            Assert.Equal("05 08,06 09,05 16", Shown(g));

            UltraGridFilterHelper.ReloadGridFiltersAndSorts(g, filters, sorts);
            Assert.Equal("06 09,05 16", Shown(g));
            // The restored condition keeps its own type instead of turning into a plain grid
            // condition.
            Assert.IsType<DateTimeCalendarFilterCondition>(g.DisplayLayout.Bands[0].ColumnFilters[0].FilterConditions.Cast<FilterCondition>().Single());
            Assert.Equal(SortIndicator.Descending, g.DisplayLayout.Bands[0].Columns["START_DATETIME"].SortIndicator);
        }

        [Fact]
        public void BoolExpressionsReachTheServiceWithUpperCasedColumns()
        {
            BaseBoolExpression e = BoolExpressionFactory.GetMultiExpression(
                BoolExpressionFactory.GetValueExpression("status_key", 5m, ValComparisonType.NoConstraint, true),
                BoolExpressionFactory.GetMatchNon(), BoolComparisonType.Or);
            XmlSerializer xs = new XmlSerializer(typeof(BaseBoolExpression));
            StringWriter sw = new StringWriter();
            xs.Serialize(sw, e);
            // The expression is serialized as its base type and read back in the form in which it
            // reaches the service.
            MultiBoolExpression sent = (MultiBoolExpression)xs.Deserialize(new StringReader(sw.ToString()));
            ValueBoolExpression v = (ValueBoolExpression)sent.E1;
            // The column name comes back upper-cased, while the value and the case flag are
            // unchanged.
            Assert.Equal(new object[] { "STATUS_KEY", 5m, true }, new object[] { v.ValName, v.Val, v.StringCaseInvariant });
            Assert.Equal(ValComparisonType.MatchNone, ((ValueBoolExpression)sent.E2).Comparison);
            Assert.Equal(BoolComparisonType.Or, sent.CompType);
        }
    }
}
