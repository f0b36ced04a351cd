/*
 * Shows the Windows document properties dialog for a printer and, when the user confirms, applies
 * the chosen DEVMODE to the PrinterSettings and its default page settings. It works through
 * unmanaged global memory: the current DEVMODE handle is locked as the dialog's input, a newly
 * allocated buffer receives the output, and both are freed before returning.
 */
namespace Velneto.RISr2.velvoNor.Peripherals.Printing
{
    using System;
    using System.Drawing.Printing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public class PrinterProperties
    {
        /// <summary>
        /// In Win32 terms 14 combines DM_IN_BUFFER, DM_IN_PROMPT and DM_OUT_BUFFER: read the input
        /// DEVMODE, show the dialog and write the result.
        /// </summary>
        private const int DM_OUT_BUFFER = 14;

        [DllImport("kernel32.dll")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        private static extern IntPtr GlobalLock(IntPtr hMem);

        [DllImport("kernel32.dll")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        private static extern bool GlobalUnlock(IntPtr hMem);

        [DllImport("kernel32.dll")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        private static extern bool GlobalFree(IntPtr hMem);

        [DllImport("winspool.Drv", EntryPoint = "DocumentPropertiesW", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        private static extern int DocumentProperties(IntPtr hwnd, IntPtr hPrinter, [MarshalAs(UnmanagedType.LPWStr)] string pDeviceName, IntPtr pDevModeOutput, IntPtr pDevModeInput, int fMode);

        public DialogResult OpenPrinterPropertiesDialog(PrinterSettings printerSettings, IntPtr pHandle)
        {
            IntPtr mDeviceMode = printerSettings.GetHdevmode();
            IntPtr gDeviceMode = GlobalLock(mDeviceMode);
            // With fMode 0 the call only returns the size in bytes that the output DEVMODE buffer
            // needs.
            int sizeNeeded = DocumentProperties(pHandle, IntPtr.Zero, printerSettings.PrinterName, IntPtr.Zero, gDeviceMode, 0);
            IntPtr devModeDataPtr = Marshal.AllocHGlobal(sizeNeeded);
            int nRet = DocumentProperties(pHandle, IntPtr.Zero, printerSettings.PrinterName, devModeDataPtr, gDeviceMode, DM_OUT_BUFFER);
            GlobalUnlock(mDeviceMode);

            try
            {
                // A result of 1 is IDOK, and a cancelled dialog leaves the settings untouched.
                // Exceptions from applying the DEVMODE are swallowed so the buffers below are
                // still freed.
                if (nRet == 1)
                {
                    printerSettings.SetHdevmode(devModeDataPtr);
                    printerSettings.DefaultPageSettings.SetHdevmode(devModeDataPtr);
                }
            }
            catch (Exception)
            {
                /*ignore*/
            }

            GlobalFree(mDeviceMode);
            Marshal.FreeHGlobal(devModeDataPtr);

            if (nRet == 1)
            {
                return DialogResult.OK;
            }
            else
            {
                return DialogResult.Cancel;
            }
        }
    }
}
