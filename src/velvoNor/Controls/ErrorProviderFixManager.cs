using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

namespace Velneto.RISr2.velvoNor.Controls
{
    /// <summary>
    /// While resumed, keeps the long display time (as ErrorProviderFixed.SetErrorLongDuration sets it)
    /// on the tooltip window of every error icon of the provider, so icons made later keep it too. It
    /// reads the .NET Framework's private ErrorProvider members; Mono's ErrorProvider has none, so
    /// there it does nothing.
    /// </summary>
    public class ErrorProviderFixManager : IDisposable
    {
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        [SuppressUnmanagedCodeSecurity]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);

        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly ErrorProvider mProvider;
        private readonly Timer mTimer = new Timer();

        public ErrorProviderFixManager(ErrorProvider provider)
        {
            mProvider = provider;
            mTimer.Interval = 500;
            mTimer.Tick += delegate { KeepLongDuration(); };
        }

        public void Suspend()
        {
            mTimer.Stop();
        }

        public void Resume()
        {
            mTimer.Start();
        }

        private void KeepLongDuration()
        {
            FieldInfo items = typeof(ErrorProvider).GetField("items", Private);
            if (items == null)
                return;
            foreach (object controlItem in ((Hashtable)items.GetValue(mProvider)).Values)
            {
                object window = controlItem.GetType().GetField("window", Private)?.GetValue(controlItem);
                NativeWindow tipWindow = window?.GetType().GetField("tipWindow", Private)?.GetValue(window) as NativeWindow;
                if (tipWindow != null && tipWindow.Handle != IntPtr.Zero)
                    SendMessage(tipWindow.Handle, 0x0403, new IntPtr(0x00000002), new IntPtr(32767));
            }
        }

        public void Dispose()
        {
            mTimer.Dispose();
        }
    }
}
