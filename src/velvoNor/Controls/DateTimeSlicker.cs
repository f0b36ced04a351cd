/*
 * Keeps the nullable value in mValue and drives the base picker from it. While mValue is null, the
 * base picker stays on Custom format with a single space, so it draws nothing. Once a date exists,
 * ShowValue restores the chosen Format and CustomFormat. Writes through the Value setter are
 * flagged with mSetting so OnValueChanged does not read them back; user changes flow the other
 * way, from base.Value into mValue.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velneto.RISr2.velvoNor.Controls
{
    /// <summary>
    /// A DateTimePicker whose value can be empty: Value is null and Text is "" until a date is
    /// picked. With CheckedEnabled the check box clears the value again.
    /// </summary>
    public class DateTimeSlicker : DateTimePicker
    {
        /// <summary>
        /// This is the value callers see. base.Value is a non-nullable DateTime, so it alone cannot
        /// tell empty from set.
        /// </summary>
        private DateTime? mValue;
        private DateTimePickerFormat mFormat = DateTimePickerFormat.Long;
        private string mCustomFormat;
        private bool mSetting;

        public DateTimeSlicker()
        {
            base.Format = DateTimePickerFormat.Custom;
            base.CustomFormat = " ";
        }

        public Color BackDisabledColor { get; set; }

        public Color FontColor
        {
            get { return ForeColor; }
            set { ForeColor = value; }
        }

        public bool CheckedEnabled
        {
            get { return ShowCheckBox; }
            set { ShowCheckBox = value; }
        }

        public new DateTimePickerFormat Format
        {
            get { return mFormat; }
            set { mFormat = value; ShowValue(); }
        }

        public new string CustomFormat
        {
            get { return mCustomFormat; }
            set { mCustomFormat = value; ShowValue(); }
        }

        public new DateTime? Value
        {
            get { return mValue; }
            set
            {
                mValue = value;
                // Writes to the base below can raise OnValueChanged; the flag makes that call skip
                // recomputing mValue, which is already set.
                mSetting = true;
                try
                {
                    // A null value leaves base.Value as it was; only the display goes blank.
                    if (value.HasValue)
                        base.Value = value.Value;
                    if (ShowCheckBox)
                        Checked = value.HasValue;
                }
                finally
                {
                    mSetting = false;
                }
                ShowValue();
            }
        }

        public override string Text
        {
            get { return mValue.HasValue ? base.Text : ""; }
            set { base.Text = value; }
        }

        protected override void OnValueChanged(EventArgs eventargs)
        {
            if (!mSetting)
            {
                mValue = (ShowCheckBox && !Checked) ? (DateTime?)null : base.Value;
                ShowValue();
            }
            base.OnValueChanged(eventargs);
        }

        private void ShowValue()
        {
            base.Format = mValue.HasValue ? mFormat : DateTimePickerFormat.Custom;
            base.CustomFormat = mValue.HasValue ? mCustomFormat : " ";
        }
    }
}
