// Stands in for the TWAIN scanner wrapper (r2Atalasoft.Scanning). Its one device "scans" the image
// files of the folder named by the app setting or environment variable RIS_SCAN_FOLDER, in name
// order: each file becomes one acquired page, queued in AllImages and announced by ImageAcquired.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using Velneto.RISr2.Lib.Scanning;
using Velneto.RISr2.velvoNor.Event_Handlers;

namespace r2Atalasoft
{
    public class Scanning : IScanningSystem
    {
        public const string DeviceName = "Folder scanner";
        private static readonly float[] Resolutions = { 75, 100, 150, 200, 300, 600 };
        private static readonly string[] ImageExtensions = { ".bmp", ".gif", ".jpg", ".jpeg", ".png", ".tif", ".tiff" };
        private readonly List<Bitmap> images = new List<Bitmap>();
        private float resolution = 300;

        public event EventHandlers.ImageAquiredEventHandler ImageAcquired;

        public List<Bitmap> AllImages { get { return images; } }
        public int AcquiredImageQueueCount { get { return images.Count; } }

        public static string ScanFolder
        {
            get
            {
                string folder = ConfigurationManager.AppSettings["RIS_SCAN_FOLDER"];
                return string.IsNullOrEmpty(folder) ? Environment.GetEnvironmentVariable("RIS_SCAN_FOLDER") : folder;
            }
        }

        public void AcquireImage(ScanDocType aScanDocType)
        {
            AcquireImage(aScanDocType, aScanDocType.PALETTE);
        }

        /// <summary>
        /// Pages are scanned at the type's DPI (the closest the device offers).
        /// </summary>
        public void AcquireImage(ScanDocType aScanDocType, decimal palette)
        {
            if (aScanDocType.DPI > 0)
            {
                SelectClosestDeviceResolution(aScanDocType.DPI);
            }
            foreach (string file in Directory.GetFiles(ScanFolder).Where(f => ImageExtensions.Contains(Path.GetExtension(f).ToLower())).OrderBy(f => f, StringComparer.Ordinal))
            {
                Bitmap page;
                using (Image image = Image.FromFile(file))
                {
                    page = new Bitmap(image);
                }
                page.SetResolution(resolution, resolution);
                images.Add(page);
                ImageAcquired?.Invoke(this, page);
            }
        }

        /// <summary>Empties the queue in place, so a caller holding AllImages sees it empty too.</summary>
        public void ClearAllImages()
        {
            images.Clear();
        }

        public List<ScanDevice> GetDeviceNames()
        {
            return new List<ScanDevice> { new ScanDevice { DeviceName = DeviceName, IsActive = true } };
        }

        public List<ScanDevice> GetDeviceNames_FAST()
        {
            return GetDeviceNames();
        }

        public string GetDefaultDevice() { return DeviceName; }

        /// <summary>The source dialog of a real scanner; with one device there is nothing to choose.</summary>
        public string SelectSource() { return DeviceName; }

        public float SetSourceDevice(string device) { return resolution; }

        public float SelectClosestDeviceResolution(float dpi)
        {
            resolution = Resolutions.OrderBy(r => Math.Abs(r - dpi)).First();
            return resolution;
        }

        public float GetDefaultResolution(string deviceName) { return 300; }

        public List<float> GetDeviceDPIs(string deviceName) { return Resolutions.ToList(); }
    }
}
