/*
 * A fixed-size dialog built in code, with a label, an up-down box for the angle, and OK and Cancel
 * buttons that close it with their DialogResult; the caller reads RotationDegree after OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Velneto.RISr2.velvoNor.Controls
{
    /// <summary>
    /// Asks for the angle (degrees, -360 to 360) to rotate an image by.
    /// </summary>
    public class RotateImageInputMessageBox : Form
    {
        private readonly NumericUpDown nudDegree = new NumericUpDown();

        public RotateImageInputMessageBox()
        {
            Label lbl = new Label { Text = "Rotation angle (degrees):", Location = new Point(12, 15), AutoSize = true };
            nudDegree.Location = new Point(170, 12);
            nudDegree.Width = 80;
            nudDegree.Minimum = -360;
            nudDegree.Maximum = 360;
            // One decimal place lets angles like 45.5 be entered; the NumericUpDown holds the
            // value within -360 to 360, and it starts at 90.
            nudDegree.DecimalPlaces = 1;
            nudDegree.Value = 90;
            Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(94, 48) };
            Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(175, 48) };
            Controls.AddRange(new Control[] { lbl, nudDegree, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Text = "Rotate";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(264, 84);
        }

        public double RotationDegree
        {
            // NumericUpDown keeps a decimal; the cast gives the double callers use, e.g. 90 for
            // the starting value.
            get { return (double)nudDegree.Value; }
        }
    }
}
