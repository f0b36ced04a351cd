/*
 * Gives a property-grid string property a fixed drop-down list. The property is marked with
 * DropDownValuesAtr listing its choices, and the converter reads that attribute through the
 * descriptor context.
 */
using System;
using System.ComponentModel;

namespace Velneto.RISr2.velvoNor.Controls.TypeConverter;

public class DropDownValuesAtr(string[] values) : Attribute
{
    public string[] Values = values;
}

public sealed class DynamicDropdownConverter : StringConverter
{
    public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
    {
        return true;
    }

    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
    {
        // Returning true restricts the editor to the listed values instead of accepting free text.
        return true;
    }

    public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
        var attr = context.PropertyDescriptor.Attributes[typeof(DropDownValuesAtr)];
        // If the property lacks the attribute, a collection with no values is returned, so the
        // drop-down is empty.
        if (attr is not DropDownValuesAtr dropDownValuesAtr) return new StandardValuesCollection(null);

        return new StandardValuesCollection(dropDownValuesAtr.Values);
    }
}
