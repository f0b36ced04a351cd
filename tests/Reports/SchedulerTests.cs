/*
 * Drives the schedule editor control without a window: it ticks its radio buttons, boxes and
 * pickers, found by name. The tests check the trigger string the control produces with ToString,
 * the first run time it works out, and LoadFromString reading a stored string back into the
 * controls. The string is the mode, the start time, then fields that depend on the mode, joined by
 * '|'. The trigger factory parses the same string, so the tests also check the interval and
 * trigger type it reads. The last test checks the control's validation and how it moves a stored
 * start that lies in the past.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Velneto.RISr2.Lib.ApplicationServer;
using Velneto.RISr2.velvoNor.ApplicationServer;
using Xunit;

namespace RIS.Tests.Reports
{
    public class SchedulerTests : ReportsTest
    {
        /// <summary>
        /// Searches all nested children and takes the first control with the name; it throws if
        /// none exists.
        /// </summary>
        private static T Find<T>(Control c, string name) where T : Control { return (T)c.Controls.Find(name, true)[0]; }

        /// <summary>
        /// Both the date picker and the time picker get the same value, so the schedule starts
        /// exactly at that moment.
        /// </summary>
        private static ApplicationServerScheduler Scheduler(DateTime start)
        {
            var s = new ApplicationServerScheduler();
            Find<DateTimePicker>(s, "dpStart").Value = start;
            Find<DateTimePicker>(s, "tpStart").Value = start;
            return s;
        }

        [Fact]
        public void EachModeGivesATriggerAndItsFirstRun()
        {
            // The start date lies far in the future, so validation never treats it as past.
            DateTime start = new DateTime(2100, 1, 3, 9, 30, 0); // a Sunday
            var s = Scheduler(start);
            Find<RadioButton>(s, "rbOnce").Checked = true;
            Assert.Equal("Once|2100-01-03T09:30:00", s.ToString());

            Find<RadioButton>(s, "rbMinutes").Checked = true;
            Find<NumericUpDown>(s, "numInterval").Value = 15;
            // The minutes mode is stored as an hourly trigger with a fractional interval: 15
            // minutes is 15 / 60 = 0.25 hours.
            Assert.Equal(0.25m, ((ScheduleAppServTrigger)AppServTriggerFactory.FromString(s.ToString())).Interval);
            Assert.Equal(AppServTriggerType.Hourly, AppServTriggerFactory.FromString(s.ToString()).TriggerType);

            Find<RadioButton>(s, "rbDaily").Checked = true;
            // The last field, 15, is still the value the minutes step left in the interval box.
            Assert.Equal("Daily|2100-01-03T09:30:00|15", s.ToString());

            Find<RadioButton>(s, "rbWeekly").Checked = true;
            Find<CheckedListBox>(s, "cbWeekDays").SetItemChecked((int)DayOfWeek.Tuesday, true);
            Find<NumericUpDown>(s, "numInterval").Value = 2;
            // The trigger string ends with the interval, 2, and then the checked day index, 2,
            // which is DayOfWeek.Tuesday.
            Assert.Equal("Weekly|2100-01-03T09:30:00|2|2", s.ToString());
            // The start falls on a Sunday and Tuesday is the only checked day, so the first run is
            // two days later at the start's time.
            Assert.Equal(new DateTime(2100, 1, 5, 9, 30, 0), s.EvaluateFirstRuntime());

            Find<RadioButton>(s, "rbMonthly").Checked = true;
            var days = Find<CheckedListBox>(s, "cbMonthDays");
            var months = Find<CheckedListBox>(s, "cbMonths");
            days.SetItemChecked(14, true);
            months.SetItemChecked(2, true);
            months.SelectedIndex = 2; // the user's click raises the change
            // Item indexes start at 0, so day index 14 is written as day 15 and month index 2 as
            // month 3.
            Assert.Equal("Monthly|2100-01-03T09:30:00|15|3", s.ToString());
            // The first run falls on the 15th of the third month of the start's year, at the
            // start's time of day.
            Assert.Equal(new DateTime(2100, 3, 15, 9, 30, 0), s.EvaluateFirstRuntime());

            Find<RadioButton>(s, "rbYearly").Checked = true;
            Assert.Equal("Yearly|2100-01-03T09:30:00|2", s.ToString());
        }

        [Fact]
        public void AStoredTriggerIsShownAgain()
        {
            var s = new ApplicationServerScheduler();
            // Monthly strings list the days and then the months, each comma-separated and counted
            // from 1. Reading the string and writing it back must give the same text.
            s.LoadFromString("Monthly|2100-01-03T09:30:00|1,31|1,2");
            Assert.True(Find<RadioButton>(s, "rbMonthly").Checked);
            Assert.Equal(new[] { "1", "31" }, Find<CheckedListBox>(s, "cbMonthDays").CheckedItems.Cast<string>());
            Assert.Equal("Monthly|2100-01-03T09:30:00|1,31|1,2", s.ToString());

            s.LoadFromString("Weekly|2100-01-03T09:30:00|3|1,5");
            Assert.True(Find<RadioButton>(s, "rbWeekly").Checked);
            // In a weekly string the third field is the interval (3), followed by the list of
            // days.
            Assert.Equal(3, Find<NumericUpDown>(s, "numInterval").Value);
            Assert.Equal("Weekly|2100-01-03T09:30:00|3|1,5", s.ToString());

            s.LoadFromString("Hourly|2100-01-03T09:30:00|0.25");
            Assert.True(Find<RadioButton>(s, "rbMinutes").Checked);
            // An hourly interval of 0.25 is shown in the minutes mode as 0.25 × 60 = 15.
            Assert.Equal(15, Find<NumericUpDown>(s, "numInterval").Value);
        }

        [Fact]
        public void InvalidInputIsRefused()
        {
            var s = Scheduler(new DateTime(2100, 1, 3, 9, 30, 0));
            // A new control starts in weekly mode with no day checked.
            Assert.False(s.ValidateScheduleData(false)); // weekly, no day
            Find<RadioButton>(s, "rbMonthly").Checked = true;
            Assert.False(s.ValidateScheduleData(false)); // no month
            Find<CheckedListBox>(s, "cbMonths").SetItemChecked(3, true); // April
            Assert.False(s.ValidateScheduleData(false)); // no day
            // Index 30 is the 31st day; index 3 is April.
            Find<CheckedListBox>(s, "cbMonthDays").SetItemChecked(30, true); // 31st
            Assert.False(s.ValidateScheduleData(false)); // April has no 31st
            Find<CheckedListBox>(s, "cbMonths").SetItemChecked(0, true); // January
            // January has a 31st, so the choice becomes valid once a chosen month has the chosen
            // day.
            Assert.True(s.ValidateScheduleData(false));
            Find<DateTimePicker>(s, "dpStart").Value = DateTime.Now.AddDays(-2);
            Assert.False(s.ValidateScheduleData(false)); // start in the past

            // A stored schedule's past start rolls forward, keeping its time of day.
            s.LoadFromString("Daily|2020-01-05T09:30:00|2");
            // Changing the interval makes the control produce its string again from the loaded
            // schedule.
            Find<NumericUpDown>(s, "numInterval").Value = 3;
            DateTime next = AppServTriggerFactory.FromString(s.ToString()).Time;
            Assert.Equal(new TimeSpan(9, 30, 0), next.TimeOfDay);
            // The old start is moved forward to the next time at 09:30 that is not in the past, so
            // it falls within the next day.
            Assert.InRange(next, DateTime.Now, DateTime.Now.AddDays(1));
        }
    }
}
