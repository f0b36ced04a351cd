/*
 * A user control for editing an application server trigger: the user picks a kind (once, minutes,
 * hourly, daily, weekly, monthly, yearly), a start date and time, an interval and, for some kinds,
 * week days, month days and months. Each control change ends in SetupTheTrigger, which validates
 * the inputs, rebuilds m_trigger and raises TriggerChanged with either the first run time or
 * DateTime.MinValue when the inputs are invalid. LoadFromString parses a stored trigger, fills the
 * controls from it and switches on update mode, in which a start time in the past is accepted and
 * moved forward. ToString and EvaluateFirstRuntime read m_trigger, so a trigger must have been
 * built or loaded before they are called. Minute schedules are stored as Hourly triggers with a
 * fractional hour interval.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Velneto.RISr2.Lib.ApplicationServer;
using Velneto.RISr2.velvoNor.Controls;
using Velneto.RISr2.velvoNor.ControlIntercept;

namespace Velneto.RISr2.velvoNor.ApplicationServer
{
    public partial class ApplicationServerScheduler:UserControl
    {
        /// <summary>
        /// Listeners receive the first run time of the rebuilt trigger, or DateTime.MinValue when
        /// the current inputs fail validation.
        /// </summary>
        public delegate void TriggerChangedDel(DateTime dtFirstTime);
        public event TriggerChangedDel TriggerChanged;
        /// <summary>
        /// Values start at 1, so a month's position in cbMonths plus one is its month number, which
        /// SetupTheTrigger and ValidateScheduleData rely on.
        /// </summary>
        public enum Month { January = 1, February, March, April, May, June, July, August, September, October, November, December }

        #region Data Members
        /// <summary>
        /// Kind chosen by the checked radio button; the Minutes button also sets Hourly.
        /// </summary>
        private AppServTriggerType m_triggerType;
        /// <summary>
        /// Null until a trigger is parsed by LoadFromString or built from data that passes
        /// validation; after a failed validation it keeps the last trigger built.
        /// </summary>
        private BaseAppServTrigger m_trigger = null;
        /// <summary>
        /// Set by LoadFromString; while true, a past start passes validation and SetupTheTrigger
        /// moves it forward. ResetScheduler leaves it unchanged.
        /// </summary>
        private bool m_blnIsInUpdateMode = false;
        
        #endregion
        #region Constructor
        public ApplicationServerScheduler()
        {
            InitializeComponent();

            // Enum.GetNames returns names in value order, so each list index equals its DayOfWeek
            // value (Sunday is 0); SetupTheTrigger parses the index back into a DayOfWeek.
            cbWeekDays.Items.AddRange(Enum.GetNames(typeof(DayOfWeek)).Select((day) => GUIIntercept.ApplyTranslation(day)).ToArray());
            
            var days = new List<string>();
            // Items "1" to "31"; SetupTheTrigger and ValidateScheduleData parse them back with
            // Int32.Parse.
            for (int i = 1; i < 32; i++) days.Add(i.ToString());
            cbMonthDays.Items.AddRange(days.ToArray());

            cbMonths.Items.AddRange(Enum.GetNames(typeof(Month)).Select((month) => GUIIntercept.ApplyTranslation(month)).ToArray());
            dpStart.Value = DateTime.Now;
            // One hour ahead with the seconds removed, e.g. 14:05:37 becomes 15:05:00.
            tpStart.Value = DateTime.Now.AddHours(1).AddSeconds(DateTime.Now.Second * -1);
            
            // Everything is hidden here; the CheckedChanged handler of the chosen radio button
            // shows only the controls its kind uses.
            lblDays.Visible = lblMonths.Visible = cbMonths.Visible = cbMonthDays.Visible = false;
            lblRecur.Visible = lblRecur2.Visible = numInterval.Visible = cbWeekDays.Visible = false;

            // Raises rbWeekly_CheckedChanged, which shows the week day list and interval; no day
            // is checked yet, so validation fails and no trigger is built there.
            rbWeekly.Checked = true;
        }

        #endregion
        #region Public Methods

        /// <summary>
        /// Resetting the scheduler to the start position
        /// </summary>
        public void ResetScheduler()
        {
            // Same defaults as the constructor: today, with the time one hour ahead and seconds
            // removed.
            dpStart.Value = DateTime.Now;
            tpStart.Value = DateTime.Now.AddHours(1).AddSeconds(DateTime.Now.Second * -1);
            lblDays.Visible = lblMonths.Visible = cbMonths.Visible = cbMonthDays.Visible = false;
            lblRecur.Visible = lblRecur2.Visible = numInterval.Visible = cbWeekDays.Visible = false;
            // We have to swicth it on and off, so we can cause the rbWeekly_CheckedChanged event       
            rbWeekly.Checked = false;
            rbWeekly.Checked = true;

            // Checks are cleared after the weekly radio is set; the handlers listen to
            // SelectedIndexChanged, which these calls are not expected to raise.
            for (int i = 0; i < cbWeekDays.Items.Count; i++) cbWeekDays.SetItemCheckState(i, CheckState.Unchecked);
            for (int i = 0; i < cbMonths.Items.Count; i++) cbMonths.SetItemCheckState(i, CheckState.Unchecked);
            for (int i = 0; i < cbMonthDays.Items.Count; i++) cbMonthDays.SetItemCheckState(i, CheckState.Unchecked);
            cbWeekDays.ClearSelected();
            cbMonths.ClearSelected();
            cbMonthDays.ClearSelected();
            // Runs after the radio reset because checking Weekly unchecks Minutes, whose handler
            // lowers Minimum from 5 back to 1; the other order would put 1 below Minimum and
            // throw. If the value changes, ValueChanged rebuilds the trigger.
            numInterval.Value = 1;
        }

        /// <summary>
        /// Loads the form for edit
        /// </summary>
        /// <param name="strTrigger">String with trigger data from the server</param>
        public void LoadFromString(string strTrigger)
        {
            // Clears the days and months an earlier load or the user checked.
            ResetScheduler();
            // Set before the controls are filled so that the handlers raised below accept a stored
            // start time that is already in the past.
            m_blnIsInUpdateMode = true;
            bool minuteInterval = false;
            m_trigger = AppServTriggerFactory.FromString(strTrigger);
            m_triggerType = m_trigger.TriggerType;
            DateTime time = m_trigger.Time;

            if (m_trigger is ScheduleAppServTrigger)
            {
                // A fractional hour interval marks a minute schedule: 10 minutes is stored as
                // 10/60 = 0.1666..., which times 60 gives 9.99..., rounded to 10.
                if ((m_trigger as ScheduleAppServTrigger).Interval % 1 != 0)
                {
                    minuteInterval = true;
                    numInterval.Value =  Math.Round((m_trigger as ScheduleAppServTrigger).Interval * 60, 0, MidpointRounding.AwayFromZero);
                }
                else
                {
                    numInterval.Value = (m_trigger as ScheduleAppServTrigger).Interval;
                }
            }
            // Both pickers get the full value; SetupTheTrigger takes the date from dpStart and the
            // time from tpStart.
            dpStart.Value = time;
            tpStart.Value = time;

            // Checking a radio raises its handler, which rebuilds m_trigger from the controls;
            // Weekly was already checked by ResetScheduler, so setting it again raises no event.
            switch (m_trigger.TriggerType)
            {
                case AppServTriggerType.Once: rbOnce.Checked = true; break;
                case AppServTriggerType.Hourly:
                        if (minuteInterval)
                        {
                            rbMinutes.Checked = true;
                        }
                        else
                        {
                            rbHourly.Checked = true;
                        }
                        
                        break;
                case AppServTriggerType.Daily: rbDaily.Checked = true; break;
                case AppServTriggerType.Weekly:
                    rbWeekly.Checked = true;
                    (m_trigger as WeeklyAppServTrigger).Days.ToList().ForEach(d => cbWeekDays.SetItemChecked(cbWeekDays.Items.IndexOf(GUIIntercept.ApplyTranslation(d.ToString())), true));
                    break;
                case AppServTriggerType.Monthly:
                    (m_trigger as MonthlyAppServTrigger).Days.ToList().ForEach(d => cbMonthDays.SetItemChecked(cbMonthDays.Items.IndexOf(d.ToString()), true));
                    (m_trigger as MonthlyAppServTrigger).Months.ToList().ForEach(m => cbMonths.SetItemChecked(cbMonths.Items.IndexOf(GUIIntercept.ApplyTranslation(Enum.GetName(typeof(Month), m))), true));
                    // Set after both lists are checked, so the rebuild done by the handler sees
                    // the loaded days and months.
                    rbMonthly.Checked = true;
                    break;
                case AppServTriggerType.Yearly: rbYearly.Checked = true; break;
            }
        }

        #endregion
        #region Overrides
        /// <summary>
        /// return the serilized trigger string
        /// </summary>
        public override string ToString() { return m_trigger.ToString(); }

        /// <summary>
        /// return the first time the trigger will run
        /// </summary>
        public DateTime EvaluateFirstRuntime()
        { return m_trigger.EvaluateFirstRuntime(); }

        /// <summary>
        /// Validates that the trigger is a valid trigger and no data is missing
        /// </summary>
        public bool ValidateScheduleData(bool blnShowMsg)
        {
            // Date from dpStart and time of day from tpStart, the same combination SetupTheTrigger
            // uses.
            DateTime startTime = new DateTime(dpStart.Value.Year, dpStart.Value.Month, dpStart.Value.Day, tpStart.Value.Hour, tpStart.Value.Minute, tpStart.Value.Second, tpStart.Value.Millisecond);
            // A stored schedule's past start is rolled forward by SetupTheTrigger.
            if (startTime < DateTime.Now && !m_blnIsInUpdateMode)
            {
                if(blnShowMsg) MessageBoxCS.Show("The start time can not be in the past.", "Create\\Edit Schedule", MessageBoxButtons.OK, global::Utils.MessageBoxExLib.MessageBoxExIcon.Exclamation);
                // Focus moves even when blnShowMsg is false, so the silent checks run from
                // SetupTheTrigger also move focus.
                dpStart.Focus();
                return false;
            }

            if ((m_triggerType == AppServTriggerType.Weekly) && (cbWeekDays.CheckedItems.Count == 0))
            {
                if (blnShowMsg) MessageBoxCS.Show("You have not selected any days. You must choose day(s) to schedule.", "Create\\Edit Schedule", MessageBoxButtons.OK, global::Utils.MessageBoxExLib.MessageBoxExIcon.Exclamation);
                cbWeekDays.Focus();
                return false;
            }

            if ((m_triggerType == AppServTriggerType.Monthly) && (cbMonths.CheckedItems.Count == 0))
            {
                if (blnShowMsg) MessageBoxCS.Show("You have not selected any months. You must choose month(s) to schedule.", "Create\\Edit Schedule", MessageBoxButtons.OK, global::Utils.MessageBoxExLib.MessageBoxExIcon.Exclamation);
                cbMonths.Focus();
                return false;
            }

            if ((m_triggerType == AppServTriggerType.Monthly) && (cbMonthDays.CheckedItems.Count == 0))
            {
                if (blnShowMsg) MessageBoxCS.Show("You have not selected any days. You must choose day(s) in month.", "Create\\Edit Schedule", MessageBoxButtons.OK, global::Utils.MessageBoxExLib.MessageBoxExIcon.Exclamation);
                cbMonthDays.Focus();
                return false;
            }

            if (m_triggerType == AppServTriggerType.Monthly)
            {
                // At least one checked month, in dpStart's year, must have as many days as the
                // largest checked day. Days {30, 31} with February and April fail, since 31
                // exceeds both; adding March passes. Both lists are non-empty here, so Max has
                // values.
                if (!cbMonths.CheckedItems.Cast<string>().Select(m => cbMonths.Items.IndexOf(m) + 1).Any(m => DateTime.DaysInMonth(dpStart.Value.Year, m) >=
                     cbMonthDays.CheckedItems.Cast<string>().Select(d => Int32.Parse(d)).Max()))
                {
                    if (blnShowMsg) MessageBoxCS.Show("You have selected a day that is not in any of the specified months. You must include at least one month that has all the selected days.", "Create\\Edit Schedule", MessageBoxButtons.OK, global::Utils.MessageBoxExLib.MessageBoxExIcon.Exclamation);
                    cbMonthDays.Focus();
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// The user selected once
        /// </summary>
        private void rbOnce_CheckedChanged(object sender, EventArgs e)
        {
            if (rbOnce.Checked)
            {
                gbSchedule.Visible = false;
                m_triggerType = AppServTriggerType.Once;
                SetupTheTrigger();
            }
        }

        /// <summary>
        /// The user selected hourly
        /// </summary>
        private void rbHourly_CheckedChanged(object sender, EventArgs e)
        {
            if (rbHourly.Checked)
            {
                gbSchedule.Visible = true;
                lblRecur2.Text = GUIIntercept.ApplyTranslation("hours");
                m_triggerType = AppServTriggerType.Hourly;
                SetupTheTrigger();
            }
            // Outside the if so that the radio being unchecked hides its controls and the newly
            // checked one shows its own.
            lblRecur.Visible = lblRecur2.Visible = numInterval.Visible = rbHourly.Checked;
        }

        /// <summary>
        /// The user selected daily
        /// </summary>
        private void rbDaily_CheckedChanged(object sender, EventArgs e)
        {
            if (rbDaily.Checked)
            {
                gbSchedule.Visible = true;
                lblRecur2.Text = GUIIntercept.ApplyTranslation("days");
                m_triggerType = AppServTriggerType.Daily;
                SetupTheTrigger();
            }
            lblRecur.Visible = lblRecur2.Visible = numInterval.Visible = rbDaily.Checked;
        }

        /// <summary>
        /// The user selected weekly
        /// </summary>
        private void rbWeekly_CheckedChanged(object sender, EventArgs e)
        {
            if (rbWeekly.Checked)
            {
                gbSchedule.Visible = true;
                lblRecur2.Text = GUIIntercept.ApplyTranslation("weeks on:");
                m_triggerType = AppServTriggerType.Weekly;
                SetupTheTrigger();
            }
            // Only Weekly shows the week day list.
            cbWeekDays.Visible = rbWeekly.Checked;
            lblRecur.Visible = lblRecur2.Visible = numInterval.Visible = rbWeekly.Checked;
        }

        /// <summary>
        /// The user selected monthly
        /// </summary>
        private void rbMonthly_CheckedChanged(object sender, EventArgs e)
        {
            if (rbMonthly.Checked)
            {
                gbSchedule.Visible = true;
                m_triggerType = AppServTriggerType.Monthly;
                SetupTheTrigger();
            }
            // Monthly shows the day and month lists but not the interval; the interval controls
            // are hidden by the previously checked radio's handler.
            lblDays.Visible = lblMonths.Visible = cbMonths.Visible = cbMonthDays.Visible = rbMonthly.Checked;
        }

        /// <summary>
        /// The user selected yearly
        /// </summary>
        private void rbYearly_CheckedChanged(object sender, EventArgs e)
        {
            if (rbYearly.Checked)
            {
                gbSchedule.Visible = true;
                lblRecur2.Text = GUIIntercept.ApplyTranslation("years");
                m_triggerType = AppServTriggerType.Yearly;
                SetupTheTrigger();
            }
            lblRecur.Visible = lblRecur2.Visible = numInterval.Visible = rbYearly.Checked;
        }

        /// <summary>
        /// The user changed the date
        /// </summary>
        private void dpStart_ValueChanged(object sender, EventArgs e) { SetupTheTrigger(); }

        /// <summary>
        /// The user changed the time
        /// </summary>
        private void tpStart_ValueChanged(object sender, EventArgs e) { SetupTheTrigger(); }

        /// <summary>
        /// The user changed the months that are checked
        /// </summary>
        private void cbMonths_SelectedIndexChanged(object sender, EventArgs e) { SetupTheTrigger(); }

        /// <summary>
        /// The user changed the days that are checked
        /// </summary>
        private void cbMonthDays_SelectedIndexChanged(object sender, EventArgs e) { SetupTheTrigger(); }

        /// <summary>
        /// The user changed the days that are checked
        /// </summary>
        private void cbWeekDays_SelectedIndexChanged(object sender, EventArgs e) { SetupTheTrigger(); }

        /// <summary>
        /// Setups the trigger
        /// </summary>
        private void SetupTheTrigger()
        {
            // The date and the time come from separate pickers.
            DateTime time = new DateTime(dpStart.Value.Year, dpStart.Value.Month, dpStart.Value.Day, tpStart.Value.Hour, tpStart.Value.Minute, tpStart.Value.Second, tpStart.Value.Millisecond);
            if (ValidateScheduleData(false))
            {
                if (m_blnIsInUpdateMode)
                {
                    // A past start is moved to today at the same time, or to tomorrow if that is
                    // also past: a start of 09:00 yesterday becomes tomorrow 09:00 at 14:00, or
                    // today 09:00 at 08:00.
                    if (time < DateTime.Now)
                    {
                        time = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, tpStart.Value.Hour, tpStart.Value.Minute, tpStart.Value.Second, tpStart.Value.Millisecond);
                        if (time < DateTime.Now)
                        {
                            time = new DateTime(DateTime.Now.AddDays(1).Year, DateTime.Now.AddDays(1).Month, DateTime.Now.AddDays(1).Day, tpStart.Value.Hour, tpStart.Value.Minute, tpStart.Value.Second, tpStart.Value.Millisecond);
                        }
                    }
                }
                switch (m_triggerType)
                {
                    case AppServTriggerType.Once:
                        m_trigger = new BaseAppServTrigger(AppServTriggerType.Once, time);
                        break;
                    case AppServTriggerType.Hourly:
                    case AppServTriggerType.Daily:
                    case AppServTriggerType.Yearly:
                        // Minute schedules share the Hourly kind; the minute count is converted to
                        // hours, e.g. 15 becomes 0.25.
                        if (rbMinutes.Checked)
                        {
                            m_trigger = new ScheduleAppServTrigger(m_triggerType, time, numInterval.Value / 60);
                        }
                        else
                        {
                            m_trigger = new ScheduleAppServTrigger(m_triggerType, time, numInterval.Value);
                        }

                        break;
                    case AppServTriggerType.Weekly:
                        // Each checked name's list index is parsed as a DayOfWeek, e.g. index 1
                        // gives Monday.
                        m_trigger = new WeeklyAppServTrigger(time, numInterval.Value, cbWeekDays.CheckedItems.Cast<string>().Select(d => (DayOfWeek)Enum.Parse(typeof(DayOfWeek), cbWeekDays.Items.IndexOf(d).ToString())).ToArray());
                        break;
                    case AppServTriggerType.Monthly:
                        // Month numbers come from list index plus one, matching the Month enum.
                        m_trigger = new MonthlyAppServTrigger(time, cbMonthDays.CheckedItems.Cast<string>().Select(d => Int32.Parse(d)).ToArray(), cbMonths.CheckedItems.Cast<string>().Select(m => cbMonths.Items.IndexOf(m) + 1).ToArray());
                        break;
                }
                // Listeners get the next run time computed by the new trigger.
                if (TriggerChanged != null) TriggerChanged(m_trigger.EvaluateFirstRuntime());
            }
            else
            {
                // DateTime.MinValue tells listeners the inputs are invalid; m_trigger keeps the
                // previous trigger.
                if (TriggerChanged != null) TriggerChanged(DateTime.MinValue);
            }
        }
        #endregion

        /// <summary>
        /// Shows a warning when the number in the box is outside Minimum and Maximum.
        /// </summary>
        private void numInterval_KeyUp(object sender, KeyEventArgs e)
        {
            if (numInterval.Value > numInterval.Maximum || numInterval.Value < numInterval.Minimum)
            {
                MessageBoxCS.Show("You must enter value between 1 to 100.", "Create\\Edit Schedule", MessageBoxButtons.OK, global::Utils.MessageBoxExLib.MessageBoxExIcon.Exclamation);
                numInterval.Focus();
            }            
        }

        private void numInterval_ValueChanged(object sender, EventArgs e)
        {
            SetupTheTrigger();
        }

        private void rbMinutes_CheckedChanged(object sender, EventArgs e)
        {
            if (rbMinutes.Checked)
            {
                gbSchedule.Visible = true;
                lblRecur2.Text = GUIIntercept.ApplyTranslation("minutes");
                // Minute schedules are stored with the Hourly kind; the interval is divided by 60
                // when the trigger is built.
                m_triggerType = AppServTriggerType.Hourly;
                SetupTheTrigger();
                // Raising Minimum above the current value makes the control lift the value to 5,
                // and that ValueChanged rebuilds the trigger again.
                numInterval.Minimum = 5;
            }
            else
            {
                // Restores the minimum used by every other kind.
                numInterval.Minimum = 1;
            }
            lblRecur.Visible = lblRecur2.Visible = numInterval.Visible = rbMinutes.Checked;
        }
    }
}
