/*
 * Contracts for finalizing a report and setting field values over a DocumentMap, and for hosting a
 * PDF viewer control.
 */
namespace Velneto.RISr2.velvoNor.Reporting
{
    public interface IDocumentFinalizer
    {
        void FinalizeReport();
        /// <summary>
        /// global:: selects the root velvoNor namespace and not Velneto.RISr2.velvoNor, which would
        /// otherwise resolve first from here.
        /// </summary>
        void SetFieldValue(global::velvoNor.Fields.Field aField, string aValue);
        global::velvoNor.Fields.DocumentMap DocumentMap { get; set; }
    }

    public interface IPDFViewer
    {
        void Open(string filename);
        void Close();
        System.Windows.Forms.Control GetControl();
    }
}
