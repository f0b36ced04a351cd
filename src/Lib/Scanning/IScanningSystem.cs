using System.Collections.Generic;
using System.Drawing;
using Velneto.RISr2.velvoNor.Event_Handlers;

namespace Velneto.RISr2.Lib.Scanning
{
    /// <summary>
    /// The scanner behind ScanningController (r2Atalasoft.Scanning, loaded by file name). Every
    /// acquired page is queued in AllImages and announced through ImageAcquired.
    /// </summary>
    public interface IScanningSystem
    {
        event EventHandlers.ImageAquiredEventHandler ImageAcquired;
        void AcquireImage(ScanDocType aScanDocType);
        void AcquireImage(ScanDocType aScanDocType, decimal palette);
        List<Bitmap> AllImages { get; }
        int AcquiredImageQueueCount { get; }
        void ClearAllImages();
        List<ScanDevice> GetDeviceNames();
        List<ScanDevice> GetDeviceNames_FAST();
        string GetDefaultDevice();
        string SelectSource();
        float SetSourceDevice(string device);
        float SelectClosestDeviceResolution(float dpi);
        float GetDefaultResolution(string deviceName);
        List<float> GetDeviceDPIs(string deviceName);
    }
}
