/*
 * Tests the management report parameter controls: the dialog that builds input controls for a
 * report's parameters, the date range control with its fixed, relative and last-N modes, and the
 * text range control. Each control is placed in a shown form and its child controls are found by
 * name. inputSaved writes the entry into the MRParameter's Values and sometimes changes its
 * ValueType, and invalidValue says whether the entry would be refused.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.velvoNor.Controls;
using Velneto.RISr2.velvoNor.MgmtRpts;
using Xunit;

namespace RIS.Tests.Reports
{
    public class ParameterTests : ReportsTest
    {
        /// <summary>
        /// Searches all nested controls; a missing name throws on the empty result.
        /// </summary>
        internal static T Find<T>(Control c, string name) where T : Control { return (T)c.Controls.Find(name, true)[0]; }

        /// <summary>
        /// A control gets handles and visibility only inside a shown form.
        /// </summary>
        private static T Shown<T>(T ctl) where T : Control
        {
            var form = new Form();
            form.Controls.Add(ctl);
            form.Show();
            return ctl;
        }

        [Fact]
        public void TheDialogPromptsForTheReportsParametersAndFillsTheUser()
        {
            // Logged on first so the dialog can fill in the user's own name.
            ReportsData.LogOn();
            var dlg = new MgmtReportsParameterDialog();
            // True because the report has a parameter to prompt for; the date range is the only
            // one given a control, and the user-name parameter is filled without asking.
            Assert.True(dlg.Initialize("zeta.rpt", "Zeta"));
            Assert.IsType<ParmDateRangeCtrl>(dlg.Controls.Find("parmLayoutPanel", true)[0].Controls.Cast<Control>().Single());
            Assert.Equal("Ann Reporter", ((MRDiscreteParameterValue)dlg.Parameters.Single(p => p.Name == "IPGenerateReportPersonName").Values[0]).Value);
            // False when the report has nothing to ask.
            Assert.False(new MgmtReportsParameterDialog().Initialize("alpha.rpt", "Alpha")); // nothing to ask
        }

        [Fact]
        public void DateRangesBecomeFixedRelativeOrLastNValues()
        {
            var p = new MRParameter { Name = "Dates", PromptText = "Exam dates", ValueType = MRParameterValueType.DateRange, PromptingType = MRParameterPromptingType.Range };
            DateTime run = new DateTime(2026, 5, 13, 10, 25, 40); // a Wednesday
            // Schedule types add the relative and last-N modes, which are worked out from the
            // given run time rather than from the clock.
            var c = Shown(new ParmDateRangeCtrl(p) { ShowScheduleParameterTypes = true, FutureParamGenerateDateTime = run });

            // Fixed, both ends open.
            Assert.False(c.invalidValue());
            // With both ends left open, the saved range holds far-past and far-future sentinel
            // times.
            c.inputSaved();
            var fixedRange = (MRRangeParameterValue)p.Values[0];
            Assert.Equal(new DateTime(1899, 12, 31, 12, 0, 0), fixedRange.StartValue);
            Assert.Equal(new DateTime(2099, 12, 31, 12, 0, 0), fixedRange.EndValue);

            // Last 5 weeks: the five whole weeks (from Sunday) before the run's week.
            Find<RadioButton>(c, "rbLast").Checked = true;
            Find<ComboBox>(c, "cbLast").SelectedItem = DateType.Week;
            Find<NumericUpDown>(c, "numLast").Value = 5;
            // The run falls on a Wednesday, so its week began on the Sunday three days earlier;
            // five weeks back starts 35 days before that Sunday, and the preview ends on that
            // Sunday.
            Assert.Contains("Start: " + new DateTime(2026, 4, 5).ToShortDateString() + " End: " + new DateTime(2026, 5, 10).ToShortDateString(), Find<Label>(c, "lblLastSim").Text);
            c.inputSaved();
            Assert.Equal(MRParameterValueType.DateTimeDuration, p.ValueType);
            // A duration is stored as an offset from the first day of year 1: 5 weeks times 7
            // gives 35 days, and the value type becomes DateTimeDuration.
            Assert.Equal(new DateTime(1, 1, 1).AddDays(35), ((MRDiscreteParameterValue)p.Values[0]).Value);

            // The preview still shows after a save: Last 1 month on 31 March is February, Last 1 year on 31 December the year before.
            c.FutureParamGenerateDateTime = new DateTime(2026, 3, 31, 10, 0, 0);
            Find<ComboBox>(c, "cbLast").SelectedItem = DateType.Month;
            Find<NumericUpDown>(c, "numLast").Value = 1;
            // Last 1 month, counted from a month's last day, still gives the whole previous month,
            // ending on that month's own last day.
            Assert.Contains("Start: " + new DateTime(2026, 2, 1).ToShortDateString() + " End: " + new DateTime(2026, 2, 28).ToShortDateString(), Find<Label>(c, "lblLastSim").Text);
            c.FutureParamGenerateDateTime = new DateTime(2025, 12, 31, 10, 0, 0);
            Find<ComboBox>(c, "cbLast").SelectedItem = DateType.Year;
            // Last 1 year gives the whole previous calendar year.
            Assert.Contains("Start: " + new DateTime(2024, 1, 1).ToShortDateString() + " End: " + new DateTime(2024, 12, 31).ToShortDateString(), Find<Label>(c, "lblLastSim").Text);

            // Relative: starting 3 days ago, lasting 2 days.
            Find<RadioButton>(c, "rbRelative").Checked = true;
            Find<ComboBox>(c, "cbDateStarting").SelectedItem = DateType.Day;
            Find<ComboBox>(c, "cbDateDuration").SelectedItem = DateType.Day;
            Find<NumericUpDown>(c, "numDateStarting").Value = 3;
            Find<NumericUpDown>(c, "numDateDuration").Value = 2;
            // Relative mode saves both numbers as offsets from the first day of year 1: 3 days
            // back gives day 4 as the start, and 2 days long gives day 3 as the end.
            c.inputSaved();
            Assert.Equal(MRParameterValueType.DateRelativeDateRange, p.ValueType);
            Assert.Equal(new DateTime(1, 1, 4), ((MRRangeParameterValue)p.Values[0]).StartValue);
            Assert.Equal(new DateTime(1, 1, 3), ((MRRangeParameterValue)p.Values[0]).EndValue);

            // Back to fixed: the parameter's own type again; a start after the end is refused.
            Find<RadioButton>(c, "rbFixed").Checked = true;
            Find<DateTimeSlicker>(c, "startDateTimeSlicker").Value = new DateTime(2026, 5, 2);
            Find<DateTimeSlicker>(c, "endDateTimeSlicker").Value = new DateTime(2026, 5, 1);
            // A start after the end is refused; moving the end past the start makes the entry
            // valid again.
            Assert.True(c.invalidValue());
            Find<DateTimeSlicker>(c, "endDateTimeSlicker").Value = new DateTime(2026, 5, 3);
            Assert.False(c.invalidValue());
            c.inputSaved();
            // Fixed mode restores the parameter's original DateRange type.
            Assert.Equal(MRParameterValueType.DateRange, p.ValueType);
            Assert.Equal(new DateTime(2026, 5, 2), ((MRRangeParameterValue)p.Values[0]).StartValue);

            // An extended range keeps each unit box's own unit: starting 3 days ago, lasting 2 hours.
            var x = new MRParameter { Name = "Times", PromptText = "Exam times", ValueType = MRParameterValueType.DateTimeRangeExtended, PromptingType = MRParameterPromptingType.Range };
            var xc = Shown(new ParmDateRangeCtrl(x) { ShowScheduleParameterTypes = true, FutureParamGenerateDateTime = run });
            Find<RadioButton>(xc, "rbRelative").Checked = true;
            // In this control the unit boxes hold strings rather than DateType values.
            Find<ComboBox>(xc, "cbDateStarting").SelectedItem = "Day";
            Find<ComboBox>(xc, "cbDateDuration").SelectedItem = "Hour";
            Find<NumericUpDown>(xc, "numDateStarting").Value = 3;
            Find<NumericUpDown>(xc, "numDateDuration").Value = 2;
            xc.inputSaved();
            // The start offset still counts 3 days from the first day of year 1, even though the
            // duration is in hours.
            Assert.Equal(new DateTime(1, 1, 4), ((MRRangeParameterValue)x.Values[0]).StartValue);
        }

        [Fact]
        public void TextRangesGetPlaceholdersAndRefuseBadNumbers()
        {
            var p = new MRParameter { Name = "Accession", PromptText = "From / to", ValueType = MRParameterValueType.Long };
            var c = Shown(new ParmTextBoxRangeCtrl(p));
            // The group box takes the parameter's name, not its prompt text.
            Assert.Equal("Accession", Find<GroupBox>(c, "dateRangeGroup").Text);
            Find<TextBox>(c, "startTextBox").Text = "3000000000";
            Assert.False(c.invalidValue());
            c.inputSaved();
            // The start is kept as the typed text, so a number beyond the int range survives.
            Assert.Equal("3000000000", ((MRRangeParameterValue)p.Values[0]).StartValue);
            // The empty end box gets the long type's placeholder value.
            Assert.Equal(-2010.201, ((MRRangeParameterValue)p.Values[0]).EndValue);
            Find<TextBox>(c, "endTextBox").Text = "12a";
            // Letters in a number box make the entry invalid.
            Assert.True(c.invalidValue());

            var s = new MRParameter { Name = "Code", ValueType = MRParameterValueType.String };
            var sc = Shown(new ParmTextBoxRangeCtrl(s));
            sc.inputSaved();
            // A string range with both boxes empty stores the wildcard placeholder at each end.
            Assert.Equal("*.*", ((MRRangeParameterValue)s.Values[0]).StartValue);
            Assert.Equal("*.*", ((MRRangeParameterValue)s.Values[0]).EndValue);
        }
    }
}
