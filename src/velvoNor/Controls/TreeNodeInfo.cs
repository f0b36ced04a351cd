namespace Velneto.RISr2.velvoNor.Controls
{
    /// <summary>
    /// What a browser tree node stands for: the key of its data row and the kind of node
    /// (a BaseManagementReportBrowser.NodeIdentifier name, or the browser's Identifier).
    /// </summary>
    public class TreeNodeInfo
    {
        public TreeNodeInfo(decimal key, string identifier)
        {
            Key = key;
            Identifier = identifier;
        }

        public decimal Key { get; private set; }

        public string Identifier { get; private set; }
    }
}
