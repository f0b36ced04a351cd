/*
 * Checks that UtilsLib.ConvertDisplayLayoutToWorklistFilter turns an UltraGrid band's sort order
 * and filter conditions into a WorklistFilter. The data folder holds only the Spec, so
 * START_DATETIME is treated as a column with time and BIRTH_DATE as date-only. That difference
 * decides how each date condition is shifted.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.UI.Utils;
using Velneto.RISr2.velvoNor.Utils;
using Xunit;

namespace RIS.Tests.Worklist
{
    [Collection("RIS data folder")]
    public class WorklistFilterTests
    {
        [Fact]
        public void SortedAndFilteredLayoutGivesThePagedWorklistFilter()
        {
            // No server sets are needed, only the worklist spec lookup.
            WorklistData.UseFolder(new DataSet[] { WorklistData.Spec() });
            DataTable t = new DataTable("SITE_WORKLIST");
            t.Columns.Add("PATIENT");
            t.Columns.Add("START_DATETIME", typeof(DateTime));
            t.Columns.Add("BIRTH_DATE", typeof(DateTime));
            t.Columns.Add("PRIORITY", typeof(decimal));
            UltraGrid g = new UltraGrid();
            Form f = new Form();
            f.Controls.Add(g);
            f.Show();
            g.SetDataBinding(t, null);
            UltraGridBand band = g.DisplayLayout.Bands[0];
            band.Columns["BIRTH_DATE"].MaskInput = "{date}";
            // The true flag sorts START_DATETIME descending; Sorts keeps the order in which the
            // columns were added.
            band.SortedColumns.Add(band.Columns["START_DATETIME"], true);
            band.SortedColumns.Add(band.Columns["PATIENT"], false);
            // Contains becomes a "%lee%" pattern.
            band.ColumnFilters[0].FilterConditions.Add(new FilterCondition(band.Columns["PATIENT"], FilterComparisionOperator.Contains, "lee"));
            // "{Today-2d-4h}" is resolved at conversion time to today minus 2 days and 4 hours.
            band.ColumnFilters[1].FilterConditions.Add(new DateTimeCalendarFilterCondition(band.Columns["START_DATETIME"], FilterComparisionOperator.GreaterThanOrEqualTo, "{Today-2d-4h}"));
            // GreaterThan on the date-only column moves to 23:59:59 on 5 March, so that day is
            // left out, while LessThan stays at midnight.
            band.ColumnFilters[2].FilterConditions.Add(new DateTimeCalendarFilterCondition(band.Columns["BIRTH_DATE"], FilterComparisionOperator.GreaterThan, new DateTime(1970, 3, 5)));
            band.ColumnFilters[2].FilterConditions.Add(new DateTimeCalendarFilterCondition(band.Columns["BIRTH_DATE"], FilterComparisionOperator.LessThan, new DateTime(1980, 1, 1)));
            // The text "2" comes back as decimal 2 to match the PRIORITY column type, which the
            // IsType check confirms.
            band.ColumnFilters[3].FilterConditions.Add(new FilterCondition(band.Columns["PRIORITY"], FilterComparisionOperator.Equals, "2"));

            WorklistFilter wl = UtilsLib.ConvertDisplayLayoutToWorklistFilter(g.DisplayLayout);
            Assert.Equal(new[] { "START_DATETIME System.DateTime desc", "PATIENT System.String asc" },
                wl.Sorts.Select(s => s.ColumnName + " " + s.DataType + (s.Descending ? " desc" : " asc")));
            Assert.Equal(new object[] {
                    "PATIENT Contains %lee%",
                    "START_DATETIME GreaterThanOrEqualTo " + DateTime.Today.AddDays(-2).AddHours(-4),
                    "BIRTH_DATE GreaterThan " + new DateTime(1970, 3, 5, 23, 59, 59),
                    "BIRTH_DATE LessThan " + new DateTime(1980, 1, 1),
                    "PRIORITY Equals 2" },
                wl.FilterValues.Select(v => v.ColumnName + " " + v.Operator + " " + v.Value));
            Assert.IsType<decimal>(wl.FilterValues.Last().Value);

            // A whole day for Equals on a date-only column.
            band.ColumnFilters[2].FilterConditions.Clear();
            // Equals at 10:00 on a date-only column yields two values, 5 March at 00:00:00 and at
            // 23:59:59, covering the whole day.
            band.ColumnFilters[2].FilterConditions.Add(new DateTimeCalendarFilterCondition(band.Columns["BIRTH_DATE"], FilterComparisionOperator.Equals, new DateTime(1970, 3, 5, 10, 0, 0)));
            wl = UtilsLib.ConvertDisplayLayoutToWorklistFilter(g.DisplayLayout);
            Assert.Equal(new object[] { new DateTime(1970, 3, 5), new DateTime(1970, 3, 5, 23, 59, 59) },
                wl.FilterValues.Where(v => v.ColumnName == "BIRTH_DATE").Select(v => v.Value));
        }
    }
}
