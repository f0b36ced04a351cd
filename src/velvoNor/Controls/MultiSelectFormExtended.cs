/*
 * A fixed-size dialog over MultiSelectForm, using a MultiSelectControlExtended by default, whose
 * OK and Cancel buttons are moved on Load to follow the reading direction.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RISr2.velvoNor.Controls.MultiSelect;
using Velneto.RISr2.velvoNor.Utils;

namespace Velneto.RISr2.velvoNor.Controls
{
    public class MultiSelectFormExtended : MultiSelectForm
    {
        public MultiSelectFormExtended() : this(new MultiSelectControlExtended()) { }
        public MultiSelectFormExtended(MultiSelectControl control) : base(control)
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            multiSelectControl.AutoSize = true;
            btnCancel.Location = new System.Drawing.Point(653, 418);
            btnOK.Location = new System.Drawing.Point(572, 418);
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoSize = true;
            ClientSize = new System.Drawing.Size(778, 442);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "MultiSelectFormExtended";
            Load += new EventHandler(MultiSelectFormExtended_Load);
            ResumeLayout(false);
            PerformLayout();
        }

        private void MultiSelectFormExtended_Load(object sender, EventArgs e)
        {
            // In right-to-left mode Cancel starts 7 px inside the control's left edge and OK
            // starts OK's width plus 3 px to its right; otherwise Cancel ends 7 px inside the
            // right edge and OK ends 3 px left of Cancel.
            if (UserPreferenceContainer.getInstance().RightToLeftSetting)
            {
                btnCancel.Location = new System.Drawing.Point(multiSelectControl.Location.X + 7, btnCancel.Location.Y);
                btnOK.Location = new System.Drawing.Point(btnCancel.Location.X + 3 + btnOK.Size.Width, btnOK.Location.Y);
            }
            else
            {
                btnCancel.Location = new System.Drawing.Point(multiSelectControl.Location.X + multiSelectControl.Size.Width - btnCancel.Size.Width - 7, btnCancel.Location.Y);
                btnOK.Location = new System.Drawing.Point(btnCancel.Location.X - 3 - btnOK.Size.Width, btnOK.Location.Y);
            }
        }
    }
    
}
