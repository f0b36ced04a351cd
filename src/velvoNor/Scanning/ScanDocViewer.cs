/*
 * Hosts a window that shows either freshly scanned bitmaps or stored files, with image tools,
 * paging, printing and deletion. An editing engine is created at construction from an assembly
 * read from the startup folder, and its control fills one panel while a PDF viewer control fills
 * another; open decides which list drives paging, and loadFileFromIndex switches panels for each
 * stored entry. BitmapCount, FileCount, TotalCount and ImageIndex are the paging state that the
 * navigation, drop and delete handlers share. Static tables track open viewers by order or patient
 * and document type and remember window bounds per type across viewers, and static events let
 * outside code react to closing, deletion, showing and keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.Lib;
using Velneto.RISr2.Lib.Scanning;
using Velneto.RISr2.velvoNor.Controls;
using Velneto.RISr2.velvoNor.ControlIntercept;
using Velneto.RISr2.velvoNor.Reporting;
using Velneto.RISr2.velvoNor.Utils;

namespace Velneto.RISr2.velvoNor.Scanning
{
    public partial class ScanDocViewer : FormCS
    {
        #region Private Members

        /// <summary>
        /// Zoom-fit state for btnFitToScreen_Click, one of "FitWidth", "FitPage", "FullImage" or
        /// "Default". Each click acts on the stored state and then moves to the next one, so
        /// SetDefaultZoomLevel sets it one step before the view it wants.
        /// </summary>
        private string ScreenFit = "FitWidth";

        private int currentImageIndex = 0;

        /// <summary>
        /// True between the first click of Crop or Resize, which starts region selection, and the
        /// second click, which applies it. While it is true, ct_Click disables the other tool
        /// buttons and Escape resets the mouse tool.
        /// </summary>
        private bool PaintModeActive = false;

        /// <summary>
        /// One tooltip serves every tagged button; ct_MouseHover fills it from the button's Tag, so
        /// the Tag strings are also the tooltip texts that get translated.
        /// </summary>
        private System.Windows.Forms.ToolTip PaintButtonToolTip = new ToolTip();

        /// <summary>
        /// Holds the wrapped bitmaps from the list constructor; btnDropPage_Click removes the entry
        /// at ImageIndex so this list stays aligned with the engine's pages.
        /// </summary>
        private List<Bitmap_With_ScanDocKey> MultiScanImageList = new List<Bitmap_With_ScanDocKey>();

        /// <summary>
        /// Paging state. BitmapCount counts scanned bitmaps, FileCount counts stored files,
        /// TotalCount drives the navigation buttons and ImageIndex is the zero-based entry shown. A
        /// nonzero BitmapCount sends navigation through the editing engine; otherwise entries are
        /// reloaded from OriginalFileList.
        /// </summary>
        int BitmapCount = 0, FileCount = 0, TotalCount = 0, ImageIndex = 0;

        /// <summary>
        /// loadFileFromIndex tests each stored entry's key against this string with Contains to
        /// send the entry to the PDF panel.
        /// </summary>
        string PDF_Extensions = "pdf"; // comma delimited

        private List<Bitmap_With_ScanDocKey> mOriginalImageList = new List<Bitmap_With_ScanDocKey>();

        /// <summary>
        /// Stored entries, each pairing a type key (compared with "pdf") with the stream and its
        /// database key. DropImageFromMemory removes from this list, and the delete events read the
        /// key at ImageIndex.
        /// </summary>
        private List<KeyValuePair<string, MemoryStream_With_ScanDocKey>> mOriginalFileList = new List<KeyValuePair<string, MemoryStream_With_ScanDocKey>>();

        #endregion

        private Button PaintModeButton;

        /// <summary>
        /// Editing engine created by type name in Init; its control fills pnlEditorControl, and
        /// every image operation on this form is delegated to it.
        /// </summary>
        private IScanDocViewingSystem _DocumentViewer;

        /// <summary>
        /// PDF viewer whose control fills pnlPDFControl; ReleasePdfControl replaces it with a fresh
        /// instance before leaving a PDF entry.
        /// </summary>
        private IPDFViewer _pdfReportViewer;

        /// <summary>
        /// Only the view-only constructor sets _ViewDoc_NoEdit, which hides Cancel and limits the
        /// delete button. FormClosedByControl marks a close started through the OK or Cancel
        /// handlers, and FormClosing uses it to decide whether to prompt.
        /// </summary>
        bool _ViewDoc_NoEdit = false, _Apply_ScanDoc_Config = false, FormClosedByControl = false;

        /// <summary>
        /// FormClosing reads this: only when it is set and editing is allowed can a close prompt to
        /// discard or be turned into a cancel.
        /// </summary>
        public bool inNewAcquireMode = false;

        public Button ParentViewScansButton = null;

        #region Public Members

        /// <summary>
        /// These events are static, so a handler receives closes, deletions, shows and keys from
        /// every viewer and must use the sender or the event args to tell viewers apart.
        /// </summary>
        public static event ScanDocViewerClosingEventHandler ScanDocViewerClosing;

        public static event ScanDocViewerDeleteImageEventHandler ScanDocViewerDeleteImage;

        public static event ScanDocViewerAfterDeleteImageEventHandler ScanDocViewerAfterDeleteImage;

        public static event ScanDocViewerShownEventHandler ScanDocViewerShown;

        public static event KeyEventHandler ScanDocViewerKeyDown;

        #endregion

        ScanDocType _scanDocType;

        public ScanDocType ScanDocumentType
        {
            set { _scanDocType = value; }
            get { return _scanDocType; }
        }

        decimal _scanDocTypeKey = 0;

        /// <summary>
        /// Key of the document type. It selects the remembered window bounds, the user's size and
        /// zoom preferences and the slot in the open-viewer tables; 0 skips the preference lookup
        /// in Load.
        /// </summary>
        public decimal _ScanDocTypeKey
        {
            set { _scanDocTypeKey = value; }
            get { return _scanDocTypeKey; }
        }

        string _documentDescription;

        public string _DocumentDescription
        {
            set { _documentDescription = value; }
            get { return _documentDescription; }
        }

        string _printeDevice;

        public string _PrinteDevice
        {
            set { _printeDevice = value; }
            get { return _printeDevice; }
        }

        /// <summary>
        /// Person key; Shown uses it to pick the per-patient viewer table when there is no order
        /// key, and print logging passes it along.
        /// </summary>
        decimal _personKey = 0;

        public decimal _PersonKey
        {
            set { _personKey = value; }
            get { return _personKey; }
        }

        /// <summary>
        /// Order key; when nonzero it selects the per-order viewer table in Shown and is added to
        /// the print log entry.
        /// </summary>
        decimal _orderKey = 0;

        public decimal _OrderKey
        {
            set { _orderKey = value; }
            get { return _orderKey; }
        }

        #region Public Properties

        /// <summary>
        /// open sets this to the scan list it receives, btnRevertImage_Click reopens it, and
        /// Dispose disposes each bitmap in it.
        /// </summary>
        public List<Bitmap_With_ScanDocKey> OriginalImageList
        {
            get { return mOriginalImageList; }
            set { mOriginalImageList = value; }
        }

        public List<KeyValuePair<string, MemoryStream_With_ScanDocKey>> OriginalFileList
        {
            get { return mOriginalFileList; }
            set { mOriginalFileList = value; }
        }

        /// <summary>
        /// When false, open resizes the window to nearly fill the screen and centres it, which is
        /// why btnRevertImage_Click saves and restores the bounds around its call.
        /// </summary>
        public bool ShowDynamicPreview
        {
            get { return mShowDynamicPreview; }
            set { mShowDynamicPreview = value; }
        }

        bool mShowDynamicPreview = false;

        public float CurrentDeviceDPI
        {
            get { return _currentDeviceDPI; }
            set { _currentDeviceDPI = value; }
        }

        /// <summary>
        /// Passed to the editing engine together with the default device when a scan list is
        /// opened; it stays 300 unless a constructor sets it.
        /// </summary>
        private float _currentDeviceDPI = 300;

        #endregion //Public Properties

        /// <summary>
        /// Picks the window bounds for the document type. It first looks for bounds saved by an
        /// earlier viewer's FormClosing in the shared tables, and otherwise uses the user's scan
        /// device preference row whose type name matches. A preference location is used only when
        /// both coordinates parse and IsOnScreen accepts the point; the size is applied separately
        /// when both dimensions parse. The default zoom is applied afterwards.
        /// </summary>
        void ScanDocViewer_Load(object sender, EventArgs e)
        {
            SetOKRejectButtons();
            if (_ScanDocTypeKey > 0)
            {
                UserPreferencesDS _userPrefDS = UserPreferenceContainer.getInstance().getMyUserPreferencesDS();
                // FormClosing writes both tables together, so a key found in the location table is
                // expected in the size table as well.
                if (scanDocTypeToLocation.Contains(_ScanDocTypeKey))
                {
                    System.Drawing.Point P = (System.Drawing.Point)scanDocTypeToLocation[_ScanDocTypeKey];
                    System.Drawing.Size S = (System.Drawing.Size)scanDocTypeToSize[_ScanDocTypeKey];

                    this.Location = new System.Drawing.Point(P.X, P.Y);
                    this.Size = new System.Drawing.Size(S.Width, S.Height);
                }
                else
                {
                    RISDataStore _datastore = RISDataStore.getInstance();

                    ScanDocTypeDetail _scanDocTypDS = new ScanDocTypeDetail();
                    _datastore.loadLookupTable(_scanDocTypDS);

                    Velneto.RISr2.Datastore.WebReference.ScanDocTypeDetail.SCAN_DOC_TYPESRow row = _scanDocTypDS.SCAN_DOC_TYPES.FindBySCAN_DOC_TYPE_KEY(_scanDocTypeKey);
                    // Preference rows are matched by type name, not key, so the key is first
                    // resolved to its name through the lookup table.
                    String SCAN_DOC_TYPE_NAME = row.SCAN_DOC_TYPE_NAME;
                    foreach (System.Data.DataRow _scanDeviceRow in _userPrefDS.ScanDevice.Rows)
                    {
                        string SCAN_DOC_TYPE_NAME1 = (string)_scanDeviceRow[_userPrefDS.ScanDevice.SCAN_DOC_TYPE_NAMEColumn];
                        if (SCAN_DOC_TYPE_NAME1.Equals(SCAN_DOC_TYPE_NAME))
                        {
                            int defaultLocationX, defaultLocationY;

                            if (_scanDeviceRow["DEFAULT_LOCATION_X"].ToString() != String.Empty && _scanDeviceRow["DEFAULT_LOCATION_Y"].ToString() != String.Empty
                                && int.TryParse(_scanDeviceRow["DEFAULT_LOCATION_X"].ToString(), out defaultLocationX) && 
                                int.TryParse(_scanDeviceRow["DEFAULT_LOCATION_Y"].ToString(), out defaultLocationY) && IsOnScreen(new System.Drawing.Point(defaultLocationX, defaultLocationY)))
                            {
                                this.Location = new System.Drawing.Point(defaultLocationX, defaultLocationY);
                            }

                            int defaultHeight, defaultWidth;

                            if (_scanDeviceRow["DEFAULT_HEIGHT"].ToString() != String.Empty && _scanDeviceRow["DEFAULT_WIDTH"].ToString() != String.Empty
                                && int.TryParse(_scanDeviceRow["DEFAULT_HEIGHT"].ToString(), out defaultHeight) && int.TryParse(_scanDeviceRow["DEFAULT_WIDTH"].ToString(), out defaultWidth))
                            {
                                this.Size = new System.Drawing.Size(defaultWidth, defaultHeight);
                            }

                            // Only the first matching preference row is used.
                            break;
                        }
                    }
                }
            }
            // Runs after the bounds are set; it needs the document type or its key, and otherwise
            // returns at once.
            SetDefaultZoomLevel();
        }

        private void ScanDocViewer_Scroll(object sender, ScrollEventArgs e)
        {

        }

        /// <summary>
        /// Every constructor runs this. It builds the designer controls, translates the captions,
        /// makes the Previous and Next arrows by turning the same down-arrow resource 90 and 270
        /// degrees, applies the delete permission and creates both viewers in Init. The form stays
        /// hidden until a caller shows it.
        /// </summary>
        void CommonContructorInit()
        {
            Velneto.RISr2.Logging.Logger.Log(103386, "Load Start: " + DateTime.Now.ToString());

            InitializeComponent();

            Text = GUIIntercept.ApplyTranslation("Document Viewer");

            lastToolStripMenuItem.Text = GUIIntercept.ApplyTranslation("Last");
            nextToolStripMenuItem.Text = GUIIntercept.ApplyTranslation("Next");
            previousToolStripMenuItem.Text = GUIIntercept.ApplyTranslation("Previous");
            firstToolStripMenuItem.Text = GUIIntercept.ApplyTranslation("First");
            gbAutoControls.Text = GUIIntercept.ApplyTranslation("Auto Controls");
            gbManualControls.Text = GUIIntercept.ApplyTranslation("Manual Controls");
            rejectToolStripMenuItem.Text = GUIIntercept.ApplyTranslation("Cancel");
            approveToolStripMenuItem.Text = GUIIntercept.ApplyTranslation("OK");
            fileToolStripMenuItem.Text = GUIIntercept.ApplyTranslation("File");
            btnApprove.Text = GUIIntercept.ApplyTranslation("OK");
            btnReject.Text = GUIIntercept.ApplyTranslation("Cancel");
            printToolStripMenuItem.Text = GUIIntercept.ApplyTranslation("Print");
            ugbAdmin.Text = GUIIntercept.ApplyTranslation("Admin");

            Bitmap _down = new Bitmap(global::Velneto.RISr2.velvoNor.Properties.Resources.down);
            _down.RotateFlip(RotateFlipType.Rotate90FlipNone);
            this.btnPrev.Image = _down;
            this.btnPrev.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;

            Bitmap _up = new Bitmap(global::Velneto.RISr2.velvoNor.Properties.Resources.down);
            _up.RotateFlip(RotateFlipType.Rotate270FlipNone);
            this.btnNext.Image = _up;
            this.btnNext.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;

            btnFirst.Image = global::Velneto.RISr2.velvoNor.Properties.Resources.doubleleft;
            btnFirst.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;

            btnLast.Image = global::Velneto.RISr2.velvoNor.Properties.Resources.doubleright;
            btnLast.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // Must run after the caller has set _ViewDoc_NoEdit, because Full permission enables
            // the admin group only when editing is allowed.
            Set_DeleteFromDatabaseButton_authorization();
            Init();
            Visible = false;

        }

        /// <summary>
        /// Applies the current user's permission for deleting scans to the admin group. Full
        /// enables it unless the viewer is view-only, Disabled greys it out, Hidden hides it, and
        /// DisabledWithPasswordChars leaves it unchanged. openPDFFile and openImageFile run it
        /// again because each entry load moves the group.
        /// </summary>
        void Set_DeleteFromDatabaseButton_authorization()
        {
            switch (Velneto.RISr2.velvoNor.Login.AuthorizationManager.GetAuthLevelCurrentUser("UI.Misc.Scanning.ScanningForm.DeleteScanFromDatabase"))
            {
                case Velneto.RISr2.velvoNor.Login.AuthLevelEnum.Full:
                    {
                        this.ugbAdmin.Enabled = !_ViewDoc_NoEdit;
                        this.btnDeleteScan.Enabled = !_ViewDoc_NoEdit;
                    }
                    break;
                case Velneto.RISr2.velvoNor.Login.AuthLevelEnum.Disabled:
                    {
                        this.ugbAdmin.Enabled = false;
                        this.btnDeleteScan.Enabled = false;
                    }
                    break;
                case Velneto.RISr2.velvoNor.Login.AuthLevelEnum.Hidden:
                    {
                        this.ugbAdmin.Visible = false;
                    }
                    break;
                case Velneto.RISr2.velvoNor.Login.AuthLevelEnum.DisabledWithPasswordChars:
                    {
                    }
                    break;

            }
        }


        #region Constructors

        /// <summary>
        /// View-only or editable viewer. The flags are set before CommonContructorInit reads them.
        /// It shows only the pan, zoom, rotate, print, revert and fit buttons, hides the auto group
        /// and moves the admin group into the freed space.
        /// </summary>
        public ScanDocViewer(bool ViewDoc_NoEdit, bool _ApplyScanDocConfig)
        {
            _ViewDoc_NoEdit = ViewDoc_NoEdit;
            _Apply_ScanDoc_Config = _ApplyScanDocConfig;

            this.CommonContructorInit();

            this.btnCrop.BackgroundImage = this.imageList1.Images[0];
            this.btnResize.BackgroundImage = this.imageList1.Images[2];
            this.rejectToolStripMenuItem.Visible = false;
            this.gbManualControls.Visible = true;
            this.gbManualControls.Size = new System.Drawing.Size(246, 61);
            foreach (Button _button in gbManualControls.Controls)
            {
                if (_button == this.btnPan ||

                    _button == this.btnZoom ||

                    _button == this.btnRotate ||
                    _button == this.btnPrint ||
                    _button == this.btnRevertImage ||
                    _button == this.btnFitToScreen)                 
                {
                    _button.Visible = true;
                }
                else
                {
                    _button.Visible = false;
                };
            }
            this.gbAutoControls.Visible = false;
            ugbAdmin.Location = new System.Drawing.Point(257, 8);
            lastToolStripMenuItem.Visible = false;
            firstToolStripMenuItem.Visible = false;
            nextToolStripMenuItem.Visible = false;
            previousToolStripMenuItem.Visible = false;

        }

        /// <summary>
        /// Default viewer with the same manual button set as the view-only constructor. Cancel is
        /// hidden here, but Load later sets its visibility again from _ViewDoc_NoEdit through
        /// SetOKRejectButtons.
        /// </summary>
        public ScanDocViewer()
        {
            this.CommonContructorInit();

            this.btnCrop.BackgroundImage = this.imageList1.Images[0];
            this.btnResize.BackgroundImage = this.imageList1.Images[2];
            this.rejectToolStripMenuItem.Visible = false;
            this.gbManualControls.Visible = true;
            this.gbManualControls.Size = new System.Drawing.Size(246, 61);
            foreach (Button _button in gbManualControls.Controls)
            {
                if (_button == this.btnPan ||

                    _button == this.btnZoom ||

                    _button == this.btnRotate ||
                    _button == this.btnPrint ||
                    _button == this.btnRevertImage ||
                     _button == this.btnFitToScreen)                    
                {
                    _button.Visible = true;
                }
                else
                {
                    _button.Visible = false;
                };
            }
            this.gbAutoControls.Visible = false;
            this.btnReject.Visible = false;
            lastToolStripMenuItem.Visible = false;
            firstToolStripMenuItem.Visible = false;
            nextToolStripMenuItem.Visible = false;
            previousToolStripMenuItem.Visible = false;
        }

        /// <summary>
        /// Opens one object, either a list of wrapped bitmaps or a list of stored files, by passing
        /// it straight to open. When wIsPreview is true the designer layout is kept; otherwise only
        /// pan, zoom, rotate, print and revert show. The type and its key are set before open
        /// because open hands the type to the engine.
        /// </summary>
        public ScanDocViewer(bool wIsPreview, Object aBitmap, ScanDocType aScanDocType, bool _ApplyScanDocTypeConfig, float aCurrentDeviceDPI)
        {
            this.CommonContructorInit();
            _Apply_ScanDoc_Config = _ApplyScanDocTypeConfig;

            CurrentDeviceDPI = aCurrentDeviceDPI;

            if (!wIsPreview)
            {
                this.gbManualControls.Visible = true;
                this.gbManualControls.Size = new System.Drawing.Size(206, 61);
                foreach (Button _button in this.gbManualControls.Controls)
                {
                    if (_button == this.btnPan ||

                        _button == this.btnZoom ||

                        _button == this.btnRotate ||
                        _button == this.btnPrint ||
                        _button == this.btnRevertImage
                        )                 
                    {
                        _button.Visible = true;
                    }
                    else
                    {
                        _button.Visible = false;
                    };
                }
                this.gbAutoControls.Visible = false;
            }
            lastToolStripMenuItem.Visible = false;
            firstToolStripMenuItem.Visible = false;
            nextToolStripMenuItem.Visible = false;
            previousToolStripMenuItem.Visible = false;

            ScanDocumentType = aScanDocType;
            _ScanDocTypeKey = aScanDocType.Key;
            open(aBitmap);
        }

        /// <summary>
        /// Wraps each bitmap and opens them as one multi-page document, then rotates every page by
        /// the type's ORIENTATION when it is nonzero. When wIsPreview is true the admin group and
        /// delete button are hidden, and with fewer than two bitmaps dropping a page is disabled.
        /// </summary>
        public ScanDocViewer(bool wIsPreview, List<System.Drawing.Bitmap> xBitmap, ScanDocType aScanDocType, bool _ApplyScanDocTypeConfig, float aCurretnDeviceDPI)
        {
            this.CommonContructorInit();
            _Apply_ScanDoc_Config = _ApplyScanDocTypeConfig;

            ScanDocumentType = aScanDocType;
            _ScanDocTypeKey = aScanDocType.Key;

            CurrentDeviceDPI = aCurretnDeviceDPI;

            if (!wIsPreview)
            {
                this.gbManualControls.Visible = true;
                this.gbManualControls.Size = new System.Drawing.Size(206, 61);
                foreach (Button _button in gbManualControls.Controls)
                {
                    if (_button == this.btnPan ||

                        _button == this.btnZoom ||

                        _button == this.btnRotate ||
                        _button == this.btnPrint ||
                        _button == this.btnRevertImage
                        )
                    {
                        _button.Visible = true;
                    }
                    else
                    {
                        _button.Visible = false;
                    };
                }
                this.gbAutoControls.Visible = false;
            }
            else
            {
                if (xBitmap.Count < 2)
                {
                    btnDropPage.Enabled = false;
                    ugbAdmin.Visible = false;
                }

                ugbAdmin.Visible = false;
                btnDeleteScan.Visible = false;
            }

            // Runs while TotalCount is still 0, so every navigation control is hidden; open calls
            // it again once the count is known.
            SetFirstPrevNextLastButtons(0);

            MultiScanImageList.Clear();

            foreach (System.Drawing.Bitmap thumb in xBitmap)
            {
                // Each new scan gets -1 as its key, the same value openImageFile uses for a
                // decoded stored image.
                MultiScanImageList.Add(new Bitmap_With_ScanDocKey(-1,thumb));
            }

            open(MultiScanImageList);
            if (aScanDocType.ORIENTATION != 0)
            {
                this._DocumentViewer.RotateAll(aScanDocType.ORIENTATION);
            }
        }

        #endregion

        /// <summary>
        /// Cancel shows unless the viewer is view-only. With Cancel shown, the approve button and
        /// menu item read OK; otherwise they read Close, since closing is then the only action.
        /// </summary>
        private void SetOKRejectButtons()
        {
            btnReject.Visible = !this._ViewDoc_NoEdit;

            string _text = btnReject.Visible ? GUIIntercept.ApplyTranslation("OK") : GUIIntercept.ApplyTranslation("Close");

            btnApprove.Text = approveToolStripMenuItem.Text = _text;
        }

        /// <summary>
        /// Applies the zoom for the current document type. The user's preference for that type name
        /// wins over the type's DEFAULT_ZOOM, a number becomes an exact zoom, and any other text is
        /// mapped onto the fit cycle. It is called on Load, after a stored image opens, on revert,
        /// and as one step of the fit cycle.
        /// </summary>
        void SetDefaultZoomLevel()
        {
            if (this._scanDocTypeKey == 0 && this.ScanDocumentType == null) return;

            UserPreferencesDS userPrefDS = UserPreferenceContainer.getInstance().getMyUserPreferencesDS();
            int _zoom = 100;

            // When both exist, the type object's key is used instead of the stored key.
            System.Decimal _scanDocTypeKey = 0;
            if (this.ScanDocumentType == null)
            {
                _scanDocTypeKey = this._scanDocTypeKey;
            }
            else
            {
                _scanDocTypeKey = this.ScanDocumentType.Key;
            }

            ScanDocTypeDetail scanDocTypDS = new ScanDocTypeDetail();
            RISDataStore.getInstance().loadLookupTable(scanDocTypDS);

            Velneto.RISr2.Datastore.WebReference.ScanDocTypeDetail.SCAN_DOC_TYPESRow row = scanDocTypDS.SCAN_DOC_TYPES.FindBySCAN_DOC_TYPE_KEY(_scanDocTypeKey);
            String SCAN_DOC_TYPE_NAME = row.SCAN_DOC_TYPE_NAME;
            String _zoomString = String.Empty;
            try
            {
                // The type's DEFAULT_ZOOM is the zoom used when the user has no preference for
                // the type. An unparsable value falls back to 100, and then to FullSize below.
                _zoom = Convert.ToInt32(row[scanDocTypDS.SCAN_DOC_TYPES.DEFAULT_ZOOMColumn]);
                _zoomString = _zoom.ToString();
            }
            catch
            {
                _zoom = 100;
            }

            // A matching row replaces the type default even when its value is empty.
            if (userPrefDS.ScanDevice != null)
            {
                foreach (System.Data.DataRow _scanDeviceRow in userPrefDS.ScanDevice.Rows)
                {
                    string _dBscanDocType = (string)_scanDeviceRow[userPrefDS.ScanDevice.SCAN_DOC_TYPE_NAMEColumn];
                    if (_dBscanDocType.Equals(SCAN_DOC_TYPE_NAME))
                    {
                        _zoomString = _scanDeviceRow[userPrefDS.ScanDevice.DEFAULT_ZOOMColumn].ToString().Trim();
                        break;
                    }
                }
            } 
            // A numeric preference is a percentage. For example "150" gives FullSize and then
            // Zoom(1.5). An empty preference, or none with no type default, does not parse and
            // takes the switch below.
            if (int.TryParse(_zoomString, out _zoom))
            {
                this._DocumentViewer.FullSize(); // set image back to full size first
                this._DocumentViewer.Zoom((double)_zoom / 100);
            }
            else
            {
                // ScreenFit is set one step behind the wanted view, and btnFitToScreen_Click then
                // advances it. "Fit To Width" sets FullImage, so the click calls FitToWidth. "Fit
                // To Screen" sets FitWidth, so it calls FitToScreen. Any other text sets FitPage,
                // so it calls FullSize.
                switch (_zoomString)
                {
                    case "Fit To Width":
                        {
                            ScreenFit = "FullImage";
                            break;
                        }
                    case "Fit To Screen":
                        {
                            ScreenFit = "FitWidth";
                            break;
                        }
                    default:
                        {
                            ScreenFit = "FitPage";
                            break;
                        }
                }

                btnFitToScreen_Click(btnFitToScreen, null);
            }

        }

        /// <summary>
        /// Shows and enables the navigation buttons and menu items for a zero-based position. With
        /// one entry or none all are hidden, with two only Previous and Next show, and with more
        /// all four show. For example, with TotalCount 5 at position 0 only Next and Last are
        /// enabled, and at position 4 only Previous and First. Drop Page needs at least two
        /// entries.
        /// </summary>
        private void SetFirstPrevNextLastButtons(int position)
        {
            if (TotalCount == 2)
            {
                btnFirst.Visible = false;
                btnLast.Visible = false;
                btnPrev.Visible = true;
                btnNext.Visible = true;
                nextToolStripMenuItem.Visible = true;
                previousToolStripMenuItem.Visible = true;
                firstToolStripMenuItem.Visible = false;
                lastToolStripMenuItem.Visible = false;
            }
            else if (TotalCount < 2)
            {
                btnFirst.Visible = false;
                btnLast.Visible = false;
                btnPrev.Visible = false;
                btnNext.Visible = false;
                nextToolStripMenuItem.Visible = false;
                previousToolStripMenuItem.Visible = false;
                firstToolStripMenuItem.Visible = false;
                lastToolStripMenuItem.Visible = false;
            }
            else
            {
                this.btnFirst.Visible = true;
                this.btnLast.Visible = true;
                this.btnPrev.Visible = true;
                this.btnNext.Visible = true;
                nextToolStripMenuItem.Visible = true;
                previousToolStripMenuItem.Visible = true;
                firstToolStripMenuItem.Visible = true;
                lastToolStripMenuItem.Visible = true;
            }

            nextToolStripMenuItem.Enabled = (position < (TotalCount - 1));
            previousToolStripMenuItem.Enabled = (position > 0);
            firstToolStripMenuItem.Enabled = (TotalCount > 2 && position > 0);
            lastToolStripMenuItem.Enabled = (TotalCount > 2 && position < (TotalCount - 1));

            btnNext.Enabled = (position < (TotalCount - 1));
            btnPrev.Enabled = (position > 0);
            btnFirst.Enabled = (TotalCount > 2 && position > 0);
            btnLast.Enabled = (TotalCount > 2 && position < (TotalCount - 1));
            if (TotalCount < 2)
            {
                btnDropPage.Enabled = false;
            }
            else
            {
                btnDropPage.Enabled = true;
            }
        }

        /// <summary>
        /// Creates the editing engine by type name from an executable and its symbol file in the
        /// startup folder, and casts it to IScanDocViewingSystem; a missing file or type makes this
        /// method throw. Both viewer controls are docked into their panels, with the PDF panel
        /// hidden. Each tagged button in the tool groups also gets the tooltip handlers and
        /// ct_Click, which runs after the button's own Click handler because it is subscribed
        /// later.
        /// </summary>
        private void Init()
        {
            System.Reflection.Assembly r2Atalasoft;
            // Loading from bytes rather than from the path leaves the files on disk unlocked.
            byte[] buf1 = File.ReadAllBytes(Application.StartupPath + "\\r2Atalasoft.exe");
            byte[] buf2 = File.ReadAllBytes(Application.StartupPath + "\\r2Atalasoft.pdb");
            r2Atalasoft = Assembly.Load(buf1, buf2);
            _DocumentViewer = (IScanDocViewingSystem)r2Atalasoft.CreateInstance("r2Atalasoft.DocumentImaging");
            _pdfReportViewer = PDFViewerFactory.GetPDFViewer();
            _DocumentViewer.DropPageRequested += new EventHandler(_DocumentViewer_DropPageRequested);
            Control _control = _DocumentViewer.ProvideEditorControl();
            this.pnlEditorControl.Controls.Add(_control);
            Control pdfControl = _pdfReportViewer.GetControl();
            this.pnlPDFControl.Controls.Add(pdfControl);
            this.pnlPDFControl.Visible = false;
            _control.Dock = System.Windows.Forms.DockStyle.Fill;
            pdfControl.Dock = System.Windows.Forms.DockStyle.Fill;

            foreach (Control _control_ in gbAutoControls.Controls)
            {
                if (_control_.Tag != null)
                {
                    _control_.MouseHover += new System.EventHandler(ct_MouseHover);
                    _control_.MouseLeave += new System.EventHandler(ct_MouseLeave);
                    _control_.Click += new System.EventHandler(ct_Click);
                }
            }

            foreach (Control _control_ in gbManualControls.Controls)
            {
                if (_control_.Tag != null)
                {
                    _control_.MouseHover += new System.EventHandler(ct_MouseHover);
                    _control_.MouseLeave += new System.EventHandler(ct_MouseLeave);
                    _control_.Click += new System.EventHandler(ct_Click);
                }
            }

            if (ugbAdmin.Visible || (!ugbAdmin.Enabled))
            {
                foreach (Control _control_ in ugbAdmin.Controls)
                {
                    if (_control_.Tag != null)
                    {
                        _control_.MouseHover += new System.EventHandler(ct_MouseHover);
                        _control_.MouseLeave += new System.EventHandler(ct_MouseLeave);
                        _control_.Click += new System.EventHandler(ct_Click);
                    }
                }
            }

            // Navigation buttons get only the tooltip handlers, not ct_Click, so paging does not
            // reset the tools.
            List<Control> _controlScroll = new List<Control>();
            _controlScroll.Add(btnFirst);
            _controlScroll.Add(btnLast);
            _controlScroll.Add(btnNext);
            _controlScroll.Add(btnPrev);

            foreach (Control _control_ in _controlScroll)
            {
                if (_control_.Tag != null)
                {
                    _control_.MouseHover += new System.EventHandler(ct_MouseHover);
                    _control_.MouseLeave += new System.EventHandler(ct_MouseLeave);
                }
            }
        }

        #region Atalasoft_Methods

        /// <summary>
        /// Accepts either a list of wrapped scan bitmaps or a list of stored files; any other
        /// object leaves both counts unchanged. Scans go to the engine with the default scanner's
        /// device and DPI, while stored files are kept and the first one is loaded. It then fits to
        /// width, sizes the window unless ShowDynamicPreview is set, and resets paging to the first
        /// entry.
        /// </summary>
        public void open(Object aBitmap)
        {
            #region Scan Files
            if (aBitmap is List<Bitmap_With_ScanDocKey>)
            {
                List<Bitmap_With_ScanDocKey> _xBitmap = (List<Bitmap_With_ScanDocKey>)aBitmap;

                // Sets the device whose name matches the controller's default; if none matches,
                // the engine keeps whatever device and DPI it had.
                foreach(Velneto.RISr2.Lib.Scanning.ScanDevice _Tmp in ScanningController.getInstance().GetDeviceNames_FAST())
                {
                    if (_Tmp.DeviceName == ScanningController.getInstance().DefaultDevice)
                    {
                        this._DocumentViewer.SetCurrentDevice(_Tmp);
                        this._DocumentViewer.SetCurrentDeviceDPI(CurrentDeviceDPI);
                    }

                }

                this._DocumentViewer.xOpen(_xBitmap, ScanDocumentType, _Apply_ScanDoc_Config);

                OriginalImageList = _xBitmap; // store a copy for revert
                BitmapCount = _xBitmap.Count;
            }
            #endregion
            #region Stored Files
            else if (aBitmap is List<KeyValuePair<string, MemoryStream_With_ScanDocKey>>)
            {
                List<KeyValuePair<string, MemoryStream_With_ScanDocKey>> _xBitmap = (List<KeyValuePair<string, MemoryStream_With_ScanDocKey>>)aBitmap;
                OriginalFileList = _xBitmap;
                FileCount = _xBitmap.Count;
            }
            #endregion
            _DocumentViewer.FitToWidth();
            ScreenFit = "FitWidth";
            btnFitToScreen.Tag = GUIIntercept.ApplyTranslation("Fit To Page");

            // Scans take precedence. With any bitmaps the file count is ignored; with none, the
            // first stored file is loaded, which needs at least one entry.
            if (BitmapCount > 0)
            {
                TotalCount = BitmapCount;
            }
            else
            {
                TotalCount = FileCount;
                loadFileFromIndex(0);
            }

            if (!ShowDynamicPreview)
            {
                // Leaves a margin of a twentieth of the height and a fortieth of the width on each
                // side. On a 1920 by 1080 screen that is 54 and 48 pixels, giving a 1824 by 972
                // window that is then centred.
                Rectangle _scrn = System.Windows.Forms.Screen.FromControl(this).Bounds;
                int height = (_scrn.Height) / 20;
                int width = (_scrn.Width) / 40;

                this.Size = new System.Drawing.Size(_scrn.Width - width * 2, _scrn.Height - height * 2);
                CenterToScreen();
            }

            ImageIndex = 0;
            SetFirstPrevNextLastButtons(ImageIndex);

            Velneto.RISr2.Logging.Logger.Log(103387, "ScanDocView Load End: " + DateTime.Now.ToString());

        }

        /// <summary>
        /// Sends entry p to the PDF panel when its key is found in PDF_Extensions, and otherwise
        /// decodes it as an image in the editing engine. p is zero-based and must be within
        /// OriginalFileList.
        /// </summary>
        private void loadFileFromIndex(int p)
        {
            if (PDF_Extensions.Contains(OriginalFileList[p].Key))
            {
                openPDFFile(OriginalFileList[p].Value.Scan, ScanDocumentType, true);
            }
            else
            {
                openImageFile(OriginalFileList[p].Value, ScanDocumentType);
            }
        }

        /// <summary>
        /// Hides the editor panel, the manual tools and the paging buttons; the calls in this class
        /// follow it with SetFirstPrevNextLastButtons, which sets the paging buttons again by
        /// count. The bytes are written to a file under the reporting path, named from the document
        /// type and the current file time, because the PDF viewer opens by path. When previewOrEdit
        /// is true the delete permission is applied and the admin group moves to the left edge;
        /// otherwise the group is hidden.
        /// </summary>
        public void openPDFFile(MemoryStream memoryStream, ScanDocType ScanDocumentType, bool previewOrEdit)
        {
            this.gbManualControls.Visible = false;

            this.pnlEditorControl.Visible = false;
            this.pnlPDFControl.Visible = true;


            if (previewOrEdit)
            {
                Set_DeleteFromDatabaseButton_authorization();
                this.ugbAdmin.Location = new System.Drawing.Point(8, 8);
            }
            else
            {
                this.ugbAdmin.Visible = false;
                this.ugbAdmin.Location = new System.Drawing.Point(257, 8);
            }

            btnPrev.Visible = false;
            btnNext.Visible = false;
            btnFirst.Visible = false;
            btnLast.Visible = false;

            byte[] buf = memoryStream.ToArray();
            string tmpFile = System.DateTime.Now.ToFileTimeUtc().ToString();
            tmpFile = Velneto.RISr2.velvoNor.Reporting.ReportingSettings.ReportingPath + String.Format("temp_{0}_{1}.pdf", ScanDocumentType, tmpFile);
            File.WriteAllBytes(tmpFile, buf);
            _pdfReportViewer.Open(tmpFile);
        }

        /// <summary>
        /// Switches back to the editor panel and manual tools, applies the delete permission again
        /// with the admin group in its usual place, and decodes the bytes through a new stream over
        /// a copy of the stored buffer. The result opens as a single-page document without type
        /// configuration, and the default zoom is then applied.
        /// </summary>
        private void openImageFile(MemoryStream_With_ScanDocKey memoryStream, ScanDocType ScanDocumentType)
        {
            this.gbManualControls.Visible = true;
            this.pnlEditorControl.Visible = true;
            this.pnlPDFControl.Visible = false;
            Set_DeleteFromDatabaseButton_authorization();
            this.ugbAdmin.Location = new System.Drawing.Point(257, 8);

            List<Bitmap_With_ScanDocKey> _xBitmap = new List<Bitmap_With_ScanDocKey>();
            System.IO.MemoryStream ms = new System.IO.MemoryStream(memoryStream.Scan.ToArray());
            try
            {
                _xBitmap.Add(new Bitmap_With_ScanDocKey(-1,(System.Drawing.Bitmap)System.Drawing.Image.FromStream(ms)));
                this._DocumentViewer.xOpen(_xBitmap, ScanDocumentType, false);
                SetDefaultZoomLevel();
            }
            finally
            {
                ms.Close();
                ms.Dispose();
            }
        }

        #endregion

        #region OKButton

        /// <summary>
        /// Sets the shared tooltip to the translated Tag of the hovered button; other controls and
        /// untagged buttons are ignored.
        /// </summary>
        private void ct_MouseHover(object sender, EventArgs e)
        {
            if (sender is Button)
            {
                Button btn = (Button)sender;
                if (btn.Tag != null)
                {
                    PaintButtonToolTip.SetToolTip(btn, GUIIntercept.ApplyTranslation(btn.Tag.ToString()));
                    PaintButtonToolTip.Tag = btn.Tag;
                }
            }
        }

        /// <summary>
        /// btnFitToScreen_Click also calls this with nulls, so a tooltip still showing the old Tag
        /// disappears after the Tag changes.
        /// </summary>
        private void ct_MouseLeave(object sender, EventArgs e)
        {
            if (PaintButtonToolTip.Active)
            {
                PaintButtonToolTip.Hide(this);
            }
        }

        #endregion

        private void btnApprove_Click(object sender, EventArgs e)
        {
            approveToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// FormClosedByControl is set before Close so that FormClosing treats this as a deliberate
        /// cancel and, in acquire mode, asks about discarding.
        /// </summary>
        private void btnReject_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            FormClosedByControl = true;
            this.Close();
        }

        #region FormClosing & ScanDocViewerClosing

        /// <summary>
        /// Raises the static closing event when a handler is attached; FormClosing and the Cancel
        /// menu item both call it.
        /// </summary>
        void FireFormClosingDelegateEvent(EventArgs e)
        {
            if (ScanDocViewerClosing != null)
            {
                ScanDocViewerClosing(this, e);
            }      
        }

        /// <summary>
        /// For an acquire-mode close it decides the dialog result, and it can veto the close if the
        /// user declines to discard. It saves the window bounds for the document type in either
        /// case and removes the viewer from the open-viewer tables unless the close was vetoed. It
        /// then raises ScanDocViewerClosing, where e.Cancel tells handlers whether the close goes
        /// ahead.
        /// </summary>
        void ScanDocViewer_FormClosing(object sender, FormClosingEventArgs e)
        {
            bool removeViewerFromList = true;

            if (!_ViewDoc_NoEdit && inNewAcquireMode)
            {
                // A close that did not come from OK or Cancel, while the auto controls are hidden,
                // is treated as a cancel without asking the user.
                if (!FormClosedByControl && !gbAutoControls.Visible)
                {
                    DialogResult = DialogResult.Cancel;
                }
                else
                {
                    // Reached for closes from OK, Cancel or Escape, and for any other close while
                    // the auto controls show. Only a result other than OK prompts, and answering
                    // No sets e.Cancel and keeps the viewer registered.
                    if (DialogResult != DialogResult.OK)
                    {
                        if (MessageBoxCS.Show("Would you like to Discard this aquired scan?", 
                                              "Discard Aquired Scan?", MessageBoxButtons.YesNo, 
                                              MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        {
                            DialogResult = DialogResult.Cancel;
                        }
                        else
                        {
                            e.Cancel = true;
                            removeViewerFromList = false;
                        }
                    }
                }
            }

            // Bounds are saved even when the close is vetoed, so the next viewer of this type
            // reuses the latest position and size in Load.
            if (scanDocTypeToLocation.Contains(_ScanDocTypeKey))
            {
                scanDocTypeToLocation[_ScanDocTypeKey] = this.Location;
                scanDocTypeToSize[_ScanDocTypeKey] = this.Size;
            }
            else
            {
                scanDocTypeToLocation.Add(_ScanDocTypeKey, this.Location);
                scanDocTypeToSize.Add(_ScanDocTypeKey, this.Size);
            }

            if (removeViewerFromList)
            {
                removeViewerFromLists(this);
            }

            FireFormClosingDelegateEvent(e);
        }

        #endregion

        /// <summary>
        /// Removes the viewer from whichever open-viewer table holds it. The order table entry is
        /// removed by a ScanDocTypeKey_WithOrderKey rebuilt from the viewer's keys, and the patient
        /// table entry by its type key.
        /// </summary>
        static void removeViewerFromLists(ScanDocViewer viewerToRemove)
        {
            if (openedViewersOrphant.Contains(viewerToRemove))
            {
                openedViewersOrphant.Remove(viewerToRemove);
            }
            if (openedViewersOrder.ContainsValue(viewerToRemove))
            {
                openedViewersOrder.Remove(new ScanDocTypeKey_WithOrderKey(viewerToRemove._OrderKey, viewerToRemove._ScanDocTypeKey));
            }
            if (openedViewersPatient.ContainsValue(viewerToRemove))
            {
                openedViewersPatient.Remove(viewerToRemove._ScanDocTypeKey);
            }
        }

        #region Controls.Click

        /// <summary>
        /// Runs after a tool button's own Click handler. If that handler left paint mode on, as the
        /// first click of Crop or Resize does, every tool button whose Tag differs from the clicked
        /// one is disabled so only the clicked one can finish the action. Otherwise, except for Pan
        /// and Zoom, which keep their mouse tool, the icons are reset and all tool buttons are
        /// enabled again. Drop Page is enabled only with two or more entries, and the mouse tool is
        /// reset.
        /// </summary>
        private void ct_Click(object sender, EventArgs e)
        {
            Button b;
            if ((sender is Button))
            {
                b = (Button)sender;
                // Remembered so the Escape handler can replay this click to restore the buttons.
                this.PaintModeButton = b;
            }
            else
            {
                return;
            }

            if (PaintModeActive)
            {
                foreach (Control c in gbAutoControls.Controls)
                {
                    if (c is Button)
                    {
                        Button b1 = (Button)c;
                        if (b1.Tag != b.Tag)
                        {
                            b1.Enabled = false;
                        }
                    }
                }

                foreach (Control c in gbManualControls.Controls)
                {
                    if (c is Button)
                    {
                        Button b1 = (Button)c;
                        if (b1.Tag != b.Tag)
                        {
                            b1.Enabled = false;
                        }
                    }
                }

            }
            else
            {
                if (b == btnPan || b == btnZoom)
                {
                    return;
                }
                else
                {
                    #region Normalize

                    btnCrop.BackgroundImage = imageList1.Images[0];
                    btnResize.BackgroundImage = imageList1.Images[2];

                    foreach (Control c in gbAutoControls.Controls)
                    {
                        c.Enabled = true;

                        if (TotalCount < 2 && c == btnDropPage)
                        {
                            c.Enabled = false;
                        }

                    }

                    foreach (Control c in gbManualControls.Controls)
                    {
                        c.Enabled = true;
                    }
                    #endregion

                    this._DocumentViewer.ResetMouseTool();
                }
            }
        }

        /// <summary>
        /// Starts region selection in the engine and turns paint mode on; Crop and Resize also set
        /// the flag after calling it.
        /// </summary>
        private void DefineActionRegion()
        {
            this._DocumentViewer.DefineActionRegion();
            PaintModeActive = true;
        }

        /// <summary>
        /// One step of the fit cycle FitWidth, FitPage, FullImage, Default and back to FitWidth.
        /// Each state runs its view call, stores the next state and sets the Tag to the tooltip
        /// text for the next click. The Default step reapplies the type or user zoom and then
        /// forces FitWidth, overriding any state SetDefaultZoomLevel set. An unknown state acts
        /// like FitWidth.
        /// </summary>
        private void btnFitToScreen_Click(object sender, EventArgs e)
        {

            if (ScreenFit == "FitWidth")
            {
                _DocumentViewer.FitToScreen();
                ScreenFit = "FitPage";
                btnFitToScreen.Tag = GUIIntercept.ApplyTranslation("Original Image Size");
            }
            else if (ScreenFit == "FitPage")
            {
                _DocumentViewer.FullSize();
                ScreenFit = "FullImage";
                btnFitToScreen.Tag = GUIIntercept.ApplyTranslation("Fit To Width");
            }
            else if (ScreenFit == "FullImage")
            {
                _DocumentViewer.FitToWidth();
                ScreenFit = "Default";
                btnFitToScreen.Tag = GUIIntercept.ApplyTranslation("Default");
            }
            else if (ScreenFit == "Default")
            {
                SetDefaultZoomLevel();
                ScreenFit = "FitWidth";
                btnFitToScreen.Tag = GUIIntercept.ApplyTranslation("Fit To Screen");
            }
            else
            {
                _DocumentViewer.FitToScreen();
                ScreenFit = "FitPage";
                btnFitToScreen.Tag = GUIIntercept.ApplyTranslation("Original Image Size");
            }

            ct_MouseLeave(null, null);

        }

        /// <summary>
        /// With Ctrl held, a dialog asks for an angle; otherwise the page turns 90 degrees.
        /// PopupForm.mKeepOpen is raised while the dialog is open and lowered in finally, and the
        /// dialog is disposed afterwards.
        /// </summary>
        private void btnRotate_Click(object sender, EventArgs e)
        {
            if (Utils.Keyboard.IsKeyPressed(Utils.Keyboard.VirtualKeyStates.VK_CONTROL))
            {
                RotateImageInputMessageBox _angleMessageBox = new RotateImageInputMessageBox();
                _angleMessageBox.StartPosition = FormStartPosition.CenterParent;
                Popup.PopupForm.mKeepOpen = true;
                try
                {
                    if (_angleMessageBox.ShowDialog() == DialogResult.OK)
                    {
                        _DocumentViewer.Rotate(_angleMessageBox.RotationDegree);
                    }
                }
                finally
                {
                    Popup.PopupForm.mKeepOpen = false;                
                }

                _angleMessageBox.Dispose();
            }
            else
            {
                _DocumentViewer.Rotate(90);
            }
        }

        /// <summary>
        /// Two-click action. The first click starts region selection and shows the active crop
        /// icon; the second applies the crop and restores the normal icon. An
        /// ArgumentOutOfRangeException from applying is discarded with paint mode already off, so
        /// ct_Click then re-enables the buttons.
        /// </summary>
        private void btnCrop_Click(object sender, EventArgs e)
        {
            if (PaintModeActive)
            {
                try
                {
                    btnCrop.BackgroundImage = imageList1.Images[0];
                    PaintModeActive = false;
                    _DocumentViewer.CropArea_Apply();
                }
                catch (System.ArgumentOutOfRangeException) { }
            }
            else
            {
                DefineActionRegion();
                btnCrop.BackgroundImage = imageList1.Images[1];
                PaintModeActive = true;
            }
        }

        private void btnPan_Click(object sender, EventArgs e)
        {
            _DocumentViewer.PanDocument_Click();
        }

        private void btnZoom_Click(object sender, EventArgs e)
        {
            _DocumentViewer.ZoomDocument_Click();
        }

        private void btnAutoDeskew_Click(object sender, EventArgs e)
        {
            _DocumentViewer.AutoDeskew();
        }

        /// <summary>
        /// Shows the printer dialog with PopupForm.mKeepOpen raised. On OK it remembers the printer
        /// for the print log and subscribes ScanPrinted before printing, so the log entry is
        /// written when the engine reports the print.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            Peripherals.Printing.PrintDialog _dlg = new Velneto.RISr2.velvoNor.Peripherals.Printing.PrintDialog();
            try
            {
                Popup.PopupForm.mKeepOpen = true;
                _dlg.TopMost = true;
                if (_dlg.ShowDialog() == DialogResult.OK)
                {
                    _PrinteDevice = _dlg.SelectedPrinter;
                    _DocumentViewer.ScanPrinted += new ScanPrintedHandler(_DocumentViewer_ScanPrinted);
                    _DocumentViewer.Print(_dlg.SelectedPrinter, _dlg.NumCopies);
                }
            }
            finally
            {
                Popup.PopupForm.mKeepOpen = false;
            }

            _dlg.Dispose();
        }

        /// <summary>
        /// Unsubscribes first, so each subscription made in btnPrint_Click logs a single print. The
        /// type name is looked up from _ScanDocTypeKey, and the print is logged against the person,
        /// plus the order when _orderKey is nonzero; a null description is logged as an empty
        /// string.
        /// </summary>
        private void _DocumentViewer_ScanPrinted(object sender, EventArgs e, string PrinterName)
        {
            _DocumentViewer.ScanPrinted -= new ScanPrintedHandler(_DocumentViewer_ScanPrinted);
            ScanDocTypeDetail scandDocTypeLookup = new ScanDocTypeDetail();
            RISDataStore.getInstance().loadLookupTable(scandDocTypeLookup);
            Velneto.RISr2.Datastore.WebReference.ScanDocTypeDetail.SCAN_DOC_TYPESRow row
                = scandDocTypeLookup.SCAN_DOC_TYPES.FindBySCAN_DOC_TYPE_KEY(_ScanDocTypeKey);
            string _desc = ((_DocumentDescription == null) ? "" : _DocumentDescription);
            if (_orderKey == 0)
            {
                RISDataStore.getInstance().logScannedDocPrint(row.SCAN_DOC_TYPE_NAME, _desc, _PrinteDevice, _personKey, null, null, null, null);
            }
            else
            {
                RISDataStore.getInstance().logScannedDocPrint(row.SCAN_DOC_TYPE_NAME, _desc, _PrinteDevice, _personKey, null, _orderKey, null, null);
            }
            Velneto.RISr2.Logging.Logger.Log(103389, _printeDevice);
        }

        private void btnDepeckle_Click(object sender, EventArgs e)
        {
            _DocumentViewer.Despeckle();
        }

        private void btnRemoveNoise_Click(object sender, EventArgs e)
        {

            _DocumentViewer.RemoveNoise();
        }

        private void btnAutoCrop_Click(object sender, EventArgs e)
        {

            _DocumentViewer.AutoCrop();
        }

        /// <summary>
        /// open resizes and centres the window when ShowDynamicPreview is off, so the bounds are
        /// saved first and restored afterwards; the original list is reopened and the default zoom
        /// reapplied.
        /// </summary>
        private void btnRevertImage_Click(object sender, EventArgs e)
        {
            Point _point = this.Location;
            Size _size = this.Size;

            open(OriginalImageList);

            SetDefaultZoomLevel();

            this.Location = _point;
            this.Size = _size;
        }

        /// <summary>
        /// Marks an OK close for FormClosing and then closes. When the auto controls are hidden and
        /// the form is hosted in a PopupForm, that host is closed first; when they show, only a log
        /// entry is written.
        /// </summary>
        private void approveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormClosedByControl = true;
            DialogResult = DialogResult.OK;
            if (gbAutoControls.Visible)
            {
                Velneto.RISr2.Logging.Logger.Log(103388);
            }
            else
            {
                if (this.ParentForm != null && this.ParentForm is Popup.PopupForm)
                {
                    this.ParentForm.Close();
                }
            }
            this.Close();
        }

        /// <summary>
        /// Marks a cancel, clears the controller's multi-scan list and this viewer's list, and
        /// raises ScanDocViewerClosing without closing the form. The view-only and default
        /// constructors hide this menu item.
        /// </summary>
        private void rejectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormClosedByControl = true;
            DialogResult = DialogResult.Cancel;
            ScanningController.getInstance().ClearMultiScanList();
            MultiScanImageList = new List<Bitmap_With_ScanDocKey>();
            FireFormClosingDelegateEvent(e);
        }

        #endregion

        #region Controls.Tag

        /// <summary>
        /// Same two-click pattern as Crop, using the resize icons; ct_Click restores the normal
        /// icon rather than this method.
        /// </summary>
        private void btnResize_Click(object sender, EventArgs e)
        {
            if (PaintModeActive)
            {
                try
                {
                    PaintModeActive = false;
                    _DocumentViewer.ReSize_Apply();
                }
                catch (System.ArgumentOutOfRangeException) { }
            }
            else
            {
                DefineActionRegion();
                btnResize.BackgroundImage = imageList1.Images[3];
                PaintModeActive = true;
            }
        }

        /// <summary>
        /// Escape is handled after a 200 ms delay on a background task whose continuation runs on
        /// the UI thread, and then presses Cancel if it is visible, otherwise OK. In paint mode the
        /// mouse tool is reset and the last tool click is replayed through ct_Click with paint mode
        /// off to restore the buttons. Other keys go to the static ScanDocViewerKeyDown event.
        /// </summary>
        private void ScanDocViewer_KeyDown(object sender, KeyEventArgs e)
        {
            if (PaintModeActive && e.KeyCode == Keys.Escape)
            {
                System.Threading.Tasks.Task delay = new System.Threading.Tasks.Task(() => System.Threading.Thread.Sleep(200));
                delay.ContinueWith(x =>
                {
                    FormClosedByControl = false;
                    this._DocumentViewer.ResetMouseTool();
                    PaintModeActive = false;
                    ct_Click(PaintModeButton, null);
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    if (btnReject.Visible)
                    {
                        this.btnReject.PerformClick();
                    }
                    else
                    {
                        this.btnApprove.PerformClick();
                    }
                }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
                delay.Start();
            }
            else if (e.KeyCode == Keys.Escape && PaintModeActive == false)
            {
                System.Threading.Tasks.Task delay = new System.Threading.Tasks.Task(() => System.Threading.Thread.Sleep(200));
                delay.ContinueWith(x =>
                {
                    FormClosedByControl = false;
                    PaintModeActive = false;
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    if (btnReject.Visible)
                    {
                        this.btnReject.PerformClick();
                    }
                    else
                    {
                        this.btnApprove.PerformClick();
                    }
                }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
                delay.Start();
            }
            else if (ScanDocViewerKeyDown != null)
            {
                ScanDocViewerKeyDown(sender, e);
            }
        }

        #endregion

        /// <summary>
        /// Each navigation handler calls ReleasePdfControl before changing ImageIndex, because it
        /// reads the entry currently at ImageIndex to tell whether a PDF is showing. Scans move
        /// through the engine, while stored files are reloaded by index.
        /// </summary>
        private void firstToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ReleasePdfControl();
            ImageIndex = 0;
            if (BitmapCount > 0)
            {
                _DocumentViewer.MoveToFirstImage();
            }
            else
            {
                loadFileFromIndex(ImageIndex);
            }
            SetFirstPrevNextLastButtons(ImageIndex);
        }

        private void previousToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ReleasePdfControl();
            // Nothing bounds the index here; SetFirstPrevNextLastButtons disables the Previous
            // controls at position 0.
            ImageIndex--;
            if (BitmapCount > 0)
            {
                _DocumentViewer.MoveToPreviousImage();
            }
            else
            {
                loadFileFromIndex(ImageIndex);
            }
            SetFirstPrevNextLastButtons(ImageIndex);
        }

        private void nextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ReleasePdfControl();
            // The index moves forward only when there is more than one entry.
            if (OriginalFileList.Count > 1 || TotalCount > 1) { ImageIndex++; }
            if (BitmapCount > 0)
            {
                _DocumentViewer.MoveToNextImage();
            }
            else
            {
                loadFileFromIndex(ImageIndex);
            }
            SetFirstPrevNextLastButtons(ImageIndex);
        }

        /// <summary>
        /// If the current stored entry is a PDF, closes the viewer, removes and disposes its
        /// control, and docks a fresh viewer from the factory so the next entry opens into a new
        /// control. ImageIndex must be valid in OriginalFileList whenever that list is not empty.
        /// </summary>
        private void ReleasePdfControl()
        {
            if (OriginalFileList.Count > 0 && OriginalFileList[ImageIndex].Key.ToLower() == "pdf")
            {
                _pdfReportViewer.Close();
                System.Windows.Forms.Control pdfControl = _pdfReportViewer.GetControl();
                this.pnlPDFControl.Controls.Remove(pdfControl);
                pdfControl.Dispose();
                _pdfReportViewer = PDFViewerFactory.GetPDFViewer(); 
                pdfControl = _pdfReportViewer.GetControl();
                this.pnlPDFControl.Controls.Add(pdfControl);
                pdfControl.Dock = System.Windows.Forms.DockStyle.Fill;
            }
        }

        private void lastToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ReleasePdfControl();
            if (BitmapCount > 0)
            {
                // The engine returns the index of its last page, which becomes ImageIndex.
                ImageIndex = _DocumentViewer.MoveToLastImage();
            }
            else
            {
                ImageIndex = OriginalFileList.Count - 1;
                loadFileFromIndex(ImageIndex);
            }

            SetFirstPrevNextLastButtons(ImageIndex);
        }

        /// <summary>
        /// Return a list of bitmaps created by Atalasoft
        /// </summary>
        /// <returns>List of Bitmaps.</returns>
        public List<System.Drawing.Bitmap> GetBitmaps()
        {
            return _DocumentViewer.GetBitmaps();
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            btnPrint_Click(sender, e);
        }

        private void btnPrint_Click_1(object sender, EventArgs e)
        {
            btnPrint_Click(sender, e);
        }

        private void btnFirst_Click(object sender, EventArgs e)
        {
            firstToolStripMenuItem_Click(sender, e);
        }

        private void btnLast_Click(object sender, EventArgs e)
        {
            lastToolStripMenuItem_Click(sender, e);
        }

        private void btnPrev_Click(object sender, EventArgs e)
        {
            previousToolStripMenuItem_Click(sender, e);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            nextToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Drops the current page in the engine, uses the page count it returns for both counts,
        /// removes the same entry from MultiScanImageList and clamps the index. With three pages at
        /// index 2, dropping leaves two pages and the index moves to 1; at a lower index it stays
        /// as it was.
        /// </summary>
        private void btnDropPage_Click(object sender, EventArgs e)
        {
            int pageCount = _DocumentViewer.DropCurrentPage(ImageIndex);
            BitmapCount = pageCount;
            TotalCount = pageCount;
            MultiScanImageList.RemoveAt(ImageIndex);
            if (ImageIndex >= pageCount && pageCount > 0)
            {
                ImageIndex = pageCount - 1;
            }
            SetFirstPrevNextLastButtons(ImageIndex);
        }

        /// <summary>
        /// The engine raises this when a page drop is requested there. Outside handlers receive the
        /// database key of the current stored entry, and then that entry is removed from memory.
        /// </summary>
        void _DocumentViewer_DropPageRequested(object sender, EventArgs e)
        {
            if (ScanDocViewerDeleteImage != null)
            {
                ScanDocViewerDeleteImage(new ScanDocDeleteEventArgs(this, OriginalFileList[ImageIndex].Value.Key));
            }

            DropImageFromMemory(ImageIndex);
        }

        /// <summary>
        /// After a removal the viewer moves to a neighbour. If Next is enabled, the index is
        /// stepped back and then forward again, so it lands on the entry that slid into the removed
        /// slot (at the first slot that entry is loaded in place). Otherwise it goes to the previous entry. If neither is possible, this was the last
        /// document and the form closes.
        /// </summary>
        private void DropImageFromMemory(int img)
        {
            OriginalFileList.Remove(OriginalFileList[img]);
            FileCount--;
            TotalCount--;

            if (this.btnNext.Enabled)
            {
                if (ImageIndex > 0)
                {
                    ImageIndex--;
                    btnNext_Click(null, null);
                }
                else
                {
                    loadFileFromIndex(ImageIndex);
                }
            }
            else if (this.btnPrev.Enabled)
            {
                this.btnPrev_Click(null, null);
            }
            else
            {
                this.Close();
            }
            SetFirstPrevNextLastButtons(ImageIndex);
        }

        /// <summary>
        /// After a Yes, outside handlers get the current entry's key to mark it deleted. The entry
        /// is then dropped and the viewer moves on or closes, after which
        /// ScanDocViewerAfterDeleteImage fires.
        /// </summary>
        private void btnDeleteScan_Click(object sender, EventArgs e)
        {
            if (MessageBoxCS.Show("Are you sure you want to mark this Scan Document as deleted in the database?\r\nClick Yes, if you understand the implications of this action.", "Delete Scan Document?", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
            {
                if (ScanDocViewerDeleteImage != null)
                {
                    ScanDocViewerDeleteImage(new ScanDocDeleteEventArgs(this, OriginalFileList[ImageIndex].Value.Key));
                }
                DropImageFromMemory(ImageIndex);

                if (ScanDocViewerAfterDeleteImage != null)
                {
                    ScanDocViewerAfterDeleteImage(this, e);
                }

            }

        }
        /// <summary>
        /// Open-viewer tables: one keyed by ScanDocTypeKey_WithOrderKey, one keyed by document type
        /// key for patient viewers, and a list for viewers with neither key. Shown fills them, and
        /// removeViewerFromLists empties them during FormClosing.
        /// </summary>
        static Hashtable openedViewersOrder = new Hashtable();
        static Hashtable openedViewersPatient = new Hashtable();
        static List<ScanDocViewer> openedViewersOrphant = new List<ScanDocViewer>();
        /// <summary>
        /// These refer to ScanDocTypeHelper's tables, so bounds saved here are shared with any
        /// other code that uses those tables.
        /// </summary>
        public static Hashtable scanDocTypeToLocation = ScanDocTypeHelper.scanDocTypeToLocation;
        public static Hashtable scanDocTypeToSize = ScanDocTypeHelper.scanDocTypeToSize;

        #region Top
        /// <summary>
        /// Sets TopMost on every registered viewer; the orphan list is copied to an array first.
        /// </summary>
        public static void ToggleTopMost(bool topMost)
        {
            ScanDocViewer[] tempOrphants = openedViewersOrphant.ToArray();
            foreach(ScanDocViewer viewer in tempOrphants)
            {
                viewer.TopMost = topMost;
            }

            foreach (ScanDocViewer viewer in openedViewersOrder.Values)
            {
                viewer.TopMost = topMost;
            }

            foreach (ScanDocViewer viewer in openedViewersPatient.Values)
            {
                viewer.TopMost = topMost;
            }
        }

        /// <summary>
        /// Closes every registered viewer, using Invoke to run Close on the owning thread when
        /// called from another thread. Each close removes its viewer in FormClosing, which is why
        /// the orphans are walked over a copy.
        /// </summary>
        public static void ContextChanged()
        {
            ScanDocViewer[] tempOrphants = openedViewersOrphant.ToArray();
            foreach(ScanDocViewer viewer in tempOrphants)
            {
                if (viewer.InvokeRequired)
                {
                    viewer.Invoke((MethodInvoker)viewer.Close);
                }
                else
                {
                    viewer.Close();
                }
            }

            while (openedViewersOrder.Count > 0)
            {
                foreach (ScanDocViewer viewer in openedViewersOrder.Values)
                {
                    if (viewer.InvokeRequired)
                    {
                        viewer.Invoke((MethodInvoker)viewer.Close);
                    }
                    else
                    {
                        viewer.Close();
                    }
                    break;//cause the hashtable changed we need to re-eval the foreach.. but c# only allows one iteration until it changes or we would break..
                }
            }

            while (openedViewersPatient.Count > 0)
            {
                foreach (ScanDocViewer viewer in openedViewersPatient.Values)
                {
                    if (viewer.InvokeRequired)
                    {
                        viewer.Invoke((MethodInvoker)viewer.Close);
                    }
                    else
                    {
                        viewer.Close();
                    }
                    break;//cause the hashtable changed we need to re-eval the foreach.. but c# only allows one iteration until it changes or we would break..
                }
            }
        }

        /// <summary>
        /// Lets the registration in Shown run only once per viewer.
        /// </summary>
        bool firstTimeShown = true;
        #endregion
        private void ScanDocViewer_Shown(object sender, EventArgs e)
        {
            if (firstTimeShown)
            {
                firstTimeShown = false;
                #region Top
                // Only one viewer stays open per order and document type, or failing that per
                // patient and document type. A new viewer takes over the bounds of a visible older
                // one and then closes it. The older close normally runs removeViewerFromLists
                // before the new viewer is stored below.
                if (_OrderKey > 0)
                {
                    ScanDocTypeKey_WithOrderKey key = new ScanDocTypeKey_WithOrderKey(_OrderKey, _ScanDocTypeKey);
                    if (openedViewersOrder.ContainsKey(key))
                    {
                        if (((ScanDocViewer)openedViewersOrder[key]).Visible)
                        {
                            ((ScanDocViewer)sender).Location = ((ScanDocViewer)openedViewersOrder[key]).Location;
                            ((ScanDocViewer)sender).Size = ((ScanDocViewer)openedViewersOrder[key]).Size;
                        }
                        ((ScanDocViewer)openedViewersOrder[key]).Close();
                    }
                    openedViewersOrder[key] = this;
                }
                else if (_PersonKey > 0)
                {
                    if (openedViewersPatient.ContainsKey(_ScanDocTypeKey))
                    {
                        if (((ScanDocViewer)openedViewersPatient[_ScanDocTypeKey]).Visible)
                        {
                            ((ScanDocViewer)sender).Location = ((ScanDocViewer)openedViewersPatient[_ScanDocTypeKey]).Location;
                            ((ScanDocViewer)sender).Size = ((ScanDocViewer)openedViewersPatient[_ScanDocTypeKey]).Size;
                        }
                        ((ScanDocViewer)openedViewersPatient[_ScanDocTypeKey]).Close();
                    }
                    openedViewersPatient[_ScanDocTypeKey] = this;
                }
                else
                {
                    // A viewer with neither an order key nor a person key is not replaced by later
                    // viewers; it is simply added to the list.
                    openedViewersOrphant.Add(this);
                }

                // Raised only on the first show, after registration.
                if (ScanDocViewerShown != null)
                {
                    ScanDocViewerShown(sender, e);
                }
                #endregion
            }
        }
        #region Top
        /// <summary>
        /// True when the working area of any screen contains the point; Load uses it to skip a
        /// saved location that lies outside every working area.
        /// </summary>
        public static bool IsOnScreen(Point p)
        {
            Screen[] screens = Screen.AllScreens;
            foreach (Screen screen in screens)
            {
                if (screen.WorkingArea.Contains(p))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
}
