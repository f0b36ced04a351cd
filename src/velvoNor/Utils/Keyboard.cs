using System.Windows.Forms;

namespace Velneto.RISr2.velvoNor.Utils
{
    /// <summary>
    /// Whether a key is held down now, from the modifier state WinForms keeps (no user32 call).
    /// </summary>
    public static class Keyboard
    {
        public enum VirtualKeyStates
        {
            VK_CONTROL = 0x11
        }

        public static bool IsKeyPressed(VirtualKeyStates key)
        {
            switch (key)
            {
                case VirtualKeyStates.VK_CONTROL:
                    return (Control.ModifierKeys & Keys.Control) == Keys.Control;
                default:
                    return false;
            }
        }
    }
}
