using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WordProxyInf;
using Velneto.RISr2.velvoNor.Controls;
using Velneto.RISr2.velvoNor.DataSetItems;
using Velneto.RISr2.velvoNor.Login;
using Velneto.RISr2.velvoNor.Reporting;
using Velneto.RISr2.velvoNor.Utils;

namespace Velneto.RISr2.r2Transcription
{
    /// <summary>
    /// ReportingSystemViewer Class
    /// </summary>
    public class ReportingSystemViewerContainer : UserControl, IComponents
    {
        private IReportingSystem mReportingSystem = null;
        private IPDFViewer pdfSystem = null;
        #region WinDesignerControls

        private IContainer components = null;

        #endregion

        /// <summary>
        /// Starting at Int32.MinValue makes the first resize with a document always redraw.
        /// </summary>
        int mPreviousHeight = Int32.MinValue;

        #region Constructor

        public ReportingSystemViewerContainer()
        {
            this.InitializeComponent();
            // The RightToLeft change applies only when network credentials exist and the control
            // is not at design time.
            if (UserContext.getInstance().networkCredentials != null)
            {
                if (!DesignTime.Check)
                {
                    if (UserPreferenceContainer.getInstance().RightToLeftSetting)
                    {
                        this.RightToLeft = RightToLeft.Yes;
                    }
                }
            }
        }
        //This is done to allow a delay in loading the report viewer
        //This allows for the section to show quickly before
        //the report viewer loads.

        public void LoadReportingSystemControlIntoContainer(object sender, LayoutEventArgs e)
        {
            // The handler unhooks itself, so the editor is added only on the first layout after a
            // system is assigned; the setter subscribes it again for each new system.
            this.Layout -= LoadReportingSystemControlIntoContainer;
            // Nothing is hosted until the system has a non-empty file name, and since the handler
            // is already removed, later layouts do not retry.
            if (mReportingSystem != null && mReportingSystem.FileName != "")
            {
                Control c = mReportingSystem.ProvideEditorControl();
                c.Dock = DockStyle.Fill;
                c.Visible = true;
                this.RightToLeft = RightToLeft.No; //This is added because at this point the hosting control(reportviewercontainer) right to left property is not set yet
                //so ultimately the viewer is not getting formatted right to left.
                this.Controls.Add(c);
                // Removing before adding keeps exactly one subscription if the same editor control
                // is hosted again.
                c.SizeChanged -= framer_SizeChanged;
                c.SizeChanged += framer_SizeChanged;
            }
        }

