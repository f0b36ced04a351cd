// Stands in for Infragistics (Infragistics.Win.UltraWinProgressBar): the progress bar, on the Windows Forms ProgressBar.
namespace Infragistics.Win.UltraWinProgressBar
{
    public class UltraProgressBar : System.Windows.Forms.ProgressBar
    {
    }
}
