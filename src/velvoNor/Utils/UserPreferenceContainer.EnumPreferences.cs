using System;
using Velneto.RISr2.Lib;

namespace Velneto.RISr2.velvoNor.Utils
{
    /// <summary>The preferences held as enums of other areas (appointment calendar sort, Word layout).</summary>
    public partial class UserPreferenceContainer
    {
        public AppointmentCalendarSortType AppointmentCalendarSort
        {
            // Stored as an int; an int that names no member is cast without error.
            get { return (AppointmentCalendarSortType)Get("AppointmentCalendarSort", (int)AppointmentCalendarSortType.SortByModalityType); }
            set { Set("AppointmentCalendarSort", (int)value); }
        }

        public WordDocumentLayoutTypes WordDocumentLayout
        {
            // Stored as the member's name; Enum.Parse throws on a name that is not a member.
            get { return (WordDocumentLayoutTypes)Enum.Parse(typeof(WordDocumentLayoutTypes), Get("WordDocumentLayout", WordDocumentLayoutTypes.PrintLayout.ToString())); }
            set { Set("WordDocumentLayout", value.ToString()); }
        }
    }
}
