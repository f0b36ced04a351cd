using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.velvoNor.Scanning.NewScanDocViewer.Model;

namespace Velneto.RISr2.velvoNor.Scanning.NewScanDocViewer.ViewModel
{
    /// <summary>
    /// The pages of one scan document type within a study group (or at patient level).
    /// </summary>
    public class ScanDocListByTypeVM : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public event ScanDocListByTypePageDroppedEventHandler ScanDocListByTypePageDropped;
        public event ScanDocListByTypeFilterStatusChangedEventHandler ScanDocListByTypeFilterStatusChanged;

        /// <summary>
        /// An empty list with no type key, no name and no page subscriptions.
        /// </summary>
        public ScanDocListByTypeVM()
        {
            Pages = new ObservableCollection<DisplayedPageVM>();
        }

        public ScanDocListByTypeVM(decimal scanDocTypeKey, DateTime scannedDate, ObservableCollection<DisplayedPageVM> pages)
        {
            ScanDocTypeKey = scanDocTypeKey;
            ScannedDate = scannedDate;
            Pages = pages;
            // Only the pages present now are subscribed; pages added to Pages later raise no drop
            // here.
            foreach (DisplayedPageVM page in Pages)
            {
                page.PageDropped += Page_PageDropped;
            }
            // An unknown type key gives an empty name rather than an error.
            ScanDocTypeDetail.SCAN_DOC_TYPESRow typeRow = ScanDocViewModel.scanDocTypeDetailDS.SCAN_DOC_TYPES.FindBySCAN_DOC_TYPE_KEY(scanDocTypeKey);
            ScanDocTypeName = typeRow == null ? string.Empty : typeRow.SCAN_DOC_TYPE_NAME;
        }

        public ObservableCollection<DisplayedPageVM> Pages { get; set; }
        public string ScanDocTypeName { get; set; }
        public decimal ScanDocTypeKey { get; set; }
        /// <summary>Newest SCANNED_DATE of the pages.</summary>
        public DateTime ScannedDate { get; private set; }
        public StudyLevelType ScanLevel { get; set; }

        private bool isVisible = false;
        public bool IsVisible
        {
            get { return isVisible; }
            set
            {
                // Notifies on every set, even when the value is unchanged, unlike CheckedProperty.
                isVisible = value;
                NotifyPropertyChanged("IsVisible");
            }
        }

        private bool checkedProperty = false;
        public bool CheckedProperty
        {
            get { return checkedProperty; }
            set
            {
                if (checkedProperty == value)
                {
                    return;
                }
                checkedProperty = value;
                NotifyPropertyChanged("CheckedProperty");
            }
        }

        private bool passFilter = true;
        /// <summary>False while the "same document type" filter names another type.</summary>
        public bool PassFilter
        {
            get { return passFilter; }
            private set
            {
                // Notifies on every set, even when the value is unchanged.
                passFilter = value;
                NotifyPropertyChanged("PassFilter");
            }
        }

        public void LoadPages()
        {
            foreach (DisplayedPageVM page in Pages)
            {
                page.LoadContents();
            }
        }

        public void ReleasePages()
        {
            foreach (DisplayedPageVM page in Pages)
            {
                page.ReleaseContents();
            }
        }

        public void Page_PageDropped(DisplayedPageVM page)
        {
            // Only a page still in this list raises the event, so a second drop of the same page
            // is ignored.
            if (Pages.Remove(page))
            {
                ScanDocListByTypePageDropped?.Invoke(this);
            }
        }

        /// <summary>
        /// A type key of 0 clears the filter. Patient-level lists are shown only with the patient
        /// scans.
        /// </summary>
        public void ScanDocViewModel_ScanTypeFilterChanged(decimal scanDocTypeKey, bool patientScans)
        {
            // A filter key of 0 or this list's own key passes; any other key hides the list.
            PassFilter = scanDocTypeKey == 0 || scanDocTypeKey == ScanDocTypeKey;
            // The visibility of study-level lists is not changed here.
            if (ScanLevel == StudyLevelType.PATIENT)
            {
                IsVisible = patientScans;
            }
            // Raised on every filter change, whether or not this list's state changed.
            ScanDocListByTypeFilterStatusChanged?.Invoke(this);
        }

        private void NotifyPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
