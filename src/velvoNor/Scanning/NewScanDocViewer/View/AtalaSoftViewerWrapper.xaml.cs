using Velneto.RISr2.velvoNor.Peripherals.Printing;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Velneto.RISr2.velvoNor.Scanning.NewScanDocViewer.View
{
    /// <summary>
    /// Interaction logic for AtalaSoftViewerWrapper.xaml
    /// </summary>
    public partial class AtalaSoftViewerWrapper : UserControl, IDisposable
    {
        // Using a DependencyProperty as the backing store for AutoZoom.  
        // This enables animation, styling, binding, etc...
        public static readonly DependencyProperty AutoZoomProperty =
            DependencyProperty.Register("AutoZoom",
            typeof(PageFitMode), typeof(AtalaSoftViewerWrapper),
            new PropertyMetadata(PageFitMode.FULL_SIZE, OnAutoZoomChanged));

        public PageFitMode AutoZoom
        {
            get { return (PageFitMode)GetValue(AutoZoomProperty); }
            set { SetValue(AutoZoomProperty, value); }
        }

        private static void OnAutoZoomChanged(DependencyObject d,
                                     DependencyPropertyChangedEventArgs e)
        {
            AtalaSoftViewerWrapper viewer = d as AtalaSoftViewerWrapper;
            viewer.OnAutoZoomChanged(e);
        }

        private void OnAutoZoomChanged(DependencyPropertyChangedEventArgs e)
        {
            switch ((PageFitMode)e.NewValue)
            {
                case PageFitMode.FIT_TO_WIDTH:
                    _DocumentViewer.FitToWidth();
                    break;
                case PageFitMode.FULL_SIZE:
                // DEFAULT_ZOOM_LEVEL shows the page the same way as FULL_SIZE.
                case PageFitMode.DEFAULT_ZOOM_LEVEL:
                    _DocumentViewer.FullSize();
                    break;
                case PageFitMode.FIT_TO_PAGE:
                    _DocumentViewer.FitToScreen();
                    break;
            }

            // Copies the zoom that the chosen fit mode produced into ManualZoom, so bindings see
            // it. The value matches the viewer's current zoom, so the Zoom call this triggers
            // should leave the view unchanged.
            ManualZoom = _DocumentViewer.GetZoom();
        }


        // Using a DependencyProperty as the backing store for ManualZoom.  
        // This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ManualZoomProperty =
            DependencyProperty.Register("ManualZoom",
            typeof(double), typeof(AtalaSoftViewerWrapper),
            new PropertyMetadata(1.0, OnManualZoomChanged));

        public double ManualZoom
        {
            get { return (double)GetValue(ManualZoomProperty); }
            set { SetValue(ManualZoomProperty, value); }
        }
        private static void OnManualZoomChanged(DependencyObject d,
                                     DependencyPropertyChangedEventArgs e)
        {
            AtalaSoftViewerWrapper viewer = d as AtalaSoftViewerWrapper;
            viewer.OnManualZoomChanged(e);
        }

        /// <summary>
        /// WPF raises this only when the value actually changes. Setting the same zoom again does
        /// not call Zoom.
        /// </summary>
        private void OnManualZoomChanged(DependencyPropertyChangedEventArgs e)
        {
            _DocumentViewer.Zoom((double)e.NewValue);
        }

        private byte[] currentlyDisplayedImage = null;

        // Using a DependencyProperty as the backing store for Image.  
        // This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ImageProperty =
            DependencyProperty.Register("Image",
            typeof(byte[]), typeof(AtalaSoftViewerWrapper), new FrameworkPropertyMetadata(null, OnImageChanged));

        public byte[] Image
        {
            get { return (byte[])GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }

        private static void OnImageChanged(DependencyObject d,
                                     DependencyPropertyChangedEventArgs e)
        {
            AtalaSoftViewerWrapper viewer = d as AtalaSoftViewerWrapper;
            viewer.OnImageChanged(e);
        }

        private void OnImageChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                // Keeps a private copy, so later changes to the caller's array do not reach the
                // viewer. Arrays compare by reference, so a new array with identical bytes still
                // reopens the image.
                currentlyDisplayedImage = ((byte[])e.NewValue).ToArray();
                _DocumentViewer.OpenImage(currentlyDisplayedImage, null);
            }
            else
            {
                // Setting Image to null closes the viewer's current image, the same as Dispose.
                _DocumentViewer.ReleaseViewer();
            }
        }


        // this can be set to ImageViewer or DocumentViewer as needed
        private IScanDocViewingSystem _DocumentViewer;

        /// <summary>
        /// Initialize must run after InitializeComponent, because MainDockPanel only exists once
        /// the XAML is loaded.
        /// </summary>
        public AtalaSoftViewerWrapper()
        {
            InitializeComponent();
            Initialize();
        }

        /// <summary>
        /// Both files must sit in the startup folder, or ReadAllBytes throws and the control cannot
        /// be built. Loading from bytes means neither file stays locked on disk.
        /// </summary>
        private void Initialize()
        {
            byte[] newAssemblyBinary = System.IO.File.ReadAllBytes(System.Windows.Forms.Application.StartupPath + "\\r2Atalasoft.exe");
            byte[] newAssemblyPdbBinary = System.IO.File.ReadAllBytes(System.Windows.Forms.Application.StartupPath + "\\r2Atalasoft.pdb");
            System.Reflection.Assembly tempAssembly = System.Reflection.Assembly.Load(newAssemblyBinary, newAssemblyPdbBinary);

            // The type name must match a class in that assembly. CreateInstance returns null for
            // an unknown name, and the next line then fails.
            _DocumentViewer = (IScanDocViewingSystem)tempAssembly.CreateInstance("r2Atalasoft.DocumentImagingUC_WPF");

            UserControl usr = _DocumentViewer.ProvideWPFEditorControl();
            MainDockPanel.Children.Add(usr);
        }

        /// <summary>
        /// Performs a rotation (left or right) of a single page selected
        /// </summary>
        /// <param name="degree">90, -90, 180, -180</param>
        public void Rotate(double degree)
        {
            _DocumentViewer.Rotate(degree);
            // Writes the edited image back into Image so bindings receive it. Because this is a
            // new array, OnImageChanged reopens it in the viewer.
            Image = _DocumentViewer.GetCurrentImage();
        }
        /// <summary>
        /// receives notification from the ZoomDocument_Click command and zooms in accordingly
        /// </summary>
        public void ZoomDocument_Click()
        {
            _DocumentViewer.ZoomDocument_Click();
        }

        /// <summary>
        /// this defines the action region to give the CropArea_Apply command something to crop
        /// </summary>
        public void DefineActionRegion()
        {
            _DocumentViewer.DefineActionRegion();
        }

        /// <summary>
        /// this crops the defined region
        /// this also requires DefineActionRegion be called because it is needed to determine the area to crop
        /// </summary>
        public void CropArea_Apply()
        {
            _DocumentViewer.CropArea_Apply();
            // The crop uses the region set up by DefineActionRegion beforehand.
            Image = _DocumentViewer.GetCurrentImage();
        }

        /// <summary>
        /// fires when the Pan Document command is selected from the menu and sets the appropriate pan document variables
        /// </summary>
        public void PanDocument_Click()
        {
            _DocumentViewer.PanDocument_Click();
        }

        public void Despeckle()
        {
            _DocumentViewer.Despeckle();
            Image = _DocumentViewer.GetCurrentImage();
        }

        public void RemoveNoise()
        {
            _DocumentViewer.RemoveNoise();
            Image = _DocumentViewer.GetCurrentImage();
        }

        public void AutoCrop()
        {
            _DocumentViewer.AutoCrop();
            Image = _DocumentViewer.GetCurrentImage();
        }

        /// <summary>
        /// Send the current image to the specified printer
        /// </summary>
        /// <param name="Printer"></param>
        /// <param name="NumCopies"></param>
        public void Print(string Printer, int NumCopies)
        {
            // Unlike PrintButtonClick, this does not subscribe to ScanPrinted, so a printout sent
            // this way is not reported to the view model.
            _DocumentViewer.Print(Printer, NumCopies);
        }

        /// <summary>
        /// Fit the current image to the container size
        /// </summary>
        public void FitToScreen()
        {
            _DocumentViewer.FitToScreen();
        }

        /// <summary>
        /// Fit the current image to the width of the container 
        /// </summary>
        public void FitToWidth()
        {
            _DocumentViewer.FitToWidth();
        }

        /// <summary>
        /// Set the zoom to 100%
        /// </summary>
        public void FullSize()
        {
            _DocumentViewer.FullSize();
        }

        public void PrintButtonClick(object sender, RoutedEventArgs e)
        {
            using (Peripherals.Printing.PrintDialog dlg = new Peripherals.Printing.PrintDialog())
            {
                try
                {
                    // Keeps the popup open while the print dialog is shown. The finally block
                    // clears the flag even if the dialog throws or is cancelled.
                    Popup.PopupForm.mKeepOpen = true;
                    dlg.TopMost = true;

                    if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // Subscribes only when the user confirms, and the handler removes itself.
                        // Each confirmed print is therefore reported once.
                        _DocumentViewer.ScanPrinted += new ScanPrintedHandler(_DocumentViewer_ScanPrinted);
                        _DocumentViewer.Print(dlg.SelectedPrinter, dlg.NumCopies);
                    }
                }
                finally
                {
                    Popup.PopupForm.mKeepOpen = false;
                }
            }
        }

        void _DocumentViewer_ScanPrinted(object sender, EventArgs e, string PrinterName)
        {
            // A new delegate instance still unsubscribes, because delegates compare by target and
            // method. DataContext must be a ScanDocViewModel, or the cast throws.
            _DocumentViewer.ScanPrinted -= new ScanPrintedHandler(_DocumentViewer_ScanPrinted);

            ((ViewModel.ScanDocViewModel)this.DataContext).ScanPrinted(sender, e, PrinterName);
        }

        public void ResetMouseTool()
        {
            _DocumentViewer.ResetMouseTool();
        }

        #region IDisposable Members

        public void Dispose()
        {
            _DocumentViewer.ReleaseViewer();
        }

        #endregion
    }
}
