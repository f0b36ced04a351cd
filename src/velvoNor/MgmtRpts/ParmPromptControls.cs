/*
 * Builds the input controls of the management-report parameter dialog, one kind for each way a
 * parameter is asked for. Each derived control hands its input to ParmSinglePromptCtrl, which lays
 * it out in a titled group box, and keeps its own typed reference to that input through a private
 * constructor. Edits set the inherited m_valueChanged flag, invalidValue checks the entry, and
 * inputSaved writes it into Parameter.Values as discrete values.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.velvoNor.ControlIntercept;
using Velneto.RISr2.velvoNor.Controls;

namespace Velneto.RISr2.velvoNor.MgmtRpts
{
    /// <summary>
    /// The common frame of the single prompt controls: a group box titled with the parameter name,
    /// the prompt text, and the input control below it.
    /// </summary>
    public class ParmSinglePromptCtrl : BaseParameterPromptControl
    {
        protected readonly GroupBox group = new GroupBox { Left = 3, Top = 3, Width = 474 };
        protected readonly Label prompt = new Label { Left = 6, Top = 20, AutoSize = true };

        /// <summary>
        /// The group box is 54 pixels taller than the input, and the control is 6 pixels taller
        /// than the group: a 20-pixel text box gives a 74-pixel group and an 80-pixel control.
        /// </summary>
        protected ParmSinglePromptCtrl(MRParameter mrParameter, Control input, int inputHeight) : base(mrParameter)
        {
            input.SetBounds(9, 42, 456, inputHeight);
            group.Height = 54 + inputHeight;
            group.Controls.Add(prompt);
            group.Controls.Add(input);
            Controls.Add(group);
            Size = new System.Drawing.Size(478, group.Height + 6);
            // The parameter name and prompt text are translated when the control loads, not when
            // it is built.
            Load += (s, e) =>
            {
                group.Text = GUIIntercept.ApplyTranslation(Parameter.Name);
                prompt.Text = GUIIntercept.ApplyTranslation(Parameter.PromptText);
            };
        }

        /// <summary>True when a value of a numeric parameter does not parse as its type.</summary>
        protected bool NotANumber(string text)
        {
            // Int and Long parse with the default integer style, so "1.5" or "1,000" is refused.
            // Number parses with NumberStyles.Float in the current culture, which allows a sign, a
            // decimal point and an exponent but no thousands separator. Every other value type
            // accepts any text.
            switch (Parameter.ValueType)
            {
                case MRParameterValueType.Int: int i; return !int.TryParse(text, out i);
                case MRParameterValueType.Long: long l; return !long.TryParse(text, out l);
                case MRParameterValueType.Number: double d; return !double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out d);
                default: return false;
            }
        }

        protected static MRParameterValue Discrete(object value)
        {
            return new MRDiscreteParameterValue { Value = value };
        }
    }

    /// <summary>One typed value.</summary>
    public class ParmTextBoxCtrl : ParmSinglePromptCtrl
    {
        private readonly TextBox text;

        /// <summary>
        /// The private constructor receives the box, so the same instance goes both to the base
        /// layout and into the typed field.
        /// </summary>
        public ParmTextBoxCtrl(MRParameter mrParameter) : this(mrParameter, new TextBox()) { }

        private ParmTextBoxCtrl(MRParameter mrParameter, TextBox box) : base(mrParameter, box, 20)
        {
            text = box;
            text.TextChanged += (s, e) => m_valueChanged = true;
        }

        public override bool invalidValue()
        {
            return NotANumber(text.Text);
        }

        public override bool inputSaved()
        {
            // The text is stored as a string whatever the value type; an empty box passes only for
            // non-numeric types, because an empty string fails to parse.
            Parameter.Values = new[] { Discrete(text.Text) };
            return true;
        }
    }

    /// <summary>Several typed values, one a line.</summary>
    public class ParmMultiValueTextBoxCtrl : ParmSinglePromptCtrl
    {
        private readonly TextBox text;

        public ParmMultiValueTextBoxCtrl(MRParameter mrParameter) : this(mrParameter, new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical }) { }

        private ParmMultiValueTextBoxCtrl(MRParameter mrParameter, TextBox box) : base(mrParameter, box, 60)
        {
            text = box;
            text.TextChanged += (s, e) => m_valueChanged = true;
        }

        private string[] Lines()
        {
            // Lines are trimmed and blank ones dropped: " 5 ", "", "7" gives {"5", "7"}.
            return text.Lines.Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
        }

        public override bool invalidValue()
        {
            // At least one non-blank line is required, and for numeric parameters each line must
            // parse.
            return Lines().Length == 0 || Lines().Any(NotANumber);
        }

        public override bool inputSaved()
        {
            Parameter.Values = Lines().Select(Discrete).ToArray();
            return true;
        }
    }

    /// <summary>Some of the parameter's available values, ticked in a list.</summary>
    public class ParmChooserCtrl : ParmSinglePromptCtrl
    {
        private readonly CheckedListBox list;

        public ParmChooserCtrl(MRParameter mrParameter) : this(mrParameter, new CheckedListBox { CheckOnClick = true }) { }

        private ParmChooserCtrl(MRParameter mrParameter, CheckedListBox box) : base(mrParameter, box, 80)
        {
            list = box;
            // Each available value must be an MRDiscreteParameterValue, or the cast throws.
            foreach (MRParameterValue v in mrParameter.AvailableValues)
                list.Items.Add(((MRDiscreteParameterValue)v).Value);
            // ItemCheck fires before the checked state changes; here it only records that the list
            // was touched.
            list.ItemCheck += (s, e) => m_valueChanged = true;
        }

        public override bool invalidValue()
        {
            return list.CheckedItems.Count == 0;
        }

        public override bool inputSaved()
        {
            // The checked items become the values, in list order.
            Parameter.Values = list.CheckedItems.Cast<object>().Select(Discrete).ToArray();
            return true;
        }
    }

    /// <summary>A yes/no value.</summary>
    public class ParmBooleanCtrl : ParmSinglePromptCtrl
    {
        private readonly CheckBox check;

        public ParmBooleanCtrl(MRParameter mrParameter) : this(mrParameter, new CheckBox { Text = "Yes" }) { }

        private ParmBooleanCtrl(MRParameter mrParameter, CheckBox box) : base(mrParameter, box, 20)
        {
            check = box;
            check.CheckedChanged += (s, e) => m_valueChanged = true;
        }

        public override bool inputSaved()
        {
            Parameter.Values = new[] { Discrete(check.Checked) };
            return true;
        }
    }

    /// <summary>One date, or date and time; a value is required.</summary>
    public class ParmDateTimePickerCtrl : ParmSinglePromptCtrl
    {
        private readonly DateTimeSlicker picker;

        public ParmDateTimePickerCtrl(MRParameter mrParameter) : this(mrParameter, new DateTimeSlicker { CheckedEnabled = true }) { }

        private ParmDateTimePickerCtrl(MRParameter mrParameter, DateTimeSlicker box) : base(mrParameter, box, 20)
        {
            picker = box;
            picker.Width = 215;
            // Starting empty makes the user pick a date, since invalidValue holds while Value is
            // null.
            picker.Value = null;
            // Any type other than Date shows both date and time, joined from the current culture's
            // short patterns, e.g. "M/d/yyyy h:mm tt" in en-US.
            if (mrParameter.ValueType != MRParameterValueType.Date)
            {
                picker.Format = DateTimePickerFormat.Custom;
                picker.CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;
            }
            picker.ValueChanged += (s, e) => m_valueChanged = true;
        }

        public override bool invalidValue()
        {
            return picker.Value == null;
        }

        public override bool inputSaved()
        {
            // Reads the picked date; this needs invalidValue to have been false, because an unset
            // Value has no date to read.
            Parameter.Values = new[] { Discrete(picker.Value.Value) };
            return true;
        }
    }
}
