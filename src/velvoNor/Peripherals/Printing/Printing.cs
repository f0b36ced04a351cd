/*
 * Keeps printer choices in a serializable form and shows a small printer-selection dialog that
 * hands the chosen printer and copy count to an IPrintingSystem. SerializablePrinterSettings
 * copies a PrinterSettings' scalar properties, plus raw byte images of its native DEVMODE and
 * DEVNAMES blocks, into fields, and later builds a new PrinterSettings from them. DEVMODE_TYPE and
 * DEVNAMES_TYPE are used to read the layout and size of those blocks. PrintEngine's dialog
 * overloads of Print create a PrintDialog, show it modally and, on OK, forward the selection,
 * leaving the last printer or distribute choice in static fields. The dialog fills its list from
 * PrintEngine.GetInstalledPrinters and preselects a stored or system default.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Collections.Generic;
using Velneto.RISr2.velvoNor.Controls;

using Velneto.RISr2.velvoNor.Login;
using Velneto.RISr2.velvoNor.Utils;
using Velneto.RISr2.velvoNor.DefaultPrintersManagement;

namespace Velneto.RISr2.velvoNor.Peripherals.Printing
{
    /// <summary>
    /// Round-trips a PrinterSettings through plain fields. setPrinterSettings must have run on this
    /// instance, or on the instance it was deserialized from, before getPrinterSettings, because
    /// the rebuild copies from buffer_devMode and buffer_devNames using the lengths idevMode and
    /// idevNames captured there.
    /// </summary>
    [Serializable()]
    public class SerializablePrinterSettings
    {
        /// <summary>
        /// Excluded from serialization; getPrinterSettings creates a new object through init and
        /// fills it from the stored fields instead.
        /// </summary>
        [System.NonSerialized]
        private PrinterSettings ps;
        /// <summary>
        /// Combined as GMEM_MOVEABLE | GMEM_ZEROINIT (66), GlobalAlloc returns a movable,
        /// zero-filled block, which is why GlobalLock is needed to get a usable address.
        /// </summary>
        private const int GMEM_MOVEABLE = 2;
        private const int GMEM_ZEROINIT = 64;
        System.IntPtr lpDevMode;
        System.IntPtr lpDevNames;
        System.IntPtr hDevMode;
        System.IntPtr hDevNames;
        /// <summary>
        /// Raw byte images of the native DEVMODE and DEVNAMES blocks; their lengths are kept in
        /// idevMode and idevNames.
        /// </summary>
        byte[] buffer_devMode;
        byte[] buffer_devNames;
        DEVMODE_TYPE devMode = new DEVMODE_TYPE();
        DEVNAMES_TYPE devNames = new DEVNAMES_TYPE();
        private int idevMode;
        private int idevNames;
        private bool bCollate;
        private int iCopies;
        private int iDuplex;
        private int iFromPage;
        private int iMaximumPage;
        private int iMinimumPage;
        private string sPrinterName;
        private int iPrintRange;
        private int iToPage;

        /// <summary>
        /// Win32 global-memory functions used to move the DEVMODE and DEVNAMES blocks between
        /// native handles and the byte buffers.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        public static extern IntPtr GlobalAlloc(int wFlags, int dwBytes);

        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        public static extern bool GlobalUnlock(IntPtr hMem);

        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        public static extern IntPtr GlobalFree(IntPtr hMem);

        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        public static extern IntPtr GlobalLock(IntPtr hMem);

        public SerializablePrinterSettings()
        {
        }

        /// <summary>
        /// Because init replaces ps on every call, each call returns a separate PrinterSettings,
        /// and changes a caller makes to it do not reach the stored fields.
        /// </summary>
        public PrinterSettings getPrinterSettings()
        {
            init();

            ps.Collate = bCollate;
            // Copies is a short on PrinterSettings, so the stored int is narrowed; Duplex and
            // PrintRange come back from their stored enum integer values.
            ps.Copies = (short)iCopies;
            ps.Duplex = (Duplex)iDuplex;
            ps.FromPage = iFromPage;
            ps.MaximumPage = iMaximumPage;
            ps.MinimumPage = iMinimumPage;
            ps.PrinterName = sPrinterName;
            ps.PrintRange = (PrintRange)iPrintRange;
            ps.ToPage = iToPage;

            // A fresh zero-filled block of exactly idevMode bytes receives the saved DEVMODE
            // image; a saved length of 1220 bytes, for example, allocates and copies 1220 bytes.
            hDevMode = GlobalAlloc(GMEM_MOVEABLE | GMEM_ZEROINIT, idevMode);
            lpDevMode = GlobalLock(hDevMode);
            // If locking yields a Zero address, the DEVMODE step is skipped and ps keeps only the
            // scalar properties set above.
            if (lpDevMode != System.IntPtr.Zero)
            {
                System.Runtime.InteropServices.Marshal.Copy(buffer_devMode, 0, lpDevMode, idevMode);
                // SetHdevmode copies the settings out of the block into ps, so the block can be
                // unlocked and freed right after.
                ps.SetHdevmode(hDevMode);
                System.Runtime.InteropServices.Marshal.PtrToStructure(lpDevMode, devMode);
            }
            GlobalUnlock(hDevMode);
            GlobalFree(hDevMode);

            // Same steps for DEVNAMES, which carries the driver, device and port names; its saved
            // image is always the fixed marshalled size of DEVNAMES_TYPE.
            hDevNames = GlobalAlloc(GMEM_MOVEABLE | GMEM_ZEROINIT, idevNames);
            lpDevNames = GlobalLock(hDevNames);
            if (lpDevNames != System.IntPtr.Zero)
            {
                System.Runtime.InteropServices.Marshal.Copy(buffer_devNames, 0, lpDevNames, idevNames);
                ps.SetHdevnames(hDevNames);
                System.Runtime.InteropServices.Marshal.PtrToStructure(lpDevNames, devNames);
            }
            GlobalUnlock(hDevNames);
            GlobalFree(hDevNames);

            return ps;
        }

        /// <summary>
        /// Holds on to the caller's object in ps until the next init, reads the scalar properties,
        /// then copies the native DEVMODE and DEVNAMES blocks byte for byte into buffers.
        /// </summary>
        public void setPrinterSettings(PrinterSettings settings)
        {
            init();

            this.ps = settings;
            bCollate = ps.Collate;
            iCopies = ps.Copies;
            iDuplex = (int)ps.Duplex;
            iFromPage = ps.FromPage;
            iMaximumPage = ps.MaximumPage;
            iMinimumPage = ps.MinimumPage;
            sPrinterName = ps.PrinterName;
            iPrintRange = (int)ps.PrintRange;
            iToPage = ps.ToPage;

            // GetHdevmode hands back a new global handle that the caller owns, hence the
            // GlobalFree once the bytes are copied.
            hDevMode = ps.GetHdevmode();
            lpDevMode = GlobalLock(hDevMode);
            System.Runtime.InteropServices.Marshal.PtrToStructure(lpDevMode, devMode);
            // A DEVMODE block is its public part (dmSize bytes) followed by driver-private data
            // (dmDriverExtra bytes), and both are kept so driver-specific options are restored
            // too. Example: dmSize 220 and dmDriverExtra 1000 give a 1220-byte buffer.
            idevMode = devMode.dmSize + devMode.dmDriverExtra;
            buffer_devMode = new byte[idevMode];
            System.Runtime.InteropServices.Marshal.Copy(lpDevMode, buffer_devMode, 0, idevMode);
            GlobalUnlock(hDevMode);
            GlobalFree(hDevMode);

            hDevNames = ps.GetHdevnames();
            lpDevNames = GlobalLock(hDevNames);
            System.Runtime.InteropServices.Marshal.PtrToStructure(lpDevNames, devNames);
            // The copied length is the marshalled size of DEVNAMES_TYPE, not read from the block:
            // four shorts (8 bytes) plus 100 Unicode characters (200 bytes) make 208 bytes.
            idevNames = System.Runtime.InteropServices.Marshal.SizeOf(devNames);
            buffer_devNames = new byte[idevNames];
            System.Runtime.InteropServices.Marshal.Copy(lpDevNames, buffer_devNames, 0, idevNames);
            GlobalUnlock(hDevNames);
            GlobalFree(hDevNames);
        }

        /// <summary>
        /// Starts every get or set with a fresh PrinterSettings and cleared handle and pointer
        /// fields.
        /// </summary>
        private void init()
        {
            ps = new PrinterSettings();
            lpDevMode = System.IntPtr.Zero;
            lpDevNames = System.IntPtr.Zero;
            hDevMode = System.IntPtr.Zero;
            hDevNames = System.IntPtr.Zero;
        }
    }

    /// <summary>
    /// Managed mirror of the Win32 Unicode DEVMODE layout with 32-character device and form names;
    /// the code reads it mainly to learn dmSize and dmDriverExtra, which fix how many bytes to
    /// copy.
    /// </summary>
    [Serializable()]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode, Pack = 4)]
    public class DEVMODE_TYPE
    {
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 32)]
        public string dmDeviceName;
        public short dmSpecVersion;
        public short dmDriverVersion;
        /// <summary>
        /// Size in bytes of the public DEVMODE fields; dmDriverExtra, next, counts the
        /// driver-specific bytes that follow them.
        /// </summary>
        public short dmSize;
        public short dmDriverExtra;
        public int dmFields;
        public short dmOrientation;
        public short dmPaperSize;
        public short dmPaperLength;
        public short dmPaperWidth;
        public short dmScale;
        public short dmCopies;
        public short dmDefaultSource;
        public short dmPrintQuality;
        public short dmColor;
        public short dmDuplex;
        public short dmYResolution;
        public short dmTTOption;
        public short dmCollate;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 32)]
        public string dmFormName;
        public short dmUnusedPadding;
        public short dmBitsPerPel;
        public int dmPelsWidth;
        public int dmPelsHeight;
        public int dmDisplayFlags;
        public int dmDisplayFrequency;
        public int dmICMMethod;
        public int dmICMIntent;
        public int dmMediaType;
        public int dmDitherType;
        public int dmReserved1;
        public int dmReserved2;
        public int dmPanningWidth;
        public int dmPanningHeight;
    }

    /// <summary>
    /// Four 16-bit header fields followed by a fixed 100-character Unicode area; Marshal.SizeOf of
    /// this type sets how many DEVNAMES bytes setPrinterSettings stores.
    /// </summary>
    [Serializable()]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode, Pack = 4)]
    public class DEVNAMES_TYPE
    {
        public short wDriverOffset;
        public short wDeviceOffset;
        public short wOutputOffset;
        public short wDefault;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 100)]
        public string extra;
    }

    /// <summary>
    /// Modal form with a printer combo, a copies box with a minimum of 1 and an optional distribute
    /// check box; callers read SelectedPrinter, NumCopies and bDistribute after ShowDialog returns
    /// OK.
    /// </summary>
    public class PrintDialog : FormCS, IDefaultPrinter
    {
        private ComboBox cmbPrinters;
        private NumericUpDown nudNumCopies;
        private GroupBox groupBox1;
        private Label label2;
        private Label label1;
        private Panel panel1;
        private Button btnOk;
        private Button btnCancel;
        private CheckBox chkDistrib;

        public int NumCopies 
        {
            get { return (int)nudNumCopies.Value; }
        }
        /// <summary>
        /// Empty string when nothing is selected, which happens if neither the stored default nor
        /// the system default is among the installed printers.
        /// </summary>
        public string SelectedPrinter
        {
            get { return cmbPrinters.SelectedItem != null ? cmbPrinters.SelectedItem.ToString() : string.Empty; }
        }

        /// <summary>
        /// Mirrors chkDistrib through its CheckedChanged handler; stays false while the check box
        /// is hidden.
        /// </summary>
        public bool bDistribute = false;

        public string getFactoryIdentifier()
        {
            return "Print Setup";
        }

        /// <summary>
        /// Read and written through RegistryUtils under the identifier from getFactoryIdentifier;
        /// PopulatePrinters reads it when the form loads.
        /// </summary>
        public string DefaultPrinter
        {
            get { return RegistryUtils.getDefaultPrinter(getFactoryIdentifier()); }
            set { RegistryUtils.setDefaultPrinter(getFactoryIdentifier(), value); }
        }

        private System.ComponentModel.IContainer components = null;
        public PrintDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Checking the box here fires chkDistrib_CheckedChanged, already wired by
        /// InitializeComponent, so bDistribute starts true; defDist has no effect when
        /// ShowDistribute is false.
        /// </summary>
        public PrintDialog(bool ShowDistribute, bool defDist)
        {
            InitializeComponent();
            if (ShowDistribute)
            {
                chkDistrib.Visible = true;
                chkDistrib.Enabled = true;
                if (defDist) chkDistrib.Checked = true;
            }
        }

        /// <summary>
        /// Unsubscribing before registering means AuthorizationManager.Register runs for this form
        /// only on its first layout pass, not on every later one.
        /// </summary>
        private void PrintDialog_Layout(object sender, LayoutEventArgs e)
        {
            Form owner = sender as Form;
            if (owner != null)
            {
                owner.Layout -= PrintDialog_Layout;
                AuthorizationManager.Register(owner);
            }
        }

        private void PopulatePrinters()
        {
            string[] installed = PrintEngine.GetInstalledPrinters();
            // The choice made in the default-printers settings comes first, then the system's default.
            string defPrinter = DefaultPrinter;
            // Array.IndexOf returns -1 when the stored name is not an installed printer, and the
            // system default is used instead.
            if (Array.IndexOf(installed, defPrinter) < 0)
                defPrinter = PrintEngine.GetDefaultPrinter();
            foreach (string printerName in installed)
            {
                cmbPrinters.Items.Add(printerName);
                // The selection is set while items are added; if the chosen default is not
                // installed, no item ends up selected.
                if (printerName == defPrinter)
                {
                    cmbPrinters.SelectedIndex = cmbPrinters.Items.IndexOf(printerName);
                }
            }
        }

        private void cmbPrinters_DropDown(object sender, EventArgs e)
        {
            using (Graphics g = CreateGraphics()) // correct size of combo dropdown
            {
                int maxLength = 0;
                int maxWdt = 0;
                // Width comes from the item with the most characters, measured in the combo's
                // font, which need not be the widest in pixels; on ties the first such item is
                // kept.
                foreach (string item in cmbPrinters.Items)
                    if (item.Length > maxLength)
                    {
                        maxLength = item.Length;
                        maxWdt = (int)g.MeasureString(item, cmbPrinters.Font).Width;
                    }
                // With an empty list maxWdt stays 0 and the dropdown keeps its current width.
                if (maxWdt > 0)
                    cmbPrinters.DropDownWidth = maxWdt;
            }
        }

        private void PrintDialog_Load(object sender, EventArgs e)
        {
            PopulatePrinters();
        }

        private void nudNumCopies_KeyDown(object sender, KeyEventArgs e)
        {
            // Suppresses the decimal-point and comma keys so only whole numbers can be typed.
            if (e.KeyData == Keys.Decimal || e.KeyData == Keys.OemPeriod || e.KeyData == Keys.Oemcomma) e.SuppressKeyPress = true;
        }

        private void nudNumCopies_Validating(object sender, CancelEventArgs e)
        {
            // Truncates any fractional value that got in anyway, e.g. 2.7 becomes 2; the
            // designer's Minimum of 1 bounds the low end.
            nudNumCopies.Value = (int)nudNumCopies.Value;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void cmbPrinters_KeyDown(object sender, KeyEventArgs e)
        {
            // Swallowing every key keeps the user from typing free text into the editable combo,
            // so the value comes from picking a list item.
            e.SuppressKeyPress = true;
        }
        private void chkDistrib_CheckedChanged(object sender, EventArgs e)
        {
            bDistribute = chkDistrib.Checked;
        }
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmbPrinters = new System.Windows.Forms.ComboBox();
            this.nudNumCopies = new System.Windows.Forms.NumericUpDown();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkDistrib = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudNumCopies)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmbPrinters
            // 
            this.cmbPrinters.FormattingEnabled = true;
            this.cmbPrinters.Location = new System.Drawing.Point(105, 19);
            this.cmbPrinters.Name = "cmbPrinters";
            this.cmbPrinters.Size = new System.Drawing.Size(242, 21);
            this.cmbPrinters.TabIndex = 0;
            this.cmbPrinters.DropDown += new System.EventHandler(this.cmbPrinters_DropDown);
            this.cmbPrinters.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbPrinters_KeyDown);
            // 
            // nudNumCopies
            // 
            this.nudNumCopies.InterceptArrowKeys = false;
            this.nudNumCopies.Location = new System.Drawing.Point(105, 46);
            this.nudNumCopies.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudNumCopies.Name = "nudNumCopies";
            this.nudNumCopies.Size = new System.Drawing.Size(52, 20);
            this.nudNumCopies.TabIndex = 1;
            this.nudNumCopies.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudNumCopies.KeyDown += new System.Windows.Forms.KeyEventHandler(this.nudNumCopies_KeyDown);
            this.nudNumCopies.Validating += new System.ComponentModel.CancelEventHandler(this.nudNumCopies_Validating);
            // 
            // groupBox1
            // 
            this.groupBox1.AccessibleName = "UI.Misc.Printing.OpenForm";
            this.groupBox1.Controls.Add(this.chkDistrib);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.nudNumCopies);
            this.groupBox1.Controls.Add(this.cmbPrinters);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(353, 71);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Printer Settings";
            // 
            // chkDistrib
            // 
            this.chkDistrib.AccessibleName = "UI.Misc.Printing.DistributeOnPrint";
            this.chkDistrib.AutoSize = true;
            this.chkDistrib.Enabled = false;
            this.chkDistrib.Location = new System.Drawing.Point(173, 46);
            this.chkDistrib.Name = "chkDistrib";
            this.chkDistrib.Size = new System.Drawing.Size(158, 17);
            this.chkDistrib.TabIndex = 3;
            this.chkDistrib.Text = "Distribute Diagnostic Report";
            this.chkDistrib.UseVisualStyleBackColor = true;
            this.chkDistrib.Visible = false;
            this.chkDistrib.CheckedChanged += new System.EventHandler(this.chkDistrib_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AccessibleName = "UI.Misc.Printing.OpenForm";
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(25, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(37, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Printer";
            // 
            // label1
            // 
            this.label1.AccessibleName = "UI.Misc.Printing.OpenForm";
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(25, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(39, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Copies";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 71);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(353, 35);
            this.panel1.TabIndex = 4;
            // 
            // btnOk
            // 
            this.btnOk.AccessibleName = "UI.Misc.Printing.Buttons.OK";
            this.btnOk.Location = new System.Drawing.Point(194, 6);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "&OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleName = "";
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(275, 6);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // PrintDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AccessibleName = "UI.Misc.Printing.OpenForm";
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None; // avoid automatic scaling
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(353, 106);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintDialog";
            this.Text = "Print Setup";
            this.Load += new System.EventHandler(this.PrintDialog_Load);
            this.Layout += new LayoutEventHandler(this.PrintDialog_Layout);
            ((System.ComponentModel.ISupportInitialize)(this.nudNumCopies)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

    }

    /// <summary>
    /// The Print Engine is a Print wrapper for the .NET Print System
    /// </summary>
    public static class PrintEngine
    {
        /// <summary>
        /// Shared by all callers and never reset: toBeDistributed is written only by the distribute
        /// overload of Print, SelectedPrinter only by the plain one, and a cancelled dialog leaves
        /// both unchanged.
        /// </summary>
        public static bool toBeDistributed = false;
        public static string SelectedPrinter = "";

        /// <summary>
        /// Print CrystalReport.  Print Dialog is displayed before printing.
        /// </summary>
        public static void Print(IPrintingSystem aPrintingSystem)
        {
            PrintDialog frm = new PrintDialog();
            frm.StartPosition = FormStartPosition.CenterScreen;
            frm.FormBorderStyle = FormBorderStyle.FixedDialog;
            // Only an OK result forwards the printer and copy count; Cancel or closing the form
            // prints nothing.
            if (frm.ShowDialog() == DialogResult.OK)
            {
                SelectedPrinter = frm.SelectedPrinter;
                aPrintingSystem.Print(frm.SelectedPrinter, frm.NumCopies);
            }
            // A form shown with ShowDialog is hidden, not disposed, when it closes, so it is
            // disposed explicitly here.
            if (frm != null)
                frm.Dispose();
        }
        /// <summary>
        /// Print CrystalReport.  Print Dialog is displayed before printing.
        /// </summary>
        public static void Print(IPrintingSystem aPrintingSystem, bool ShowDistribute, bool defDist)
        {
            PrintDialog frm = new PrintDialog(ShowDistribute, defDist);
            frm.StartPosition = FormStartPosition.CenterScreen;
            frm.FormBorderStyle = FormBorderStyle.FixedDialog;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                toBeDistributed = frm.bDistribute;
                aPrintingSystem.Print(frm.SelectedPrinter, frm.NumCopies);
            }
            if (frm != null)
                frm.Dispose();
        }


        /// <summary>
        /// Print CrystalReport to the given printer without displaying the Print Dialog.
        /// </summary>
        public static void Print(IPrintingSystem aPrintingSystem, string aPrinter, int aNumCopies)
        {
            // Skips the dialog and the static fields; the printer name and copy count go straight
            // to the printing system.
            aPrintingSystem.Print(aPrinter, aNumCopies);
        }

        public static string[] GetInstalledPrinters()
        {
            List<string> installedPrinterList = new List<string>();

            // Copies the non-generic InstalledPrinters collection into a string array, the form
            // PopulatePrinters searches with Array.IndexOf.
            foreach (string printerName in PrinterSettings.InstalledPrinters)
            {
                installedPrinterList.Add(printerName);
            }
            return installedPrinterList.ToArray();
        }

        public static string GetDefaultPrinter()
        {
            // A new PrintDocument starts out on the system default printer, so its PrinterName is
            // that default.
            PrintDocument doc = new PrintDocument();
            return doc.PrinterSettings.PrinterName;

        }

    }
}
