using System.Collections;

namespace Velneto.RISr2.velvoNor.Scanning
{
    /// <summary>
    /// Last window position and size per scan document type key (decimal -> Point / Size), kept for
    /// the process. ScanDocViewer's tables are these same two tables.
    /// </summary>
    public static class ScanDocTypeHelper
    {
        public static Hashtable scanDocTypeToLocation = new Hashtable();
        public static Hashtable scanDocTypeToSize = new Hashtable();
    }
}
