namespace velvoNor.Fields
{
    /// <summary>
    /// The map of a report document's fields. Editors write the report text and user inputs into
    /// it and set field values by their content type.
    /// </summary>
    public class DocumentMap
    {
        /// <summary>
        /// How a value given to SetFieldValue is to be read: plain text or RTF.
        /// </summary>
        public enum FieldContentType
        {
            Text,
            RTF
        }
    }
}
