using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Velneto.RISr2.Datastore.WebReference;

namespace Velneto.RISr2.velvoNor.Scanning.NewScanDocViewer.ViewModel
{
    /// <summary>
    /// One order or study of the patient's scan history (one VWSCANDOCEXTRA row) with its lists of
    /// scans by document type.
    /// </summary>
    public class StudyScanGroupVM : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private bool studyFilterPass = true;

        public StudyScanGroupVM()
        {
            AttachedScanDocListByTypes = new ObservableCollection<ScanDocListByTypeVM>();
            StudyName = string.Empty;
            ModalityType = string.Empty;
            BodyParts = string.Empty;
        }

        public StudyScanGroupVM(ScanDocumentList sdList, ScanDocumentList.VWSCANDOCEXTRARow row) : this()
        {
            ORDER_KEY = row.IsORDER_KEYNull() ? 0 : row.ORDER_KEY;
            SPS_ID = row.IsSPS_IDNull() ? (decimal?)null : row.SPS_ID;
            StudyName = row.IsSTUDY_NAMENull() ? string.Empty : row.STUDY_NAME;
            Status = row.IsSTATUSNull() ? string.Empty : row.STATUS;
            RelevantDate = row.IsSTUDY_RELEVANT_TIMENull() ? DateTime.MaxValue : row.STUDY_RELEVANT_TIME;
            ModalityType = row.IsMODALITYNull() ? string.Empty : row.MODALITY;
            BodyParts = row.IsBODY_PART_KEYSNull() ? string.Empty : row.BODY_PART_KEYS;
        }

        public decimal ORDER_KEY { get; set; }
        public decimal? SPS_ID { get; set; }
        /// <summary>'|'-separated names of the group's studies.</summary>
        public string StudyName { get; set; }
        public string Status { get; set; }
        public string ModalityType { get; set; }
        /// <summary>Comma-separated body part keys of the group's studies.</summary>
        public string BodyParts { get; set; }
        public DateTime RelevantDate { get; set; }
        public ObservableCollection<ScanDocListByTypeVM> AttachedScanDocListByTypes { get; set; }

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
        /// <summary>False while the study filters exclude the group or none of its lists passes.</summary>
        public bool PassFilter
        {
            get { return passFilter; }
            private set
            {
                if (passFilter == value)
                {
                    return;
                }
                passFilter = value;
                NotifyPropertyChanged("PassFilter");
            }
        }

        /// <summary>
        /// The groups act as radio buttons: selecting another group unchecks this one.
        /// </summary>
        public void StudyScanGroupVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedStudyGroup" && ((ScanDocViewModel)sender).SelectedStudyGroup != this)
            {
                CheckedProperty = false;
            }
        }

        /// <summary>
        /// Body parts are ",k1,k2," ("," = no filter); modalities and studies are "|a|b|" ("|" = no
        /// filter). The group passes when it matches every filter that is set.
        /// </summary>
        public void ScanDocViewModel_StudyFilterChanged(string bodyPartKey, string modalityType, string study)
        {
            studyFilterPass = (bodyPartKey == "," || BodyParts.Split(',').Any(b => b.Trim() != string.Empty && bodyPartKey.Contains("," + b.Trim() + ",")))
                && (modalityType == "|" || modalityType.Contains("|" + ModalityType + "|"))
                && (study == "|" || StudyName.Split('|').Any(s => s.Trim() != string.Empty && study.Contains("|" + s.Trim() + "|")));
            UpdatePassFilter();
        }

        public void ScanDocType_ScanDocListByTypePageDropped(ScanDocListByTypeVM scanDocType)
        {
            if (scanDocType.Pages.Count == 0)
            {
                AttachedScanDocListByTypes.Remove(scanDocType);
                UpdatePassFilter();
            }
        }

        public void ScanDocType_ScanDocListByTypeFilterStatusChanged(ScanDocListByTypeVM scanDocType)
        {
            UpdatePassFilter();
        }

        private void UpdatePassFilter()
        {
            PassFilter = studyFilterPass && AttachedScanDocListByTypes.Any(s => s.PassFilter);
        }

        private void NotifyPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
