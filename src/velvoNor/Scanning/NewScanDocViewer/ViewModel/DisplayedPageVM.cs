using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;

namespace Velneto.RISr2.velvoNor.Scanning.NewScanDocViewer.ViewModel
{
    /// <summary>
    /// One page (one scan document) of the viewer. A preview page holds its contents from the
    /// start; a page of the patient's history is read from the ScanDocumentDetail (drafts) or the
    /// server when its list is loaded, and released again when another list is selected.
    /// </summary>
    public class DisplayedPageVM : INotifyPropertyChanged
    {
        private readonly ScanDocumentList.SCAN_DOCUMENTRow scanDocRow;
        private readonly ScanDocumentDetail scanDocDetail;

        public event PropertyChangedEventHandler PropertyChanged;
        public event PageDroppedEventHandler PageDropped;

        public DisplayedPageVM()
        {
        }

        public DisplayedPageVM(ScanDocumentList.SCAN_DOCUMENTRow row, ScanDocumentDetail sdDetail)
        {
            scanDocRow = row;
            scanDocDetail = sdDetail;
            ScanDocKey = row.SCAN_DOCUMENT_KEY;
            ScanDate = row.SCANNED_DATE;
            ScanComment = row.IsDESCRIPTIONNull() ? string.Empty : row.DESCRIPTION;
            IsPDF = row.DOC_EXTENSION != null && row.DOC_EXTENSION.ToLower() == "pdf";
        }

        public decimal ScanDocKey { get; private set; }
        public DateTime ScanDate { get; set; }
        public string ScanComment { get; set; }
        public bool IsPDF { get; set; }
        public bool IsDirty { get; set; }
        public byte[] OriginalImageContents { get; set; }
        public byte[] ScanPDFContents { get; set; }

        private byte[] editedScanImageContents;
        public byte[] EditedScanImageContents
        {
            get { return editedScanImageContents; }
            set
            {
                editedScanImageContents = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("EditedScanImageContents"));
            }
        }

        /// <summary>
        /// Reads the contents of a history page: a draft's from the detail dataset, a stored
        /// document's from the server.
        /// </summary>
        internal void LoadContents()
        {
            if (scanDocRow == null || (IsPDF ? ScanPDFContents : OriginalImageContents) != null)
            {
                return;
            }
            ScanDocumentDetail.SCAN_DOCUMENTRow detailRow = scanDocDetail?.SCAN_DOCUMENT.Rows.Cast<ScanDocumentDetail.SCAN_DOCUMENTRow>()
                .FirstOrDefault(r => r.RowState != DataRowState.Deleted && r.SCAN_DOCUMENT_KEY == ScanDocKey);
            if (detailRow == null || detailRow.IsCONTENTSNull())
            {
                detailRow = RISDataStore.getInstance().getScanDocument(scanDocRow.PERSON_KEY, ScanDocKey).SCAN_DOCUMENT[0];
            }
            if (IsPDF)
            {
                ScanPDFContents = detailRow.CONTENTS;
            }
            else
            {
                OriginalImageContents = detailRow.CONTENTS;
                EditedScanImageContents = detailRow.CONTENTS.ToArray();
            }
        }

        internal void ReleaseContents()
        {
            if (scanDocRow == null)
            {
                return;
            }
            ScanPDFContents = null;
            OriginalImageContents = null;
            EditedScanImageContents = null;
            IsDirty = false;
        }

        public void RemovePage()
        {
            PageDropped?.Invoke(this);
        }
    }
}
