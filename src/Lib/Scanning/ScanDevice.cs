namespace Velneto.RISr2.Lib.Scanning
{
    /// <summary>
    /// A scanner source offered by the scanning system.
    /// </summary>
    public class ScanDevice
    {
        public string DeviceName { get; set; }
        public bool IsActive { get; set; }
    }
}
