/*
 * Places the hosted control at the top left and two buttons anchored bottom right. Shown modally,
 * the form closes with the DialogResult of the button pressed, and Enter and Escape press OK and
 * Cancel.
 */
using System.Windows.Forms;

namespace Velneto.RISr2.velvoNor.Controls
{
    /// <summary>
    /// Dialog that hosts a MultiSelectControl above OK and Cancel.
    /// </summary>
    public class MultiSelectForm : Form
    {
        protected MultiSelectControl multiSelectControl;
        protected Button btnOK;
        protected Button btnCancel;

        public MultiSelectForm(MultiSelectControl control)
        {
            multiSelectControl = control;
            multiSelectControl.Location = new System.Drawing.Point(0, 0);

            btnOK = new Button();
            btnOK.Name = "btnOK";
            btnOK.Text = "&OK";
            // Setting DialogResult on the button makes a click close a modally shown form with OK,
            // so no Click handler is needed.
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            btnCancel = new Button();
            btnCancel.Name = "btnCancel";
            btnCancel.Text = "&Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            AcceptButton = btnOK;
            CancelButton = btnCancel;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(multiSelectControl);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
        }
    }
}
