/*
 * Answers modal dialogs for tests: a Windows Forms timer ticks every 50 ms on the UI thread, so it
 * keeps firing inside a dialog's own message loop and clicks the matching button.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace RIS.Tests.Scan
{
    static class ScanUi
    {
        /// <summary>Runs the action; each modal dialog it opens is answered with the button of that text.</summary>
        public static void Answer(Action action, string button)
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form modal = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible);
                // Ampersand mnemonic markers are removed before the comparison; when no button
                // matches, nothing is clicked and the dialog stays open.
                Button b = modal == null ? null : Buttons(modal).FirstOrDefault(x => x.Text.Replace("&", "") == button);
                b?.PerformClick();
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
        }

        private static System.Collections.Generic.IEnumerable<Button> Buttons(Control c)
        {
            foreach (Control child in c.Controls)
            {
                if (child is Button b) yield return b;
                foreach (Button inner in Buttons(child)) yield return inner;
            }
        }
    }
}
