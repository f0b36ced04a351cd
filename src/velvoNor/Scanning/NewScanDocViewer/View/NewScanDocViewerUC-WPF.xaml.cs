/*
 * Hosts a scanned-document page viewer whose buttons call into an image viewer (_DocumentViewer),
 * an optional PDF viewer and the ScanDocViewModel held in DataContext. Most edit buttons first
 * clear the pan/zoom mouse tools, then apply their operation and mark the current page dirty. The
 * control listens to the view model for message-box, exception and page-change requests, and moves
 * those subscriptions whenever DataContext is replaced. The pan and zoom toggles exclude each
 * other, and crop works as a two-click mode tracked through the view model's InPaintMode. A static
 * event passes right-clicked document keys out to every subscriber.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Velneto.RISr2.velvoNor.ControlIntercept;
using Velneto.RISr2.velvoNor.Controls;
using Velneto.RISr2.velvoNor.Scanning.NewScanDocViewer.ViewModel;
using Velneto.RISr2.velvoNor.Utils;
using Keyboard = System.Windows.Input.Keyboard;

namespace Velneto.RISr2.velvoNor.Scanning.NewScanDocViewer.View
{
    /// <summary>
    /// Interaction logic for NewScanDocViewerUC_WPF.xaml
    /// </summary>
    public partial class NewScanDocViewerUC_WPF : UserControl, IDisposable
    {
        /// <summary>
        /// Static, so every subscriber hears right-clicks from every instance of this control.
        /// </summary>
        public static event AnotherScanDocOpenedEventHandler AnotherScanDocOpened;
        public decimal ScanDocTypeKeyFromDWControl = 0;
        public bool? ShowPatientScansFromDWControl = null;
        public bool? ViewOnlyFromDWControl = null;

        public NewScanDocViewerUC_WPF()
        {
            InitializeComponent();

            // Mirrors the whole control for right-to-left layouts before any handlers are
            // attached.
            if (GUIIntercept.getRightToLeft())
            {
                FlowDirection = FlowDirection.RightToLeft;
            }

            DataContextChanged += new DependencyPropertyChangedEventHandler(NewScanDocViewerUC_WPF_DataContextChanged);
        }

        void NewScanDocViewerUC_WPF_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Handlers are removed from the old view model first; otherwise a replaced model would
            // still open message boxes and PDF pages through this control. Both values are cast
            // directly, so a DataContext that is not a ScanDocViewModel throws here.
            if (e.OldValue != null)
            {
                ((ScanDocViewModel)e.OldValue).ShowMessageBox -= NewScanDocViewerUC_WPF_ShowMessageBox;
                ((ScanDocViewModel)e.OldValue).ShowException -= NewScanDocViewerUC_WPF_ShowException;
                ((ScanDocViewModel)e.OldValue).PropertyChanged -= OpenPDFPage;
            }

            if (DataContext != null)
            {
                ((ScanDocViewModel)DataContext).ShowMessageBox += new ShowMessageBoxEventHandler(NewScanDocViewerUC_WPF_ShowMessageBox);
                ((ScanDocViewModel)DataContext).ShowException += new ShowExceptionEventHandler(NewScanDocViewerUC_WPF_ShowException);
                ((ScanDocViewModel)DataContext).PropertyChanged += OpenPDFPage;
            }
        }

        /// <summary>
        /// Created lazily on the first PDF page and reused afterwards, so _PDFHost is given its
        /// child only once.
        /// </summary>
        private Velneto.RISr2.velvoNor.Reporting.IPDFViewer mPDFViewer;

        /// <summary>
        /// A PDF page's document is opened in the PDF viewer, from a file under ReportingPath, as
        /// ScanDocViewer.openPDFFile does.
        /// </summary>
        void OpenPDFPage(object sender, PropertyChangedEventArgs e)
        {
            DisplayedPageVM page = ((ScanDocViewModel)sender).CurrentlyDisplayedPage;
            // Only a change of CurrentlyDisplayedPage to a PDF page that has bytes goes on to open
            // the viewer; image pages and every other property change return here.
            if (e.PropertyName != "CurrentlyDisplayedPage" || page == null || !page.IsPDF || page.ScanPDFContents == null)
                return;
            if (mPDFViewer == null)
            {
                mPDFViewer = Velneto.RISr2.velvoNor.Reporting.PDFViewerFactory.GetPDFViewer();
                _PDFHost.Child = mPDFViewer.GetControl();
            }
            // Each opened page is written to a new file whose name comes from the current UTC file
            // time, so a later page does not overwrite the file the viewer already has open.
            string tmpFile = Velneto.RISr2.velvoNor.Reporting.ReportingSettings.ReportingPath + String.Format("temp_{0}.pdf", DateTime.Now.ToFileTimeUtc());
            System.IO.File.WriteAllBytes(tmpFile, page.ScanPDFContents);
            mPDFViewer.Open(tmpFile);
        }

        void NewScanDocViewerUC_WPF_ShowException(object sender, string message, string caption, Exception e)
        {
            if (Parent is NewScanDocViewerWPF)
            {
                MessageBoxCS.ShowException(null, e, caption, message, true);
            }
            else
            {
                MessageBoxCS.ShowException(null, e, caption, message, true);
            }
        }

        void NewScanDocViewerUC_WPF_ShowMessageBox(object sender, string message, string caption, System.Windows.Forms.MessageBoxButtons buttons, System.Windows.Forms.MessageBoxIcon icon, out System.Windows.Forms.DialogResult res)
        {
            if (Parent is NewScanDocViewerWPF)
            {
                res = MessageBoxCS.Show(message, caption, buttons, icon, true);
            }
            else
            {
                res = MessageBoxCS.Show(message, caption, buttons, icon, true);
            }
        }

        private void RotateButtonClick(object sender, RoutedEventArgs e)
        {
            // Either Ctrl key turns a plain 90-degree rotation into a dialog asking for the angle.
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                RotateImageInputMessageBox dlg = new RotateImageInputMessageBox();
                dlg.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                // The flag stays true only while the modal dialog is up, and the finally block
                // clears it even if ShowDialog throws.
                Popup.PopupForm.mKeepOpen = true;
                try
                {
                    // Cancelling the dialog leaves the page both unrotated and not dirty.
                    if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        _DocumentViewer.Rotate(dlg.RotationDegree);
                        ((ScanDocViewModel)DataContext).CurrentlyDisplayedPage.IsDirty = true;
                    }
                }
                finally
                {
                    Popup.PopupForm.mKeepOpen = false;
                }
                dlg.Dispose();
            }
            else
            {
                _DocumentViewer.Rotate(90);
                ((ScanDocViewModel)DataContext).CurrentlyDisplayedPage.IsDirty = true;
            }
        }

        private void ZoomButtonClick(object sender, RoutedEventArgs e)
        {
            // Zoom and pan exclude each other, and either one also leaves crop mode.
            panButton.IsChecked = false;
            ((ScanDocViewModel)(DataContext)).InPaintMode = false;
            // Checking the toggle starts the zoom tool and unchecking it drops back to the default
            // mouse tool.
            if (((ToggleButton)sender).IsChecked == true)
                _DocumentViewer.ZoomDocument_Click();
            else
                _DocumentViewer.ResetMouseTool();
        }

        private void CropButtonClick(object sender, RoutedEventArgs e)
        {
            // The first click marks out the crop region and enters paint mode. The second click
            // leaves paint mode, marks the page dirty and applies the crop to that region.
            if (!((ScanDocViewModel)(DataContext)).InPaintMode)
            {
                UncheckActionToggleButtons();
                _DocumentViewer.DefineActionRegion();
                ((ScanDocViewModel)(DataContext)).InPaintMode = true;
            }
            else
            {
                ((ScanDocViewModel)(DataContext)).InPaintMode = false;
                ((ScanDocViewModel)DataContext).CurrentlyDisplayedPage.IsDirty = true;
                _DocumentViewer.CropArea_Apply();
            }
        }

        private void PanButtonClick(object sender, RoutedEventArgs e)
        {
            zoomButton.IsChecked = false;
            ((ScanDocViewModel)(DataContext)).InPaintMode = false;
            if (((ToggleButton)sender).IsChecked == true)
                _DocumentViewer.PanDocument_Click();
            else
                _DocumentViewer.ResetMouseTool();
        }

        private void DespeckleButtonClick(object sender, RoutedEventArgs e)
        {
            UncheckActionToggleButtons();
            _DocumentViewer.Despeckle();
            ((ScanDocViewModel)DataContext).CurrentlyDisplayedPage.IsDirty = true;
        }

        private void RemoveNoiseButtonClick(object sender, RoutedEventArgs e)
        {
            UncheckActionToggleButtons();
            _DocumentViewer.RemoveNoise();
            ((ScanDocViewModel)DataContext).CurrentlyDisplayedPage.IsDirty = true;
        }

        /// <summary>
        /// Auto crop resets the mouse tools and marks the page dirty, like the other
        /// edits.
        /// </summary>
        private void AutoCropButtonClick(object sender, RoutedEventArgs e)
        {
            UncheckActionToggleButtons();
            _DocumentViewer.AutoCrop();
            ((ScanDocViewModel)DataContext).CurrentlyDisplayedPage.IsDirty = true;
        }

        private void RevertButtonClick(object sender, RoutedEventArgs e)
        {
            // A revert also restores the default zoom before the view model reloads the scan.
            UncheckActionToggleButtons();
            ((ScanDocViewModel)DataContext).SetDefaultZoomLevel();
            ((ScanDocViewModel)DataContext).ScanReverted(sender, e);
        }

        private void DropPageButtonClick(object sender, RoutedEventArgs e)
        {
            UncheckActionToggleButtons();

            // The as-cast yields null for a non-ScanDocViewModel DataContext, and the next call
            // then throws.
            ScanDocViewModel ucViewModel = this.DataContext as ScanDocViewModel;
            ucViewModel.DropCurrentPage(sender, e);

        }

        private void PrintButtonClick(object sender, RoutedEventArgs e)
        {
            UncheckActionToggleButtons();
            _DocumentViewer.PrintButtonClick(sender, e);
        }

        private void FitButtonClick(object sender, RoutedEventArgs e)
        {
            // Steps to the next fit mode and wraps after the last, which relies on PageFitMode
            // values running from 0 with no gaps. For example, if the enum had three names, value
            // 2 gives (2 + 1) % 3 = 0.
            PageFitMode mode = (PageFitMode)(((int)((ScanDocViewModel)DataContext).CurrentFitMode + 1) % Enum.GetNames(typeof(PageFitMode)).Length);

            ((ScanDocViewModel)DataContext).CurrentFitMode = mode;

            // Only the default-zoom mode needs an explicit zoom reset here.
            if (mode == PageFitMode.DEFAULT_ZOOM_LEVEL)
            {
                ((ScanDocViewModel)DataContext).SetDefaultZoomLevel();
            }
            
        }

        /// <summary>
        /// Clears both the viewer's active mouse tool and the pan/zoom toggle states, so the
        /// buttons match the tool.
        /// </summary>
        private void UncheckActionToggleButtons()
        {
            _DocumentViewer.ResetMouseTool();
            panButton.IsChecked = false;
            zoomButton.IsChecked = false;
        }

        public void Dispose()
        {
            _DocumentViewer.Dispose();
        }

        private void PatientScans_Checked(object sender, RoutedEventArgs e)
        {
            // IsChecked is nullable, so only a definite true expands the pages list.
            if (ShowPatientScansButton.IsChecked.HasValue && ShowPatientScansButton.IsChecked.Value)
            {
                pagesExpander.IsExpanded = true;
            }

            // Marked handled so the Checked event stops at this handler instead of routing further
            // up.
            e.Handled = true;
        }

        private void StudyClicked(object sender, RoutedEventArgs e)
        {
            pagesExpander.IsExpanded = true;
        }

        private void ScanDocListByType_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (AnotherScanDocOpened != null)
            {
                // The sender's Tag must hold a boxed decimal key; unboxing any other type throws.
                AnotherScanDocOpened(this, (decimal)((RadioButton)sender).Tag);
            }
        }

        private void StudyRadioButton_Loaded(object sender, RoutedEventArgs e)
        {
            // Scrolls an already-selected study into view when its button first loads.
            if (((RadioButton)sender).IsChecked.Value)
            {
                ((RadioButton)sender).BringIntoView();
            }
        }

        private void Border_Loaded(object sender, RoutedEventArgs e)
        {
            Border b = sender as Border;
            // Widens the template's ContentPresenter so the border fills the row. This expects the
            // Border to sit directly in a ContentPresenter template; any other parent makes cp
            // null.
            ContentPresenter cp = b.TemplatedParent as ContentPresenter;
            cp.HorizontalAlignment = HorizontalAlignment.Stretch;
        }

        private void GoBackHomeButtonClick(object sender, RoutedEventArgs e)
        {
            ((ScanDocViewModel)DataContext).GoBackToSubjectStudies();
        }

        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            ((RadioButton)sender).BringIntoView();
        }

        private void FilterComboboxDropDown_Closed(object sender, RoutedEventArgs e)
        {
            ComboBox filterComboBox = (sender as ToggleButton).TemplatedParent as ComboBox;
            // Refreshing the view makes the collection re-apply its filter after the user changes
            // the selection.
            if (filterComboBox.ItemsSource is ICollectionView)
            {
                (filterComboBox.ItemsSource as ICollectionView).Refresh();
            }


        }

        private void StudyCardsFinishedLoading(object sender, RoutedEventArgs e)
        {
            // Each visible combo box is pinned to its current width so later content cannot resize
            // it. Hidden ones are skipped because their ActualWidth is still 0.
            if (this.cbxStudyFilter.IsVisible)
            {
                this.cbxStudyFilter.MinWidth = this.cbxStudyFilter.MaxWidth = this.cbxStudyFilter.ActualWidth;
            }

            if (this.cbxModalityFilter.IsVisible)
            {
                this.cbxModalityFilter.MinWidth = this.cbxModalityFilter.MaxWidth = this.cbxModalityFilter.ActualWidth;
            }
        }
    }
}
