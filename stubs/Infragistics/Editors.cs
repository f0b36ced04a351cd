// Stands in for Infragistics (Infragistics.Win.UltraWinEditors): a date editor with a calendar drop-down,
// built on Windows Forms (TextBox, MonthCalendar in a ToolStripDropDown).
using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
    public class UltraDateTimeEditor : Control
    {
        private readonly TextBox box = new TextBox { Dock = DockStyle.Fill };
        private readonly Button button = new Button { Dock = DockStyle.Right, Width = 20, Text = "v" };
        private object value;

        public UltraDateTimeEditor()
        {
            Controls.Add(box);
            Controls.Add(button);
            Height = box.PreferredHeight;
            button.Click += delegate { DropDown(); };
            box.Validated += delegate
            {
                DateTime d;
                Value = box.Text.Length == 0 ? null : DateTime.TryParse(box.Text, out d) ? (object)d : value;
            };
        }

        /// <summary>The date shown, or null when empty.</summary>
        public object Value
        {
            get { return value; }
            set
            {
                this.value = value;
                box.Text = value is DateTime ? ((DateTime)value).ToShortDateString() : "";
            }
        }

        private void DropDown()
        {
            MonthCalendar calendar = new MonthCalendar { MaxSelectionCount = 1 };
            if (value is DateTime) calendar.SetDate((DateTime)value);
            ToolStripDropDown dropDown = new ToolStripDropDown { Padding = Padding.Empty };
            dropDown.Items.Add(new ToolStripControlHost(calendar) { Margin = Padding.Empty, Padding = Padding.Empty });
            calendar.DateSelected += (s, e) => { Value = e.Start; dropDown.Close(); };
            dropDown.Closed += delegate
            {
                DropDownManager.SetCurrent(this, null);
                OnAfterCloseUp(EventArgs.Empty);
                dropDown.Dispose();
            };
            DropDownManager.SetCurrent(this, calendar);
            dropDown.Show(this, 0, Height);
            OnAfterDropDown(EventArgs.Empty);
        }

        protected virtual void OnAfterDropDown(EventArgs args) { }
        protected virtual void OnAfterCloseUp(EventArgs args) { }
    }
}
