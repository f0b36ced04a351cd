namespace Velneto.RISr2.velvoNor.Reporting
{
    /// <summary>
    /// Hands out the PDF viewer control that the report and scan viewers embed.
    /// </summary>
    public static class PDFViewerFactory
    {
        public static IPDFViewer GetPDFViewer()
        {
            return new PlainPDFViewer();
        }
    }
}
