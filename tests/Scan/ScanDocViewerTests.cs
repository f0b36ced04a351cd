/*
 * Drives the scanned-document viewer form with simulated clicks and reflection, checking paging
 * and edits, printing and its log row, delete requests, and remembered window bounds. Each test
 * builds a viewer from in-memory bitmaps or streams, shows it, and pumps the message loop after
 * each click so the handlers finish before the asserts run. Private buttons and panels are read by
 * field name, and the crop editor gets mouse input through its protected handlers. Handlers on the
 * static viewer events are removed in finally, and Dispose closes every open form and signs out.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Velneto.RISr2.Lib.Scanning;
using Velneto.RISr2.velvoNor.Scanning;
using Xunit;

namespace RIS.Tests.Scan
{
    /// <summary>The scanned-document viewer (Windows Forms) on the imaging stand-in.</summary>
    [Collection("RIS data folder")]
    public class ScanDocViewerTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so these initializers run again every time;
        /// Single throws unless exactly one document type has the requisition key.
        /// </summary>
        private readonly Form shell = ScanData.OpenShell();
        private readonly string folder = ScanData.UseFolder();
        private readonly ScanDocType requisition = ScanningController.getInstance().DocumentTypeList.Single(t => t.Key == ScanData.Requisition);

        public void Dispose()
        {
            // The open forms are copied to a list first because closing a form removes it from
            // Application.OpenForms while it is being enumerated.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                f.Close();
            ScanData.SignOut();
        }

        private static T Field<T>(object o, string name)
        {
            // Reads an instance field of any visibility by name; a misspelt name makes GetField
            // return null and the call throw, and a field of another type fails the cast.
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        private static void Click(ScanDocViewer viewer, string button)
        {
            Field<Button>(viewer, button).PerformClick();
            Application.DoEvents();
        }

        private static void Drag(Control editor, Point from, Point to)
        {
            // Calls Control's protected OnMouseDown, OnMouseMove and OnMouseUp in that order with
            // left-button arguments, pressing at from and moving and releasing at to, so the
            // editor's drag handling runs without real input.
            foreach (var step in new[] { Tuple.Create("OnMouseDown", from), Tuple.Create("OnMouseMove", to), Tuple.Create("OnMouseUp", to) })
                typeof(Control).GetMethod(step.Item1, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(editor, new object[] { new MouseEventArgs(MouseButtons.Left, 1, step.Item2.X, step.Item2.Y, 0) });
        }

        [Fact]
        public void ScansArePagedRotatedCroppedDroppedAndReverted()
        {
            ScanDocViewer viewer = new ScanDocViewer(true, new List<Bitmap> { ScanData.Page(300, 200), ScanData.Page(200, 300), ScanData.Page(100, 100) }, requisition, false, 200);
            viewer.Show();
            Application.DoEvents();

            Click(viewer, "btnRotate");
            Assert.Equal(new Size(200, 300), viewer.GetBitmaps()[0].Size);
            Click(viewer, "btnRevertImage");
            Assert.Equal(new Size(300, 200), viewer.GetBitmaps()[0].Size);

            // Crop: first click starts the region, a drag draws it, the second click applies it.
            Click(viewer, "btnCrop");
            Control editor = Field<Panel>(viewer, "pnlEditorControl").Controls[0];
            Drag(editor, new Point(0, 0), new Point(20, 10));
            Click(viewer, "btnCrop");
            Size cropped = viewer.GetBitmaps()[0].Size;
            // Only a non-empty result smaller than the 300 by 200 page in both directions is
            // required, not an exact size.
            Assert.True(cropped.Width < 300 && cropped.Height < 200 && cropped.Width > 0, cropped.ToString());

            Assert.False(Field<Button>(viewer, "btnPrev").Enabled);
            Click(viewer, "btnNext");
            Assert.True(Field<Button>(viewer, "btnPrev").Enabled);
            // Dropping page 2, the 200 by 300 one, leaves the cropped page 1 and page 3.
            Click(viewer, "btnDropPage");
            Assert.Equal(new[] { cropped, new Size(100, 100) }, viewer.GetBitmaps().Select(b => b.Size));
            // Revert goes back to page 1, so the next drop takes page 1.
            Click(viewer, "btnRevertImage");
            Click(viewer, "btnDropPage");
            Assert.Equal(new[] { new Size(100, 100) }, viewer.GetBitmaps().Select(b => b.Size));

            // Dropping the last page moves to the page before it, so a second drop takes that one.
            viewer = new ScanDocViewer(true, new List<Bitmap> { ScanData.Page(300, 200), ScanData.Page(200, 300), ScanData.Page(100, 100) }, requisition, false, 200);
            viewer.Show();
            Application.DoEvents();
            // From page 3 the first drop removes the 100 by 100 page and moves to page 2; the
            // second drop removes the 200 by 300 page, leaving only page 1.
            Click(viewer, "btnLast");
            Click(viewer, "btnDropPage");
            Click(viewer, "btnDropPage");
            Assert.Equal(new[] { new Size(300, 200) }, viewer.GetBitmaps().Select(b => b.Size));
        }

        /// <summary>The PDF that the printer "PDF" (CUPS-PDF, into ~/PDF) makes of the job that the action prints, or "".</summary>
        private static string Printed(Action print)
        {
            // Falls back to /root when HOME is unset; the files already there are recorded so that
            // only a file created by this print counts.
            string output = Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? "/root", "PDF");
            string[] before = Directory.Exists(output) ? Directory.GetFiles(output) : new string[0];
            print();
            // Polls up to 300 times with a 100 ms pause after each empty pass, about 30 seconds in
            // all, and returns the first new file it finds.
            for (int i = 0; i < 300; i++, System.Threading.Thread.Sleep(100))
                foreach (string pdf in Directory.Exists(output) ? Directory.GetFiles(output).Except(before) : new string[0])
                {
                    System.Threading.Thread.Sleep(500);   // written whole
                    return File.ReadAllText(pdf);
                }
            return "";
        }

        [Fact]
        public void PrintIsLoggedWithTheDocumentTypeAndOrder()
        {
            // A stored scan is a JPEG: Mono gives its page no resolution.
            MemoryStream jpeg = new MemoryStream();
            // The stream stays open because a Bitmap built from a stream needs that stream for as
            // long as the bitmap lives.
            ScanData.Page(300, 200).Save(jpeg, System.Drawing.Imaging.ImageFormat.Jpeg);
            ScanDocViewer viewer = new ScanDocViewer(true, new List<Bitmap> { new Bitmap(jpeg), ScanData.Page(200, 300) }, requisition, false, 200);
            viewer._PersonKey = 77;
            viewer._OrderKey = 10;
            viewer._DocumentDescription = "Left knee";
            viewer.Show();
            Application.DoEvents();

            // The print runs with the stored printer choice set to PDF, and any modal dialog that
            // the print button opens is answered with OK.
            string pdf = Printed(() => RIS.Tests.Platform.DefaultPrintersTests.WithStoredChoice("PDF", () => ScanUi.Answer(() => Click(viewer, "btnPrint"), "OK")));
            Assert.Contains("/Count 2", pdf);                                              // both pages
            Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(pdf, "/Subtype ?/Image").Count);   // neither blank

            DataSet log = new DataSet();
            log.ReadXml(Path.Combine(folder, "Server", "ScanDocumentLog.xml"));
            DataRow row = log.Tables["LOG"].Rows.Cast<DataRow>().Single();
            Assert.Equal("PRINT Requisition", row["ACTION"]);
            Assert.Equal("Left knee", row["DESCRIPTION"]);
            Assert.Equal("PDF", row["PRINTER"]);
            // The keys are compared as boxed decimals, so the log columns must read back as
            // decimal; a boxed integer 77 would not equal 77m.
            Assert.Equal(77m, row["PERSON_KEY"]);
            Assert.Equal(10m, row["ORDER_KEY"]);
        }

        [Fact]
        public void DeleteRequestNamesTheDocumentAndTheNextOneIsShown()
        {
            // The two-flag constructor builds an empty viewer that open then fills; the third
            // document is marked "pdf" by its extension although its bytes are a PNG like the
            // others.
            ScanDocViewer viewer = new ScanDocViewer(false, false);
            viewer._ScanDocTypeKey = ScanData.Requisition;
            var files = new List<KeyValuePair<string, MemoryStream_With_ScanDocKey>>();
            foreach (var doc in new[] { Tuple.Create(11m, 50), Tuple.Create(12m, 60), Tuple.Create(13m, 70) })
                files.Add(new KeyValuePair<string, MemoryStream_With_ScanDocKey>(doc.Item1 == 13m ? "pdf" : "img", new MemoryStream_With_ScanDocKey(doc.Item1, new MemoryStream(ScanData.Png(doc.Item2, 40)))));
            viewer.open(files);
            viewer.Show();
            Application.DoEvents();

            List<decimal> requested = new List<decimal>();
            int after = 0;
            // These events are static, so the handlers are removed in finally even when a click
            // throws; otherwise they would keep counting in later tests.
            ScanDocViewerDeleteImageEventHandler onDelete = e => { Assert.Same(viewer, e.ViewerInitiator); requested.Add(e.ScanDocumentPrimaryKey); };
            ScanDocViewerAfterDeleteImageEventHandler onAfter = (s, e) => after++;
            ScanDocViewer.ScanDocViewerDeleteImage += onDelete;
            ScanDocViewer.ScanDocViewerAfterDeleteImage += onAfter;
            try
            {
                Click(viewer, "btnNext");
                Click(viewer, "btnRevertImage");   // back on the first document
                ScanUi.Answer(() => Click(viewer, "btnDeleteScan"), "Yes");
            }
            finally
            {
                ScanDocViewer.ScanDocViewerDeleteImage -= onDelete;
                ScanDocViewer.ScanDocViewerAfterDeleteImage -= onAfter;
            }

            // Only the shown document, key 11, is requested, the after-delete event fires once,
            // and the viewer moves on to document 12, the one 60 pixels wide.
            Assert.Equal(new[] { 11m }, requested);
            Assert.Equal(1, after);
            Assert.Equal(60, viewer.GetBitmaps().Single().Width);
            Assert.Equal(2, viewer.OriginalFileList.Count);

            // Revert counts the two documents left; Previous from the PDF closes the PDF viewer.
            Click(viewer, "btnRevertImage");
            Click(viewer, "btnNext");
            Assert.False(Field<Button>(viewer, "btnNext").Enabled);
            Field<ToolStripMenuItem>(viewer, "previousToolStripMenuItem").PerformClick();
            Assert.Null(Field<Velneto.RISr2.velvoNor.Reporting.PlainPDFViewer>(viewer, "_pdfReportViewer").FileName);
            Assert.Equal(60, viewer.GetBitmaps().Single().Width);
        }

        [Fact]
        public void WindowBoundsAreRememberedPerDocumentType()
        {
            // The window is moved and resized, then closed with OK, which stores its location
            // under the requisition type.
            ScanDocViewer first = new ScanDocViewer(true, new List<Bitmap> { ScanData.Page(300, 200) }, requisition, false, 200);
            first.Show();
            first.Location = new Point(40, 30);
            first.Size = new Size(700, 500);
            first.DialogResult = DialogResult.OK;
            first.Close();
            Assert.Equal(new Point(40, 30), ScanDocTypeHelper.scanDocTypeToLocation[ScanData.Requisition]);

            // A later viewer for the same type opens with the stored location and size.
            ScanDocViewer second = new ScanDocViewer(false, new List<Bitmap> { ScanData.Page(300, 200) }, requisition, false, 200);
            second.Show();
            Assert.Equal(new Point(40, 30), second.Location);
            Assert.Equal(new Size(700, 500), second.Size);

            // Closed with the title-bar X in new-acquire mode, the scan is cancelled and the closing told once.
            int closings = 0;
            ScanDocViewerClosingEventHandler onClosing = (s, e) => closings++;
            ScanDocViewer.ScanDocViewerClosing += onClosing;
            // ScanDocViewerClosing is static, so its handler is removed in finally and cannot
            // count closes in later tests.
            second.inNewAcquireMode = true;
            try { second.Close(); }
            finally { ScanDocViewer.ScanDocViewerClosing -= onClosing; }
            Assert.Equal(1, closings);
        }
    }
}
