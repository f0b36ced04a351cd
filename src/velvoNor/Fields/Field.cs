namespace velvoNor.Fields
{
    /// <summary>
    /// A named field (bookmark) of a report document. The editor contracts pass it by reference
    /// and by ref, so a field handed back can replace the caller's.
    /// </summary>
    public class Field
    {
    }
}
