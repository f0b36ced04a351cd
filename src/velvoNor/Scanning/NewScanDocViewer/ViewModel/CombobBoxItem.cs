/*
 * Holds a named on/off entry whose Check setter notifies both data binding and a listener for the
 * filter change.
 */
using System.ComponentModel;

namespace Velneto.RISr2.velvoNor.Scanning.NewScanDocViewer.ViewModel
{
    /// <summary>
    /// A checkable entry of the modality and study filter combo boxes.
    /// </summary>
    public class CombobBoxItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Receives the item itself as its argument.
        /// </summary>
        public event CheckedChangeEventHandler CheckedChange;

        public CombobBoxItem(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        private bool check = false;
        public bool Check
        {
            get { return check; }
            set
            {
                // Setting the same value raises neither event; otherwise PropertyChanged fires
                // before CheckedChange.
                if (check == value)
                {
                    return;
                }
                check = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Check"));
                CheckedChange?.Invoke(this);
            }
        }
    }
}
