/*
 * Provides the dialog window that hosts the scan page viewer control for one ScanDocViewModel. It
 * decides how the window closes: on OK, on Escape from a global key hook, or when the view model
 * discards the scan. In preview mode it first asks before a scan is thrown away. It drops Topmost
 * while a Windows Forms modal dialog runs, so that dialog stays visible. Loaded, key-down, closing
 * and closed are re-raised through static events. Every subscription made in the constructor is
 * removed in Window_Closed.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.Threading;
using System.Windows.Forms.Integration;
using System.Threading.Tasks;
using Velneto.RISr2.velvoNor.ControlIntercept;
using Velneto.RISr2.velvoNor.Controls;
using Velneto.RISr2.velvoNor.Scanning.NewScanDocViewer.ViewModel;
using Velneto.RISr2.velvoNor.Utils;
using Velneto.RISr2.velvoNor.Utils.QuickKeys;
using MessageBox = Velneto.RISr2.velvoNor.Controls.MessageBoxCS;

namespace Velneto.RISr2.velvoNor.Scanning.NewScanDocViewer.View
{
    /// <summary>
    /// Interaction logic for NewScanDocViewerWPF.xaml
    /// </summary>
    public partial class NewScanDocViewerWPF : Window
    {
        /// <summary>
        /// These events are static, so subscribers receive them from every viewer window and must
        /// check the sender.
        /// </summary>
        public static event NewScanDocViewerClosingEventHandler NewScanDocViewerClosing;
        public static event NewScanDocViewerClosedEventHandler NewScanDocViewerClosed;
        public static event KeyEventHandler NewScanDocViewerKeyDown;
        public static event NewScanDocViewerLoadedEventHandler NewScanDocViewerLoaded;


        /// <summary>
        /// Set only by the OK path, so Window_Closing can tell an accepted close from a cancel.
        /// </summary>
        private bool OkButtonClicked = false;

        public NewScanDocViewerWPF(ScanDocViewModel viewModel)
        {
            if (GUIIntercept.getRightToLeft())
            {
                FlowDirection = FlowDirection.RightToLeft;
            }

            // The view model is assigned before InitializeComponent so the XAML bindings resolve
            // against it on their first pass.
            this.DataContext = viewModel;

            InitializeComponent();

            // Needed so keyboard input reaches this WPF window when it runs modeless inside a
            // Windows Forms message loop.
            ElementHost.EnableModelessKeyboardInterop(this);

            // always add the event no matter the viewer type
            viewModel.ScanDiscarded += new ScanDiscardedEventHandler(ViewModel_ScanDiscarded);

            // hook into keypress event from KeyboardHook control
            InterceptKeys.GlobalKeyPress += new System.Windows.Forms.KeyEventHandler(InterceptKeys_GlobalKeyPress);


            // keep the viewer on top unless a modal dialog is showing
            if (UserPreferenceContainer.getInstance().DisplayScanDocsAlwaysOnTop)
            {
                this.Topmost = true;
            }

            this.KeyDown += new KeyEventHandler(NewScanDocViewerWPF_KeyDown);

            // Application events are static and hold this window until they are unsubscribed in
            // Window_Closed.
            System.Windows.Forms.Application.EnterThreadModal += new EventHandler(Application_EnterThreadModal);
            System.Windows.Forms.Application.LeaveThreadModal += new EventHandler(Application_LeaveThreadModal);
        }

        void NewScanDocViewerWPF_KeyDown(object sender, KeyEventArgs e)
        {
            if (NewScanDocViewerKeyDown != null)
            {
                NewScanDocViewerKeyDown(sender, e);
            }
        }

        void Application_LeaveThreadModal(object sender, EventArgs e)
        {
            if (UserPreferenceContainer.getInstance().DisplayScanDocsAlwaysOnTop)
            {
                this.Topmost = true;
            }
        }

        void Application_EnterThreadModal(object sender, EventArgs e)
        {
            this.Topmost = false;
        }


        private void InterceptKeys_GlobalKeyPress(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                // The close is delayed 200 ms on a background task. The continuation then runs
                // through the synchronization context current when the key arrived, so Close runs
                // on that thread.
                Task timerTask = new Task(() =>
                {
                    Thread.Sleep(200);
                });

                timerTask.ContinueWith((x) =>
                {
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    this.OnCancelExecuted(null, null);
                }, TaskScheduler.FromCurrentSynchronizationContext());


                timerTask.Start();
            }
        }


        private void ViewModel_ScanDiscarded(object sender, EventArgs e)
        {
            // Setting false before Close makes Window_Closing skip the discard prompt, because
            // DialogResult is no longer null.
            DialogResult = false;
            this.Close();

        }

        private void OnCancelExecuted(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void OnOKExecuted(object sender, RoutedEventArgs e)
        {
            OkButtonClicked = true;
            DialogResult = true;
            this.Close();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                // The discard question is asked only for a non-external preview that was neither
                // accepted nor given a result yet.
                if (((ScanDocViewModel)DataContext).IsPreviewMode && !((ScanDocViewModel)(DataContext)).IsExternal && !OkButtonClicked && DialogResult == null)
                {
                    if (MessageBox.Show("Would you like to Discard this aquired scan?", "Discard Aquired Scan?", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)
                    {
                        DialogResult = false;
                    }
                    else
                    {
                        // Answering No cancels the close and returns early, so neither the closing
                        // event nor ViewerClosing fires.
                        e.Cancel = true;
                        return;
                    }
                }
                else if (DialogResult == null)
                {
                    // Any other close without a result counts as accepted.
                    DialogResult = true;
                }
            }
            catch (System.InvalidOperationException) { }

            if (NewScanDocViewerClosing != null)
            {
                NewScanDocViewerClosing(this, e);
            }
            ((ScanDocViewModel)DataContext).ViewerClosing(this, null);
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            ((ScanDocViewModel)DataContext).ScanDiscarded -= new ScanDiscardedEventHandler(ViewModel_ScanDiscarded);
            InterceptKeys.GlobalKeyPress -= new System.Windows.Forms.KeyEventHandler(InterceptKeys_GlobalKeyPress);
            System.Windows.Forms.Application.EnterThreadModal -= new EventHandler(Application_EnterThreadModal);
            System.Windows.Forms.Application.LeaveThreadModal -= new EventHandler(Application_LeaveThreadModal);

            if (NewScanDocViewerClosed != null)
            {
                NewScanDocViewerClosed(this, null);
            }

            // Disposes the hosted control's document viewer only after the closed event has been
            // raised.
            this.newScanDocViewerUCWPF.Dispose();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (NewScanDocViewerLoaded != null)
            {
                NewScanDocViewerLoaded(sender, e);
            }
        }

        public void ContextChanged()
        {
            this.Close();
        }

        public void ScanningContextHandler_WorkstationLocked(bool locked)
        {
            // Collapsed hides the window while the workstation is locked; unlocking shows it
            // again.
            this.Visibility = locked ? Visibility.Collapsed : Visibility.Visible;
        }
    }
}
