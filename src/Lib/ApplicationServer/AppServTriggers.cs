using System;
using System.Globalization;
using System.Linq;

namespace Velneto.RISr2.Lib.ApplicationServer
{
    /// <summary>How often an application-server task runs. Minute schedules are Hourly with a fractional interval.</summary>
    public enum AppServTriggerType { Once, Hourly, Daily, Weekly, Monthly, Yearly }

    /// <summary>State of one run of an application-server task (SCHEDULE_MGMT_REPORTS.STATUS holds its name).</summary>
    public enum AppServTaskStatus { Pending, Running, Completed, Failed }

    /// <summary>
    /// A task trigger: the type and the start time. ToString gives the stored form
    /// "Type|yyyy-MM-ddTHH:mm:ss[|...]" that AppServTriggerFactory.FromString reads back.
    /// </summary>
    public class BaseAppServTrigger
    {
        internal const string TimeFormat = "yyyy-MM-ddTHH:mm:ss";

        public AppServTriggerType TriggerType { get; private set; }
        public DateTime Time { get; private set; }

        public BaseAppServTrigger(AppServTriggerType type, DateTime time)
        {
            TriggerType = type;
            Time = time;
        }

        /// <summary>The first run at or after the start time that is not in the past; MinValue when there is none.</summary>
        public virtual DateTime EvaluateFirstRuntime()
        {
            return Time;
        }

        public override string ToString()
        {
            return TriggerType + "|" + Time.ToString(TimeFormat, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>Runs every Interval hours, days or years from the start time (Hourly, Daily, Yearly).</summary>
    public class ScheduleAppServTrigger : BaseAppServTrigger
    {
        public decimal Interval { get; private set; }

        public ScheduleAppServTrigger(AppServTriggerType type, DateTime time, decimal interval) : base(type, time)
        {
            Interval = interval;
        }

        public override DateTime EvaluateFirstRuntime()
        {
            DateTime run = Time;
            for (int k = 1; run < DateTime.Now && Interval > 0; k++)
            {
                switch (TriggerType)
                {
                    case AppServTriggerType.Hourly: run = Time.AddTicks((long)(TimeSpan.TicksPerHour * Interval * k)); break;
                    case AppServTriggerType.Daily: run = Time.AddTicks((long)(TimeSpan.TicksPerDay * Interval * k)); break;
                    default: run = Time.AddYears((int)Interval * k); break;
                }
            }
            return run;
        }

        public override string ToString()
        {
            return base.ToString() + "|" + Interval.ToString(CultureInfo.InvariantCulture);
        }
    }

    /// <summary>Runs on the given weekdays of every Interval-th week, counted from the start week (weeks start on Sunday).</summary>
    public class WeeklyAppServTrigger : ScheduleAppServTrigger
    {
        public DayOfWeek[] Days { get; private set; }

        public WeeklyAppServTrigger(DateTime time, decimal interval, DayOfWeek[] days) : base(AppServTriggerType.Weekly, time, interval)
        {
            Days = days;
        }

        public override DateTime EvaluateFirstRuntime()
        {
            if (Days.Length == 0 || Interval < 1)
                return DateTime.MinValue;
            DateTime week = Time.Date.AddDays(-(int)Time.DayOfWeek);
            DateTime from = Time > DateTime.Now ? Time : DateTime.Now;
            while (true)
            {
                foreach (DayOfWeek d in Days.OrderBy(d => d))
                {
                    DateTime run = week.AddDays((int)d) + Time.TimeOfDay;
                    if (run >= from)
                        return run;
                }
                week = week.AddDays(7 * (int)Interval);
            }
        }

        public override string ToString()
        {
            return base.ToString() + "|" + string.Join(",", Days.Select(d => ((int)d).ToString()));
        }
    }

    /// <summary>Runs on the given days (1-31) of the given months (1-12); a day a month lacks is skipped in that month.</summary>
    public class MonthlyAppServTrigger : BaseAppServTrigger
    {
        public int[] Days { get; private set; }
        public int[] Months { get; private set; }

        public MonthlyAppServTrigger(DateTime time, int[] days, int[] months) : base(AppServTriggerType.Monthly, time)
        {
            Days = days;
            Months = months;
        }

        public override DateTime EvaluateFirstRuntime()
        {
            DateTime from = Time > DateTime.Now ? Time : DateTime.Now;
            DateTime month = new DateTime(from.Year, from.Month, 1);
            // Eight years cover every day a month can have, 29 February included.
            for (int i = 0; i < 96; i++, month = month.AddMonths(1))
            {
                if (!Months.Contains(month.Month))
                    continue;
                foreach (int d in Days.Where(d => d <= DateTime.DaysInMonth(month.Year, month.Month)).OrderBy(d => d))
                {
                    DateTime run = month.AddDays(d - 1) + Time.TimeOfDay;
                    if (run >= from)
                        return run;
                }
            }
            return DateTime.MinValue;
        }

        public override string ToString()
        {
            return base.ToString() + "|" + string.Join(",", Days) + "|" + string.Join(",", Months);
        }
    }

    public static class AppServTriggerFactory
    {
        /// <summary>Reads a trigger back from the form its ToString gives.</summary>
        public static BaseAppServTrigger FromString(string strTrigger)
        {
            string[] parts = strTrigger.Split('|');
            AppServTriggerType type = (AppServTriggerType)Enum.Parse(typeof(AppServTriggerType), parts[0]);
            DateTime time = DateTime.ParseExact(parts[1], BaseAppServTrigger.TimeFormat, CultureInfo.InvariantCulture);
            switch (type)
            {
                case AppServTriggerType.Once:
                    return new BaseAppServTrigger(type, time);
                case AppServTriggerType.Weekly:
                    return new WeeklyAppServTrigger(time, decimal.Parse(parts[2], CultureInfo.InvariantCulture), ToInts(parts[3]).Select(d => (DayOfWeek)d).ToArray());
                case AppServTriggerType.Monthly:
                    return new MonthlyAppServTrigger(time, ToInts(parts[2]), ToInts(parts[3]));
                default:
                    return new ScheduleAppServTrigger(type, time, decimal.Parse(parts[2], CultureInfo.InvariantCulture));
            }
        }

        private static int[] ToInts(string list)
        {
            return list.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => int.Parse(s, CultureInfo.InvariantCulture)).ToArray();
        }
    }
}
