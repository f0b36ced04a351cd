using System;
using Velneto.RISr2.Lib.ApplicationServer;
using Xunit;

namespace RIS.Tests.Reports
{
    public class AppServTriggerTests
    {
        // A Sunday well in the future, so no run is moved on for being in the past.
        private static readonly DateTime Start = new DateTime(2100, 1, 3, 9, 30, 0);

        [Fact]
        public void TriggersRoundTripThroughTheirString()
        {
            BaseAppServTrigger[] triggers =
            {
                new BaseAppServTrigger(AppServTriggerType.Once, Start),
                new ScheduleAppServTrigger(AppServTriggerType.Hourly, Start, 15m / 60),
                new WeeklyAppServTrigger(Start, 2, new[] { DayOfWeek.Monday, DayOfWeek.Friday }),
                new MonthlyAppServTrigger(Start, new[] { 1, 31 }, new[] { 2, 4 }),
            };
            foreach (var t in triggers)
            {
                var back = AppServTriggerFactory.FromString(t.ToString());
                Assert.Equal(t.GetType(), back.GetType());
                Assert.Equal(t.ToString(), back.ToString());
                Assert.Equal(t.EvaluateFirstRuntime(), back.EvaluateFirstRuntime());
            }
            Assert.Equal(15m, Math.Round(((ScheduleAppServTrigger)AppServTriggerFactory.FromString(triggers[1].ToString())).Interval * 60));
        }

        [Fact]
        public void FirstRunFollowsTheRule()
        {
            Assert.Equal(Start, new ScheduleAppServTrigger(AppServTriggerType.Daily, Start, 3).EvaluateFirstRuntime());
            // Weekly on Wednesday from Sunday the 3rd: Wednesday the 6th at the start time.
            Assert.Equal(new DateTime(2100, 1, 6, 9, 30, 0), new WeeklyAppServTrigger(Start, 1, new[] { DayOfWeek.Wednesday }).EvaluateFirstRuntime());
            // Day 31 in February and April only: February has none, April has none either; no run.
            Assert.Equal(DateTime.MinValue, new MonthlyAppServTrigger(Start, new[] { 31 }, new[] { 2, 4 }).EvaluateFirstRuntime());
            // Day 30 in February and April: the first run is 30 April.
            Assert.Equal(new DateTime(2100, 4, 30, 9, 30, 0), new MonthlyAppServTrigger(Start, new[] { 30 }, new[] { 2, 4 }).EvaluateFirstRuntime());
            // A start in the past moves on by whole intervals to the next run.
            DateTime past = DateTime.Now.AddHours(-5).AddMinutes(-1);
            DateTime next = new ScheduleAppServTrigger(AppServTriggerType.Hourly, past, 2).EvaluateFirstRuntime();
            Assert.Equal(past.AddHours(6), next);
        }
    }
}
