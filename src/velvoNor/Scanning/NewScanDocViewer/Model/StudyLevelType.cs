/*
 * Scan study levels PATIENT, ORDER and STUDY, numbered 1 to 3, leaving zero unnamed.
 */
namespace Velneto.RISr2.velvoNor.Scanning.NewScanDocViewer.Model
{
    public enum StudyLevelType
    {
        PATIENT = 1,
        ORDER = 2,
        STUDY = 3
    }
}
