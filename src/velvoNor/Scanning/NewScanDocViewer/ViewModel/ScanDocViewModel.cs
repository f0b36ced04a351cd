/*
 * Backs a WPF scanned-document viewer. It builds study groups, each holding per-type page lists,
 * from either preview images or a scan document dataset, and it tracks which type list and which
 * page is shown. Two constructors wrap freshly scanned bitmaps or a PDF byte array as a single
 * preview list. The third turns dataset rows, including negative-key drafts, into StudyScanGroupVM
 * and ScanDocListByTypeVM objects that share one page cache. Checking a group or a type list
 * raises PropertyChanged, and the handlers here end in the SelectedScanDocListByType setter, which
 * loads pages, shows page 1 and applies a zoom. Filter state goes out through StudyFilterChanged
 * and ScanTypeFilterChanged, and the four page commands work from the 1-based
 * CurrentlyDisplayedPageNumber.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Data;
using Velneto.RISr2.velvoNor.Scanning.NewScanDocViewer.Model;
using ControlIntercept = Velneto.RISr2.velvoNor.ControlIntercept;
using Velneto.RISr2.velvoNor.ControlIntercept;
using System.IO;
using Velneto.RISr2.velvoNor.Utils;
using Velneto.RISr2.UI.Main_Components.DataWindowViewers;
using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.velvoNor.Login;
using System.Windows.Data;
using System.Windows;
using System.Windows.Forms;
using System.Drawing.Imaging;
using Velneto.RISr2.Lib;
using Velneto.RISr2.Logging;

namespace Velneto.RISr2.velvoNor.Scanning.NewScanDocViewer.ViewModel
{
    /// <summary>
    /// Raises PropertyChanged for each bindable property it owns and subscribes to events of the
    /// group and type view models it creates; Dispose releases only the pages of the currently
    /// selected type list.
    /// </summary>
    public class ScanDocViewModel : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Set only by the database constructor; when true and DisplaySpecificScanDocType finds the
        /// requested type, PagesDisplayed is set to false.
        /// </summary>
        private bool isPopupView = false;
        /// <summary>
        /// When true, checking a study group makes StudyScanGroup_PropertyChanged pick a type list
        /// to show; DisplaySpecificScanDocType clears it while it picks the type itself and sets it
        /// back to true at the end.
        /// </summary>
        private bool automaticPageDisplay = true;

        /// <summary>
        /// Page view models keyed by SCAN_DOCUMENT_KEY, filled by getScanDocListByType. An
        /// order-level document appears in the order group and in each study group of that order,
        /// and this cache makes all those lists hold the same DisplayedPageVM instance.
        /// DropCurrentPage removes the entry.
        /// </summary>
        private Dictionary<decimal, DisplayedPageVM> allPages = new Dictionary<decimal, DisplayedPageVM>();

        #region Interaction with the View

        public decimal PatientPersonKey { get; private set; }
        private string patientFullName;
        private string patientID;

        /// <summary>
        /// Built on each read from the fields set by setPatientDetails, as "LAST, FIRST: " followed
        /// by the ID after the configured mask; in the bitmap-only preview constructor both fields
        /// stay null, so the name part is empty.
        /// </summary>
        public string PatientIdentifier
        {
            get
            {
                return patientFullName + ": " +
                                                   MaskTextHelper.ApplyMask(GUIConfiguration.getInstance().IDMaskFormat, patientID);
            }
        }
        /// <summary>
        /// Kept as given: a RISContext, a PatientDetail dataset or null; setPatientDetails reads
        /// the key, name and ID from it.
        /// </summary>
        public object PatientDetails { get; private set; }

        public Velneto.RISr2.Datastore.WebReference.ScanDocumentList ScanDocList { get; private set; }
        public Velneto.RISr2.Datastore.WebReference.ScanDocumentDetail ScanDocDetail { get; private set; }
        public bool ViewOnly { get; set; } = false;

        private StudyScanGroupVM selectedStudyGroup;
        /// <summary>
        /// Set by StudyScanGroup_PropertyChanged when a group is checked and by the second preview
        /// constructor; ScanPrinted reads its ORDER_KEY and SPS_ID for non-patient-level lists.
        /// </summary>
        public StudyScanGroupVM SelectedStudyGroup
        {
            get { return selectedStudyGroup; }
            set
            {
                if (selectedStudyGroup != value)
                {
                    selectedStudyGroup = value;
                    NotifyPropertyChanged("SelectedStudyGroup");
                }
            }
        }

        private ScanDocListByTypeVM selectedScanDocListByType;
        /// <summary>
        /// Switching lists first releases the old list's pages, then loads the new list's pages,
        /// marks it checked and shows its first page as page 1. It applies the default zoom for
        /// images only and refreshes the page commands. A load failure is reported through
        /// ShowException, and the switch still goes ahead.
        /// </summary>
        public ScanDocListByTypeVM SelectedScanDocListByType
        {
            get { return selectedScanDocListByType; }
            set
            {
                // An equal value returns at once, with no reload and no notification.
                if (selectedScanDocListByType == value)
                {
                    return;
                }

                if (selectedScanDocListByType != null)
                {
                    // The list being left is released before the new one loads, so lists that are
                    // not selected have their pages released.
                    selectedScanDocListByType.ReleasePages();
                }

                try
                {
                    value.LoadPages();
                }
                catch (Exception e)
                {
                    ShowException.Invoke(null, "Failed to retreive scan document from server", "Can't display scan doc", e);
                }

                // Only set the SelectedScanDocListByType after loading the pages, else the binding causes exceptions with empty pages list!
                selectedScanDocListByType = value;

                // The field is assigned above before this flag is set, so if the flag change
                // reaches ScanDocListByType_PropertyChanged and calls this setter again, the
                // equality check at the top returns without reloading.
                selectedScanDocListByType.CheckedProperty = true;

                // Each selection restarts at the first page; the page number is 1-based, so index
                // 0 pairs with number 1.
                CurrentlyDisplayedPage = selectedScanDocListByType.Pages[0];
                CurrentlyDisplayedPageNumber = 1;

                // PDF pages skip the zoom lookup and keep the current fit mode and zoom.
                if (!CurrentlyDisplayedPage.IsPDF)
                {
                    SetDefaultZoomLevel();
                }
                NotifyPropertyChanged("SelectedScanDocListByType");
                RaiseCanExecuteNextPrevButtons();
            }
        }

        private DisplayedPageVM currentlyDisplayedPage;
        /// <summary>
        /// The page shown in the viewer. It is set together with CurrentlyDisplayedPageNumber,
        /// which stays one greater than this page's index in SelectedScanDocListByType.Pages. It is
        /// null after the only page of a list is dropped.
        /// </summary>
        public DisplayedPageVM CurrentlyDisplayedPage
        {
            get { return currentlyDisplayedPage; }
            set
            {
                if (currentlyDisplayedPage != value)
                {
                    currentlyDisplayedPage = value;
                    NotifyPropertyChanged("CurrentlyDisplayedPage");
                }
            }
        }

        private PageFitMode currentFitMode = PageFitMode.FULL_SIZE;
        /// <summary>
        /// Raises the change on every set, even when the value is unchanged; SetDefaultZoomLevel is
        /// the setter used in this class.
        /// </summary>
        public PageFitMode CurrentFitMode
        {
            get { return currentFitMode; }
            set
            {
                currentFitMode = value;
                NotifyPropertyChanged("CurrentFitMode");
            }
        }
        
        private double manualZoom = 1.0;

        /// <summary>
        /// A scale factor where 1.0 is full size; SetDefaultZoomLevel sets it together with the
        /// DEFAULT_ZOOM_LEVEL fit mode.
        /// </summary>
        public double ManualZoom
        {
            get { return manualZoom; }
            set
            {
                manualZoom = value;
                NotifyPropertyChanged("ManualZoom");
            }
        }
        /// <summary>
        /// Picks the fit mode and zoom for the selected type list. The DEFAULT_ZOOM column of the
        /// type's lookup row gives the starting value, and a user preference row whose
        /// SCAN_DOC_TYPE_NAME matches the type's name overrides it. It needs
        /// SelectedScanDocListByType set and a type key that exists in the lookup table.
        /// </summary>
        public void SetDefaultZoomLevel()
        {
            decimal selectedScanDocType = SelectedScanDocListByType.ScanDocTypeKey;
            UserPreferencesDS userPreferencesDS = UserPreferenceContainer.getInstance().getMyUserPreferencesDS();
            int defaultZoomVal = 100;
            ScanDocTypeDetail scanDocTypeDS = new ScanDocTypeDetail();
            // The lookup table is loaded into a fresh dataset on every call, not taken from the
            // static scanDocTypeDetailDS.
            Datastore.RISDataStore.getInstance().loadLookupTable(scanDocTypeDS);
            ScanDocTypeDetail.SCAN_DOC_TYPESRow scanDocRow = scanDocTypeDS.SCAN_DOC_TYPES.FindBySCAN_DOC_TYPE_KEY(selectedScanDocType);
            string scanDocTypeName = scanDocRow.SCAN_DOC_TYPE_NAME;
            string zoomVal = string.Empty;
            // A null DEFAULT_ZOOM makes Convert.ToInt32 throw on DBNull; the catch leaves zoomVal
            // empty, which ends in FULL_SIZE unless a user preference supplies a value.
            try
            {
                defaultZoomVal = Convert.ToInt32(scanDocRow[scanDocTypeDS.SCAN_DOC_TYPES.DEFAULT_ZOOMColumn]);
                zoomVal = defaultZoomVal.ToString();
            }
            catch
            {
                defaultZoomVal = 100;
            }
            if (userPreferencesDS.ScanDevice != null)
            {
                // Preferences match by type name, not by key; when several rows match, the first
                // one wins.
                IEnumerable<string> userDefaultZooms = userPreferencesDS.ScanDevice.Where(scanDoc => !scanDoc.IsSCAN_DOC_TYPE_NAMENull() && scanDoc.SCAN_DOC_TYPE_NAME.Equals(scanDocTypeName)).Select(scanDoc => scanDoc.DEFAULT_ZOOM);
                if (userDefaultZooms.Count() > 0)
                {
                    zoomVal = userDefaultZooms.First();
                }
            }
            // int.TryParse overwrites defaultZoomVal. An integer preference is a percentage; for
            // example "150" gives ManualZoom 1.5. "Fit To Width" and "Fit To Screen" pick those
            // modes. With no preference, the type's default zoom is used when set. Any other text,
            // or no preference and no type default (zoomVal empty), gives FULL_SIZE.
            if (int.TryParse(zoomVal, out defaultZoomVal)) // it's an integer value
            {
                CurrentFitMode = PageFitMode.DEFAULT_ZOOM_LEVEL;
                ManualZoom = defaultZoomVal / 100.0; // syntax of the ManualZoom is not in percentage!
            }
            else // it's a text value
            {
                switch (zoomVal)
                {
                    case "Fit To Width":
                        CurrentFitMode = PageFitMode.FIT_TO_WIDTH;
                        break;
                    case "Fit To Screen":
                        CurrentFitMode = PageFitMode.FIT_TO_PAGE;
                        break;
                    default:
                        CurrentFitMode = PageFitMode.FULL_SIZE;
                        break;
                }
            }
        }
        private int _currentlyDisplayedPageNumber = 0;
        /// <summary>
        /// The 1-based position of the shown page in SelectedScanDocListByType.Pages, or 0 when
        /// nothing is shown. Each set, even to the same value, refreshes the page command states.
        /// </summary>
        public int CurrentlyDisplayedPageNumber
        {
            get { return _currentlyDisplayedPageNumber; }
            set
            {
                _currentlyDisplayedPageNumber = value;
                NotifyPropertyChanged("CurrentlyDisplayedPageNumber");
                RaiseCanExecuteNextPrevButtons();
            }
        }

        private bool historyDisplayed = false;
        /// <summary>
        /// Cleared by the IsPreviewMode setter in preview mode, and set by
        /// DisplaySpecificScanDocType when no page ends up shown.
        /// </summary>
        public bool HistoryDisplayed
        {
            get { return historyDisplayed; }
            set
            {
                historyDisplayed = value;
                NotifyPropertyChanged("HistoryDisplayed");
            }
        }

        private bool pagesDisplayed = false;
        /// <summary>
        /// DisplaySpecificScanDocType sets it to true when the type is not found or sits at patient
        /// level, and to false whenever a type is found in the popup view.
        /// </summary>
        public bool PagesDisplayed
        {
            get
            {
                return pagesDisplayed;
            }
            set
            {
                pagesDisplayed = value;
                NotifyPropertyChanged("PagesDisplayed");
            }
        }

        private bool inPaintMode = false;
        public bool InPaintMode
        {
            get
            {
                return inPaintMode;
            }
            set
            {
                inPaintMode = value;
                NotifyPropertyChanged("InPaintMode");
            }
        }

        /// <summary>
        /// Looked up for the current user on every read, under the delete-from-database permission
        /// key; nothing here caches the result.
        /// </summary>
        public AuthLevelEnum DeleteImagesAuthorization
        {
            get { return AuthorizationManager.GetAuthLevelCurrentUser("UI.Misc.Scanning.ScanningForm.DeleteScanFromDatabase"); }
        }

        private bool _showPatientScans = false;
        /// <summary>
        /// Shows or hides every patient-level type list through IsVisible and leaves order and
        /// study lists alone. It loops over ScanDocListByType, so that collection must already be
        /// built.
        /// </summary>
        public bool ShowPatientScans
        {
            get { return _showPatientScans; }
            set
            {
                _showPatientScans = value;
                foreach (ScanDocListByTypeVM scanDocType in ScanDocListByType)
                {
                    if (scanDocType.ScanLevel == StudyLevelType.PATIENT)
                    {
                        scanDocType.IsVisible = _showPatientScans;
                    }
                }
                NotifyPropertyChanged("ShowPatientScans");
            }
        }

        #endregion
        /// <summary>
        /// The order the viewer was opened for; GoBackToSubjectStudies acts on it only when it is
        /// greater than zero.
        /// </summary>
        public decimal SubjectOrderKey
        {
            get;
            private set;
        }
        /// <summary>
        /// Study IDs of the subject order; GoBackToSubjectStudies targets one specific study only
        /// when this holds exactly one ID.
        /// </summary>
        public List<decimal> SubjectSPSIDs
        {
            get;
            private set;
        }
        /// <summary>
        /// Body part keys wrapped in commas, such as ",12,34," for keys 12 and 34, so each key sits
        /// between two commas; a bare "," means none. It is sent as the body part filter when
        /// SameBodyPartChecked is set.
        /// </summary>
        public string SubjectBodyParts
        {
            get;
            set;
        } = ",";

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion // INotifyPropertyChanged Members

        #region OpenFromPreview changes

        private bool _isPreviewMode = false;

        /// <summary>
        /// True for the two preview constructors. The setter also hides the history panel in
        /// preview mode, and DropCurrentPage uses this flag to discard pages from the preview
        /// instead of deleting them in the database.
        /// </summary>
        public bool IsPreviewMode
        {
            get => _isPreviewMode;
            private set
            {
                _isPreviewMode = value;
                HistoryDisplayed = !_isPreviewMode;
                NotifyPropertyChanged("IsPreviewMode");
            }
        }

        private bool isExternal = false;
        public bool IsExternal
        {
            get => isExternal;
            set
            {
                isExternal = value;
                NotifyPropertyChanged("IsExternal");
            }
        }

        /// <summary>
        /// Preview of images not tied to a patient or order. A list of bitmaps becomes one JPEG
        /// page each, a byte array becomes a single PDF page, and any other object adds no page.
        /// The single ScanDocListByTypeVM is selected directly, and StudiesList and
        /// ScanDocListByType stay null.
        /// </summary>
        public ScanDocViewModel(object allImages)
        {
            IsPreviewMode = true;

            initializeFirstPrevButtons();

            ObservableCollection<DisplayedPageVM> Pages = new ObservableCollection<DisplayedPageVM>();

            if (allImages is List<System.Drawing.Bitmap>)
            {

                foreach (System.Drawing.Bitmap image in allImages as List<System.Drawing.Bitmap>)
                {
                    DisplayedPageVM page = new DisplayedPageVM();

                    page.ScanDate = DateTime.Now;

                    using (MemoryStream ms = new MemoryStream())
                    {
                        // Each bitmap is re-encoded as JPEG. MemoryStream.ToArray returns a new
                        // array on each call, so the edited and original contents start equal but
                        // are separate arrays, and an edit to one leaves the other intact for
                        // ScanReverted.
                        image.Save(ms, ImageFormat.Jpeg);
                        page.EditedScanImageContents = ms.ToArray();
                        page.OriginalImageContents = ms.ToArray();
                        page.IsPDF = false;
                        Pages.Add(page);

                    }
                }
            }
            else if (allImages is byte[])
            {
                DisplayedPageVM page = new DisplayedPageVM();
                page.ScanPDFContents = allImages as byte[];
                page.IsPDF = true;
                Pages.Add(page);
            }
            ObservableCollection<ScanDocListByTypeVM> patientLevelScanDocListByType = new ObservableCollection<ScanDocListByTypeVM>();
            ScanDocListByTypeVM s = new ScanDocListByTypeVM();
            s.Pages = Pages;
            patientLevelScanDocListByType.Add(s);
            SelectedScanDocListByType = patientLevelScanDocListByType[0];
        }

        #endregion Open From Preview Changes

        #region Open From Database changes
        public ObservableCollection<StudyScanGroupVM> _studiesList;
        public ObservableCollection<ScanDocListByTypeVM> _scanDocListByType;

        public ObservableCollection<StudyScanGroupVM> StudiesList
        {
            get { return _studiesList; }
            set
            {
                _studiesList = value;
                NotifyPropertyChanged("StudiesList");
            }
        }

        public ICollectionView StudiesListView { get; set; }

        public ObservableCollection<ScanDocListByTypeVM> ScanDocListByType
        {
            get { return _scanDocListByType; }
            set
            {
                _scanDocListByType = value;
                NotifyPropertyChanged("ScanDocListByType");
            }
        }

        public bool PatientScanExists
        {
            get { return ScanDocListByType != null && ScanDocListByType.Where(s => s.ScanLevel == StudyLevelType.PATIENT).Count() > 0; }
        }

        /// <summary>
        /// Preview of a new scan for a known patient and order. Pages are built as in the bitmap
        /// preview, wrapped in one type list under one study group keyed by orderKey and sPSID, and
        /// wired to the same drop and filter handlers as in the database path. That group and that
        /// list are then selected.
        /// </summary>
        public ScanDocViewModel(object patientDetails, object allImages, decimal orderKey, decimal sPSID, string _docType, string _documentDescription, decimal _scanDocTypeKey)
        {
            IsPreviewMode = true;
            PatientDetails = patientDetails;
            setPatientDetails(patientDetails);
            initializeFirstPrevButtons();
            ObservableCollection<StudyScanGroupVM> scanDocGroups = new ObservableCollection<StudyScanGroupVM>();
            StudyScanGroupVM previewScanDocGroup = new StudyScanGroupVM();
            scanDocGroups.Add(previewScanDocGroup);
            previewScanDocGroup.ORDER_KEY = orderKey;
            previewScanDocGroup.SPS_ID = sPSID;

            ObservableCollection<DisplayedPageVM> Pages = new ObservableCollection<DisplayedPageVM>();

            if (allImages is List<System.Drawing.Bitmap>)
            {

                foreach (System.Drawing.Bitmap image in allImages as List<System.Drawing.Bitmap>)
                {
                    DisplayedPageVM page = new DisplayedPageVM();

                    page.ScanDate = DateTime.Now;

                    using (MemoryStream ms = new MemoryStream())
                    {
                        image.Save(ms, ImageFormat.Jpeg);
                        page.EditedScanImageContents = ms.ToArray();
                        page.OriginalImageContents = ms.ToArray();
                        // The description becomes an image page's comment only when it differs
                        // from the type name, so text that just repeats the type is left out; the
                        // PDF page below takes the description as it is.
                        page.ScanComment = (_docType.Equals(_documentDescription) ? string.Empty : _documentDescription);
                        page.IsPDF = false;
                        Pages.Add(page);

                    }
                }
            }
            else if (allImages is byte[])
            {
                DisplayedPageVM page = new DisplayedPageVM();
                page.ScanDate = DateTime.Now;
                page.ScanPDFContents = allImages as byte[];
                page.ScanComment = _documentDescription;
                page.IsPDF = true;
                Pages.Add(page);
            }

            ObservableCollection<ScanDocListByTypeVM> scanDocListByType = new ObservableCollection<ScanDocListByTypeVM>();
            ScanDocListByTypeVM s = new ScanDocListByTypeVM();
            s.Pages = Pages;
            foreach (DisplayedPageVM page in s.Pages)
            {
                // Page drop events go to the list's handler, and the list's drop and filter events
                // are wired to the group's handlers further down.
                page.PageDropped += s.Page_PageDropped;
            }
            s.ScanDocTypeName = _docType;
            s.ScanDocTypeKey = _scanDocTypeKey;
            
            scanDocListByType.Add(s);

            previewScanDocGroup.AttachedScanDocListByTypes = scanDocListByType;
            foreach (ScanDocListByTypeVM scanDocTypeInGroup in previewScanDocGroup.AttachedScanDocListByTypes)
            {
                scanDocTypeInGroup.ScanDocListByTypePageDropped += previewScanDocGroup.ScanDocType_ScanDocListByTypePageDropped;
                scanDocTypeInGroup.ScanDocListByTypeFilterStatusChanged += previewScanDocGroup.ScanDocType_ScanDocListByTypeFilterStatusChanged;
            }

            

            StudiesList = scanDocGroups;
            // The default collection view is sorted by the group's RelevantDate, newest first.
            StudiesListView = CollectionViewSource.GetDefaultView(StudiesList);
            StudiesListView.SortDescriptions.Add(new SortDescription("RelevantDate", ListSortDirection.Descending));
            StudiesListView.Refresh();

            ScanDocListByType = scanDocListByType;
            SelectedStudyGroup = previewScanDocGroup;
            // Selection runs last, once the list and group exist; the SelectedScanDocListByType
            // setter loads the pages and shows page 1.
            SelectedScanDocListByType = scanDocListByType[0];
        }

        /// <summary>
        /// Reads the person key, display name and patient ID from a RISContext or a PatientDetail
        /// dataset; null or any other type leaves them unset. For PatientDetail it uses the first
        /// PERSON row and the first PATIENT_ID_LIST row.
        /// </summary>
        private void setPatientDetails(object patientDetails)
        {
            if (patientDetails != null)
            {
                if (patientDetails is RISContext)
                {
                    PatientPersonKey = ((RISContext)patientDetails).PatientPK;
                    patientFullName = ((RISContext)patientDetails).PatientFullName;
                    patientID = ((RISContext)patientDetails).PatientID;
                }
                else if (patientDetails is PatientDetail)
                {
                    PatientDetail.PERSONRow p = ((PatientDetail)patientDetails).PERSON[0];
                    PatientPersonKey = p.PERSON_KEY;
                    // The name has the form "LAST, FIRST". A null last name gives only the first
                    // name, and a null first name leaves "LAST, ".
                    patientFullName = (!p.IsLAST_NAMENull() ? p.LAST_NAME + ", " : string.Empty) + (!p.IsFIRST_NAMENull() ? p.FIRST_NAME : string.Empty);
                    patientID = ((PatientDetail)patientDetails).PATIENT_ID_LIST[0].PATIENT_ID;

                }
            }
        }
        /// <summary>
        /// Database path. It first adds group rows to VWSCANDOCEXTRA for drafts, then turns each
        /// VWSCANDOCEXTRA row into a StudyScanGroupVM holding the documents of its order and study
        /// grouped by type. It appends the patient-level type lists and, outside preview mode,
        /// builds the modality and study name filters. IsPreviewMode is not set here and keeps its
        /// false default. Nothing is selected; GoBackToSubjectStudies and
        /// DisplaySpecificScanDocType do that.
        /// </summary>
        public ScanDocViewModel(object patientDetails, ScanDocumentList sdList, ScanDocumentDetail sdDetail, decimal subjectOrderKey,
            List<decimal> subjectSPSIDs, List<decimal> subjectBodyParts, bool openAsPopup, OrderDetail orderDetail = null, SPSDetail spsDetail = null)
        {
            PatientDetails = patientDetails;
            setPatientDetails(patientDetails);
            isPopupView = openAsPopup;
            
            SubjectOrderKey = subjectOrderKey;
            SubjectSPSIDs = subjectSPSIDs;

            string bodyPartsString = ",";
            foreach (decimal bodyPart in subjectBodyParts)
            {
                bodyPartsString += bodyPart + ",";
            }
            SubjectBodyParts = bodyPartsString;

            initializeFirstPrevButtons();
            ObservableCollection<StudyScanGroupVM> scanDocGroups = new ObservableCollection<StudyScanGroupVM>();
            ScanDocList = sdList;
            ScanDocDetail = sdDetail;
            ObservableCollection<ScanDocListByTypeVM> scanDocListByType = new ObservableCollection<ScanDocListByTypeVM>();
            // Draft documents are rows that are not deleted, have a negative SCAN_DOCUMENT_KEY and
            // have an ORDER_KEY; they may lack a group row in VWSCANDOCEXTRA, and the loop below
            // builds one.
            IEnumerable<DataRow> draftScanDocs = ScanDocList.SCAN_DOCUMENT.AsEnumerable().Where(draftScanDoc => draftScanDoc.RowState != DataRowState.Deleted && draftScanDoc.Field<decimal>("SCAN_DOCUMENT_KEY") < 0 && !draftScanDoc.IsNull("ORDER_KEY"));
            SPSCodes spsCodes = new SPSCodes();
            spsCodes = (SPSCodes)Datastore.RISDataStore.getInstance().getLookupTable(spsCodes.DataSetName);
            // If no group row has the draft's order, a row is added. If rows exist and the draft
            // has an SPS_ID, a row is added only when none of them has that SPS_ID. If rows exist
            // and the draft has no SPS_ID, nothing is added; the document still appears in those
            // groups, because their filter below also takes rows with a null SPS_ID.
            foreach (ScanDocumentList.SCAN_DOCUMENTRow draftRow in draftScanDocs)
            {
                IEnumerable<DataRow> sameOrderRows = ScanDocList.VWSCANDOCEXTRA.AsEnumerable().Where(scanDocGroupRow => !(scanDocGroupRow as ScanDocumentList.VWSCANDOCEXTRARow).IsORDER_KEYNull() && (scanDocGroupRow as ScanDocumentList.VWSCANDOCEXTRARow).ORDER_KEY == draftRow.ORDER_KEY);
                IEnumerable<DataRow> sameOrderSameStudyRows = null;
                bool isImportedStudy = draftRow.Table.Columns.Contains("GridSource") && draftRow["GridSource"].Equals("R");
                bool addDraftToGroup = false;

                if (sameOrderRows.Count() == 0)
                {
                    addDraftToGroup = true;
                }
                else if (!draftRow.IsSPS_IDNull())
                {
                    if (!isImportedStudy)
                    {
                        sameOrderSameStudyRows = sameOrderRows.Where(sameOrderRow => !(sameOrderRow as ScanDocumentList.VWSCANDOCEXTRARow).IsSPS_IDNull() && (sameOrderRow as ScanDocumentList.VWSCANDOCEXTRARow).SPS_ID == draftRow.SPS_ID);
                    }
                    else
                    {
                        sameOrderSameStudyRows = sameOrderRows.Where(sameOrderRow => !(sameOrderRow as ScanDocumentList.VWSCANDOCEXTRARow).IsSPS_IDNull() && (sameOrderRow as ScanDocumentList.VWSCANDOCEXTRARow).SPS_ID == draftRow.SPS_ID);
                    }

                    if (sameOrderSameStudyRows.Count() == 0)
                    {
                        addDraftToGroup = true;
                    }
                    else
                    {
                        continue;
                    }
                }

                if (addDraftToGroup)
                {
                    // The row is only created here and joins the table at InsertAt below, so a
                    // continue before that point leaves the table unchanged.
                    ScanDocumentList.VWSCANDOCEXTRARow newRow = ScanDocList.VWSCANDOCEXTRA.NewVWSCANDOCEXTRARow();
                    newRow.ORDER_KEY = draftRow.ORDER_KEY;

                    if (!draftRow.IsSPS_IDNull())
                    {
                        if (!isImportedStudy)
                        {
                            newRow.SPS_ID = draftRow.SPS_ID;
                        }
                        else
                        {
                            newRow.SPS_ID = draftRow.SPS_ID;
                            }
                    }
                    else
                    {
                        newRow.SetSPS_IDNull();
                    }

                    // Each added row gets the same translated placeholder status.
                    newRow.STATUS = ControlIntercept.GUIIntercept.ApplyTranslation("Status N/A");

                    // GridSource decides the naming. "I" looks up an imported study, any other
                    // non-empty value looks up a reviewed study, and a missing column or empty
                    // value falls to the order or SPS naming below. Each lookup must find exactly
                    // one row, or the draft is skipped.
                    if (draftRow.Table.Columns.Contains("GridSource") && !draftRow["GridSource"].ToString().Equals(string.Empty))
                    {
                        if (draftRow["GridSource"].ToString().Equals("I"))
                        {
                            // With orderDetail null, the null-conditional yields null, which sends
                            // the draft to the skip branch.
                            DataRow[] orderImportStudyRow = orderDetail?.IMPORTED_STUDY.Select(string.Format("SPS_ID = {0}", draftRow.SPS_ID), "SPS_ID", DataViewRowState.CurrentRows);
                            if (orderImportStudyRow != null && orderImportStudyRow.Length == 1)
                            {
                                OrderDetail.IMPORTED_STUDYRow importedStudyRow = orderImportStudyRow[0] as OrderDetail.IMPORTED_STUDYRow;
                                // A missing performed date is stored as DateTime.MaxValue.
                                newRow.STUDY_RELEVANT_TIME = !importedStudyRow.IsPERFORMED_DATENull() ? importedStudyRow.PERFORMED_DATE : DateTime.MaxValue;
                                if (!importedStudyRow.IsSPS_CODE_KEYNull())
                                {
                                    SPSCodes.SPS_CODERow spsCodeRow = spsCodes.SPS_CODE.FindBySPS_CODE_KEY(importedStudyRow.SPS_CODE_KEY);
                                    newRow.STUDY_NAME = ControlIntercept.GUIIntercept.ApplyTranslation("New Import Study") + " " + spsCodeRow.DESCRIPTION;
                                }
                                else
                                {
                                    newRow.STUDY_NAME = ControlIntercept.GUIIntercept.ApplyTranslation("New Import Study") + " " + ControlIntercept.GUIIntercept.ApplyTranslation("N/A");
                                    }
                            }
                            else
                            {
                                continue;
                            }
                        }
                        else
                        {
                            // The filter uses the draft's SPS_ID divided by 1000, so 12000 gives
                            // "SPS_ID = 12"; a reviewed study's time is always DateTime.MaxValue.
                            DataRow[] orderReviewStudyRow = orderDetail?.REVIEWED_STUDY.Select(string.Format("SPS_ID = {0}", draftRow.SPS_ID / 1000), "SPS_ID", DataViewRowState.CurrentRows);
                            if (orderReviewStudyRow != null && orderReviewStudyRow.Length == 1)
                            {
                                OrderDetail.REVIEWED_STUDYRow reviewStudyRow = orderReviewStudyRow[0] as OrderDetail.REVIEWED_STUDYRow;
                                newRow.STUDY_RELEVANT_TIME = DateTime.MaxValue;
                                if (!reviewStudyRow.IsSPS_CODE_KEYNull())
                                {
                                    SPSCodes.SPS_CODERow spsCodeRow = spsCodes.SPS_CODE.FindBySPS_CODE_KEY(reviewStudyRow.SPS_CODE_KEY);                                                                        
                                    newRow.STUDY_NAME = ControlIntercept.GUIIntercept.ApplyTranslation("New Review Study") + " " + spsCodeRow.DESCRIPTION;
                                }
                                else
                                {
                                    newRow.STUDY_NAME = ControlIntercept.GUIIntercept.ApplyTranslation("New Review Study") + " " + ControlIntercept.GUIIntercept.ApplyTranslation("N/A");
                                    }
                            }
                            else
                            {
                                continue;
                            }
                        }
                    }


                else
                    {
                        // Without an SPS_ID the group is order level: it is named "Current Order"
                        // for a positive ORDER_KEY and "New Order" for a zero or negative one.
                        if (newRow.IsSPS_IDNull())
                        {
                            if (!newRow.IsORDER_KEYNull() && newRow.ORDER_KEY > 0)
                            {
                                newRow.STUDY_NAME = GUIIntercept.ApplyTranslation("Current Order");
                            }
                            else
                            {
                                newRow.STUDY_NAME = ControlIntercept.GUIIntercept.ApplyTranslation("New Order");
                            }
                        }
                        else
                        {
                            // With an SPS_ID the name comes from the SPS code of the matching SPS
                            // row, and a missing spsDetail or anything but one match skips the
                            // draft. With no SPS code the name is "N/A" and STUDY_RELEVANT_TIME
                            // stays unset.
                            DataRow[] spsRow = spsDetail?.SPS.Select(string.Format("SPS_ID = {0}", newRow.SPS_ID), "SPS_ID");
                            if (spsRow != null && spsRow.Length == 1)
                            {
                                SPSDetail.SPSRow sps = spsRow[0] as SPSDetail.SPSRow;
                                if (!sps.IsSPS_CODE_KEYNull())
                                {
                                    SPSCodes.SPS_CODERow spsCodeRow = spsCodes.SPS_CODE.FindBySPS_CODE_KEY(sps.SPS_CODE_KEY);
                                    newRow.STUDY_NAME = spsCodeRow.DESCRIPTION;
                                    newRow.STUDY_RELEVANT_TIME = !sps.IsSTART_DATETIMENull() ? sps.START_DATETIME : DateTime.MaxValue;
                                }
                                else
                                {
                                    newRow.STUDY_NAME = ControlIntercept.GUIIntercept.ApplyTranslation("N/A");
                                }
                            }
                            else
                            {
                                continue;
                            }
                        }
                    }

                    // Inserting at index 0 puts added rows ahead of the server rows; the sorted
                    // view built later sets the display order.
                    ScanDocList.VWSCANDOCEXTRA.Rows.InsertAt(newRow, 0);
                }
            }

            // Each group subscribes to this view model's PropertyChanged and StudyFilterChanged,
            // and this view model to the group's PropertyChanged, before it is known whether the
            // group keeps any type lists.
            foreach (DataRow row in ScanDocList.VWSCANDOCEXTRA.Rows)
            {
                StudyScanGroupVM s = new StudyScanGroupVM(ScanDocList, row as ScanDocumentList.VWSCANDOCEXTRARow);
                s.PropertyChanged += (StudyScanGroup_PropertyChanged);
                this.PropertyChanged += s.StudyScanGroupVM_PropertyChanged;
                this.StudyFilterChanged += s.ScanDocViewModel_StudyFilterChanged;
                decimal? SPS_ID = s.SPS_ID;
                decimal? ORDER_KEY = s.ORDER_KEY;
                IEnumerable<DataRow> filteredScanDocList;
                ObservableCollection<ScanDocListByTypeVM> newCollection = new ObservableCollection<ScanDocListByTypeVM>();

                // An order-only group gets the order's documents that have no SPS_ID. A study
                // group gets the order's documents with its own SPS_ID plus those with none, so
                // order-level documents show in every group of their order and share page objects
                // through allPages.
                if (!SPS_ID.HasValue)
                {
                    filteredScanDocList = ScanDocList.SCAN_DOCUMENT.AsEnumerable().Where(scanDoc => scanDoc.RowState != DataRowState.Deleted && !scanDoc.IsNull("ORDER_KEY") && scanDoc.Field<decimal>("ORDER_KEY") == ORDER_KEY &&
                        scanDoc.IsNull("SPS_ID"));
                    newCollection = getScanDocListByType(filteredScanDocList);
                }
                else
                {
                    filteredScanDocList = ScanDocList.SCAN_DOCUMENT.AsEnumerable().Where(scanDoc => scanDoc.RowState != DataRowState.Deleted && !scanDoc.IsNull("ORDER_KEY") && scanDoc.Field<decimal>("ORDER_KEY") == ORDER_KEY &&
                        (scanDoc.IsNull("SPS_ID") || scanDoc.Field<decimal>("SPS_ID") == SPS_ID));
                    ObservableCollection<ScanDocListByTypeVM> orderAndStudyCollection = getScanDocListByType(filteredScanDocList);
                    foreach (ScanDocListByTypeVM collectionVM in orderAndStudyCollection)
                    {
                        newCollection.Add(collectionVM);
                    }
                }

                // A group with no type list, because it has no documents or only hidden types, is
                // left out of StudiesList.
                if (newCollection.Count > 0)
                {
                    s.AttachedScanDocListByTypes = newCollection;
                    foreach (ScanDocListByTypeVM scanDocTypeInGroup in s.AttachedScanDocListByTypes)
                    {
                        scanDocTypeInGroup.ScanDocListByTypePageDropped += s.ScanDocType_ScanDocListByTypePageDropped;
                        scanDocTypeInGroup.ScanDocListByTypeFilterStatusChanged += s.ScanDocType_ScanDocListByTypeFilterStatusChanged;
                    }

                    foreach (ScanDocListByTypeVM vm in newCollection)
                    {
                        scanDocListByType.Add(vm);
                    }
                    scanDocGroups.Add(s);
                }
            }
            StudiesList = scanDocGroups;
            StudiesListView = CollectionViewSource.GetDefaultView(StudiesList);
            StudiesListView.SortDescriptions.Add(new SortDescription("RelevantDate", ListSortDirection.Descending));
            StudiesListView.Refresh();            

            // Patient-level documents have neither ORDER_KEY nor SPS_ID; their type lists go after
            // all order and study lists.
            IEnumerable<DataRow> patientLevelScan = ScanDocList.SCAN_DOCUMENT.AsEnumerable().Where(scanDoc => scanDoc.RowState != DataRowState.Deleted && scanDoc.IsNull("ORDER_KEY") && scanDoc.IsNull("SPS_ID"));
            ObservableCollection<ScanDocListByTypeVM> patientLevelScanDocListByType = getScanDocListByType(patientLevelScan, true);
            foreach (ScanDocListByTypeVM patientScanDocListByTypeVM in patientLevelScanDocListByType)
            {
                scanDocListByType.Add(patientScanDocListByTypeVM);
            }

            // Assigned after all lists are added, so its change notification is raised once.
            ScanDocListByType = scanDocListByType;
            if (!IsPreviewMode)
            {
                initializeModalityTypeComboBoxFilter();
                initializeStudyTypeComboBoxFilter();
            }
        }

        
        #endregion // Open From Database changes
        /// <summary>
        /// Each StudyScanGroupVM subscribes to StudyFilterChanged, and each ScanDocListByTypeVM
        /// built in getScanDocListByType subscribes to ScanTypeFilterChanged.
        /// </summary>
        public event ScanTypeFilterChangedEventHandler ScanTypeFilterChanged;
        public event StudyFilterChangedEventHandler StudyFilterChanged;

        public ObservableCollection<CombobBoxItem> ModalityTypes { get; set; }
        public ICollectionView ModalityTypesView { get; set; }

        /// <summary>
        /// Pipe-delimited set of checked modality names, starting as "|"; each change goes out
        /// through StudyFilterChanged before the property notification.
        /// </summary>
        public string SelectedModalityTypes
        {
            get { return selectedModalityTypes; }
            set
            {
                selectedModalityTypes = value;
                NotifyStudyFilterChanged();
                NotifyPropertyChanged("SelectedModalityTypes");
            }
        }

        public ObservableCollection<CombobBoxItem> StudyNames { get; set; }
        public ICollectionView StudyNamesView { get; set; }

        public string SelectedStudyNames
        {
            get { return selectedStudyNames; }
            set
            {
                selectedStudyNames = value;
                NotifyStudyFilterChanged();
                NotifyPropertyChanged("SelectedStudyNames");
            }
        }

        /// <summary>
        /// Both sets start as a lone "|" so each name can be appended as "name|" after a pipe, as
        /// in "|CT|MR|", and removed by replacing "|name|" with "|".
        /// </summary>
        private string selectedModalityTypes = "|";
        private string selectedStudyNames = "|";
        /// <summary>
        /// Builds one checkbox item per distinct non-empty ModalityType across StudiesList, and
        /// each item reports its check changes here; the view lists checked items first, then sorts
        /// by name.
        /// </summary>
        private void initializeModalityTypeComboBoxFilter()
        {
            ModalityTypes = new ObservableCollection<CombobBoxItem>();
            HashSet<string> added = new HashSet<string>();
            foreach (StudyScanGroupVM studyGroup in StudiesList)
            {
                if (!studyGroup.ModalityType.Equals(string.Empty) && added.Add(studyGroup.ModalityType))
                {
                    CombobBoxItem modalityItem = new CombobBoxItem(studyGroup.ModalityType);
                    modalityItem.CheckedChange += ModalityTypeItem_CheckedChange;
                    ModalityTypes.Add(modalityItem);
                }
            }
            ModalityTypesView = CollectionViewSource.GetDefaultView(ModalityTypes);
            ModalityTypesView.SortDescriptions.Add(new SortDescription("Check", ListSortDirection.Descending));
            ModalityTypesView.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
        }

        /// <summary>
        /// A group's StudyName may hold several names separated by "|". Each trimmed name gets one
        /// item, and the HashSet drops duplicates across groups.
        /// </summary>
        private void initializeStudyTypeComboBoxFilter()
        {
            StudyNames = new ObservableCollection<CombobBoxItem>();
            HashSet<string> added = new HashSet<string>();
            foreach (StudyScanGroupVM studyGroup in StudiesList)
            {
                string[] splitStudyNames = studyGroup.StudyName.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string studyName in splitStudyNames)
                {
                    if (!studyGroup.StudyName.Equals(string.Empty) && added.Add(studyName.Trim()))
                    {
                        CombobBoxItem studyNameItem = new CombobBoxItem(studyName.Trim());
                        studyNameItem.CheckedChange += StudyNameItem_CheckedChange;
                        StudyNames.Add(studyNameItem);
                    }
                }
            }
            StudyNamesView = CollectionViewSource.GetDefaultView(StudyNames);
            StudyNamesView.SortDescriptions.Add(new SortDescription("Check", ListSortDirection.Descending));
            StudyNamesView.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
        }

        /// <summary>
        /// With "|CT|", checking "MR" gives "|CT|MR|"; unchecking "CT" then replaces "|CT|" with
        /// "|", giving "|MR|". Each assignment goes through the setter and raises
        /// StudyFilterChanged.
        /// </summary>
        private void ModalityTypeItem_CheckedChange(object subject)
        {
            if ((subject as CombobBoxItem).Check)
            {
                SelectedModalityTypes = SelectedModalityTypes + (subject as CombobBoxItem).Name + "|";
            }
            else
            {
                string toRemove = "|" + (subject as CombobBoxItem).Name + "|";
                SelectedModalityTypes = SelectedModalityTypes.Replace(toRemove, "|");
            }
        }
        /// <summary>
        /// Same pipe-set handling as ModalityTypeItem_CheckedChange, applied to SelectedStudyNames.
        /// </summary>
        private void StudyNameItem_CheckedChange(object subject)
        {
            if ((subject as CombobBoxItem).Check)
            {
                SelectedStudyNames = SelectedStudyNames + (subject as CombobBoxItem).Name + "|";
            }
            else
            {
                string toRemove = "|" + (subject as CombobBoxItem).Name + "|";
                SelectedStudyNames = SelectedStudyNames.Replace(toRemove, "|");
            }
        }
        private bool _sameScanDocTypeChecked = false;
        /// <summary>
        /// Each set sends ScanTypeFilterChanged; when true it reads
        /// SelectedScanDocListByType.ScanDocTypeKey, so a list must be selected by then.
        /// </summary>
        public bool SameScanDocTypeChecked
        {
            get { return _sameScanDocTypeChecked; }
            set
            {
                _sameScanDocTypeChecked = value;
                NotifyScanTypeFilterChanged();
                NotifyPropertyChanged("SameScanDocTypeChecked");
            }
        }

        private bool _sameBodyPartChecked = false;
        /// <summary>
        /// Decides whether StudyFilterChanged carries SubjectBodyParts or a bare ",".
        /// </summary>
        public bool SameBodyPartChecked
        {
            get { return _sameBodyPartChecked; }
            set
            {
                _sameBodyPartChecked = value;
                NotifyStudyFilterChanged();
                NotifyPropertyChanged("SameBodyPartChecked");
            }
        }

        /// <summary>
        /// When SameBodyPartChecked is false the body part argument is ",", the same value
        /// SubjectBodyParts holds when no body parts were passed.
        /// </summary>
        private void NotifyStudyFilterChanged()
        {
            StudyFilterChanged?.Invoke(SameBodyPartChecked ? SubjectBodyParts : ",", SelectedModalityTypes, SelectedStudyNames);
        }

        /// <summary>
        /// Sends key 0 when SameScanDocTypeChecked is false, with ShowPatientScans as the second
        /// argument.
        /// </summary>
        private void NotifyScanTypeFilterChanged()
        {
            ScanTypeFilterChanged?.Invoke(SameScanDocTypeChecked ? SelectedScanDocListByType.ScanDocTypeKey : 0, ShowPatientScans);
        }

        /// <summary>
        /// Pairs each navigation action with its can-execute check. Each constructor calls this
        /// before any selection, because the selection setter and RaiseCanExecuteNextPrevButtons
        /// use these commands.
        /// </summary>
        private void initializeFirstPrevButtons()
        {
            this.FirstPageCommand = new NextPrevButtonsCommand(() => this.OnFirstPageClicked(), () => this.CanClickFirstPage());
            this.PrevPageCommand = new NextPrevButtonsCommand(() => this.OnPrevPageClicked(), () => this.CanClickPrevPage());
            this.NextPageCommand = new NextPrevButtonsCommand(() => this.OnNextPageClicked(), () => this.CanClickNextPage());
            this.LastPageCommand = new NextPrevButtonsCommand(() => this.OnLastPageClicked(), () => this.CanClickLastPage());
        }

        /// <summary>
        /// Groups the given rows by SCAN_DOC_TYPE_KEY into one ScanDocListByTypeVM per type and
        /// skips types hidden from the current user. With patientLevel false only rows with an
        /// ORDER_KEY count; with true, only rows with neither ORDER_KEY nor SPS_ID. Pages are
        /// reused from allPages by document key. Each list subscribes to ScanTypeFilterChanged, and
        /// its PropertyChanged is handled here.
        /// </summary>
        private ObservableCollection<ScanDocListByTypeVM> getScanDocListByType(IEnumerable<DataRow> filteredScanDocList, bool patientLevel = false)
        {
            IEnumerable<decimal> scanDocRowsByType = filteredScanDocList.Select(scanDocRow => scanDocRow.Field<decimal>("SCAN_DOC_TYPE_KEY")).Distinct();
            ObservableCollection<ScanDocListByTypeVM> newCollection = new ObservableCollection<ScanDocListByTypeVM>();

            foreach (decimal scanDocRowByType in scanDocRowsByType)
            {
                // Hidden types get no list at all; any other authorization level still builds one.
                AuthLevelEnum auth = ScanningController.GetAuthorizationOfScanDocType(scanDocRowByType);

                if (auth == AuthLevelEnum.Hidden)
                {
                    continue;
                }

                int count = 0;
                DateTime scannedDate = DateTime.MinValue;

                IEnumerable<DataRow> scanDocRowsFilteredByType;
                if (!patientLevel)
                {
                    count = filteredScanDocList.Where(scanDocRow => scanDocRow.Field<decimal>("SCAN_DOC_TYPE_KEY") == scanDocRowByType && !scanDocRow.IsNull("ORDER_KEY")).Count();
                    // The list's date is the newest SCANNED_DATE among its rows, found by sorting
                    // in descending order and taking the first.
                    scannedDate = (DateTime)filteredScanDocList.Where(scanDocRow => scanDocRow.Field<decimal>("SCAN_DOC_TYPE_KEY") == scanDocRowByType && !scanDocRow.IsNull("ORDER_KEY")).OrderByDescending(row => (DateTime)row["SCANNED_DATE"]).First()["SCANNED_DATE"];
                    scanDocRowsFilteredByType = filteredScanDocList.Where(scanDocRow => scanDocRow.Field<decimal>("SCAN_DOC_TYPE_KEY") == scanDocRowByType && !scanDocRow.IsNull("ORDER_KEY"));
                }
                else
                {
                    count = filteredScanDocList.Where(scanDocRow => scanDocRow.Field<decimal>("SCAN_DOC_TYPE_KEY") == scanDocRowByType && scanDocRow.IsNull("ORDER_KEY") && scanDocRow.IsNull("SPS_ID")).Count();
                    scannedDate = (DateTime)filteredScanDocList.Where(scanDocRow => scanDocRow.Field<decimal>("SCAN_DOC_TYPE_KEY") == scanDocRowByType && scanDocRow.IsNull("ORDER_KEY") && scanDocRow.IsNull("SPS_ID")).OrderByDescending(row => (DateTime)row["SCANNED_DATE"]).First()["SCANNED_DATE"];
                    scanDocRowsFilteredByType = filteredScanDocList.Where(scanDocRow => scanDocRow.Field<decimal>("SCAN_DOC_TYPE_KEY") == scanDocRowByType && scanDocRow.IsNull("ORDER_KEY") && scanDocRow.IsNull("SPS_ID"));
                }

                ObservableCollection<DisplayedPageVM> Pages = new ObservableCollection<DisplayedPageVM>();

                // The level starts as PATIENT and each row overwrites it: ORDER for a row with
                // ORDER_KEY, STUDY if that row also has SPS_ID. The last row decides, so a study
                // row followed by an order-only row gives ORDER.
                StudyLevelType scanDocTypeLevel = StudyLevelType.PATIENT;
                foreach (DataRow scanDocRow in scanDocRowsFilteredByType)
                {
                    DisplayedPageVM page = null;

                    // The first use of a document key creates its page and caches it; later groups
                    // reuse the cached page.
                    if (!allPages.ContainsKey((scanDocRow as ScanDocumentList.SCAN_DOCUMENTRow).SCAN_DOCUMENT_KEY))
                    {
                        page = new DisplayedPageVM(scanDocRow as ScanDocumentList.SCAN_DOCUMENTRow, ScanDocDetail);
                        allPages.Add(page.ScanDocKey, page);
                    }
                    else
                    {
                        page = allPages[(scanDocRow as ScanDocumentList.SCAN_DOCUMENTRow).SCAN_DOCUMENT_KEY];
                    }

                    Pages.Add(page);
                    if (!(scanDocRow as ScanDocumentList.SCAN_DOCUMENTRow).IsORDER_KEYNull())
                    {
                        scanDocTypeLevel = StudyLevelType.ORDER;
                        if (!(scanDocRow as ScanDocumentList.SCAN_DOCUMENTRow).IsSPS_IDNull())
                        {
                            scanDocTypeLevel = StudyLevelType.STUDY;
                        }
                    }
                }

                ScanDocListByTypeVM vm = new ScanDocListByTypeVM(scanDocRowByType, scannedDate, Pages);
                vm.ScanLevel = scanDocTypeLevel;
                vm.PropertyChanged += ScanDocListByType_PropertyChanged;
                ScanTypeFilterChanged += vm.ScanDocViewModel_ScanTypeFilterChanged;
                newCollection.Add(vm);
            }

            return newCollection;
        }

        /// <summary>
        /// A change to any property except IsVisible on a checked list makes that list the
        /// selection. IsVisible changes come from ShowPatientScans and group checks and are
        /// ignored, so they do not reselect a list.
        /// </summary>
        private void ScanDocListByType_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "IsVisible")
            {
                ScanDocListByTypeVM scanDocTypeVM = sender as ScanDocListByTypeVM;
                if (scanDocTypeVM.CheckedProperty)
                {
                    SelectedScanDocListByType = scanDocTypeVM;
                }
            }
        }

        /// <summary>
        /// Reacts only to CheckedProperty. On a check with automaticPageDisplay on, it picks a list
        /// of the group in this order: the same type as the shown list (only if a page is shown),
        /// the configured scanned order document type, then any list, each of which must pass its
        /// filter. The group is then selected, and its lists are shown or hidden to match the check
        /// state.
        /// </summary>
        private void StudyScanGroup_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CheckedProperty")
            {
                StudyScanGroupVM studyGroup = sender as StudyScanGroupVM;
                ScanDocListByTypeVM pageDisplayedVM = null;
                if (studyGroup.CheckedProperty)
                {
                    if (automaticPageDisplay)
                    {
                        if (CurrentlyDisplayedPage != null)
                        {
                            IEnumerable<ScanDocListByTypeVM> sameScanDocTypeList = studyGroup.AttachedScanDocListByTypes.Where(scanDocTypeFromSelectedGroup => scanDocTypeFromSelectedGroup.ScanDocTypeKey == SelectedScanDocListByType.ScanDocTypeKey && scanDocTypeFromSelectedGroup.PassFilter);
                            if (sameScanDocTypeList.Count() > 0)
                            {
                                pageDisplayedVM = sameScanDocTypeList.First();
                            }
                        }
                        if (pageDisplayedVM == null)
                        {
                            IEnumerable<ScanDocListByTypeVM> defaultPageList = studyGroup.AttachedScanDocListByTypes.Where(scanDocTypeFromSelectedGroup => scanDocTypeFromSelectedGroup.ScanDocTypeKey == GUIConfiguration.getInstance().ScannedOrderDocumentTypeKey && scanDocTypeFromSelectedGroup.PassFilter);
                            if (defaultPageList.Count() > 0)
                            {
                                pageDisplayedVM = defaultPageList.First();
                            }
                            else
                            {
                                IEnumerable<ScanDocListByTypeVM> firstPageList = studyGroup.AttachedScanDocListByTypes.Where(scanDocTypeFromSelectedGroup => scanDocTypeFromSelectedGroup.PassFilter);
                                if (firstPageList.Count() > 0)
                                {
                                    pageDisplayedVM = firstPageList.First();
                                }
                            }
                        }
                    }

                    // Checking a group always selects it; when no list was picked, the shown list
                    // stays as it was.
                    SelectedStudyGroup = studyGroup;
                    if (pageDisplayedVM != null)
                    {
                        SelectedScanDocListByType = pageDisplayedVM;
                    }
                }

                // Unchecking a group hides all its lists without changing the selection.
                foreach (ScanDocListByTypeVM scanDocTypeVM in studyGroup.AttachedScanDocListByTypes)
                {
                    scanDocTypeVM.IsVisible = studyGroup.CheckedProperty;
                }
            }
        }
        /// <summary>
        /// Each group built in the database constructor also listens to this event.
        /// </summary>
        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        /// <summary>
        /// Checks a study group of SubjectOrderKey: the group with the subject SPS_ID when
        /// SubjectSPSIDs holds exactly one entry that matches, otherwise the first group of the
        /// order. Checking the group leads to StudyScanGroup_PropertyChanged when the group raises
        /// the change. Nothing happens for a key of zero or less or when no group matches.
        /// </summary>
        public void GoBackToSubjectStudies()
        {
            if (SubjectOrderKey > 0)
            {
                IEnumerable<StudyScanGroupVM> subjectStudies = StudiesList.Where(study => study.ORDER_KEY == SubjectOrderKey);
                if (subjectStudies.Count() > 0)
                {
                    if (SubjectSPSIDs.Count == 1)
                    {
                        IEnumerable<StudyScanGroupVM> specificStudy = subjectStudies.Where(subjectStudy => subjectStudy.SPS_ID != null && subjectStudy.SPS_ID == SubjectSPSIDs[0]);
                        if (specificStudy.Count() > 0)
                        {
                            specificStudy.First().CheckedProperty = true;
                            return;
                        }
                    }

                    subjectStudies.First().CheckedProperty = true;
                }
            }
        }
        /// <summary>
        /// Finds the group for the given study or order and shows a type list in it, falling back
        /// to patient-level lists, then sets which panels are shown. automaticPageDisplay stays off
        /// during the search, so checking a group does not pick its own list, except when no type
        /// key is given.
        /// </summary>
        public void DisplaySpecificScanDocType(decimal orderKey, decimal SPSId, decimal scanDocTypeKey)
        {
            automaticPageDisplay = false;
            IEnumerable<StudyScanGroupVM> specificStudies = null;
            bool specificScanDocFound = false;

            // Lookup order: a group with SPS_ID equal to SPSId; failing that, any group of the
            // order when SPSId is 0, otherwise the order's group without an SPS_ID. For example,
            // SPSId 5 with no group for 5 falls back to the order-only group.
            if (SPSId != 0)
            {
                specificStudies = StudiesList.Where(study => study.SPS_ID == SPSId);
            }
            if (specificStudies == null || specificStudies.Count() == 0)
            {
                if (orderKey != 0)
                {
                    if (SPSId == 0)
                    {
                        specificStudies = StudiesList.Where(study => study.ORDER_KEY == orderKey);
                    }
                    else
                    {
                        specificStudies = StudiesList.Where(study => study.ORDER_KEY == orderKey && study.SPS_ID == null);
                    }
                }
            }

            if (specificStudies != null && specificStudies.Count() > 0)
            {
                if (scanDocTypeKey > 0)
                {
                    specificStudies.First().CheckedProperty = true;
                    IEnumerable<ScanDocListByTypeVM> specificScanDoc = specificStudies.First().AttachedScanDocListByTypes.Where(scanDocTypeFromList => scanDocTypeFromList.ScanDocTypeKey == scanDocTypeKey);
                    if (specificScanDoc.Count() > 0)
                    {
                        specificScanDocFound = true;
                        specificScanDoc.First().CheckedProperty = true;
                    }
                }
                else
                {
                    // With no type key the group's own automatic pick is used, so the flag is on
                    // only around this check.
                    automaticPageDisplay = true;
                    specificStudies.First().CheckedProperty = true;
                    automaticPageDisplay = false;
                }
            }

            // A type not found in the group, or with no group found, is looked up among the
            // patient-level lists; a match there also turns ShowPatientScans on.
            if (!specificScanDocFound && scanDocTypeKey > 0)
            {
                IEnumerable<ScanDocListByTypeVM> patientLevelScanDocType = ScanDocListByType.Where(scanDocTypeFromList => scanDocTypeFromList.ScanDocTypeKey == scanDocTypeKey && scanDocTypeFromList.ScanLevel == StudyLevelType.PATIENT);
                if (patientLevelScanDocType.Count() > 0) // the specific doc type is at patient level
                {
                    ShowPatientScans = true;
                    PagesDisplayed = true; // to free the right screen real estate needed 4 patinet lvl scans
                    patientLevelScanDocType.First().CheckedProperty = true;
                    specificScanDocFound = true;
                }
            }

            if (specificScanDocFound)
            {
                if (isPopupView)// if we're in the popup view we want the history to not be displayed and instead the pages control to take up the whole thing
                {
                    PagesDisplayed = false;
                }
            }
            else
            {
                PagesDisplayed = true;
            }

            // history is only staying displayed if we didn't find a specific scan type.  if we did, show the pages instead of the history
            HistoryDisplayed = CurrentlyDisplayedPage == null;
            automaticPageDisplay = true;
        }

        /// <summary>
        /// DropCurrentPage raises ShowMessageBox without a null check and reads the answer from its
        /// out parameter; the SelectedScanDocListByType setter raises ShowException the same way.
        /// </summary>
        public event ShowMessageBoxEventHandler ShowMessageBox;
        public event ShowExceptionEventHandler ShowException;
        public event ScanDiscardedEventHandler ScanDiscarded;

        /// <summary>
        /// Logs a print of the shown page with its type name, comment, printer and patient. Order
        /// and SPS keys are passed only for order and study lists, and zero keys are passed as
        /// null.
        /// </summary>
        public void ScanPrinted(object sender, EventArgs e, string PrinterName)
        {
            decimal? orderKey = null;
            decimal? spsKey = null;
            if (SelectedScanDocListByType.ScanLevel != StudyLevelType.PATIENT)
            {
                if (SelectedStudyGroup.ORDER_KEY != 0)
                {
                    orderKey = SelectedStudyGroup.ORDER_KEY;
                }
                if (SelectedStudyGroup.SPS_ID != null && SelectedStudyGroup.SPS_ID != 0)
                {
                    spsKey = SelectedStudyGroup.SPS_ID;
                }
            }

            Datastore.RISDataStore.getInstance().logScannedDocPrint(SelectedScanDocListByType.ScanDocTypeName, CurrentlyDisplayedPage.ScanComment == null ? string.Empty : CurrentlyDisplayedPage.ScanComment,
                PrinterName, PatientPersonKey, null, orderKey, spsKey, null);
            Logger.Log(103389, PrinterName);
        }
        /// <summary>
        /// Restores an image page by copying its original bytes into the edited contents and
        /// clearing IsDirty; PDF pages are left alone. ToArray makes a fresh copy, so later edits
        /// leave the original intact.
        /// </summary>
        public void ScanReverted(object sender, EventArgs e)
        {
            if (!CurrentlyDisplayedPage.IsPDF)
            {
                CurrentlyDisplayedPage.EditedScanImageContents = CurrentlyDisplayedPage.OriginalImageContents.ToArray<byte>();
                CurrentlyDisplayedPage.IsDirty = false;
            }
        }

        /// <summary>
        /// Acts on the shown page after a Yes answer. In preview mode a Yes on the last page raises
        /// ScanDiscarded and returns; otherwise the page is only dropped from the preview. Outside
        /// preview mode a saved document is deleted through the data store and its row is marked
        /// Deleted, while a draft has its rows removed from both datasets. In both modes the
        /// display moves to a neighbouring page, RemovePage is called and the cache entry is
        /// removed.
        /// </summary>
        public void DropCurrentPage(object sender, EventArgs e)
        {
            bool discardingLastPage = false;
            string message = string.Empty;
            bool deleting = false;
            if (IsPreviewMode)
            {
                #region Preview Mode

                if (SelectedScanDocListByType.Pages.Count > 1)
                {
                    message = GUIIntercept.ApplyTranslation("Are you sure you want to discard the current page?");
                }
                else
                {
                    message = GUIIntercept.ApplyTranslation("Discarding the last page will close the preview window and discard the entire scan. Continue?");
                    discardingLastPage = true;
                }

                DialogResult Result;
                ShowMessageBox(this, message, "Drop Page", MessageBoxButtons.YesNo, MessageBoxIcon.Question, out Result);

                if (Result == DialogResult.Yes)
                {
                    if (discardingLastPage)
                    {
                        ScanDiscarded?.Invoke(this, null);
                        return;
                    }
                }
                else
                {
                    return;
                }

                #endregion
            }
            else
            {
                #region
                deleting = true;
                message = "Are you sure you want to mark this Scan Document as deleted in the database?\r\n" +
                    "If you fully understand the implications of this action, click Yes.";

                DialogResult Result;
                ShowMessageBox(this, message, "Delete Scan Document?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, out Result);
                if (Result != DialogResult.Yes)
                {
                    return;
                }
                #endregion

            }
            // The number is 1-based, so the page being dropped sits at index number - 1, and the
            // display moves before removal. With three pages, dropping page 2 goes back to page 1;
            // dropping page 1 shows Pages[1] while the number stays 1.
            DisplayedPageVM pageBeingDeleted = SelectedScanDocListByType.Pages[CurrentlyDisplayedPageNumber - 1];
            if (SelectedScanDocListByType.Pages.Count > 1)
            {
                if (CurrentlyDisplayedPageNumber > 1)
                {
                    this.OnPrevPageClicked();
                }
                else
                {
                    CurrentlyDisplayedPage = SelectedScanDocListByType.Pages[CurrentlyDisplayedPageNumber];
                }
            }
            else
            {
                // Dropping the only page leaves nothing shown and page number 0.
                CurrentlyDisplayedPage = null;
                CurrentlyDisplayedPageNumber = 0;
            }

            if (deleting && ScanDocList != null)
            {
                List<ScanDocumentList.SCAN_DOCUMENTRow> draftScanDocsToDelete = new List<ScanDocumentList.SCAN_DOCUMENTRow>();
                foreach (ScanDocumentList.SCAN_DOCUMENTRow scanDocRow in ScanDocList.SCAN_DOCUMENT.Rows)
                {
                    // Only the first matching row is handled; the break ends the scan once it is
                    // found.
                    if (scanDocRow.RowState != DataRowState.Deleted && pageBeingDeleted.ScanDocKey == scanDocRow.SCAN_DOCUMENT_KEY)
                    {
                        // A positive key is a saved document, so the data store deletes it and the
                        // row is marked Deleted; any other key is a draft, whose rows are taken
                        // out of both datasets below.
                        if (pageBeingDeleted.ScanDocKey > 0)
                        {
                            if (scanDocRow.IsDESCRIPTIONNull())
                            {
                                RISDataStore.getInstance().deleteScanDocument(scanDocRow.PERSON_KEY, scanDocRow.SCAN_DOCUMENT_KEY, "");
                            }
                            else
                            {
                                RISDataStore.getInstance().deleteScanDocument(scanDocRow.PERSON_KEY, scanDocRow.SCAN_DOCUMENT_KEY, scanDocRow.DESCRIPTION);
                            }

                            scanDocRow.Delete();
                        }
                        else
                        {
                            draftScanDocsToDelete.Add(scanDocRow);
                        }
                        break;
                    }
                }

                if (draftScanDocsToDelete.Count > 0)
                {
                    foreach (ScanDocumentList.SCAN_DOCUMENTRow scanDocRow in draftScanDocsToDelete)
                    {
                        ScanDocList.SCAN_DOCUMENT.Rows.Remove(scanDocRow);
                    }

                    // Detail rows are gathered first and removed after the loop, because removing
                    // rows while a foreach walks the same collection invalidates its enumerator.
                    List<ScanDocumentDetail.SCAN_DOCUMENTRow> scanDocDataForDeletedDraftScan = new List<ScanDocumentDetail.SCAN_DOCUMENTRow>();
                    foreach (ScanDocumentDetail.SCAN_DOCUMENTRow scanDocRow in ScanDocDetail.SCAN_DOCUMENT.Rows)
                    {
                        if (scanDocRow.RowState != DataRowState.Deleted && pageBeingDeleted.ScanDocKey == scanDocRow.SCAN_DOCUMENT_KEY)
                        {
                            scanDocDataForDeletedDraftScan.Add(scanDocRow);
                        }
                    }
                    foreach (ScanDocumentDetail.SCAN_DOCUMENTRow scanDocRow in scanDocDataForDeletedDraftScan)
                    {
                        ScanDocDetail.SCAN_DOCUMENT.Rows.Remove(scanDocRow);
                    }
                }
            }

            allPages.Remove(pageBeingDeleted.ScanDocKey);
            pageBeingDeleted.RemovePage();
            // If the selected list has no pages after RemovePage, it is taken out of
            // ScanDocListByType, while SelectedScanDocListByType still refers to it.
            if (SelectedScanDocListByType.Pages.Count == 0)
            {
                ScanDocListByType.Remove(SelectedScanDocListByType);
            }
            // A static event tells other listeners about the deletion, and the page commands are
            // refreshed because the page count changed.
            StaticEvents.NotifyScanDocViewerImageDeleted(this, null);
            RaiseCanExecuteNextPrevButtons();
        }

        /// <summary>
        /// Stores the window's position and size per shown type key in ScanDocTypeHelper's two
        /// static tables and replaces any earlier entry for that key. The sender must be a WPF
        /// Window, and its double coordinates are truncated to int.
        /// </summary>
        public void ViewerClosing(object sender, EventArgs e)
        {
            // sender is the Window calling the viewer
            if (SelectedScanDocListByType != null)
            {
                if (ScanDocTypeHelper.scanDocTypeToLocation.Contains(SelectedScanDocListByType.ScanDocTypeKey))
                {
                    ScanDocTypeHelper.scanDocTypeToLocation[SelectedScanDocListByType.ScanDocTypeKey] = new System.Drawing.Point((int)(sender as Window).Left, (int)(sender as Window).Top);
                    ScanDocTypeHelper.scanDocTypeToSize[SelectedScanDocListByType.ScanDocTypeKey] = new System.Drawing.Size((int)(sender as System.Windows.Window).Width, (int)(sender as System.Windows.Window).Height);
                }
                else
                {
                    ScanDocTypeHelper.scanDocTypeToLocation.Add(SelectedScanDocListByType.ScanDocTypeKey, new System.Drawing.Point((int)(sender as System.Windows.Window).Left, (int)(sender as System.Windows.Window).Top));
                    ScanDocTypeHelper.scanDocTypeToSize.Add(SelectedScanDocListByType.ScanDocTypeKey, new System.Drawing.Size((int)(sender as System.Windows.Window).Width, (int)(sender as System.Windows.Window).Height));
                }
            }
        }

        /// <summary>
        /// The selection setter releases each list it leaves, so only the selected list's pages are
        /// released here.
        /// </summary>
        public void Dispose()
        {
            SelectedScanDocListByType?.ReleasePages();
        }

        /// <summary>
        /// Read from the data store once, when the class is first initialised; SetDefaultZoomLevel
        /// loads its own copy instead.
        /// </summary>
        public static ScanDocTypeDetail scanDocTypeDetailDS = (ScanDocTypeDetail)RISDataStore.getInstance().getLookupTable("ScanDocTypeDetail");

        // defining buttons for navigation by page inside list of thumbnails  ||<  <  >  >|
        public NextPrevButtonsCommand FirstPageCommand { get; set; }
        public NextPrevButtonsCommand PrevPageCommand { get; set; }
        public NextPrevButtonsCommand NextPageCommand { get; set; }
        public NextPrevButtonsCommand LastPageCommand { get; set; }

        /// <summary>
        /// Command states may be refreshed from a non-UI thread. When the main shell reports
        /// InvokeRequired, the refresh runs on its thread through Invoke, which waits for it to
        /// finish.
        /// </summary>
        private void RaiseCanExecuteNextPrevButtons()
        {
            if (GlobalEventHandler.GetGUIShell().InvokeRequired)
            {
                GlobalEventHandler.GetGUIShell().Invoke((MethodInvoker)delegate
                {
                    NextPageCommand.RaiseCanExecuteChanged();
                    FirstPageCommand.RaiseCanExecuteChanged();
                    PrevPageCommand.RaiseCanExecuteChanged();
                    LastPageCommand.RaiseCanExecuteChanged();
                });
            }
            else
            {
                NextPageCommand.RaiseCanExecuteChanged();
                FirstPageCommand.RaiseCanExecuteChanged();
                PrevPageCommand.RaiseCanExecuteChanged();
                LastPageCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Each navigation handler keeps the page number equal to the shown index plus one.
        /// </summary>
        private void OnFirstPageClicked()
        {
            CurrentlyDisplayedPage = SelectedScanDocListByType.Pages[0];
            CurrentlyDisplayedPageNumber = 1;
        }

        /// <summary>
        /// First and Last are enabled only when the list has more than one page and the shown page
        /// is not already the first or the last.
        /// </summary>
        private bool CanClickFirstPage()
        {
            return SelectedScanDocListByType == null ? false : SelectedScanDocListByType.Pages.Count > 1 && CurrentlyDisplayedPageNumber > 1;
        }

        /// <summary>
        /// From page 3, the number drops to 2 and Pages[1], the second page, is shown.
        /// </summary>
        private void OnPrevPageClicked()
        {
            CurrentlyDisplayedPageNumber--;
            CurrentlyDisplayedPage = SelectedScanDocListByType.Pages[CurrentlyDisplayedPageNumber - 1];
        }

        /// <summary>
        /// Prev depends only on the number and does not check for a selected list.
        /// </summary>
        private bool CanClickPrevPage()
        {
            return CurrentlyDisplayedPageNumber > 1;
        }

        /// <summary>
        /// From page 2, the old number 2 is the index of the next page, so Pages[2], the third
        /// page, is shown and the number becomes 3.
        /// </summary>
        private void OnNextPageClicked()
        {
            CurrentlyDisplayedPage = SelectedScanDocListByType.Pages[CurrentlyDisplayedPageNumber];
            CurrentlyDisplayedPageNumber++;
        }

        /// <summary>
        /// Next is enabled while the number is below the page count, for example on page 2 of 3.
        /// </summary>
        private bool CanClickNextPage()
        {
            return SelectedScanDocListByType == null ? false : CurrentlyDisplayedPageNumber < SelectedScanDocListByType.Pages.Count;
        }

        /// <summary>
        /// With four pages this shows Pages[3] as number 4.
        /// </summary>
        private void OnLastPageClicked()
        {
            CurrentlyDisplayedPage = SelectedScanDocListByType.Pages[SelectedScanDocListByType.Pages.Count - 1];
            CurrentlyDisplayedPageNumber = SelectedScanDocListByType.Pages.Count;
        }

        private bool CanClickLastPage()
        {
            return SelectedScanDocListByType == null ? false : CurrentlyDisplayedPageNumber < SelectedScanDocListByType.Pages.Count && SelectedScanDocListByType.Pages.Count > 1;
        }
    }
}
