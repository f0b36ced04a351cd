/*
 * Builds the dialog in code in one pass: icon, word-wrapped text, radio choices, then the button
 * row and a hidden exception box. The client width is settled before the rows are placed. A click
 * goes through Finish, which stores the result and closes the form, while closing by the close box
 * falls back to the cancel button's Value in OnFormClosing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Utils.MessageBoxExLib
{
    /// <summary>
    /// The window of a MessageBoxEx: icon and text, radio choices under the text, a Details
    /// button that shows the exception, and the buttons along the bottom.
    /// </summary>
    internal class MessageBoxExForm : Form
    {
        private const int Spacing = 12;
        /// <summary>
        /// Height of the exception box; showing it grows the window by this plus Spacing.
        /// </summary>
        private const int DetailsHeight = 160;

        private readonly List<RadioButton> mRadios = new List<RadioButton>();
        /// <summary>
        /// The button that Esc and the close box stand for; when it is null the close box is
        /// removed.
        /// </summary>
        private readonly MessageBoxExCustomButton mCancel;
        private TextBox mDetails;

        public string Result { get; private set; }

        public MessageBoxExForm(MessageBoxEx box, List<MessageBoxExCustomButton> buttons, List<string> radios, int width)
        {
            Text = box.Caption ?? "";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            Font = SystemFonts.MessageBoxFont;
            ToolTip tips = new ToolTip();

            Icon icon = MessageBoxEx.SystemIconFor(box.Icon);
            // Text starts at the margin, or at 12 + 32 + 12 = 56 when an icon takes the left
            // column.
            int textLeft = Spacing;
            if (icon != null)
            {
                PictureBox pic = new PictureBox { Image = icon.ToBitmap(), Location = new Point(Spacing, Spacing), Size = new Size(32, 32), Name = "picIcon" };
                Controls.Add(pic);
                textLeft += 32 + Spacing;
            }

            // Buttons first: their widths, measured in the box's font that they are drawn in, set the least width of the box.
            List<Button> btns = new List<Button>();
            foreach (MessageBoxExCustomButton b in buttons)
            {
                Button btn = new Button { Font = Font, Text = b.Text, Tag = b, Name = "btn" + b.Value, AutoSize = true, MinimumSize = new Size(75, 25) };
                btn.Click += (s, e) => Finish((MessageBoxExCustomButton)((Button)s).Tag);
                if (!string.IsNullOrEmpty(b.HelpText))
                    tips.SetToolTip(btn, b.HelpText);
                btns.Add(btn);
            }
            Button btnDetails = null;
            if (box.ExceptionData != null)
            {
                btnDetails = new Button { Font = Font, Text = "Details >>", Name = "btnDetails", AutoSize = true, MinimumSize = new Size(75, 25) };
                btnDetails.Click += (s, e) => ToggleDetails(btnDetails);
            }
            // Each button adds its width and a 6-pixel gap, and the Details button adds a 12-pixel
            // gap; two 75-pixel buttons give 162.
            int buttonsWidth = 0;
            foreach (Button btn in btns)
                buttonsWidth += btn.PreferredSize.Width + 6;
            if (btnDetails != null)
                buttonsWidth += btnDetails.PreferredSize.Width + Spacing;

            // A given width is for the whole window, so the frame (Width minus ClientSize.Width)
            // is taken off to get the client width.
            int clientWidth = width > 0 ? width - (Width - ClientSize.Width) : 0;
            // Without a given width the text may be 520 minus its margins wide: 520 - 56 - 12 =
            // 452 with an icon.
            int maxText = (width > 0 ? clientWidth : 520) - textLeft - Spacing;
            Size textSize = TextRenderer.MeasureText(box.Text ?? "", Font, new Size(maxText, 0), TextFormatFlags.WordBreak);
            Label lbl = new Label { Text = box.Text ?? "", Name = "lblText", Location = new Point(textLeft, Spacing), Size = new Size(Math.Min(maxText, textSize.Width + 4), textSize.Height + 4) };
            Controls.Add(lbl);
            // The automatic width is the largest of the text's right edge, the button row plus
            // both margins, and 240. Text 200 wide after an icon gives 56 + 200 + 12 = 268, which
            // beats 162 + 24 = 186.
            if (width <= 0)
                clientWidth = Math.Max(Math.Max(textLeft + lbl.Width + Spacing, buttonsWidth + 2 * Spacing), 240);

            int y = Math.Max(lbl.Bottom, icon != null ? Spacing + 32 : 0) + Spacing;
            foreach (string r in radios)
            {
                RadioButton rb = new RadioButton { Text = r, AutoSize = true, Location = new Point(textLeft, y), Checked = mRadios.Count == 0 };
                Controls.Add(rb);
                mRadios.Add(rb);
                y += rb.PreferredSize.Height + 4;
            }
            if (radios.Count > 0)
                y += Spacing - 4;

            // Buttons are placed leftward from the right margin, last one first, so they end up
            // right-aligned in list order.
            int x = clientWidth - Spacing;
            for (int i = btns.Count - 1; i >= 0; i--)
            {
                x -= btns[i].PreferredSize.Width;
                btns[i].Location = new Point(x, y);
                x -= 6;
                Controls.Add(btns[i]);
            }
            if (btnDetails != null)
            {
                btnDetails.Location = new Point(Spacing, y);
                Controls.Add(btnDetails);
                mDetails = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Name = "txtDetails",
                    Text = box.ExceptionData.ToString(), Visible = false,
                    Location = new Point(Spacing, y + 25 + Spacing), Size = new Size(clientWidth - 2 * Spacing, DetailsHeight) };
                Controls.Add(mDetails);
            }
            ClientSize = new Size(clientWidth, y + 25 + Spacing);

            // Esc and the close box stand for the cancel button; with a single button, for it.
            foreach (MessageBoxExCustomButton b in buttons)
                if (b.IsCancelButton)
                    mCancel = b;
            // A lone button stands for cancel even when it is not flagged; when several are
            // flagged, the last one wins.
            if (mCancel == null && buttons.Count == 1)
                mCancel = buttons[0];
            // btns was built in the same order as buttons, so the index matches.
            if (mCancel != null)
                CancelButton = btns[buttons.IndexOf(mCancel)];
            else
                ControlBox = false;

            // Button1, Button2 and Button3 map to indexes 0, 1 and 2; when that button doesn't
            // exist, no default is set.
            int def = box.DefaultButton == MessageBoxDefaultButton.Button3 ? 2 : box.DefaultButton == MessageBoxDefaultButton.Button2 ? 1 : 0;
            if (def < btns.Count)
            {
                AcceptButton = btns[def];
                ActiveControl = btns[def];
            }
        }

        /// <summary>
        /// Grows or shrinks the window by DetailsHeight + Spacing = 172 pixels as the box is shown
        /// or hidden.
        /// </summary>
        private void ToggleDetails(Button btnDetails)
        {
            mDetails.Visible = !mDetails.Visible;
            btnDetails.Text = mDetails.Visible ? "Details <<" : "Details >>";
            ClientSize = new Size(ClientSize.Width, ClientSize.Height + (mDetails.Visible ? DetailsHeight + Spacing : -(DetailsHeight + Spacing)));
        }

        private void Finish(MessageBoxExCustomButton button)
        {
            Result = button.Value;
            // The radio choice replaces Value unless this is the flagged cancel button; a lone OK
            // standing in as cancel is not flagged, so it still returns the radio text.
            if (button != mCancel || !button.IsCancelButton)
            {
                foreach (RadioButton rb in mRadios)
                    if (rb.Checked)
                        Result = rb.Text;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// The close box closes the form without a click, leaving Result null, so Result becomes
        /// the cancel button's Value; a Result already set by Finish is kept.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (Result == null && mCancel != null)
                Result = mCancel.Value;
            base.OnFormClosing(e);
        }
    }
}
