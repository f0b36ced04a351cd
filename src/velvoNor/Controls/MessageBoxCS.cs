/*
 * Wraps MessageBoxEx in static helpers that build a dialog, set its caption, text, buttons, icon
 * and default button, and show it. When asked, the caption and text first go through
 * GUIIntercept.ApplyTranslation. The button string that comes back is turned into a DialogResult
 * by ReturnResult. Overloads without a localize flag forward with it set to true, so translation
 * is on by default. The ShowException methods first make sure they run on an STA thread and fill
 * the text from the exception, cutting out just the message for ORA-20000 errors.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using Utils.MessageBoxExLib;
using Velneto.RISr2.velvoNor.Utils;
using Velneto.RISr2.velvoNor.ControlIntercept;


namespace Velneto.RISr2.velvoNor.Controls
{
    public class MessageBoxCS : MessageBoxEx
    {
        /// <summary>
        /// Maps the button string returned by MessageBoxEx.Show to a DialogResult. Matching is
        /// exact and case-sensitive, so "OK", null or any unlisted string falls to the default and
        /// yields Abort.
        /// </summary>
        private static DialogResult ReturnResult(string ResultString)
        {
            switch (ResultString)
            {
                case "Abort":
                    return DialogResult.Abort;
                case "Cancel":
                    return DialogResult.Cancel;
                case "Ignore":
                    return DialogResult.Ignore;
                case "No":
                    return DialogResult.No;
                case "None":
                    return DialogResult.None;
                case "Ok":
                    return DialogResult.OK;
                case "Retry":
                    return DialogResult.Retry;
                case "Yes":
                    return DialogResult.Yes;
                default:
                    return DialogResult.Abort;
            }
        }

        /// <summary>
        /// Forwards with localize set to true, so any non-empty caption and text given are
        /// translated.
        /// </summary>
        public static void ShowException(IWin32Window owner, System.Exception ex, string caption, string text)
        {
            ShowException(owner, ex, caption, text, true);
        }

        public static void ShowException(IWin32Window owner, System.Exception ex, string caption, string text, bool localize)
        {
            // Windows Forms dialogs need a single-threaded apartment. Off one, the call reruns
            // itself on a new STA thread and returns at once without waiting for it. If the
            // apartment can't be set, a plain MessageBox with the full exception text is shown on
            // the current thread instead.
            if (Thread.CurrentThread.GetApartmentState() != ApartmentState.STA)
            {
                Thread newThread = new Thread((ThreadStart)delegate
                {
                    ShowException(owner, ex, caption, text, localize);
                });
                if (newThread.TrySetApartmentState(ApartmentState.STA) == false)
                    System.Windows.Forms.MessageBox.Show(ex.ToString());
                else
                    newThread.Start();
            }
            else
            {
                MessageBoxCS msgBox = new MessageBoxCS();
                msgBox.ExceptionData = ex;
                // An empty or null caption falls back to the fixed "Vue RIS", and an empty or null
                // text falls back to the exception's own message; neither fallback is translated.
                if (caption == "" || caption == null)
                {
                    msgBox.Caption = "Vue RIS";
                }
                else
                {
					msgBox.Caption = localize ? GUIIntercept.ApplyTranslation(caption) : caption;
                }
                if (text == "" || text == null)
                {
                    msgBox.Text = ex.Message.ToString();
                }
                else
                {
					msgBox.Text = localize ? GUIIntercept.ApplyTranslation(text) : text;
                }

                //Stored procedure returns ORA-20000 if there is an exception and the error message needs to be displayed without the stack trace
                if (ex.ToString().Contains("ORA-20000:"))
                {
                    string exString = ex.ToString();
                    int start = exString.IndexOf("ORA-20000") + "ORA-20000: ".Length;
                    // If "\nORA-06512" is absent, the text runs to the end of that line, or to the
                    // end of the exception text.
                    int end = exString.IndexOf("\nORA-06512");
                    if (end < 0) end = exString.IndexOf('\n', start);
                    if (end < 0) end = exString.Length;
                    // Replaces whatever text was set above, translated or not, and switches the
                    // icon to Exclamation.
                    msgBox.Text = exString.Substring(start, end - start);
                    msgBox.Icon = MessageBoxExIcon.Exclamation;
                }

                // With debug messages on, the dialog offers OK and Cancel; otherwise it offers OK
                // only. The clicked button is never read, since the result of Show is dropped.
                if (UserPreferenceContainer.getInstance().ShowDebugMessages)
                {
                    msgBox.AddButtons(MessageBoxButtons.OKCancel);
                }
                else
                {
                    msgBox.AddButtons(MessageBoxButtons.OK);
                }
                msgBox.DefaultButton = MessageBoxDefaultButton.Button1;
                msgBox.Show(owner);
            }
        }

        /// <summary>
        /// Uses the same STA handling as the overload above, but the caption is always "Vue RIS",
        /// nothing is translated and the dialog has no owner.
        /// </summary>
        public static void ShowException(System.Exception ex)
        {
            if (Thread.CurrentThread.GetApartmentState() != ApartmentState.STA)
            {
                Thread newThread = new Thread((ThreadStart)delegate
                {
                    ShowException(ex);
                });
                if (newThread.TrySetApartmentState(ApartmentState.STA) == false)
                    System.Windows.Forms.MessageBox.Show(ex.ToString());
                else
                    newThread.Start();
            }
            else
            {
                MessageBoxCS msgBox = new MessageBoxCS();
                msgBox.ExceptionData = ex;
                msgBox.Caption = "Vue RIS";
                msgBox.Icon = MessageBoxExIcon.Exclamation;

                string exMsg = "";
                string exSrc = "";

                if (ex.Message != null) { exMsg = ex.Message; }
                if (ex.Source != null) { exSrc = ex.Source.ToString(); }
                // Joins the message and the source, so Message "Timeout" with Source "mscorlib"
                // gives "Timeout (mscorlib)", and a null source gives "Timeout ()".
                msgBox.Text = exMsg + " (" + exSrc + ")";

                // If reading the preference throws, the dialog still gets OK and Cancel, so it is
                // shown either way.
                try
                {
                    if (UserPreferenceContainer.getInstance().ShowDebugMessages)
                    {
                        msgBox.AddButtons(MessageBoxButtons.OKCancel);
                    }
                    else
                    {
                        msgBox.AddButtons(MessageBoxButtons.OK);
                    }
                }
                catch (Exception)
                {
                    msgBox.AddButtons(MessageBoxButtons.OKCancel);
                }

                msgBox.DefaultButton = MessageBoxDefaultButton.Button1;
                msgBox.Show();
            }
        }

        public static DialogResult Show(string text)
        {
            return Show(text, true);
        }

        /// <summary>
        /// Text-only dialogs use the fixed caption "Vue RIS", which is never translated, and no
        /// buttons are added here.
        /// </summary>
        public static DialogResult Show(string text, bool localize)
        {
            MessageBoxCS msgBox = new MessageBoxCS();
            msgBox.Caption = "Vue RIS";
			msgBox.Text = localize ? GUIIntercept.ApplyTranslation(text) : text;
            // MessageBoxEx.Show returns a button string, which ReturnResult turns into a
            // DialogResult.
            return ReturnResult(msgBox.Show());
        }

        public static DialogResult Show(IWin32Window owner, string text)
        {
            return Show(owner, text, true);
        }

        public static DialogResult Show(IWin32Window owner, string text, bool localize)
        {
            MessageBoxCS msgBox = new MessageBoxCS();
            msgBox.Caption = "Vue RIS";
			msgBox.Text = localize ? GUIIntercept.ApplyTranslation(text) : text;
            return ReturnResult(msgBox.Show(owner));
        }

        public static DialogResult Show(string text, string caption)
        {
            return Show(text, caption, true);
        }

        /// <summary>
        /// When localize is true, the caller's caption is translated along with the text.
        /// </summary>
        public static DialogResult Show(string text, string caption, bool localize)
        {
            MessageBoxCS msgBox = new MessageBoxCS();
			msgBox.Text = localize ? GUIIntercept.ApplyTranslation(text) : text;
			msgBox.Caption = localize ? GUIIntercept.ApplyTranslation(caption) : caption;
            return ReturnResult(msgBox.Show());
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption)
        {
            return Show(owner, text, caption, true);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, bool localize)
        {
            MessageBoxCS msgBox = new MessageBoxCS();
			msgBox.Caption = localize ? GUIIntercept.ApplyTranslation(caption) : caption;
			msgBox.Text = localize ? GUIIntercept.ApplyTranslation(text) : text;
            return ReturnResult(msgBox.Show(owner));
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return Show(text, caption, buttons, true);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, bool localize)
        {
            MessageBoxCS msgBox = new MessageBoxCS();

			msgBox.Caption = localize ? GUIIntercept.ApplyTranslation(caption) : caption;
			msgBox.Text = localize ? GUIIntercept.ApplyTranslation(text) : text;
            msgBox.AddButtons(buttons);
            return ReturnResult(msgBox.Show());
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            return Show(owner, text, caption, buttons, true);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, bool localize)
        {
            // Passes -1 as the width to the overload below.
            return Show(owner, text, caption, buttons, localize, -1);
        }

        /// <summary>
        /// Only this overload hands a width on, passing it straight to MessageBoxEx.Show along with
        /// the owner.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, bool localize, int width)
        {
            MessageBoxCS msgBox = new MessageBoxCS();
			msgBox.Text = localize ? GUIIntercept.ApplyTranslation(text) : text;
			msgBox.Caption = localize ? GUIIntercept.ApplyTranslation(caption) : caption;
            msgBox.AddButtons(buttons);
            return ReturnResult(msgBox.Show(owner, width));
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxExIcon icon)
        {
            return Show(text, caption, buttons, icon, true);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxExIcon icon, bool localize)
        {
            MessageBoxCS msgBox = new MessageBoxCS();
			msgBox.Text = localize ? GUIIntercept.ApplyTranslation(text) : text;
			msgBox.Caption = localize ? GUIIntercept.ApplyTranslation(caption) : caption;
            msgBox.AddButtons(buttons);
            msgBox.Icon = icon;
            return ReturnResult(msgBox.Show());
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxExIcon icon)
        {
            return Show(owner, text, caption, buttons, icon, true);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxExIcon icon, bool localize)
        {
            MessageBoxCS msgBox = new MessageBoxCS();
			msgBox.Text = localize ? GUIIntercept.ApplyTranslation(text) : text;
			msgBox.Caption = localize ? GUIIntercept.ApplyTranslation(caption) : caption;
            msgBox.AddButtons(buttons);
            msgBox.Icon = icon;
            return ReturnResult(msgBox.Show(owner));
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(text, caption, buttons, icon, true);
        }

        /// <summary>
        /// The MessageBoxIcon is cast to MessageBoxExIcon by its numeric value, so the icon shown
        /// depends on MessageBoxExIcon using the same values as MessageBoxIcon.
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, bool localize)
        {

            MessageBoxCS msgBox = new MessageBoxCS();

			msgBox.Text = localize ? GUIIntercept.ApplyTranslation(text) : text;
			msgBox.Caption = localize ? GUIIntercept.ApplyTranslation(caption) : caption;
            msgBox.AddButtons(buttons);
            msgBox.Icon = (MessageBoxExIcon)icon;
            return ReturnResult(msgBox.Show());
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(owner, text, caption, buttons, icon, true);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, bool localize)
        {
            MessageBoxCS msgBox = new MessageBoxCS();
			msgBox.Text = localize ? GUIIntercept.ApplyTranslation(text) : text;
			msgBox.Caption = localize ? GUIIntercept.ApplyTranslation(caption) : caption;
            msgBox.AddButtons(buttons);
            msgBox.Icon = (MessageBoxExIcon)icon;
            return ReturnResult(msgBox.Show(owner));
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return Show(text, caption, buttons, icon, defaultButton, true);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, bool localize)
        {
            MessageBoxCS msgBox = new MessageBoxCS();
			msgBox.Text = localize ? GUIIntercept.ApplyTranslation(text) : text;
			msgBox.Caption = localize ? GUIIntercept.ApplyTranslation(caption) : caption;
            msgBox.AddButtons(buttons);
            msgBox.Icon = (MessageBoxExIcon)icon;
            // Only the two overloads with a defaultButton parameter let the caller choose it; the
            // other Show overloads set none, and the exception dialogs use Button1.
            msgBox.DefaultButton = defaultButton;
            return ReturnResult(msgBox.Show());
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return Show(owner, text, caption, buttons, icon, defaultButton, true);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, bool localize)
        {
            MessageBoxCS msgBox = new MessageBoxCS();
			msgBox.Text = localize ? GUIIntercept.ApplyTranslation(text) : text;
			msgBox.Caption = localize ? GUIIntercept.ApplyTranslation(caption) : caption;
            msgBox.AddButtons(buttons);
            msgBox.Icon = (MessageBoxExIcon)icon;
            msgBox.DefaultButton = defaultButton;
            return ReturnResult(msgBox.Show(owner));
        }

        /// <summary>
        /// Adds the given radio buttons to an OK and Cancel dialog and returns the string from
        /// MessageBoxEx.Show as it is, without ReturnResult, so the caller must interpret it.
        /// Unlike the other overloads, this one has no variant that defaults localize to true.
        /// </summary>
        public static string Show(string text, string caption, bool localize, string[] strRadioButtons)
        {
            MessageBoxCS msgBox = new MessageBoxCS();
			msgBox.Text = localize ? GUIIntercept.ApplyTranslation(text) : text;
			msgBox.Caption = localize ? GUIIntercept.ApplyTranslation(caption) : caption;
            msgBox.AddButtons(MessageBoxButtons.OKCancel);
            msgBox.AddRadioButtons(strRadioButtons);
            return msgBox.Show();
        }
    }
}
