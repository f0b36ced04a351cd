/*
 * Drives scanning and file import for one patient context. A lazily created singleton loads a
 * scanning engine assembly at runtime, caches the document types from a lookup table, and forwards
 * device, resolution and acquisition calls to that engine. The Aquire overloads store the
 * description, document type, preview flag, data context, order key and SPS ID in instance fields,
 * then start acquisition. The engine's ImageAcquired event, and also DisplayImageFromFile and
 * DisplayPDFFromFile, lead into one handler. That handler can show a preview dialog, writes the
 * pages or the PDF as row pairs into the context's two scan document tables, and reports the
 * outcome through ScanAccepted or ScanFailed. Because this state lives in the fields of one shared
 * instance, every setting for an acquisition must be in place before the handler runs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Velneto.RISr2.Datastore;
using Velneto.RISr2.Lib.Scanning;
using System.Reflection;
using System.IO;
using Velneto.RISr2.velvoNor.Controls;
using System.Windows.Forms;
using Velneto.RISr2.velvoNor.Utils;
using Velneto.RISr2.velvoNor.Event_Handlers;
using Velneto.RISr2.velvoNor.Login;
using Velneto.RISr2.UI.Utils;
using System.Drawing.Imaging;
using System.Data;
using Velneto.RISr2.Datastore.WebReference;
using System.Drawing;
using Velneto.RISr2.Logging;
using log4net;

namespace Velneto.RISr2.velvoNor.Scanning
{
	/// <summary>
	/// Single shared controller; its fields hold the settings of the acquisition in progress and
	/// are read by the save methods when the handler fires.
	/// </summary>
	public class ScanningController
	{
        /// <summary>
        /// log4net logger taken from the cache under "RISActions"; the image handler writes a start
        /// entry and an elapsed-ticks entry to it.
        /// </summary>
        public static readonly ILog perfLogger = Lib.LogWriter.LogManager.GetCachedLogger("RISActions");
        /// <summary>
        /// Target data set container. The save methods add rows to its scanDocumentDetail and
        /// scanDocumentList tables, and the viewer and person keys come from its patientDetail. It
        /// must be set through Aquire or mContext before the handler runs.
        /// </summary>
        DataSetContainer _Context;
		private static ScanningController _instance;
		private IScanningSystem _scanningSystem;
		private List<ScanDocType> _lstDocTypes = new List<ScanDocType>();
		private float _currentDeviceDPI;
		/// <summary>
		/// PDF bytes kept between DisplayPDFFromFile and the handler; the handler reads them only
		/// while the PDF flag is set.
		/// </summary>
		private byte[] pdfByteData;
		private string _documentDescription;
		private string _device;
		private string _docType;
		private string _docExtension;
		private bool _showPreview;
		/// <summary>
		/// Bitmaps supplied from files. The handler prefers the engine's queue over this list when
		/// the engine holds images, and at the end passes the list to
		/// ReflectionHelper.ClearControlsWithDispose.
		/// </summary>
		private List<Bitmap> bmpz = new List<Bitmap>();
		/// <summary>
		/// Set true only for the length of DisplayPDFFromFile's call into the handler, which
		/// selects the handler's PDF branch.
		/// </summary>
		private bool PDF = false;
        /// <summary>
        /// When this is a REVIEWED_STUDY or IMPORTED_STUDY table and SPSID is nonzero, saved rows
        /// get a GridSource value and, for reviewed studies, negative SPS IDs are scaled. The
        /// handler's finally block resets it to null, so callers must set it again before each
        /// acquisition.
        /// </summary>
        public DataTable ScanningButtonLinkedToGrid { get; set; } = null;

        #region Event Handlers
        public event EventHandler ScanAccepted;
		public event EventHandler ScanFailed;
		#endregion


		#region Global Variables

        /// <summary>
        /// Document type of the current acquisition, exposed as msdtScanType; an Aquire call with a
        /// null document type reuses it.
        /// </summary>
        private ScanDocType _scanDocType = new ScanDocType();
        /// <summary>
        /// Zero in either key means the saved rows get a null ORDER_KEY or SPS_ID instead of a
        /// value.
        /// </summary>
        private decimal _orderKey = decimal.Zero;
        private decimal _spsID = decimal.Zero;

        /// <summary>
        /// Private, so getInstance is the only way to build the controller. The engine is loaded
        /// from the raw bytes of the executable and its symbol file in the application's startup
        /// folder, so both files must exist there or construction throws.
        /// </summary>
        private ScanningController()
		{
            Assembly r2atalasoft = Assembly.Load(System.IO.File.ReadAllBytes(Application.StartupPath + "\\r2Atalasoft.exe"), System.IO.File.ReadAllBytes(Application.StartupPath + "\\r2Atalasoft.pdb"));
			// Creates the engine type by its full name and casts it to IScanningSystem; the cast
			// fails if the loaded type does not implement that interface.
			_scanningSystem = (IScanningSystem)r2atalasoft.CreateInstance("r2Atalasoft.Scanning");
            // Subscribed once, here, so every image the engine reports goes to the handler below
            // for the life of the process.
            _scanningSystem.ImageAcquired += new Event_Handlers.EventHandlers.ImageAquiredEventHandler(_scanningSystem_ImageAcquired);
			// The document type list is filled only during construction, so lookup table changes
			// after that are not picked up.
			PopulateDocumentTypeList();
		}

        public decimal OrderKey
        {
            get
            {
                return _orderKey;
            }
            set
            {
                _orderKey = value;
            }
        }

        public decimal SPSID
        {
            get
            {
                return _spsID;
            }
            set
            {
                _spsID = value;
            }
        }

        /// <summary>
        /// Gets an Instance to the ScanningController.  Singleton pattern.
        /// </summary>
        /// <returns> ScanningController </returns>
        public static ScanningController getInstance()
		{
			// Creates the instance on the first call; later calls return the same object, so
			// fields such as OrderKey and the context carry over between acquisitions until they
			// are overwritten.
			if (_instance == null)
				_instance = new ScanningController();
			return _instance;
		}

		/// <summary>
		/// Acquires an image from the first available device.  - OBSOLETE PLEASE USE OTHER METHODS
		/// </summary>
		public void Aquire(string Description, string DocType, bool Preview, DataSetContainer aContext)
		{
            // trap for no device
            List<ScanDevice> wDevices = CheckDeviceAvailability();
            // With no devices the call returns without any message and without raising ScanFailed.
            if (wDevices.Count < 1) return;
			Aquire(Description, wDevices[0].DeviceName, DocType, Preview, aContext);
		}

		/// <summary>
		/// Empties the engine's store of acquired images so that leftover pages do not reach the
		/// next save.
		/// </summary>
		public void ClearMultiScanList()
		{
			_scanningSystem.ClearAllImages();
		}

		/// <summary>
		/// Copies the engine's fast device list. A failure whose message contains the online-status
		/// text skips that device; any other exception is rethrown to the caller.
		/// </summary>
		private List<ScanDevice> CheckDeviceAvailability()
		{
			List<ScanDevice> wAllDevices = getInstance().Devices_FAST;
			List<ScanDevice> wOnlineDevices = new List<ScanDevice>();
			foreach (ScanDevice wSD in wAllDevices)
			{
				try
				{
					wOnlineDevices.Add(wSD);
				}
                catch (Exception wEx)
				{
                    if (wEx.Message.Contains("Check device online status."))
                        continue;  // do not add device, it's off line
                    else
						throw;  // do not handle this exception.
				}
			}
			return wOnlineDevices;
		}

		/// <summary>
		/// Digitize an image, let the user select source
		/// </summary>
		/// <param name="Description">Description of image</param>
		/// <param name="Device">Device (Name)</param>
		/// <param name="DocType">Type of Document</param>
		public void Aquire(string Description, string Device, string DocType, bool Preview, DataSetContainer aContext)
		{
			//Validate the device selection
			Device = ValidateDeviceSelection(Device);
			// ValidateDeviceSelection returns null only when no device exists, after it has
			// already shown the message.
			if (Device == null) return;	//if there are on devices to select return to calling class
			_documentDescription = Description;
			_device = Device;
			_docType = DocType;
			_showPreview = Preview;
			_Context = aContext;
			ScanDocTypeDetail wDt = new ScanDocTypeDetail();
			// Document type settings are read again here from the cached lookup table, not from
			// _lstDocTypes.
			wDt = (ScanDocTypeDetail)RISDataStore.getInstance().getLookupTable(wDt.DataSetName);
			// Selects rows whose name equals _docType, with quotes escaped for the DataTable
			// filter; only the first match, wDtRows[0], is used. For example, DocType "Consent"
			// gives the filter SCAN_DOC_TYPE_NAME = 'Consent'.
			ScanDocTypeDetail.SCAN_DOC_TYPESRow[] wDtRows = (ScanDocTypeDetail.SCAN_DOC_TYPESRow[])wDt.SCAN_DOC_TYPES.Select(wDt.SCAN_DOC_TYPES.SCAN_DOC_TYPE_NAMEColumn.ColumnName + " = '" + UtilsLib.EscapeChars(_docType.ToString()) + "'");
			ScanDocType wSDT = new ScanDocType();
			// The scan area starts at the origin and takes the width and height stored for the
			// type.
			RectangleF wRect = new System.Drawing.RectangleF(0, 0,(float)wDtRows[0].DOC_WIDTH,(float)wDtRows[0].DOC_HEIGHT);
			wSDT.AREA = wRect;
			wSDT.NAME = wDtRows[0].SCAN_DOC_TYPE_NAME;
			if (!wDtRows[0].IsCOLOR_DEPTHNull())
			{
				wSDT.COLOR_DEPTH = wDtRows[0].COLOR_DEPTH;
			}
			wSDT.PALETTE = wDtRows[0].PALETTE;
			wSDT.DocLevel = wDtRows[0].DOC_LEVEL;
			wSDT.AllowScanOnAllLevels = (!wDtRows[0].IsALL_LEVELS_ALLOWEDNull()) && (wDtRows[0].ALL_LEVELS_ALLOWED.Equals("Y"));
			// This path sets an empty crop area, while PopulateDocumentTypeList copies the crop
			// columns when all four are present.
			RectangleF cropArea = new System.Drawing.RectangleF(0, 0, 0, 0);
			wSDT.CROP_AREA = cropArea;
			if (!wDtRows[0].IsDPINull())
			{
				// DPI goes through its string form to a float; when the column is null, 300 is
				// used instead.
				wSDT.DPI = (float.Parse(wDtRows[0].DPI.ToString()));
			}
			else
			{
				wSDT.DPI = 300;
			}
			if (!wDtRows[0].IsORIENTATIONNull())
			{
				// Orientation is set only when the column has a value; otherwise the ScanDocType
				// default stays.
				wSDT.ORIENTATION = double.Parse(wDtRows[0].ORIENTATION.ToString());
			}
            //wSDT.PALETTE is determined by the Document type selected, TIFF or JPEG - wSDT.PALETCE is being saved in the database and is retreived here during retrieval
            msdtScanType = wSDT;
			// Palette 2 gives the extension "tiff" and any other value gives "img". The save
			// methods encode "tiff" pages as TIFF and every other extension as JPEG.
			if (msdtScanType.PALETTE == (decimal)2) //Tiff
			{
				msDocExtension = "tiff";
			}
			else //jpeg
			{
				msDocExtension = "img";
            }
            // Pages arrive later through the ImageAcquired handler subscribed in the constructor,
            // which reads the fields set above.
            _scanningSystem.AcquireImage(msdtScanType);
		}

		/// <summary>
		/// Returns whatever float the engine reports for the newly selected device.
		/// </summary>
		public float SetSourceDevice(string device)
		{
			return _scanningSystem.SetSourceDevice(device);
		}

        public void Aquire(ScanDocType adocType, string asDesc, string Device, bool Preview, DataSetContainer aContext, decimal aOrderKey, decimal aSPSID)
        {
            // Uses the document type's own PALETTE as the palette argument.
            Aquire(adocType, asDesc, Device, Preview, aContext, aOrderKey, adocType.PALETTE, aSPSID);
        }

        /// <summary>
        /// Only an exactly empty Device string picks the first available device. A null device goes
        /// through ValidateDeviceSelection, which can use the default device or open the engine's
        /// source dialog.
        /// </summary>
        public void Aquire(ScanDocType adocType, string asDesc, string Device, bool Preview, DataSetContainer aContext, decimal aOrderKey, decimal palette, decimal aSPSID)
        {
            #region Original
            List<ScanDevice> devices = new List<ScanDevice>();
            if (Device == "")
            {
                devices = CheckDeviceAvailability();
                if (devices.Count < 1)
                {
                    // With an empty device name and no device, a message is shown and nothing is
                    // acquired.
                    MessageBoxCS.Show("There is no scanning devices attached");
                    return;
                }
                _device = devices[0].DeviceName;
            }
            else
            {
                // ValidateDeviceSelection may return null here, and in that case _device becomes
                // null.
                Device = ValidateDeviceSelection(Device);
                _device = Device;

            }

            // The extension depends on the palette argument, not on adocType.PALETTE, so a caller
            // can override the type's palette.
            if (palette == (decimal)2) //Tiff
            {
                msDocExtension = "tiff";
            }
            else //jpeg
            {
                msDocExtension = "img";
            }

            #endregion Original

            // Only a non-null document type updates the description, type name, context, order key
            // and SPS ID. With null, the values left by the previous acquisition are used again.
            if (adocType != null)
            {
                _documentDescription = asDesc;
                _docType = adocType.NAME;
                _showPreview = Preview;
                _Context = aContext;
                OrderKey = aOrderKey;
                SPSID = aSPSID;

                msdtScanType = adocType;
                _scanningSystem.AcquireImage(adocType, palette);
            }
            else
            {
                // For each active device whose name differs from _device, the source is switched
                // to _device before acquiring with the stored msdtScanType.
                foreach (ScanDevice aDev in _scanningSystem.GetDeviceNames_FAST())
                {
                    if (aDev.IsActive)
                    {
                        if (_device != aDev.DeviceName)
                        {
                            this.SetSourceDevice(_device);
                        }
                    }
                }

                _scanningSystem.AcquireImage(msdtScanType);
            }
        }

        /// <summary>
        /// Fast device listing straight from the engine; Devices below uses the engine's full
        /// listing.
        /// </summary>
        public List<ScanDevice> GetDeviceNames_FAST()
        {
            return _scanningSystem.GetDeviceNames_FAST();
        }

		/// <summary>
		/// Validates Device selection, if no device is selected then invoke default or select device dialog
		/// </summary>
		/// <param name="Device"></param>
		/// <returns></returns>
		private string ValidateDeviceSelection(string Device)
		{
			// An empty or null name is resolved by the count of devices: with 0 a message is shown
			// and null returned, with 1 the engine's default device is used, and with more the
			// engine's source dialog decides. A nonempty name is returned unchanged.
			if (string.IsNullOrEmpty(Device))
			{
				//continue trap this condition for easier debugging
				if (Devices.Count == 0)
				{
					MessageBoxCS.Show("There is no scanning devices attached");
					Device = null;

				}
				else if (Devices.Count == 1)
					Device = DefaultDevice;
				else
					Device = _scanningSystem.SelectSource();
			}
			return Device;
		}

        /// <summary>
        /// Gets the closest authorized and supported resolution to the current device for the given the document type name.
        /// </summary>
        /// <param name="aDPI"></param>
        /// <param name="aDeviceName"></param>
        /// <returns></returns>
        public float GetClosestResolution(float aDPI, string aDeviceName)
        {
            // The engine picks the nearest resolution to aDPI for its current device; the result
            // is also kept in _currentDeviceDPI.
            _currentDeviceDPI = _scanningSystem.SelectClosestDeviceResolution(aDPI);
			return _currentDeviceDPI;
        }

        /// <summary>
        /// Gets the Default device resolution.
        /// </summary>
        /// <param name="aDeviceName"></param>
        /// <returns></returns>
        public float GetDefaultResolution(string aDeviceName)
        {
			// Delegates to the engine for the named device.
			return _scanningSystem.GetDefaultResolution(aDeviceName);
        }

		/// <summary>
		/// Retreives & Populates a list of documentation types which is used when attempting to digitize
		/// </summary>
		private void PopulateDocumentTypeList()
		{
            Logger.Log(101349);
			ScanDocTypeDetail wDt = new ScanDocTypeDetail();
            // Loads the lookup table into a new data set, which the loop below reads row by row.
            RISDataStore.getInstance().loadLookupTable(wDt);
			foreach (ScanDocTypeDetail.SCAN_DOC_TYPESRow wDTR in wDt.SCAN_DOC_TYPES)
			{
				ScanDocType aScanDocType = new ScanDocType();

                // Only "Y" and "N" set Active; any other value leaves the ScanDocType default.
                if (wDTR.ACTIVE == "Y")
                    aScanDocType.Active = true;
                if (wDTR.ACTIVE == "N")
                    aScanDocType.Active = false;
                // Key is what the save methods write as SCAN_DOC_TYPE_KEY after a lookup by NAME.
                aScanDocType.Key = wDTR.SCAN_DOC_TYPE_KEY;
				aScanDocType.NAME = wDTR.SCAN_DOC_TYPE_NAME;

				if (!wDTR.IsDPINull())
				{
					aScanDocType.DPI = (float)wDTR.DPI;
				}

				aScanDocType.AREA = new System.Drawing.RectangleF(0, 0, (float)wDTR.DOC_WIDTH, (float)wDTR.DOC_HEIGHT);

				// A crop rectangle is set only when origin X, origin Y, width and height are all
				// non-null; otherwise the default crop area stays.
				if (!wDTR.IsCROP_ORIGIN_XNull() && !wDTR.IsCROP_ORIGIN_YNull() && !wDTR.IsCROP_WIDTHNull() && !wDTR.IsCROP_HEIGHTNull())
				{
					aScanDocType.CROP_AREA = new System.Drawing.RectangleF((float)wDTR.CROP_ORIGIN_X, (float)wDTR.CROP_ORIGIN_Y, (float)wDTR.CROP_WIDTH, (float)wDTR.CROP_HEIGHT);
				}

				if (!wDTR.IsCOLOR_DEPTHNull())
				{
					aScanDocType.COLOR_DEPTH = wDTR.COLOR_DEPTH;
				}

				aScanDocType.PALETTE = wDTR.PALETTE;
				aScanDocType.DocLevel = wDTR.DOC_LEVEL;
				aScanDocType.AllowScanOnAllLevels = (!wDTR.IsALL_LEVELS_ALLOWEDNull()) && (wDTR.ALL_LEVELS_ALLOWED.Equals("Y"));

				if (!wDTR.IsORIENTATIONNull())
				{
					aScanDocType.ORIENTATION = double.Parse(wDTR.ORIENTATION.ToString());
				}

                _lstDocTypes.Add(aScanDocType);
            }
            // Sort Document Type ASC
            _lstDocTypes.Sort((x, y) =>
            {
                if (x.NAME == null && y.NAME == null) return 0;
                else if (x.NAME == null) return -1;
                else if (y.NAME == null) return 1;
                else return x.NAME.CompareTo(y.NAME);
            });
        }

        /// <summary>
        /// Gets the documenttype list associated with this scan controller object
        /// </summary>
        public List<ScanDocType> DocumentTypeList
		{
			get
			{
				// Returns the live list, not a copy; changes made by callers affect the name
				// lookups done when saving.
				return _lstDocTypes;
			}
		}

		/// <summary>
		/// Gets the list of devices associated with this scan controller object
		/// </summary>
		public List<ScanDevice> Devices
		{
			// Queries the engine on every read; ValidateDeviceSelection reads this up to twice per
			// call.
			get
			{
                //Get ScanDevice objects, not just device names
                return _scanningSystem.GetDeviceNames();
			}
        }

        public List<ScanDevice> Devices_FAST
        {
            // Also queried fresh on every read.
            get
            {
                return _scanningSystem.GetDeviceNames_FAST();
            }
        }
		#endregion

		/// <summary>
		/// Gets the string which holds the name of the currently configured default device.
		/// </summary>
		public string DefaultDevice
		{
			// Name reported by the engine; ValidateDeviceSelection uses it when exactly one device
			// exists.
			get
			{
				return _scanningSystem.GetDefaultDevice();
			}
        }

        public DataSetContainer mContext
        {
            get
            {
                return _Context;
            }
            set
            {
                _Context = value;
            }
        }

        public string msDocType
        {
            get
            {
                return _docType;
            }
            set
            {
                _docType = value;
            }
        }

        /// <summary>
        /// Written by the Aquire overloads. The handler and the save methods read the backing field
        /// to choose between TIFF handling ("tiff" or "tif") and JPEG encoding.
        /// </summary>
        public string msDocExtension
        {
            get
            {
                return _docExtension;
            }
            set
            {
                _docExtension = value;
            }
        }

        public string msDocumentDescription
        {
            get
            {
                return _documentDescription;
            }
            set
            {
                _documentDescription = value;
            }
        }

        /// <summary>
        /// Same object as _scanDocType; the Aquire overloads replace it and the null-type overload
        /// acquires with it.
        /// </summary>
        public ScanDocType msdtScanType
        {
            get
            {
                return _scanDocType;
            }
            set
            {
                _scanDocType = value;
            }
        }

		/// <summary>
		/// Runs the handler at once on the caller's path with a null sender and bitmap. The handler
		/// saves these bitmaps when the engine's queue is empty; afterwards the list is passed once
		/// more to ClearControlsWithDispose.
		/// </summary>
		public void DisplayImageFromFile(List<Bitmap> bmp, bool aShowPreview)
		{
			_showPreview = aShowPreview;
			bmpz = bmp;
			_scanningSystem_ImageAcquired(null, null);
			ReflectionHelper.ClearControlsWithDispose(bmpz);
		}

		/// <summary>
		/// The PDF branch of the handler is reached only when the engine's queue and bmpz are both
		/// empty. The flag is cleared after the call returns; if the handler throws, the clearing
		/// step is skipped.
		/// </summary>
		public void DisplayPDFFromFile(byte[] wbyteData, bool aShowPreview)
		{
			_showPreview = aShowPreview;
			PDF = true;
			pdfByteData = wbyteData;
			_scanningSystem_ImageAcquired(null, null);
			PDF = false;
		}

        /// <summary>
        /// Invokes an instance of the preview form and displays the scanned image.
        /// </summary>
        /// <param name="aBitmap">The image to be displayed</param>
        private void _scanningSystem_ImageAcquired(object sender, System.Drawing.Bitmap aBitmap)
        {
            // The engine may raise the event off the UI thread. Invoke runs the same handler
            // synchronously on the shell's thread, so dialogs and row changes happen there.
            if (GlobalEventHandler.GetGUIShell().InvokeRequired)
            {
                GlobalEventHandler.GetGUIShell().Invoke((MethodInvoker)(() =>
                {
                    _scanningSystem_ImageAcquired(sender, aBitmap);
                }));
            }
            else
            {
                try
                {
                    // Tick count in milliseconds, used for the elapsed time logged at the end.
                    int start = System.Environment.TickCount;
                    perfLogger.Info("Scanning - Start Image Acquired," + "0");
                    Logger.Log(103390);
                    List<Bitmap> MultiPageTiffToSave = new List<Bitmap>();
                    NewScanDocViewer.View.NewScanDocViewerWPF scanDocViewer = null;
                    NewScanDocViewer.ViewModel.ScanDocViewModel viewModel = null;

                    // Images from the engine or from files take priority; the PDF branch is
                    // checked only when neither is present.
                    if (_scanningSystem.AcquiredImageQueueCount > 0 || bmpz.Count > 0)
                    {
                        if (_showPreview)
                        {
                            viewModel = null;
                            // In preview, images from the engine win over file bitmaps, even if
                            // both are present.
                            if (_scanningSystem.AcquiredImageQueueCount > 0)
                            {
                                // The type key is found by matching _docType against the cached
                                // list, so _docType must equal the NAME of an entry there.
                                viewModel = new NewScanDocViewer.ViewModel.ScanDocViewModel(_Context.patientDetail, _scanningSystem.AllImages, OrderKey, SPSID, _docType, _documentDescription, _lstDocTypes.Find(d => d.NAME == _docType).Key);
                                scanDocViewer = new NewScanDocViewer.View.NewScanDocViewerWPF(viewModel);

                                // Setting the WPF window's owner to the WinForms shell handle
                                // keeps the modal viewer tied to the main window.
                                var interopHelper = new System.Windows.Interop.WindowInteropHelper(scanDocViewer);
                                interopHelper.Owner = GlobalEventHandler.GetGUIShell().Handle;
                            }
                            else
                            {
                                // Multi-page TIFF files are split into one bitmap per page. Each
                                // frame is LZW-encoded to memory and read back, and each original
                                // is disposed. For example, files with 3 and 1 pages give 4
                                // bitmaps in bmpz.
                                if (_docExtension == "tiff" || _docExtension == "tif")
                                {
                                    List<Bitmap> tifBitmaps = new List<Bitmap>();

                                    ImageCodecInfo info = GetEncoderInfo("image/tiff");

                                    EncoderParameters ep = new EncoderParameters(1);
                                    EncoderParameter ep1 = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (long)EncoderValue.CompressionLZW);
                                    ep.Param[0] = ep1;

                                    foreach (Bitmap bmOriginal in bmpz)
                                    {
                                        int frameCount = bmOriginal.GetFrameCount(FrameDimension.Page);
                                        for (int curFrame = 0; curFrame < frameCount; curFrame++)
                                        {
                                            bmOriginal.SelectActiveFrame(FrameDimension.Page, curFrame);

                                            MemoryStream ms = new MemoryStream();
                                            bmOriginal.Save(ms, info, ep);
                                            tifBitmaps.Add((Bitmap)Bitmap.FromStream(ms));
                                        }
                                        bmOriginal.Dispose();
                                    }
                                    bmpz = tifBitmaps;

                                    viewModel = new NewScanDocViewer.ViewModel.ScanDocViewModel(_Context.patientDetail, bmpz, OrderKey, SPSID, _docType, _documentDescription, _lstDocTypes.Find(d => d.NAME == _docType).Key);
                                    scanDocViewer = new NewScanDocViewer.View.NewScanDocViewerWPF(viewModel);

                                    var interopHelper = new System.Windows.Interop.WindowInteropHelper(scanDocViewer);
                                    interopHelper.Owner = GlobalEventHandler.GetGUIShell().Handle;
                                }
                                else if (bmpz.Count > 0)
                                {
                                    // Non-TIFF file images go to the viewer as they are.
                                    viewModel = new NewScanDocViewer.ViewModel.ScanDocViewModel(_Context.patientDetail, bmpz, OrderKey, SPSID, _docType, _documentDescription, _lstDocTypes.Find(d => d.NAME == _docType).Key);
                                    scanDocViewer = new NewScanDocViewer.View.NewScanDocViewerWPF(viewModel);

                                    var interopHelper = new System.Windows.Interop.WindowInteropHelper(scanDocViewer);
                                    interopHelper.Owner = GlobalEventHandler.GetGUIShell().Handle;
                                }
                            }

                            // Kept out of the taskbar and centred on screen, then shown modally.
                            scanDocViewer.ShowInTaskbar = false;
                            scanDocViewer.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;

                            var result = scanDocViewer.ShowDialog();

                            // Only a true result saves. The pages taken are
                            // EditedScanImageContents from the selected list, so what the user
                            // changed in the viewer is saved, not the raw images.
                            if (result == true)
                            {
                                foreach (NewScanDocViewer.ViewModel.DisplayedPageVM page in viewModel.SelectedScanDocListByType.Pages)
                                {
                                    MemoryStream ms = new MemoryStream(page.EditedScanImageContents);
                                    MultiPageTiffToSave.Add(new Bitmap(ms));
                                }
                            }
                            else
                            {
                                // Cancel or close: acquired and file images are cleared and the
                                // method returns with neither event raised; the finally block
                                // still resets ScanningButtonLinkedToGrid.
                                ClearMultiScanList();
                                _scanningSystem.ClearAllImages();
                                ReflectionHelper.ClearControlsWithDispose(bmpz);
                                return;
                            }
                        }

                        if (_showPreview)
                        {
                            // In preview, the decoded edited pages are saved. A null return means
                            // success and raises ScanAccepted; otherwise ScanFailed is raised and
                            // the exception is then shown.
                            Exception wEx = SaveImageToDatabase(MultiPageTiffToSave);
                            if (wEx == null)
                            {
                                if (ScanAccepted != null)
                                {
                                    ScanAccepted(null, null);
                                }
                            }
                            else if (wEx != null)
                            {
                                if (ScanFailed != null)
                                {
                                    ScanFailed(null, null);
                                }
                            }
                            if (wEx != null)
                            {
                                MessageBoxCS.ShowException(wEx);
                            }

                            _scanningSystem.ClearAllImages();
                        }
                        else
                        {
                            // Without preview, the file bitmaps are saved; the engine's images are
                            // used only when there are no file bitmaps.
                            if (bmpz.Count < 1 && _scanningSystem.AllImages.Count > 0)
                                bmpz = _scanningSystem.AllImages;
                            Exception wEx = SaveImageToDatabase(bmpz);
                            if (wEx == null)
                            {
                                if (ScanAccepted != null)
                                {
                                    ScanAccepted(null, null);
                                }
                            }
                            else
                            {
                                MessageBoxCS.ShowException(wEx);
                                if (ScanFailed != null)
                                {
                                    ScanFailed(null, null);
                                }
                            }
                        }
                    }
                    else if (PDF)
                    {
                        // Without preview the PDF is saved directly. With preview it is saved only
                        // when the dialog returns true, and the original bytes are stored, not
                        // anything edited in the viewer.
                        if (!_showPreview)
                        {
                            Exception wEx = SavePDFToDatabase(pdfByteData);
                            if (wEx == null)
                            {
                                if (ScanAccepted != null)
                                {
                                    ScanAccepted(null, null);
                                }
                            }
                            else
                            {
                                MessageBoxCS.ShowException(wEx);
                                if (ScanFailed != null)
                                {
                                    ScanFailed(null, null);
                                }
                            }
                        }
                        else
                        {
                            // The viewer gets the raw PDF bytes through another constructor
                            // overload.
                            viewModel = new NewScanDocViewer.ViewModel.ScanDocViewModel(_Context.patientDetail, pdfByteData, OrderKey, SPSID, _docType, _documentDescription, _lstDocTypes.Find(d => d.NAME == _docType).Key);

                            scanDocViewer = new NewScanDocViewer.View.NewScanDocViewerWPF(viewModel);
                            var interopHelper = new System.Windows.Interop.WindowInteropHelper(scanDocViewer);
                            interopHelper.Owner = GlobalEventHandler.GetGUIShell().Handle;

                            var result = scanDocViewer.ShowDialog();

                            if (result == true)
                            {
                                Exception wEx = SavePDFToDatabase(pdfByteData);
                                if (wEx == null)
                                {
                                    if (ScanAccepted != null)
                                    {
                                        ScanAccepted(null, null);
                                    }
                                }
                                else
                                {
                                    if (ScanFailed != null)
                                    {
                                        ScanFailed(null, null);
                                    }
                                    MessageBoxCS.ShowException(wEx);
                                }
                            }
                        }
                        // Closes the viewer when one was created; this is null on the no-preview
                        // path.
                        if (scanDocViewer != null)
                        {
                            scanDocViewer.Close();
                        }
                    }
                    else
                    {
                        // Nothing was in memory: ScanFailed is raised first, then an error box is
                        // shown.
                        if (ScanFailed != null)
                        {
                            ScanFailed(null, null);
                        }
                        MessageBoxCS.Show("No scanned images, imported images, or imported PDF files in memory.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    // Cleanup runs after every outcome that did not return early, so the next
                    // acquisition starts with empty engine and file lists.
                    ClearMultiScanList();
                    _scanningSystem.ClearAllImages();
                    ReflectionHelper.ClearControlsWithDispose(bmpz);
                    // Elapsed milliseconds since start, logged in the same format as the start
                    // entry.
                    int stop = System.Environment.TickCount;
                    perfLogger.Info(string.Format("Scanning - End Image Acquired,{0}", stop - start));
                }
                finally
                {
                    // Runs even after a cancelled preview or an exception, so the grid link never
                    // outlives one handler call.
                    ScanningButtonLinkedToGrid = null;
                }
            }
        }



        /// <summary>
        /// Linear search of the installed encoders for an exact MIME type match; returns null when
        /// none matches.
        /// </summary>
        private static ImageCodecInfo GetEncoderInfo(string mimeType)
        {
            int j;
            ImageCodecInfo[] encoders;
            encoders = ImageCodecInfo.GetImageEncoders();
            for (j = 0; j < encoders.Length; ++j)
            {
                if (encoders[j].MimeType == mimeType)
                    return encoders[j];
            }
            return null;
        }

		/// <summary>
		/// Saves the image to system wide image store
		/// </summary>
		/// <param name="wBitmap">The image to be saved as binary data.</param>
		public Exception SaveImageToDatabase(List<Bitmap> wBitmap)
		{ 
            // With a "tiff" or "tif" extension, every input bitmap is split into LZW-encoded
            // single-page bitmaps and then disposed, so callers must not use the passed bitmaps
            // afterwards. Other extensions save the list as given.
            List<Bitmap> bitmaps = null;
            if (_docExtension == "tiff" || _docExtension == "tif")
            {
                bitmaps = new List<Bitmap>();

                ImageCodecInfo info = GetEncoderInfo("image/tiff");

                EncoderParameters ep = new EncoderParameters(1);
                EncoderParameter ep1 = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (long)EncoderValue.CompressionLZW);
                ep.Param[0] = ep1;

                foreach (Bitmap bmOriginal in wBitmap)
                {
                    int frameCount = bmOriginal.GetFrameCount(FrameDimension.Page);
                    for (int curFrame = 0; curFrame < frameCount; curFrame++)
                    {
                        bmOriginal.SelectActiveFrame(FrameDimension.Page, curFrame);

                        MemoryStream ms = new MemoryStream();
                        bmOriginal.Save(ms, info, ep);
                        bitmaps.Add((Bitmap)Bitmap.FromStream(ms));
                    }
                    bmOriginal.Dispose();
                }
            }
            else
            {
                bitmaps = wBitmap;
            }



            // Counts pages whose encoded size is above the configured limit; it feeds the warning
            // after the loop.
            int oversizedCount = 0;

            foreach (Bitmap wBmp in bitmaps)
            {
                try
                {
                    Logger.Log(101350, "Saving Started:" + DateTime.Now.TimeOfDay);

                    byte[] byteStream;
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        // Non-TIFF pages are encoded as JPEG at the quality set in
                        // GUIConfiguration; TIFF pages use the default TIFF encoder.
                        if (_docExtension != "tiff" && _docExtension != "tif")
                        {
                            ImageCodecInfo jgpEncoder = GetEncoder(ImageFormat.Jpeg);
                            System.Drawing.Imaging.Encoder myEncoder = System.Drawing.Imaging.Encoder.Quality;
                            EncoderParameters myEncoderParameters = new EncoderParameters(1);
                            long imageQualityToSave = GUIConfiguration.getInstance().ScanDocJpegQuality;
                            EncoderParameter jpgRatio = new EncoderParameter(myEncoder, imageQualityToSave);
                            myEncoderParameters.Param[0] = jpgRatio;
                            wBmp.Save(memoryStream, jgpEncoder, myEncoderParameters);
                            byteStream = memoryStream.ToArray();
                        }
                        else
                        {
                            wBmp.Save(memoryStream, ImageFormat.Tiff);
                            byteStream = memoryStream.ToArray();
                        }
                    }
                    // The limit is in kilobytes, and 0 or less turns the check off.
                    int warningLimit = GUIConfiguration.getInstance().ScanDocSizeWarningLimit;
                    // A new row is created from the detail table but becomes part of it only
                    // through AddSCAN_DOCUMENTRow below.
                    ScanDocumentDetail.SCAN_DOCUMENTRow wSCANDOCUMENT = _Context.scanDocumentDetail.SCAN_DOCUMENT.NewSCAN_DOCUMENTRow();
                    wSCANDOCUMENT.DOC_EXTENSION = _docExtension;
                    // Integer division rounds down: with a limit of 500, 512,000 bytes gives 500,
                    // which is not counted, while 513,024 bytes gives 501, which is.
                    if (warningLimit > 0 && byteStream.Length / 1024 > warningLimit)
                    {
                        ++oversizedCount;
                    }
                    wSCANDOCUMENT.CONTENTS = byteStream;
                    wSCANDOCUMENT.DESCRIPTION = _documentDescription;
                    // A zero order key is stored as null rather than as 0.
                    if (OrderKey == decimal.Zero)
                        wSCANDOCUMENT.SetORDER_KEYNull();
                    else
                        wSCANDOCUMENT.ORDER_KEY = OrderKey;
                    // The GridSource column is added to the table the first time it is needed: "R"
                    // for the reviewed grid and "I" for the imported grid.
                    if (SPSID != decimal.Zero && ScanningButtonLinkedToGrid != null && (ScanningButtonLinkedToGrid is OrderDetail.REVIEWED_STUDYDataTable || ScanningButtonLinkedToGrid is OrderDetail.IMPORTED_STUDYDataTable))
                    {
                        if (!wSCANDOCUMENT.Table.Columns.Contains("GridSource"))
                        {
                            wSCANDOCUMENT.Table.Columns.Add("GridSource");
                        }
                        if (ScanningButtonLinkedToGrid is OrderDetail.REVIEWED_STUDYDataTable)
                        {
                            wSCANDOCUMENT["GridSource"] = "R";
                        }
                        else
                        {
                            wSCANDOCUMENT["GridSource"] = "I";
                        }
                    }
                    if (SPSID == decimal.Zero)
                        wSCANDOCUMENT.SetSPS_IDNull();
                    else
                    {
                        // For the reviewed grid, a negative SPS ID is multiplied by 1000 and a
                        // positive one is kept: -7 becomes -7000 and 7 stays 7. Other grids store
                        // the value unchanged.
                        if (ScanningButtonLinkedToGrid is OrderDetail.REVIEWED_STUDYDataTable)
                            wSCANDOCUMENT.SPS_ID = SPSID > decimal.Zero ? SPSID : (SPSID * 1000);
                        else
                            wSCANDOCUMENT.SPS_ID = SPSID;
                    }
                    // The image path takes the person key from PATIENT[0]; SavePDFToDatabase takes
                    // it from PERSON[0] instead.
                    wSCANDOCUMENT.PERSON_KEY = _Context.patientDetail.PATIENT[0].PATIENT_PERSON_KEY;
                    wSCANDOCUMENT.SCAN_DOC_TYPE_KEY = _lstDocTypes.Find(d => d.NAME == _docType).Key;
                    wSCANDOCUMENT.SCANNED_BY_PERSON_KEY = UserContext.getInstance().userPersonKey;
                    wSCANDOCUMENT.SCANNED_DATE = DateTime.Now;

                    // Detail rows stay in the Added state; only the list table below has its
                    // changes accepted.
                    _Context.scanDocumentDetail.SCAN_DOCUMENT.AddSCAN_DOCUMENTRow(wSCANDOCUMENT);

                    // A second row with the same metadata but no CONTENTS goes into the list
                    // table.
                    ScanDocumentList.SCAN_DOCUMENTRow wSCANDOCUMENT_EXTENSION = _Context.scanDocumentList.SCAN_DOCUMENT.NewSCAN_DOCUMENTRow();
                    wSCANDOCUMENT_EXTENSION.DOC_EXTENSION = _docExtension;
                    wSCANDOCUMENT_EXTENSION.DESCRIPTION = _documentDescription;
                    if (OrderKey == decimal.Zero)
                        wSCANDOCUMENT_EXTENSION.SetORDER_KEYNull();
                    else
                        wSCANDOCUMENT_EXTENSION.ORDER_KEY = OrderKey;
                    if (SPSID != decimal.Zero && ScanningButtonLinkedToGrid != null && (ScanningButtonLinkedToGrid is OrderDetail.REVIEWED_STUDYDataTable || ScanningButtonLinkedToGrid is OrderDetail.IMPORTED_STUDYDataTable))
                    {
                        if (!wSCANDOCUMENT_EXTENSION.Table.Columns.Contains("GridSource"))
                        {
                            wSCANDOCUMENT_EXTENSION.Table.Columns.Add("GridSource");
                        }
                        if (ScanningButtonLinkedToGrid is OrderDetail.REVIEWED_STUDYDataTable)
                        {
                            wSCANDOCUMENT_EXTENSION["GridSource"] = "R";
                        }
                        else
                        {
                            wSCANDOCUMENT_EXTENSION["GridSource"] = "I";
                        }
                    }
                    if (SPSID == decimal.Zero)
                        wSCANDOCUMENT_EXTENSION.SetSPS_IDNull();
                    else
                    {
                        if (ScanningButtonLinkedToGrid is OrderDetail.REVIEWED_STUDYDataTable)
                            wSCANDOCUMENT_EXTENSION.SPS_ID = SPSID > decimal.Zero ? SPSID : (SPSID * 1000);
                        else
                            wSCANDOCUMENT_EXTENSION.SPS_ID = SPSID;
                    }
                    wSCANDOCUMENT_EXTENSION.PERSON_KEY = _Context.patientDetail.PATIENT[0].PATIENT_PERSON_KEY;
                    wSCANDOCUMENT_EXTENSION.SCAN_DOC_TYPE_KEY = _lstDocTypes.Find(d => d.NAME == _docType).Key;
                    wSCANDOCUMENT_EXTENSION.SCANNED_BY_PERSON_KEY = UserContext.getInstance().userPersonKey;
                    wSCANDOCUMENT_EXTENSION.SCANNED_DATE = DateTime.Now;
                    _Context.scanDocumentList.SCAN_DOCUMENT.AddSCAN_DOCUMENTRow(wSCANDOCUMENT_EXTENSION);

                    // AcceptChanges marks the list rows unchanged after each page, so they do not
                    // count as pending edits.
                    _Context.scanDocumentList.AcceptChanges();
                }
                catch (Exception wEx)
                {
                    // The first failure returns at once. Pages added before it stay in both
                    // tables, and the size warning is not shown.
                    return wEx;
                }
            }

            // The total in the warning is the page count after TIFF splitting, not the count of
            // files passed in.
            if (oversizedCount > 0)
            {
                MessageBoxCS.Show(string.Format(ControlIntercept.GUIIntercept.ApplyTranslation("Note: Operation completed successfully but {0} of the {1} scanned/uploaded document/s have exceeded the size limit. Please contact system administrator."), oversizedCount, bitmaps.Count), ControlIntercept.GUIIntercept.ApplyTranslation("Scanned document size limit exceeded"), MessageBoxButtons.OK, global::Utils.MessageBoxExLib.MessageBoxExIcon.Warning, false);
            }
            Logger.Log(101350, "Saving Finished:" + DateTime.Now.TimeOfDay);
            return null;
        }

		/// <summary>
		/// Finds a codec by its format GUID, searching the list from
		/// ImageCodecInfo.GetImageDecoders; returns null when none matches.
		/// </summary>
		static ImageCodecInfo GetEncoder(ImageFormat format)
		{
			ImageCodecInfo[] codecs = ImageCodecInfo.GetImageDecoders();
			foreach (ImageCodecInfo codec in codecs)
			{
				if (codec.FormatID == format.Guid)
				{
					return codec;
				}
			}
			return null;
		}

		/// <summary>
		/// Writes one row pair for the whole PDF, with the same key, grid and SPS ID rules as the
		/// image save. It returns the exception instead of throwing and null on success.
		/// </summary>
		public Exception SavePDFToDatabase(byte[] wbyteData)
		{
			try
			{
				int warningLimit = GUIConfiguration.getInstance().ScanDocSizeWarningLimit;
				int oversizedCount = 0;
				// Same kilobyte test as for images, but applied once, so the warning's total is
				// always 1.
				if (warningLimit > 0 && wbyteData.Length / 1024 > warningLimit) oversizedCount++;
				ScanDocumentDetail.SCAN_DOCUMENTRow wSCANDOCUMENT = _Context.scanDocumentDetail.SCAN_DOCUMENT.NewSCAN_DOCUMENTRow();
				wSCANDOCUMENT.DOC_EXTENSION = _docExtension;
				wSCANDOCUMENT.CONTENTS = wbyteData;
				wSCANDOCUMENT.DESCRIPTION = _documentDescription;
                if (OrderKey == decimal.Zero)
                    wSCANDOCUMENT.SetORDER_KEYNull();
                else
				    wSCANDOCUMENT.ORDER_KEY = OrderKey;
                if (SPSID != decimal.Zero && ScanningButtonLinkedToGrid != null && (ScanningButtonLinkedToGrid is OrderDetail.REVIEWED_STUDYDataTable || ScanningButtonLinkedToGrid is OrderDetail.IMPORTED_STUDYDataTable))
                {
                    if (!wSCANDOCUMENT.Table.Columns.Contains("GridSource"))
                    {
                        wSCANDOCUMENT.Table.Columns.Add("GridSource");
                    }
                    if (ScanningButtonLinkedToGrid is OrderDetail.REVIEWED_STUDYDataTable)
                    {
                        wSCANDOCUMENT["GridSource"] = "R";
                    }
                    else
                    {
                        wSCANDOCUMENT["GridSource"] = "I";
                    }
                }
                if (SPSID == decimal.Zero)
                    wSCANDOCUMENT.SetSPS_IDNull();
                else
                {
                    if (ScanningButtonLinkedToGrid is OrderDetail.REVIEWED_STUDYDataTable)
                        wSCANDOCUMENT.SPS_ID = SPSID > decimal.Zero ? SPSID : (SPSID * 1000);
                    else
                        wSCANDOCUMENT.SPS_ID = SPSID;
                }
                // Person key taken from PERSON[0], unlike the image path, which uses PATIENT[0].
                wSCANDOCUMENT.PERSON_KEY = _Context.patientDetail.PERSON[0].PERSON_KEY;
				wSCANDOCUMENT.SCAN_DOC_TYPE_KEY = _lstDocTypes.Find(d => d.NAME == _docType).Key;
				wSCANDOCUMENT.SCANNED_BY_PERSON_KEY = UserContext.getInstance().userPersonKey;
				wSCANDOCUMENT.SCANNED_DATE = DateTime.Now;
				_Context.scanDocumentDetail.SCAN_DOCUMENT.AddSCAN_DOCUMENTRow(wSCANDOCUMENT);

				ScanDocumentList.SCAN_DOCUMENTRow wSCANDOCUMENT_EXTENSION = _Context.scanDocumentList.SCAN_DOCUMENT.NewSCAN_DOCUMENTRow();
				wSCANDOCUMENT_EXTENSION.DOC_EXTENSION = _docExtension;
				wSCANDOCUMENT_EXTENSION.DESCRIPTION = _documentDescription;
                if (OrderKey == decimal.Zero)
                    wSCANDOCUMENT_EXTENSION.SetORDER_KEYNull();
                else
                    wSCANDOCUMENT_EXTENSION.ORDER_KEY = OrderKey;
                if (SPSID != decimal.Zero && ScanningButtonLinkedToGrid != null && (ScanningButtonLinkedToGrid is OrderDetail.REVIEWED_STUDYDataTable || ScanningButtonLinkedToGrid is OrderDetail.IMPORTED_STUDYDataTable))
                {
                    if (!wSCANDOCUMENT_EXTENSION.Table.Columns.Contains("GridSource"))
                    {
                        wSCANDOCUMENT_EXTENSION.Table.Columns.Add("GridSource");
                    }
                    if (ScanningButtonLinkedToGrid is OrderDetail.REVIEWED_STUDYDataTable)
                    {
                        wSCANDOCUMENT_EXTENSION["GridSource"] = "R";
                    }
                    else
                    {
                        wSCANDOCUMENT_EXTENSION["GridSource"] = "I";
                    }
                }
                if (SPSID == decimal.Zero)
                    wSCANDOCUMENT_EXTENSION.SetSPS_IDNull();
                else
                {
                    if (ScanningButtonLinkedToGrid is OrderDetail.REVIEWED_STUDYDataTable)
                        wSCANDOCUMENT_EXTENSION.SPS_ID = SPSID > decimal.Zero ? SPSID : (SPSID * 1000);
                    else
                        wSCANDOCUMENT_EXTENSION.SPS_ID = SPSID;
                }
                wSCANDOCUMENT_EXTENSION.PERSON_KEY = _Context.patientDetail.PERSON[0].PERSON_KEY;
				wSCANDOCUMENT_EXTENSION.SCAN_DOC_TYPE_KEY = _lstDocTypes.Find(d => d.NAME == _docType).Key;
				wSCANDOCUMENT_EXTENSION.SCANNED_BY_PERSON_KEY = UserContext.getInstance().userPersonKey;
				wSCANDOCUMENT_EXTENSION.SCANNED_DATE = DateTime.Now;
				_Context.scanDocumentList.SCAN_DOCUMENT.AddSCAN_DOCUMENTRow(wSCANDOCUMENT_EXTENSION);

				// Accepts list changes after both rows are added; the detail row stays in the
				// Added state.
				_Context.scanDocumentList.AcceptChanges();
				if (oversizedCount > 0)
				{ 
					MessageBoxCS.Show(string.Format(ControlIntercept.GUIIntercept.ApplyTranslation("Note: Operation completed successfully but {0} of the {1} scanned/uploaded document/s have exceeded the size limit. Please contact system administrator."), oversizedCount, 1), ControlIntercept.GUIIntercept.ApplyTranslation("Scanned document size limit exceeded"), MessageBoxButtons.OK, global::Utils.MessageBoxExLib.MessageBoxExIcon.Warning, false);
				}
			}
			catch (Exception wEx)
			{
				return wEx;
			}
			return null;
		}

        /// <summary>
        /// Called by partners who call Acquisition Api directly *only*. used to ensure proper dpi, etc. does not apply to Ris Client stuff, which uses XML config settings!
        /// </summary>
        /// <param name="deviceName"></param>
        /// <returns></returns>
		public List<float> GetDeviceDPIs(string deviceName)
		{
			// Passes straight through to the engine and returns its resolution list for the named
			// device.
			return _scanningSystem.GetDeviceDPIs(deviceName);
		}

		/// <summary>
		/// Gets the authorization level for a scan document type from the lookup table, checks for existing authorization against the current user 
		/// </summary>
		/// <param name="scanDocTypeKey"></param>
		/// <returns></returns>
		public static AuthLevelEnum GetAuthorizationOfScanDocType(decimal scanDocTypeKey)
		{		
			// Reads the cached lookup table and finds the row by its key. A missing row, a null
			// AUTHORIZATION, or one that is blank after trimming gives Full; otherwise the trimmed
			// value is checked against the current user by AuthorizationManager.
			ScanDocTypeDetail ds = new ScanDocTypeDetail();
			ds = (ScanDocTypeDetail)RISDataStore.getInstance().getLookupTable(ds.DataSetName);
			ScanDocTypeDetail.SCAN_DOC_TYPESRow wSDTR = ds.SCAN_DOC_TYPES.FindBySCAN_DOC_TYPE_KEY(scanDocTypeKey);
			if (wSDTR != null && !wSDTR.IsAUTHORIZATIONNull())
			{
				String auth = wSDTR.AUTHORIZATION;
				if (auth != null && auth.Trim() != String.Empty)
				{
					return Login.AuthorizationManager.GetAuthLevelCurrentUser(auth.Trim());
				} 
			}
			return AuthLevelEnum.Full;
		}
	}
}
