// Stands in for the PDF viewer control (an Adobe Reader ActiveX host) that PDFViewerFactory hands
// out. It cannot render PDF: it shows the opened file's name and page count.
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Velneto.RISr2.velvoNor.Reporting
{
    public class PlainPDFViewer : UserControl, IPDFViewer
    {
        private readonly Label label = new Label();

        public PlainPDFViewer()
        {
            label.Dock = DockStyle.Fill;
            label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            Controls.Add(label);
        }

        public string FileName { get; private set; }
        public int PageCount { get; private set; }

        public void Open(string filename)
        {
            FileName = filename;
            string text = File.ReadAllText(filename, System.Text.Encoding.GetEncoding(28591));
            PageCount = Regex.Matches(text, @"/Type\s*/Page(?!s)").Count;
            label.Text = Path.GetFileName(filename) + "\r\n" + PageCount + " page(s)";
        }

        public void Close()
        {
            FileName = null;
            PageCount = 0;
            label.Text = string.Empty;
        }

        public Control GetControl()
        {
            return this;
        }
    }
}