        private void framer_SizeChanged(object sender, EventArgs e)
        {
            if (mReportingSystem != null && mReportingSystem.Document != null)
            {
                // Redraws only when the container has grown taller than the last recorded height;
                // a shrink only records the new height.
                if (mPreviousHeight < this.Height)
                {
                    mReportingSystem.ReDraw();
                }
                mPreviousHeight = this.Height;
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Property used to set pdf system, to handle
        /// pdf files since its a different control
        /// </summary>
        public IPDFViewer PDFsystem
        {
            get
            {
                return pdfSystem;
            }
            set
            {
                pdfSystem = value;
            }
        }

        /// <summary>
        /// Property that belnds the report viewer systemw with the RittenReport viewer
        /// user Control.
        /// </summary>
        public IReportingSystem ReportingSystem
        {
            get
            {
                return mReportingSystem;
            }
            set
            {
                //Added Condition To avoid unRequired Logout for Transcriptionist and other role
                if (AboutController.IsLoggedIn())
                {
                    if (mReportingSystem != null)
                    {
                        // The old editor is detached, unhooked and disposed before the system
                        // itself, so the disposed control no longer calls back.
                        Control c = mReportingSystem.ProvideEditorControl();
                        if (c != null)
                        {
                            c.Dock = DockStyle.None;
                            if (c.Parent != null)
                            {
                                c.Parent.Controls.Remove(c);//allows Dispose to remove all del
                            }
                            c.SizeChanged -= framer_SizeChanged;
                            c.Dispose();
                        }
                        mReportingSystem.Dispose();
                        mReportingSystem = null;
                    }

                    // Always true here, because the block above sets the field to null.
                    if (mReportingSystem == null)
                    {
                        mReportingSystem = value;

                        //Valadtion changes for RTL in MSWord
                        if (GUIConfiguration.getInstance().UserRTLSettingsOnReportLoad)
                        {
                            if (UserPreferenceContainer.getInstance().RightToLeftSetting && mReportingSystem != null)
                            {
                                mReportingSystem.IsRTL = true;
                            }
                        }
                        else
                        {
                            if (this.RightToLeft == RightToLeft.Yes && mReportingSystem != null)
                            {
                                mReportingSystem.IsRTL = true;
                            }
                        }
                        if (value != null)
                        {
                            ReportingSettings.LoadSettings(value);
                        }
                    }
                    // Child controls are disposed last to first. The handler is swapped so that a
                    // null assignment leaves nothing queued.
                    ClearControlsWithDispose(this.Controls);
                    this.Layout -= LoadReportingSystemControlIntoContainer;
                    if (mReportingSystem != null)
                    {
                        this.Layout += LoadReportingSystemControlIntoContainer;
                    }
                }
            }
        }

        /// <summary>
        /// Sets and gets the current document zoom level.
        /// </summary>
        public int DocumentZoom
        {
            get
            {
                // Reads 100 when no system is loaded, and setting the zoom then has no effect.
                if (mReportingSystem != null)
                {
                    return mReportingSystem.Zoom;
                }
                else return 100;
            }

            set
            {
                if (mReportingSystem != null)
                {
                    mReportingSystem.Zoom = value;
                }
            }
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Takes a snapshot first so that Clear and Dispose do not alter the collection being
        /// walked. Every item must be IDisposable, or the foreach cast throws.
        /// </summary>
        public static void ClearControlsWithDispose(IList lstControls)
        {
            if (lstControls.Count == 0)
            {
                return;
            }

            ArrayList lstToClear = new ArrayList();
            foreach (IDisposable c in lstControls)
            {
                lstToClear.Add(c);
            }

            lstToClear.Reverse();
            lstControls.Clear();
            foreach (IDisposable c in lstToClear)
            {
                c.Dispose();
            }
        }

        #endregion
        #region Public Functions

        /// <summary>
        /// Close the report and leave nothing in 
        /// its place. This is done prior to printing
        /// to ensure maximum memory up-time for the print service.
        /// </summary>
        public void closeDocument()
        {
            // Close is skipped when no document is open.
            if (mReportingSystem != null && mReportingSystem.Document != null)
            {
                mReportingSystem.Close();
            }
        }

        //Closes the document for modeless Printing
        public void closePrintDocument()
        {
            if (mReportingSystem != null && mReportingSystem.Document != null)
            {
                mReportingSystem.ClosePrintDoc();
            }
        }
        public void ShowReportControl(bool blnFlag)
        {
            // Visibility changes only once a file is loaded.
            if (mReportingSystem != null && mReportingSystem.FileName != "")
            {
                Control c = mReportingSystem.ProvideEditorControl();
                if (c != null)
                    c.Visible = blnFlag;
            }
        }
        #endregion

        #region WinDesignerControls

        /// <summary>
        /// Interface function to abstract to the
        /// components portion of the control.
        /// </summary>
        public IContainer Components
        {
            get
            {
                return this.components;
            }
        }

        /// <summary>
        /// Disposes the control including the
        /// report viewer.
        /// </summary>
        /// <param name="disposing">True, if disposing</param>
        protected override void Dispose(bool disposing)
        {
            // Assigning null disposes the hosted editor and system, but only while logged in. It
            // runs whether or not disposing is true.
            ReportingSystem = null;
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // ReportingSystemViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.Name = "ReportingSystemViewer";
            this.Size = new System.Drawing.Size(611, 561);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
