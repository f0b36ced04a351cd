/*
 * Shows a wait cursor across the application until the UI thread next goes idle, and keeps it off
 * while a modal dialog is open. Show sets the cursor flags and the Application.Idle handler clears
 * them. The thread-modal handlers clear the cursor on entering a dialog and call Show again on
 * leaving it.
 */
namespace Velneto.RISr2.velvoNor.Utils
{
    using System;
    using System.Windows.Forms;

    public class OurWaitCursor
    {
        private static bool mIdleReg = false;
        private static DateTime LastIdle = DateTime.MinValue;

        public static void Show()
        {
            if (!mIdleReg)
            {
                Application.Idle += new EventHandler(Application_Idle);
                mIdleReg = true;
            }

            // Removing before adding keeps at most one subscription, however often Show is called.
            Application.EnterThreadModal -= new EventHandler(Application_EnterThreadModal);
            Application.EnterThreadModal += new EventHandler(Application_EnterThreadModal);

            if (Cursor.Current != Cursors.WaitCursor)
            {
                Cursor.Current = Cursors.WaitCursor;
            }

            Application.UseWaitCursor = true;
            foreach (System.Windows.Forms.Form f in Application.OpenForms)
            {
                // Forms owned by another thread are skipped, since their properties cannot be set
                // from this thread.
                if (!f.InvokeRequired)
                {
                    f.UseWaitCursor = true;
                }
            }
        }

        private static void Application_EnterThreadModal(object sender, EventArgs e)
        {
            Application_Idle(null, null);
            Application.LeaveThreadModal -= new EventHandler(Application_LeaveThreadModal);
            Application.LeaveThreadModal += new EventHandler(Application_LeaveThreadModal);
        }

        private static void Application_LeaveThreadModal(object sender, EventArgs e)
        {
            Application.LeaveThreadModal -= new EventHandler(Application_LeaveThreadModal);
            Show();
        }

        private static void Application_Idle(object sender, EventArgs e)
        {
            // Once the thread is idle, a later modal dialog no longer reaches this handler until
            // Show runs again.
            Application.EnterThreadModal -= new EventHandler(Application_EnterThreadModal);

            if (Application.UseWaitCursor)
            {
                Application.UseWaitCursor = false;
                foreach (System.Windows.Forms.Form f in Application.OpenForms)
                {
                    if (!f.InvokeRequired)
                    {
                        f.UseWaitCursor = false;
                    }
                }
            }

            if (Cursor.Current != Cursors.WaitCursor)
            {
                // If something has already replaced the wait cursor, it is left as it is.
                return;
            }
            Cursor.Current = Cursors.Arrow;
            Cursor.Show();
        }
    }
}
