namespace Velneto.RISr2.Lib
{
    /// <summary>
    /// The layout the report editor shows a document in; the values are the positions in the
    /// preferences' layout list (2 is the web preview the check box there selects).
    /// </summary>
    public enum WordDocumentLayoutTypes
    {
        PrintLayout = 0,
        Normal = 1,
        WebPreview = 2
    }
}
