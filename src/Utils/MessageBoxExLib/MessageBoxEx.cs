/*
 * Collects the caption, text, icon, exception and buttons of a dialog, then hands them to
 * MessageBoxExForm, which lays them out and records the pressed button. Buttons and radio texts
 * build up in two lists in the order they are added. That order is the order shown left to right
 * and the order DefaultButton counts in.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Utils.MessageBoxExLib
{
    /// <summary>
    /// A message box with any buttons, an icon, optional radio choices and optional exception
    /// details. Show returns the Value of the button pressed (MessageBoxExResult for the standard
    /// buttons); when radio choices are shown, any button but the cancel one returns the text of
    /// the chosen radio button. With no buttons added, an OK button is shown.
    /// </summary>
    public class MessageBoxEx
    {
        /// <summary>
        /// Shown left to right in this order; DefaultButton Button1, Button2 and Button3 pick
        /// indexes 0, 1 and 2 of it.
        /// </summary>
        private readonly List<MessageBoxExCustomButton> mButtons = new List<MessageBoxExCustomButton>();
        /// <summary>
        /// Radio texts in display order; the form checks the first one.
        /// </summary>
        private readonly List<string> mRadioButtons = new List<string>();

        public MessageBoxEx()
        {
            Icon = MessageBoxExIcon.None;
            DefaultButton = MessageBoxDefaultButton.Button1;
        }

        public string Caption { get; set; }
        public string Text { get; set; }
        public MessageBoxExIcon Icon { get; set; }
        public Exception ExceptionData { get; set; }
        public MessageBoxDefaultButton DefaultButton { get; set; }

        public void AddButton(MessageBoxExCustomButton button)
        {
            mButtons.Add(button);
        }

        /// <summary>
        /// Appends to any buttons already added, so two calls show both sets, and an enum value not
        /// listed here adds nothing. Only Cancel buttons are flagged as cancel, so for
        /// AbortRetryIgnore and YesNo the form removes the close box, while a lone OK stands for
        /// cancel.
        /// </summary>
        public void AddButtons(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.OK:
                    AddStandard("OK", MessageBoxExResult.Ok, false);
                    break;
                case MessageBoxButtons.OKCancel:
                    AddStandard("OK", MessageBoxExResult.Ok, false);
                    AddStandard("Cancel", MessageBoxExResult.Cancel, true);
                    break;
                case MessageBoxButtons.AbortRetryIgnore:
                    AddStandard("Abort", MessageBoxExResult.Abort, false);
                    AddStandard("Retry", MessageBoxExResult.Retry, false);
                    AddStandard("Ignore", MessageBoxExResult.Ignore, false);
                    break;
                case MessageBoxButtons.YesNoCancel:
                    AddStandard("Yes", MessageBoxExResult.Yes, false);
                    AddStandard("No", MessageBoxExResult.No, false);
                    AddStandard("Cancel", MessageBoxExResult.Cancel, true);
                    break;
                case MessageBoxButtons.YesNo:
                    AddStandard("Yes", MessageBoxExResult.Yes, false);
                    AddStandard("No", MessageBoxExResult.No, false);
                    break;
                case MessageBoxButtons.RetryCancel:
                    AddStandard("Retry", MessageBoxExResult.Retry, false);
                    AddStandard("Cancel", MessageBoxExResult.Cancel, true);
                    break;
            }
        }

        /// <summary>
        /// Value is the MessageBoxExResult constant, which Show returns unless a radio choice
        /// replaces it.
        /// </summary>
        private void AddStandard(string text, string value, bool isCancel)
        {
            mButtons.Add(new MessageBoxExCustomButton { Text = text, Value = value, IsCancelButton = isCancel });
        }

        public void AddRadioButtons(string[] texts)
        {
            mRadioButtons.AddRange(texts);
        }

        public string Show()
        {
            return Show(null, -1);
        }

        public string Show(IWin32Window owner)
        {
            return Show(owner, -1);
        }

        /// <summary>
        /// Shows the box modally; width is the box's width in pixels, or -1 to fit the text.
        /// </summary>
        public string Show(IWin32Window owner, int width)
        {
            // The OK button goes into the list itself, so a later Show on the same object keeps
            // it.
            if (mButtons.Count == 0)
                AddButtons(MessageBoxButtons.OK);
            // The form gets the lists themselves and is disposed once Result has been read.
            using (MessageBoxExForm form = new MessageBoxExForm(this, mButtons, mRadioButtons, width))
            {
                if (owner != null)
                {
                    form.StartPosition = FormStartPosition.CenterParent;
                    form.ShowDialog(owner);
                }
                else
                {
                    form.StartPosition = FormStartPosition.CenterScreen;
                    form.ShowDialog();
                }
                // The pressed button's Value, the chosen radio text, or the cancel button's Value
                // when the close box ends the dialog.
                return form.Result;
            }
        }

        /// <summary>
        /// The cast maps by number, so a MessageBoxExIcon value works only when it equals the
        /// MessageBoxIcon value it stands for; anything else gives null, and the form then shows no
        /// icon.
        /// </summary>
        internal static Icon SystemIconFor(MessageBoxExIcon icon)
        {
            switch ((MessageBoxIcon)icon)
            {
                case MessageBoxIcon.Error: return SystemIcons.Error;
                case MessageBoxIcon.Question: return SystemIcons.Question;
                case MessageBoxIcon.Warning: return SystemIcons.Warning;
                case MessageBoxIcon.Information: return SystemIcons.Information;
                default: return null;
            }
        }
    }
}
