/*
 * Maps a grid check editor's CheckState to and from the strings kept by the cell's owner. Checked
 * becomes "Y", Unchecked becomes "N", and Indeterminate becomes an empty string, both when storing
 * and when displaying. Reading back turns "Y" into Checked and anything else into Unchecked.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win;

namespace Velneto.RISr2.velvoNor.Controls.Grids;

public class CheckEditorDataFilter : IEditorDataFilter
{
    private static readonly string s_NO = "N";
    private static readonly string s_YES = "Y";

    object IEditorDataFilter.Convert(EditorDataFilterConvertArgs args)
    {
        switch (args.Direction)
        {
            case ConversionDirection.EditorToOwner:
                args.Handled = true;
                // The value is unboxed straight to CheckState, so a value of any other type throws
                // before the switch runs.
                switch ((CheckState)args.Value)
                {
                    case CheckState.Checked:
                        return s_YES;
                    case CheckState.Unchecked:
                        return s_NO;
                    case CheckState.Indeterminate:
                        return string.Empty;
                }

                break;
            case ConversionDirection.EditorToDisplay:
                args.Handled = true;
                switch ((CheckState)args.Value)
                {
                    case CheckState.Checked:
                        return s_YES;
                    case CheckState.Unchecked:
                        return s_NO;
                    case CheckState.Indeterminate:
                        return string.Empty;
                }

                break;
            case ConversionDirection.OwnerToEditor:
                args.Handled = true;
                // Matching is by exact ToString text. Null, empty or other text falls through to
                // Unchecked, so a stored Indeterminate does not come back as Indeterminate.
                if (args.Value is not null && args.Value.ToString() == s_YES) return CheckState.Checked;

                if (args.Value is not null && args.Value.ToString() == s_NO) return CheckState.Unchecked;

                return CheckState.Unchecked;
        }

        // Any direction not handled above ends here, as does a CheckState outside the three named
        // cases, even though Handled was already set.
        throw new Exception("Invalid value passed into CheckEditorDataFilter.Convert()");
    }
}
