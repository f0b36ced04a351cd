/*
 * Extends the WinForms ErrorProvider so that error tooltips can be adjusted per control.
 * SetErrorLongDuration sets the error and keeps a table of controls that currently have one. It
 * resumes an ErrorProviderFixManager while any remain and suspends it once the last is cleared. It
 * then reaches the error icon's tooltip window through non-public ErrorProvider members and sends
 * it a message with SendMessage. Every constructor creates the manager, and Dispose releases it
 * before the base.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Reflection;
using Microsoft.Win32;
using System.Security;


namespace Velneto.RISr2.velvoNor.Controls
{ 
    public class ErrorProviderFixed : ErrorProvider
    {
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        [SuppressUnmanagedCodeSecurity]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);

        private ErrorProviderFixManager mToolTipFix = null;

        public ErrorProviderFixed()
        {
            mToolTipFix = new ErrorProviderFixManager(this);
        }

        public ErrorProviderFixed(ContainerControl parentControl) : base(parentControl)
        {
            mToolTipFix = new ErrorProviderFixManager(this);
        }

        /// <summary>
        ///    Initializes a new instance of the System.Windows.Forms.ErrorProvider
        ///       class when the specified container is provided.
        /// </summary>
        public ErrorProviderFixed(IContainer container) : base(container)
        {
            mToolTipFix = new ErrorProviderFixManager(this);
        }

        protected override void Dispose(bool disposing)
        {
            mToolTipFix.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Maps each control that has an error to itself; it is used to tell when no errors remain.
        /// </summary>
        System.Collections.Hashtable controlsThatHaveErrors = new System.Collections.Hashtable();
        public void SetErrorLongDuration(Control ctl, string value)
        {
            this.SetError(ctl, value);

            Control cached = controlsThatHaveErrors[ctl] as Control;

            // An empty value clears: the control leaves the table, and the manager is suspended
            // once the table is empty. For two errored controls, the first clear leaves one entry,
            // and the second clear suspends. A null value throws here, after SetError has already
            // run.
            if (value.Length == 0)
            {
                if (cached != null)
                {
                    controlsThatHaveErrors.Remove(cached);
                }
                if (controlsThatHaveErrors.Count == 0)
                {
                    mToolTipFix.Suspend();
                }
            }
            else
            {
                if (cached == null)
                {
                    controlsThatHaveErrors.Add(ctl, ctl);
                }
                mToolTipFix.Resume();
            }


            // This depends on non-public .NET Framework ErrorProvider members found by name. Mono's
            // ErrorProvider has none (its tooltips need no fix), so nothing more is done there. Nothing
            // is sent while the icon window or its tooltip window does not yet exist.
            BindingFlags bindingFlags = BindingFlags.Instance | BindingFlags.NonPublic;

            MethodInfo ensureControlItem = typeof(ErrorProvider).GetMethod("EnsureControlItem", bindingFlags);
            if (ensureControlItem == null)
                return;
            object controlItem = ensureControlItem.Invoke(this, new object[] { ctl });

            // The "window" and "tipWindow" fields are looked up by name; if either is absent,
            // GetField returns null and the GetValue call that follows throws.
            FieldInfo window = controlItem.GetType().GetField("window", bindingFlags);
            object obj = window.GetValue(controlItem);

            if (obj != null)
            {
                window = obj.GetType().GetField("tipWindow", bindingFlags);
                NativeWindow tipWindow = (NativeWindow)window.GetValue(obj);

                if (tipWindow != null)
                {
                    SendMessage(tipWindow.Handle, 0x0403, new IntPtr(0x00000002), new IntPtr(32767));
                }
            }

        }
    }
}
