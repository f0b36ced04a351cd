using System;
using System.Windows.Forms;

namespace Velneto.RISr2.velvoNor.Utils.QuickKeys
{
    /// <summary>
    /// Reports every key pressed in any window of the application (GlobalKeyPress), whichever
    /// control has the focus: a message filter on the application's message loop sees the
    /// key-down messages before the controls do. It is installed with the first handler.
    /// </summary>
    public static class InterceptKeys
    {
        private const int WM_KEYDOWN = 0x100;
        private const int WM_SYSKEYDOWN = 0x104;

        private static KeyEventHandler mGlobalKeyPress;
        private static KeyFilter mFilter;

        public static event KeyEventHandler GlobalKeyPress
        {
            add
            {
                mGlobalKeyPress += value;
                if (mFilter == null)
                {
                    mFilter = new KeyFilter();
                    Application.AddMessageFilter(mFilter);
                }
            }
            remove
            {
                mGlobalKeyPress -= value;
                if (mGlobalKeyPress == null && mFilter != null)
                {
                    Application.RemoveMessageFilter(mFilter);
                    mFilter = null;
                }
            }
        }

        private class KeyFilter : IMessageFilter
        {
            public bool PreFilterMessage(ref Message m)
            {
                if (m.Msg == WM_KEYDOWN || m.Msg == WM_SYSKEYDOWN)
                {
                    KeyEventHandler handler = mGlobalKeyPress;
                    if (handler != null)
                    {
                        KeyEventArgs e = new KeyEventArgs((Keys)(int)(long)m.WParam | Control.ModifierKeys);
                        handler(null, e);
                        return e.Handled;
                    }
                }
                return false;
            }
        }
    }
}
