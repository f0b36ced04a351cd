/*
 * Prompts for a report's date or time range parameter in one of three modes and writes the choice
 * back into the parameter. The modes are fixed start and end pickers, a relative range given as an
 * offset back from a reference time plus a length, and a window of the last N units. Load picks
 * the picker formats and unit lists from the parameter's value type, and the radio buttons swap
 * which group is visible. Each change to the relative or window inputs recomputes a preview from
 * the base's FutureParamGenerateDateTime, and inputSaved stores one value into Parameter.Values.
 * Amounts travel as DateTime values counted up from the minimum DateTime: GetDateTimeFactor builds
 * them, and ComputeDateTime and ComputeLastStartEnd read them back, so the year, month and day
 * fields each hold the amount plus one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RISr2.Datastore.WebReference;
using System.Globalization;
using Velneto.RISr2.velvoNor.ControlIntercept;
using Velneto.RISr2.velvoNor.Controls;

namespace Velneto.RISr2.velvoNor.MgmtRpts
{
    /// <summary>
    /// Both overrides read the child controls directly, so they reflect whatever is on screen when
    /// they are called.
    /// </summary>
    public class ParmDateRangeCtrl : BaseParameterPromptControl
    {
        /// <summary>
        /// Template for the shared preview: {0} is the reference run time, {1} the start and {2}
        /// the end, each already formatted by SetSimulateLabel; it replaces the placeholder
        /// captions set in InitializeComponent.
        /// </summary>
        private const string SIMULATE_LABEL_CAPTION = "The values will be computed at {0} into: Start: {1} End: {2}";
        /// <summary>
        /// Pickers for the fixed mode; Load clears both to null, and an empty picker means an open
        /// end in both inputSaved and invalidValue.
        /// </summary>
        private DateTimeSlicker startDateTimeSlicker;
        private DateTimeSlicker endDateTimeSlicker;
        private System.Windows.Forms.GroupBox dateRangeGroup;
        private System.Windows.Forms.RadioButton rbLast;
        private System.Windows.Forms.RadioButton rbRelative;
        private System.Windows.Forms.RadioButton rbFixed;
        private System.Windows.Forms.GroupBox gbLast;
        private System.Windows.Forms.GroupBox gbRelative;
        private System.Windows.Forms.GroupBox gbFixed;
        private System.Windows.Forms.NumericUpDown numLast;
        private System.Windows.Forms.CheckBox cbInclude;
        private System.Windows.Forms.ComboBox cbLast;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cbDateDuration;
        private System.Windows.Forms.NumericUpDown numDateDuration;
        private System.Windows.Forms.NumericUpDown numDateStarting;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cbDateStarting;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Preview labels for the window and relative groups; SetSimulateLabel writes the same text
        /// to both.
        /// </summary>
        private System.Windows.Forms.Label lblLastSim;
        private System.Windows.Forms.Label lblRelSim;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Initializes a new instance of the ParmDateRangeCtrl class.
        /// </summary>
        /// <param name="mrParameter">mrParameter</param>
        public ParmDateRangeCtrl(MRParameter mrParameter) : base(mrParameter)
        {
            InitializeComponent();
            // mrParameter must not be null, since its ValueType is read here.
            m_rangeType = mrParameter.ValueType;
        }

        /// <summary>The parameter's own range type; inputSaved starts from it, whatever an earlier save changed it to.</summary>
        private readonly MRParameterValueType m_rangeType;

        /// <summary>
        /// Wired to the Load event in InitializeComponent, so captions and unit lists are filled
        /// from the parameter before the control is first shown.
        /// </summary>
        private void ParmDateRange_Load(object sender, EventArgs e)
        {
            // The outer caption comes from the parameter's name, and the three mode groups share
            // its prompt text, each passed through the translation layer.
            this.dateRangeGroup.Text = GUIIntercept.ApplyTranslation(Parameter.Name);
            this.gbFixed.Text = GUIIntercept.ApplyTranslation(Parameter.PromptText);
            this.gbRelative.Text = GUIIntercept.ApplyTranslation(Parameter.PromptText);
            this.gbLast.Text = GUIIntercept.ApplyTranslation(Parameter.PromptText);
            // Only the fixed group starts visible, matching rbFixed being checked in
            // InitializeComponent; the CheckedChanged handlers swap visibility afterwards.
            this.gbRelative.Visible = false;
            this.gbLast.Visible = false;

            // Without schedule types the mode buttons are hidden and the fixed group moves up into
            // their row, so the fixed range is the only input the user can reach.
            if (!this.ShowScheduleParameterTypes)
            {
                rbFixed.Visible = false;
                rbRelative.Visible = false;
                rbLast.Visible = false;
                gbFixed.Top = rbFixed.Top;
            }
            else
            {
                //Relative
                this.cbDateDuration.DataSource = Enum.GetValues(typeof(DateType));
                this.cbDateStarting.DataSource = Enum.GetValues(typeof(DateType));
                this.cbInclude.Checked = false;
            }

            // A new prompt starts with open ends rather than the values set in
            // InitializeComponent; inputSaved fills in far bounds unless the user picks dates.
            this.endDateTimeSlicker.Value = null;
            this.startDateTimeSlicker.Value = null;

            //MRParameterValueType.DateTimeRange = 6
            if (this.Parameter.ValueType == MRParameterValueType.DateTimeRange)
            {
                // Time-only ranges use a spinner instead of a calendar and offer only TimeType
                // units.
                this.startDateTimeSlicker.Format = DateTimePickerFormat.Time;
                this.startDateTimeSlicker.ShowUpDown = true;
                this.endDateTimeSlicker.Format = DateTimePickerFormat.Time;
                this.endDateTimeSlicker.ShowUpDown = true;

                // The combo text is the enum member's name, which GetDateTimeFactor parses back by
                // name.
                this.cbDateDuration.DataSource = Enum.GetValues(typeof(TimeType));
                this.cbDateStarting.DataSource = Enum.GetValues(typeof(TimeType));
                this.cbLast.DataSource = Enum.GetValues(typeof(TimeType));
            }
                //MRParameterValueType.DateTimeRangeExtended = 5
            else if (this.Parameter.ValueType == MRParameterValueType.DateTimeRangeExtended)
            {
                // Extended ranges show date and time together in the current culture's short
                // patterns, e.g. M/d/yyyy h:mm tt under en-US.
                this.startDateTimeSlicker.Format = DateTimePickerFormat.Custom;
                this.startDateTimeSlicker.CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern
                    + " " + CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;
                this.startDateTimeSlicker.ShowUpDown = true;

                this.endDateTimeSlicker.Format = DateTimePickerFormat.Custom;
                this.endDateTimeSlicker.CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern
                    + " " + CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;
                this.endDateTimeSlicker.ShowUpDown = true;

                // These three heights change together; only the extended type uses this taller
                // layout.
                this.gbRelative.Height = 125;
                this.dateRangeGroup.Height = 169;
                this.Height = 179;

                // Extended ranges mix both unit kinds in one list of names, DateType names first,
                // so these combos hold strings rather than enum values.
                var list = new List<string>();

                list.AddRange(Enum.GetNames(typeof(DateType)));
                list.AddRange(Enum.GetNames(typeof(TimeType)));

                this.cbDateDuration.DataSource = list;
                // Each combo gets its own copy because combos bound to the same list instance
                // share one CurrencyManager through the BindingContext and would move their
                // selection together.
                this.cbDateStarting.DataSource = new List<string>(list);
                this.cbLast.DataSource = new List<string>(list);
            }
                //MRParameterValueType.DateRange
            else
            {
                // Plain date ranges show the long date format with a drop-down calendar and offer
                // only DateType units.
                this.startDateTimeSlicker.Format = DateTimePickerFormat.Long;
                this.startDateTimeSlicker.ShowUpDown = false;
                this.endDateTimeSlicker.Format = DateTimePickerFormat.Long;
                this.endDateTimeSlicker.ShowUpDown = false;

                this.cbDateDuration.DataSource = Enum.GetValues(typeof(DateType));
                this.cbDateStarting.DataSource = Enum.GetValues(typeof(DateType));
                this.cbLast.DataSource = Enum.GetValues(typeof(DateType));
            }
        }

        /// <summary>
        /// inputSaved
        /// </summary>
        /// <returns>bool</returns>
        public override bool inputSaved()
        {
            // Replaces any earlier values with a single slot that is filled at the end; if no mode
            // button is checked, that slot is left null.
            Parameter.Values = new MRParameterValue[1];
            Parameter.ValueType = m_rangeType;
            MRParameterValue paramValue = null;

            if (rbFixed.Checked)
            {
                // Fixed mode stores absolute start and end dates and keeps the parameter's own
                // type.
                paramValue = new MRRangeParameterValue();

                // Empty text is how an unset picker shows; otherwise Value is turned into text and
                // parsed back, so it passes through the current culture's default DateTime format,
                // which carries no fractional seconds.
                if (this.startDateTimeSlicker.Text == "")
                {
                    // An empty start becomes this far-past bound, so the stored range always has
                    // both ends.
                    DateTime dtMin = new DateTime(1899, 12, 31, 12, 0, 0);
                    ((MRRangeParameterValue)paramValue).StartValue = dtMin;
                }
                else
                {
                    ((MRRangeParameterValue)paramValue).StartValue =
                        DateTime.Parse(this.startDateTimeSlicker.Value.ToString());
                }

                if (this.endDateTimeSlicker.Text == "")
                {
                    // Likewise, an empty end becomes this far-future bound.
                    DateTime dtMax = new DateTime(2099, 12, 31, 12, 0, 0);
                    ((MRRangeParameterValue)paramValue).EndValue = dtMax;
                }
                else
                {
                    ((MRRangeParameterValue)paramValue).EndValue =
                        DateTime.Parse(this.endDateTimeSlicker.Value.ToString());
                }
            }
            else if (rbRelative.Checked)
            {
                // Relative mode stores amounts, not dates: StartValue is how far back the range
                // begins and EndValue is its length, both in the GetDateTimeFactor encoding
                // (starting 2 Week back is stored as 0001-01-15), and the type switches to the
                // matching relative variant.
                paramValue = new MRRangeParameterValue();

                //If it was a date range change it to a relative date range.
                if (Parameter.ValueType == MRParameterValueType.DateTimeRange)
                    Parameter.ValueType = MRParameterValueType.DateTimeRelativeDateRange;
                else if (Parameter.ValueType == MRParameterValueType.DateRange)
                    Parameter.ValueType = MRParameterValueType.DateRelativeDateRange;
                else if (Parameter.ValueType == MRParameterValueType.DateTimeRangeExtended)
                    Parameter.ValueType = MRParameterValueType.DateTimeExtendedRelativeDateRange;

                ((MRRangeParameterValue)paramValue).StartValue = GetDateTimeFactor(cbDateStarting.Text, numDateStarting.Value);
                ((MRRangeParameterValue)paramValue).EndValue = GetDateTimeFactor(cbDateDuration.Text, numDateDuration.Value);
            }
            else if (rbLast.Checked)
            {
                // Window mode stores one amount as a discrete value; only the type records whether
                // the current period is included, so toggling the check box changes no stored
                // number.
                paramValue = new MRDiscreteParameterValue();
                Parameter.ValueType = MRParameterValueType.DateTimeDuration;

                if (cbInclude.Checked)
                    Parameter.ValueType = MRParameterValueType.DateTimeDurationIncludingCurrentPeriod;

                ((MRDiscreteParameterValue)paramValue).Value = GetDateTimeFactor(cbLast.Text, numLast.Value);
            }

            Parameter.Values[0] = paramValue;

            return true;
        }

        /// <summary>
        /// invalidValue
        /// </summary>
        /// <returns>bool</returns>
        public override bool invalidValue()
        {
            bool rVal = false;

            // An empty picker is an open end, so it never makes the range invalid. Only the
            // fixed pickers are checked, whatever mode is selected.
            if (this.startDateTimeSlicker.Text != "" && this.endDateTimeSlicker.Text != "" &&
                (DateTime)this.startDateTimeSlicker.Value > (DateTime)this.endDateTimeSlicker.Value)
            {
                rVal = true;
            }

            if (rVal)
                return true;
            else
                return false;
        }

        /// <summary>
        /// CheckedChanged fires both for the button being cleared and for the one being set, so
        /// each handler acts only when its own button becomes checked.
        /// </summary>
        private void rbFixed_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbFixed.Checked)
            {
                gbFixed.Visible = true;
                gbRelative.Visible = false;
                gbLast.Visible = false;
            }
        }

        private void rbRelative_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbRelative.Checked)
            {
                this.gbFixed.Visible = false;
                this.gbRelative.Visible = true;
                this.gbLast.Visible = false;

                // Recomputes the preview on entry, since the shared label text may still come from
                // the window mode.
                this.SetSimulateLabel(ComputeStartTime(), ComputeEndTime());
            }
        }

        private void rbLast_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbLast.Checked)
            {
                this.gbFixed.Visible = false;
                this.gbRelative.Visible = false;
                this.gbLast.Visible = true;

                // Recomputes the preview on entry, since the shared label text may still come from
                // the relative mode.
                this.ComputeLastStartEnd();
            }
        }

        private void cbInclude_CheckedChanged(object sender, EventArgs e)
        {
            this.ComputeLastStartEnd();
        }

        private void cbLast_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The caption follows the unit, e.g. "Including this week" for Week; this text is
            // built here and not passed through translation.
            this.cbInclude.Text = "Including this " + this.cbLast.Text.ToLower();
            this.ComputeLastStartEnd();
        }

        private void numLast_ValueChanged(object sender, EventArgs e)
        {
            this.ComputeLastStartEnd();
        }

        /// <summary>
        /// Builds the window preview by truncating the reference time field by field from
        /// milliseconds up to years. The start moves back by the amount, and the end moves to an
        /// earlier boundary. Each block below compares the encoded amount with the minimum DateTime
        /// plus one of that unit, so a block runs once the amount reaches that unit. Example: Last
        /// 3 Hour at 14:25:40.5 gives start 11:00 and end 13:00.
        /// </summary>
        private void ComputeLastStartEnd()
        {
            DateTime dtStart = FutureParamGenerateDateTime;
            DateTime dtEnd = FutureParamGenerateDateTime;

            // For any unit handled by GetDateTimeFactor, numLast's minimum of 1 makes the amount
            // at least one minute, so the millisecond, second and minute blocks always run; an
            // unrecognised unit gives zero and skips every block.
            DateTime dtFactorRange = GetDateTimeFactor(this.cbLast.Text, this.numLast.Value);

            //If Last, Subtract one millisecond from the immediate start and end.
            if (dtFactorRange >= new DateTime(1, 1, 1, 0, 0, 0, 1))
            {
                // Drops the reference's milliseconds here and its seconds below, so every result
                // lands on a whole minute.
                dtStart = dtStart.AddMilliseconds(FutureParamGenerateDateTime.Millisecond * -1);
                dtEnd = dtEnd.AddMilliseconds(FutureParamGenerateDateTime.Millisecond * -1);
            }

            //If Last, Subtract one second from the immediate start and end.
            if (dtFactorRange >= new DateTime(1, 1, 1, 0, 0, 1, 0))
            {
                dtStart = dtStart.AddSeconds(FutureParamGenerateDateTime.Second * -1);
                dtEnd = dtEnd.AddSeconds(FutureParamGenerateDateTime.Second * -1);
            }

            //If Last, Subtract one minute from the immediate start and end.
            if (dtFactorRange >= new DateTime(1, 1, 1, 0, 1, 0, 0))
            {
                // A non-zero minute field (a Minute amount that is not whole hours) moves the
                // start back that many minutes and the end back one minute; otherwise both are
                // truncated to the hour.
                if (dtFactorRange.Minute != 0)
                {
                    dtStart = dtStart.AddMinutes(dtFactorRange.Minute * -1);
                    dtEnd = dtEnd.AddMinutes(-1);
                }
                else
                {
                    dtStart = dtStart.AddMinutes(FutureParamGenerateDateTime.Minute * -1);
                    dtEnd = dtEnd.AddMinutes(FutureParamGenerateDateTime.Minute * -1);
                }
            }

            //If Last, Subtract one hour from the immediate start and end.
            if (dtFactorRange >= new DateTime(1, 1, 1, 1, 0, 0, 0))
            {
                // The same rule applies one level up: a non-zero hour field moves the start back
                // that many hours and the end back one hour, otherwise both are truncated to
                // midnight. For 3 Hour at 14:25 this gives 11:00 and 13:00.
                if (dtFactorRange.Hour != 0)
                {
                    dtStart = dtStart.AddHours(dtFactorRange.Hour * -1);
                    dtEnd = dtEnd.AddHours(-1);
                }
                else
                {
                    dtStart = dtStart.AddHours(FutureParamGenerateDateTime.Hour * -1);
                    dtEnd = dtEnd.AddHours(FutureParamGenerateDateTime.Hour * -1);
                }
            }

            //If Last, Subtract one day from the immediate start and end.
            bool daySub = false;

            // This block runs for amounts of at least one day; daySub records that the Day branch
            // has already moved the end back, so the month block does not move it again.
            if (dtFactorRange >= new DateTime(1, 1, 2, 0, 0, 0, 0))
            {
                // Example: Last 1 Week on a Wednesday (DayOfWeek 3), from midnight, moves the
                // start back 7 + 3 = 10 days to the Sunday before last and the end back 3 days to
                // this Sunday.
                if (this.cbLast.Text == DateType.Week.ToString())
                {
                    // N weeks are N*7 days, which spill into the month field from N = 5, so the
                    // whole day count is used. Weeks align to Sunday as below.
                    dtStart = dtStart.AddDays(-(dtFactorRange - new DateTime()).Days - (int)FutureParamGenerateDateTime.DayOfWeek);
                    dtEnd = dtEnd.AddDays((int)FutureParamGenerateDateTime.DayOfWeek * -1);
                }
                else if (dtFactorRange.Day != 1)
                {
                    // Last 2 Day encodes with day field 3, so the start goes back 2 days and the
                    // end back 1 day, both at midnight after the hour block.
                    dtStart = dtStart.AddDays((dtFactorRange.Day - 1) * -1);

                    if (this.cbLast.Text == DateType.Day.ToString())
                    {
                        dtEnd = dtEnd.AddDays(-1);
                        daySub = true;
                    }
                    else
                    {
                        // Reached by units other than Day or Week whose amount spills into the day
                        // field, such as Hour counts of a day or more; a day offset that is a
                        // multiple of 7 aligns both ends to Sunday, otherwise the end goes back
                        // one day.
                        if ((dtFactorRange.Day - 1) % 7 == 0)
                        {
                            dtStart = dtStart.AddDays((int)FutureParamGenerateDateTime.DayOfWeek * -1);
                            dtEnd = dtEnd.AddDays((int)FutureParamGenerateDateTime.DayOfWeek * -1);
                        }
                        else
                        {
                            dtEnd = dtEnd.AddDays(-1);
                        }
                    }
                }
            }

            //If Last, Subtract one month from the immediate start and end.
            if (dtFactorRange >= new DateTime(1, 2, 1, 0, 0, 0, 0))
            {
                // Week is excluded because 5 or more weeks spill into the month field and the week
                // branch above has already handled the whole day count.
                if (dtFactorRange.Month != 1 && this.cbLast.Text != DateType.Week.ToString())
                {
                    if (this.cbLast.Text == DateType.Day.ToString())
                    {
                        // Without daySub the day field is 1 (Last 31 Day encodes as one month and
                        // zero days), so the start takes both fields here and the end goes back
                        // its one day; with daySub, only the month part remains for the start.
                        if (!daySub)
                        {
                            dtStart = dtStart.AddMonths((dtFactorRange.Month - 1) * -1).AddDays((dtFactorRange.Day - 1) * -1);
                            dtEnd = dtEnd.AddDays(-1);
                        }
                        else
                            dtStart = dtStart.AddMonths((dtFactorRange.Month - 1) * -1);
                    }
                    else
                    {
                        // For Month amounts the start goes to the first of the current month and
                        // back the month count, and the end goes to the last day of the previous
                        // month. Last 3 Month on the 17th moves the start back 16 days then 3
                        // months, and the end back 17 days.
                        dtStart = dtStart.AddDays((FutureParamGenerateDateTime.Day - 1) * -1).AddMonths((dtFactorRange.Month - 1) * -1);
                        dtEnd = dtEnd.AddDays(FutureParamGenerateDateTime.Day * -1);
                    }
                }
            }

            //If Last, Subtract one year from the immediate start and end.
            if (dtFactorRange >= new DateTime(2, 1, 1, 0, 0, 0, 0))
            {
                // Year amounts work the same way at year level: the start goes to the first day of
                // this year and back the year count, and the end goes to the last day of the
                // previous year. Last 1 Year encodes as year 2, with its month field 1, so the
                // month block skips it.
                if (dtFactorRange.Year != 1 && this.cbLast.Text != DateType.Week.ToString())
                {
                    dtStart = dtStart.AddDays((FutureParamGenerateDateTime.DayOfYear - 1) * -1).AddYears((dtFactorRange.Year - 1) * -1);
                    dtEnd = dtEnd.AddDays(FutureParamGenerateDateTime.DayOfYear * -1);
                }
            }

            // With the check box, the end is the untruncated reference time, so the current
            // partial period falls inside the preview.
            if (this.cbInclude.Checked)
                SetSimulateLabel(dtStart, FutureParamGenerateDateTime);
            else
                SetSimulateLabel(dtStart, dtEnd);

        }

        private void numDateStarting_ValueChanged(object sender, EventArgs e)
        {
            SetSimulateLabel(ComputeStartTime(), ComputeEndTime());
        }

        private void cbDateStarting_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetSimulateLabel(ComputeStartTime(), ComputeEndTime());
        }

        private void numDateDuration_ValueChanged(object sender, EventArgs e)
        {
            SetSimulateLabel(ComputeStartTime(), ComputeEndTime());
        }

        private void cbDateDuration_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetSimulateLabel(ComputeStartTime(), ComputeEndTime());
        }

        /// <summary>
        /// The relative start is the reference moved back by the Starting amount; the reference's
        /// seconds and milliseconds are kept, unlike in the window preview.
        /// </summary>
        private DateTime ComputeStartTime()
        {
            return ComputeDateTime(FutureParamGenerateDateTime, GetDateTimeFactor(cbDateStarting.Text, numDateStarting.Value), -1);
        }

        private DateTime ComputeEndTime()
        {
            // The end is counted forward from the start, so Duration is a length; Starting 2 Week
            // with Duration 1 Week gives the reference minus 14 days, then minus 7 days.
            return ComputeDateTime(ComputeStartTime(), GetDateTimeFactor(cbDateDuration.Text, numDateDuration.Value));
        }

        private DateTime ComputeDateTime(DateTime dtBase, DateTime dtFactor)
        {
            return ComputeDateTime(dtBase, dtFactor, 1);
        }

        /// <summary>
        /// Decodes an amount by taking one off year, month and day and applying each field times
        /// iMultiplier, largest unit first. A 40 Day amount is stored as 0001-02-10, so it moves by
        /// one calendar month plus 9 days.
        /// </summary>
        private DateTime ComputeDateTime(DateTime dtBase, DateTime dtFactor, int iMultiplier)
        {
            DateTime dtNew;
            dtNew = dtBase.AddYears((dtFactor.Year - 1) * iMultiplier);
            dtNew = dtNew.AddMonths((dtFactor.Month - 1) * iMultiplier);
            dtNew = dtNew.AddDays((dtFactor.Day - 1) * iMultiplier);
            dtNew = dtNew.AddHours(dtFactor.Hour * iMultiplier);
            return dtNew.AddMinutes(dtFactor.Minute * iMultiplier);
        }

        private void SetSimulateLabel(DateTime start, DateTime end)
        {
            // The reference time is always shown in the current culture's short date and time,
            // whatever the range type.
            string runTime = FutureParamGenerateDateTime.ToShortDateString()
                             + " " + FutureParamGenerateDateTime.ToShortTimeString();
            string startTime = string.Empty;
            string endTime = string.Empty;

            // The parameter's own range type picks the format, whatever type inputSaved switched
            // it to; any other type leaves start and end blank in the preview.
            if (m_rangeType == MRParameterValueType.DateTimeRange)
            {
                startTime = start.ToShortTimeString();
                endTime = end.ToShortTimeString();
            }
            else if (m_rangeType == MRParameterValueType.DateRange)
            {
                startTime = start.ToShortDateString();
                endTime = end.ToShortDateString();
            }
            else if (m_rangeType == MRParameterValueType.DateTimeRangeExtended)
            {
                startTime = start.ToShortDateString() + " " + start.ToShortTimeString();
                endTime = end.ToShortDateString() + " " + end.ToShortTimeString();
            }

            // The caption is translated before formatting, so the translated text itself must
            // carry the {0}, {1} and {2} placeholders.
            this.lblRelSim.Text = this.lblLastSim.Text = string.Format(GUIIntercept.ApplyTranslation(SIMULATE_LABEL_CAPTION), runTime, startTime, endTime);
        }

        /// <summary>
        /// Encodes an amount as the minimum DateTime plus that many units, e.g. 2 Week gives
        /// 0001-01-15 and 3 Month gives 0001-04-01. Names are matched against DateType first and
        /// then TimeType; a name in neither, or a member without a case here, returns the unchanged
        /// minimum, which ComputeLastStartEnd treats as zero.
        /// </summary>
        private DateTime GetDateTimeFactor(string strFactorType, decimal dValue)
        {
            DateTime dtFactor;
            dtFactor = new DateTime();

            if (Enum.IsDefined(typeof(DateType), strFactorType))
            {
                switch ((DateType)Enum.Parse(typeof(DateType), strFactorType))
                {
                    case DateType.Day:
                        // Amounts lie between the designer minimum of 1 and the NumericUpDown
                        // default maximum of 100, so these additions stay well inside DateTime's
                        // range.
                        dtFactor = dtFactor.AddDays(Convert.ToDouble(dValue));
                        break;

                    case DateType.Week:
                        dtFactor = dtFactor.AddDays(Convert.ToDouble(dValue) * 7);
                        break;

                    case DateType.Month:
                        dtFactor = dtFactor.AddMonths(Convert.ToInt32(dValue));
                        break;

                    case DateType.Year:
                        dtFactor = dtFactor.AddYears(Convert.ToInt32(dValue));
                        break;
                }
            }
            else if (Enum.IsDefined(typeof(TimeType), strFactorType))
            {
                switch ((TimeType)Enum.Parse(typeof(TimeType), strFactorType))
                {
                    case TimeType.Minute:
                        dtFactor = dtFactor.AddMinutes(Convert.ToInt32(dValue));
                        break;

                    case TimeType.Hour:
                        dtFactor = dtFactor.AddHours(Convert.ToInt32(dValue));
                        break;
                }
            }

            return dtFactor;
        }

        /// <summary>
        /// Dispose(bool disposing)
        /// </summary>
        /// <param name="disposing">disposing</param>
        protected override void Dispose(bool disposing)
        {
            // Releases designer-owned components only on an explicit dispose; child controls are
            // left to base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.startDateTimeSlicker = new Controls.DateTimeSlicker();
            this.endDateTimeSlicker = new Controls.DateTimeSlicker();
            this.dateRangeGroup = new System.Windows.Forms.GroupBox();
            this.gbLast = new System.Windows.Forms.GroupBox();
            this.lblLastSim = new System.Windows.Forms.Label();
            this.numLast = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.cbInclude = new System.Windows.Forms.CheckBox();
            this.cbLast = new System.Windows.Forms.ComboBox();
            this.gbRelative = new System.Windows.Forms.GroupBox();
            this.lblRelSim = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cbDateStarting = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.numDateStarting = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.numDateDuration = new System.Windows.Forms.NumericUpDown();
            this.cbDateDuration = new System.Windows.Forms.ComboBox();
            this.gbFixed = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.rbLast = new System.Windows.Forms.RadioButton();
            this.rbRelative = new System.Windows.Forms.RadioButton();
            this.rbFixed = new System.Windows.Forms.RadioButton();
            this.dateRangeGroup.SuspendLayout();
            this.gbLast.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numLast)).BeginInit();
            this.gbRelative.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDateStarting)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDateDuration)).BeginInit();
            this.gbFixed.SuspendLayout();
            this.SuspendLayout();
            // 
            // startDateTimeSlicker
            // 
            this.startDateTimeSlicker.BackDisabledColor = System.Drawing.Color.LightGray;
            this.startDateTimeSlicker.CheckedEnabled = true;
            this.startDateTimeSlicker.FontColor = System.Drawing.Color.Black;
            this.startDateTimeSlicker.Location = new System.Drawing.Point(6, 32);
            this.startDateTimeSlicker.Name = "startDateTimeSlicker";
            this.startDateTimeSlicker.Size = new System.Drawing.Size(215, 20);
            this.startDateTimeSlicker.TabIndex = 0;
            this.startDateTimeSlicker.Value = new System.DateTime(2008, 12, 8, 9, 36, 15, 978);
            // 
            // endDateTimeSlicker
            // 
            this.endDateTimeSlicker.BackDisabledColor = System.Drawing.Color.LightGray;
            this.endDateTimeSlicker.CheckedEnabled = true;
            this.endDateTimeSlicker.FontColor = System.Drawing.Color.Black;
            this.endDateTimeSlicker.Location = new System.Drawing.Point(235, 32);
            this.endDateTimeSlicker.Name = "endDateTimeSlicker";
            this.endDateTimeSlicker.Size = new System.Drawing.Size(215, 20);
            this.endDateTimeSlicker.TabIndex = 0;
            this.endDateTimeSlicker.Value = new System.DateTime(2008, 12, 8, 9, 36, 18, 275);
            // 
            // dateRangeGroup
            // 
            this.dateRangeGroup.AccessibleName = "UI.Misc.MgtReports.Parameters.OpenForm";
            this.dateRangeGroup.Controls.Add(this.gbLast);
            this.dateRangeGroup.Controls.Add(this.gbRelative);
            this.dateRangeGroup.Controls.Add(this.gbFixed);
            this.dateRangeGroup.Controls.Add(this.rbLast);
            this.dateRangeGroup.Controls.Add(this.rbRelative);
            this.dateRangeGroup.Controls.Add(this.rbFixed);
            this.dateRangeGroup.Location = new System.Drawing.Point(3, 3);
            this.dateRangeGroup.Name = "dateRangeGroup";
            this.dateRangeGroup.Size = new System.Drawing.Size(470, 108);
            this.dateRangeGroup.TabIndex = 0;
            this.dateRangeGroup.TabStop = false;
            this.dateRangeGroup.Text = "groupBox1";
            // 
            // gbLast
            // 
            this.gbLast.Controls.Add(this.lblLastSim);
            this.gbLast.Controls.Add(this.numLast);
            this.gbLast.Controls.Add(this.label6);
            this.gbLast.Controls.Add(this.cbInclude);
            this.gbLast.Controls.Add(this.cbLast);
            this.gbLast.Location = new System.Drawing.Point(6, 42);
            this.gbLast.Name = "gbLast";
            this.gbLast.Size = new System.Drawing.Size(456, 62);
            this.gbLast.TabIndex = 5;
            this.gbLast.TabStop = false;
            // 
            // lblLastSim
            // 
            this.lblLastSim.AutoSize = true;
            this.lblLastSim.Location = new System.Drawing.Point(6, 43);
            this.lblLastSim.Name = "lblLastSim";
            this.lblLastSim.Size = new System.Drawing.Size(378, 13);
            this.lblLastSim.TabIndex = 6;
            this.lblLastSim.Text = "The values will be computed at {RunTime} into: Start: {StartTime} End: {EndTime}";
            // 
            // numLast
            // 
            this.numLast.Location = new System.Drawing.Point(42, 19);
            this.numLast.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numLast.Name = "numLast";
            this.numLast.Size = new System.Drawing.Size(47, 20);
            this.numLast.TabIndex = 0;
            this.numLast.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numLast.ValueChanged += new System.EventHandler(this.numLast_ValueChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 22);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(30, 13);
            this.label6.TabIndex = 5;
            this.label6.Text = "Last ";
            // 
            // cbInclude
            // 
            this.cbInclude.AutoSize = true;
            this.cbInclude.Location = new System.Drawing.Point(195, 21);
            this.cbInclude.Name = "cbInclude";
            this.cbInclude.Size = new System.Drawing.Size(112, 17);
            this.cbInclude.TabIndex = 2;
            this.cbInclude.Text = "Including this hour";
            this.cbInclude.UseVisualStyleBackColor = true;
            this.cbInclude.CheckedChanged += new System.EventHandler(this.cbInclude_CheckedChanged);
            // 
            // cbLast
            // 
            this.cbLast.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLast.FormattingEnabled = true;
            this.cbLast.Location = new System.Drawing.Point(95, 19);
            this.cbLast.Name = "cbLast";
            this.cbLast.Size = new System.Drawing.Size(94, 21);
            this.cbLast.TabIndex = 1;
            this.cbLast.SelectedIndexChanged += new System.EventHandler(this.cbLast_SelectedIndexChanged);
            // 
            // gbRelative
            // 
            this.gbRelative.Controls.Add(this.lblRelSim);
            this.gbRelative.Controls.Add(this.label2);
            this.gbRelative.Controls.Add(this.cbDateStarting);
            this.gbRelative.Controls.Add(this.label4);
            this.gbRelative.Controls.Add(this.numDateStarting);
            this.gbRelative.Controls.Add(this.label8);
            this.gbRelative.Controls.Add(this.numDateDuration);
            this.gbRelative.Controls.Add(this.cbDateDuration);
            this.gbRelative.Location = new System.Drawing.Point(6, 42);
            this.gbRelative.Name = "gbRelative";
            this.gbRelative.Size = new System.Drawing.Size(456, 62);
            this.gbRelative.TabIndex = 3;
            this.gbRelative.TabStop = false;
            // 
            // lblRelSim
            // 
            this.lblRelSim.AutoSize = true;
            this.lblRelSim.Location = new System.Drawing.Point(6, 43);
            this.lblRelSim.Name = "lblRelSim";
            this.lblRelSim.Size = new System.Drawing.Size(367, 13);
            this.lblRelSim.TabIndex = 4;
            this.lblRelSim.Text = "The values will be computed at {RunTime} to Start: {StartTime} End: {EndTime}";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(423, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(28, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "ago.";
            // 
            // cbDateStarting
            // 
            this.cbDateStarting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDateStarting.FormattingEnabled = true;
            this.cbDateStarting.Location = new System.Drawing.Point(323, 19);
            this.cbDateStarting.Name = "cbDateStarting";
            this.cbDateStarting.Size = new System.Drawing.Size(94, 21);
            this.cbDateStarting.TabIndex = 3;
            this.cbDateStarting.SelectedIndexChanged += new System.EventHandler(this.cbDateStarting_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(215, 22);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(49, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = ", Starting";
            // 
            // numDateStarting
            // 
            this.numDateStarting.Location = new System.Drawing.Point(270, 19);
            this.numDateStarting.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numDateStarting.Name = "numDateStarting";
            this.numDateStarting.Size = new System.Drawing.Size(47, 20);
            this.numDateStarting.TabIndex = 2;
            this.numDateStarting.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numDateStarting.ValueChanged += new System.EventHandler(this.numDateStarting_ValueChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 22);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(50, 13);
            this.label8.TabIndex = 0;
            this.label8.Text = "Duration:";
            // 
            // numDateDuration
            // 
            this.numDateDuration.Location = new System.Drawing.Point(62, 19);
            this.numDateDuration.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numDateDuration.Name = "numDateDuration";
            this.numDateDuration.Size = new System.Drawing.Size(47, 20);
            this.numDateDuration.TabIndex = 0;
            this.numDateDuration.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numDateDuration.ValueChanged += new System.EventHandler(this.numDateDuration_ValueChanged);
            // 
            // cbDateDuration
            // 
            this.cbDateDuration.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDateDuration.FormattingEnabled = true;
            this.cbDateDuration.Location = new System.Drawing.Point(115, 19);
            this.cbDateDuration.Name = "cbDateDuration";
            this.cbDateDuration.Size = new System.Drawing.Size(94, 21);
            this.cbDateDuration.TabIndex = 1;
            this.cbDateDuration.SelectedIndexChanged += new System.EventHandler(this.cbDateDuration_SelectedIndexChanged);
            // 
            // gbFixed
            // 
            this.gbFixed.Controls.Add(this.label9);
            this.gbFixed.Controls.Add(this.label3);
            this.gbFixed.Controls.Add(this.endDateTimeSlicker);
            this.gbFixed.Controls.Add(this.startDateTimeSlicker);
            this.gbFixed.Location = new System.Drawing.Point(6, 42);
            this.gbFixed.Name = "gbFixed";
            this.gbFixed.Size = new System.Drawing.Size(456, 62);
            this.gbFixed.TabIndex = 4;
            this.gbFixed.TabStop = false;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(232, 16);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(29, 13);
            this.label9.TabIndex = 2;
            this.label9.Text = "End:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(32, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "Start:";
            // 
            // rbLast
            // 
            this.rbLast.AutoSize = true;
            this.rbLast.Location = new System.Drawing.Point(366, 19);
            this.rbLast.Name = "rbLast";
            this.rbLast.Size = new System.Drawing.Size(90, 17);
            this.rbLast.TabIndex = 2;
            this.rbLast.Text = "Time Window";
            this.rbLast.UseVisualStyleBackColor = true;
            this.rbLast.CheckedChanged += new System.EventHandler(this.rbLast_CheckedChanged);
            // 
            // rbRelative
            // 
            this.rbRelative.AutoSize = true;
            this.rbRelative.Location = new System.Drawing.Point(184, 19);
            this.rbRelative.Name = "rbRelative";
            this.rbRelative.Size = new System.Drawing.Size(90, 17);
            this.rbRelative.TabIndex = 1;
            this.rbRelative.Text = "Relative Date";
            this.rbRelative.UseVisualStyleBackColor = true;
            this.rbRelative.CheckedChanged += new System.EventHandler(this.rbRelative_CheckedChanged);
            // 
            // rbFixed
            // 
            this.rbFixed.AutoSize = true;
            this.rbFixed.Checked = true;
            this.rbFixed.Location = new System.Drawing.Point(6, 19);
            this.rbFixed.Name = "rbFixed";
            this.rbFixed.Size = new System.Drawing.Size(76, 17);
            this.rbFixed.TabIndex = 0;
            this.rbFixed.TabStop = true;
            this.rbFixed.Text = "Fixed Date";
            this.rbFixed.UseVisualStyleBackColor = true;
            this.rbFixed.CheckedChanged += new System.EventHandler(this.rbFixed_CheckedChanged);
            // 
            // ParmDateRangeCtrl
            // 
            this.AccessibleName = "UI.Misc.MgtReports.Parameters.OpenForm";
            this.Controls.Add(this.dateRangeGroup);
            this.Name = "ParmDateRangeCtrl";
            this.Size = new System.Drawing.Size(478, 116);
            this.Load += new System.EventHandler(this.ParmDateRange_Load);
            this.dateRangeGroup.ResumeLayout(false);
            this.dateRangeGroup.PerformLayout();
            this.gbLast.ResumeLayout(false);
            this.gbLast.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numLast)).EndInit();
            this.gbRelative.ResumeLayout(false);
            this.gbRelative.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDateStarting)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDateDuration)).EndInit();
            this.gbFixed.ResumeLayout(false);
            this.gbFixed.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
