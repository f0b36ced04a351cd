namespace Velneto.RISr2.velvoNor
{
    /// <summary>Raised by ProgressBarModal once it has finished and hides.</summary>
    public delegate void ProgressBarClosedEventHandler(object sender, ProgressBarClosedEventArgs e);
}
