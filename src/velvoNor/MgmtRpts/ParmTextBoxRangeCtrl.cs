/*
 * Collects start and end text for a report range parameter and writes them back into the parameter
 * as a single range value. On load it clears the change flag and shows the translated name and
 * prompt, and each edit in either box recomputes that flag. invalidValue checks that non-blank
 * entries parse when the parameter is Int or Long. inputSaved does no parsing itself; it stores
 * the texts and fills blanks with fixed placeholder values chosen by type.
 */
using System;
using System.Windows.Forms;


namespace Velneto.RISr2.velvoNor.MgmtRpts
{
    /// <summary>
    /// Prompts for a start and end text value of a report range parameter.
    /// </summary>
    public partial class ParmTextBoxRangeCtrl : BaseParameterPromptControl
    {
        public ParmTextBoxRangeCtrl(Datastore.WebReference.MRParameter mrParameter) : base(mrParameter)
        {

            InitializeComponent();
        }

        private void ParmDateRange_Load(object sender, EventArgs e)
        {
            // Loading resets the change flag, so the control counts as unchanged until both boxes
            // hold text.
            m_valueChanged = false;
            dateRangeGroup.Text = ControlIntercept.GUIIntercept.ApplyTranslation(Parameter.Name);
            prompt.Text = ControlIntercept.GUIIntercept.ApplyTranslation(Parameter.PromptText);

        }

        public override bool inputSaved()
        {
            // Any earlier values are replaced by a one-element array that holds the range built
            // below.
            Parameter.Values = new Datastore.WebReference.MRParameterValue[1];
            Datastore.WebReference.MRRangeParameterValue rng = new Datastore.WebReference.MRRangeParameterValue();
            // A blank box gets a type-specific placeholder: the literal "*.*" for String and a
            // fixed negative number for Int and Long. For any other value type, StartValue is left
            // as the new range object holds it.
            if (startTextBox.Text.Length == 0)
            {
                if (Parameter.ValueType == Datastore.WebReference.MRParameterValueType.String)
                {

                    rng.StartValue = "*.*";
                }
                else if (Parameter.ValueType == Datastore.WebReference.MRParameterValueType.Int)
                {
                    rng.StartValue = -2010.201;
                }
                else if (Parameter.ValueType == Datastore.WebReference.MRParameterValueType.Long)
                {
                    rng.StartValue = -2010.201;
                }
            }
            else
            {
                // Non-blank text is stored as the raw string, even for Int and Long parameters.
                rng.StartValue = startTextBox.Text;
            }
            // The end box follows the same placeholder rules as the start box.
            if (endTextBox.Text.Length == 0)
            {
                if (Parameter.ValueType == Datastore.WebReference.MRParameterValueType.String)
                {
                    rng.EndValue = "*.*";
                }
                else if (Parameter.ValueType == Datastore.WebReference.MRParameterValueType.Int)
                {
                    rng.EndValue = -2010.201;
                }
                else if (Parameter.ValueType == Datastore.WebReference.MRParameterValueType.Long)
                {
                    rng.EndValue = -2010.201;
                }
            }
            else
            {
                rng.EndValue = endTextBox.Text;
            }
            Parameter.Values[0] = rng;
            // Always reports success; numeric checking happens only in invalidValue.
            return true;
        }

        public override bool invalidValue()
        {
            // A return of true means the input is invalid. Blank boxes are accepted, and types
            // other than Int and Long are never flagged.
            bool bAnyError = false;
            if (Parameter.ValueType == Datastore.WebReference.MRParameterValueType.Int)
            {
                if (startTextBox.Text.Length != 0)
                {
                    try
                    {
                        // Parse throws on bad format or overflow, and the catch turns either into
                        // an error. For example, "12a" or "3000000000" fails the Int check, while
                        // "3000000000" passes the Long check.
                        int.Parse(startTextBox.Text);
                    }
                    catch
                    {
                        bAnyError = true;
                    }
                }
            }

            if (Parameter.ValueType == Datastore.WebReference.MRParameterValueType.Long)
            {
                if (startTextBox.Text.Length != 0)
                {
                    try
                    {
                        long.Parse(startTextBox.Text);
                    }
                    catch
                    {
                        bAnyError = true;
                    }
                }
            }

            if (Parameter.ValueType == Datastore.WebReference.MRParameterValueType.Int)
            {
                if (endTextBox.Text.Length != 0)
                {
                    try
                    {
                        int.Parse(endTextBox.Text);
                    }
                    catch
                    {
                        bAnyError = true;
                    }
                }
            }

            if (Parameter.ValueType == Datastore.WebReference.MRParameterValueType.Long)
            {
                if (endTextBox.Text.Length != 0)
                {
                    try
                    {
                        long.Parse(endTextBox.Text);
                    }
                    catch
                    {
                        bAnyError = true;
                    }
                }
            }
            if (bAnyError)
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        private void textBox_TextChanged(object sender, EventArgs e)
        {
            // The flag is set only when both boxes are non-empty; clearing either box turns it
            // back off.
            m_valueChanged = (startTextBox.Text.Length > 0 && endTextBox.Text.Length > 0);
        }
    }
}
