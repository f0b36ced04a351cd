/*
 * A date editor that keeps a public flag for whether its dropdown is open and, when the GUI
 * configuration asks for it, shows week numbers in the dropdown calendar.
 */
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;

namespace Velneto.RISr2.velvoNor.Controls
{
    public class SimpleDateTimePicker : UltraDateTimeEditor { 

        public bool IsDropDownOpen = false;

        protected override void OnAfterDropDown(System.EventArgs args)
        {
            IsDropDownOpen = true;
            if (Velneto.RISr2.velvoNor.Utils.GUIConfiguration.getInstance().UseWeekNumbersInCalendars)
            {
                MonthCalendar dropDownCtrl = DropDownManager.GetCurrentDropDownControl(this) as MonthCalendar;
                dropDownCtrl.ShowWeekNumbers = true;
                // The dropdown's parent is set to the calendar's size, read after ShowWeekNumbers
                // is set, and moved 9 px left.
                dropDownCtrl.Parent.Bounds = new System.Drawing.Rectangle(dropDownCtrl.Parent.Bounds.X-9, dropDownCtrl.Parent.Bounds.Y, dropDownCtrl.Width, dropDownCtrl.Height);//The "-9" is to fix some issue in the initial Position
            }   
            base.OnAfterDropDown(args);
        }

        protected override void OnAfterCloseUp(System.EventArgs args)
        {
            IsDropDownOpen = false;
            base.OnAfterCloseUp(args);
        }

    }
}
