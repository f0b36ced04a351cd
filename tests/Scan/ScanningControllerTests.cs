/*
 * Runs the scanning controller singleton against a caller context that holds one patient, and
 * counts its accepted and failed events. Each test acquires or imports pages, then reads the draft
 * rows written into the context's scan document tables. The handlers are attached in the
 * constructor and removed in Dispose, because the singleton outlives each test instance and would
 * otherwise count events for later tests too.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.Lib.Scanning;
using Velneto.RISr2.velvoNor.Login;
using Velneto.RISr2.velvoNor.Scanning;
using Velneto.RISr2.velvoNor.Utils;
using Xunit;

namespace RIS.Tests.Scan
{
    /// <summary>Scanning and importing documents through ScanningController, without a preview.</summary>
    [Collection("RIS data folder")]
    public class ScanningControllerTests : IDisposable
    {
        private readonly Form shell = ScanData.OpenShell();
        private readonly DataSetContainer ctx = new DataSetContainer();
        private readonly ScanningController controller;
        private int accepted, failed;

        public ScanningControllerTests()
        {
            ScanData.UseFolder();
            ctx.patientDetail = new PatientDetail();
            ctx.patientDetail.PATIENT.AddPATIENTRow(77, "N", 1);
            // Person 77 becomes the PERSON_KEY of every draft; saving also needs the patient row,
            // as the failure test shows by clearing it.
            ctx.patientDetail.PERSON.AddPERSONRow(77, "Ann", "Lee", DateTime.Today);
            ctx.scanDocumentDetail = new ScanDocumentDetail();
            ctx.scanDocumentList = new ScanDocumentList();
            controller = ScanningController.getInstance();
            controller.ScanAccepted += Accepted;
            controller.ScanFailed += Failed;
        }

        private void Accepted(object sender, EventArgs e) { accepted++; }
        private void Failed(object sender, EventArgs e) { failed++; }

        public void Dispose()
        {
            controller.ScanAccepted -= Accepted;
            controller.ScanFailed -= Failed;
            shell.Close();
            ScanData.SignOut();
        }

        private ScanDocType Type(decimal key)
        {
            return controller.DocumentTypeList.Single(t => t.Key == key);
        }

        [Fact]
        public void EachScannedPageBecomesADraftOfTheCallersContext()
        {
            // Order key 10 and study 0 are passed; the acquisition yields two pages, and each page
            // is accepted once.
            controller.Aquire(Type(ScanData.Requisition), "Left knee", "", false, ctx, 10, 0);

            Assert.Equal(2, accepted);
            Assert.Equal(0, failed);
            var rows = ctx.scanDocumentDetail.SCAN_DOCUMENT;
            Assert.Equal(2, rows.Count);
            Assert.All(rows, r =>
            {
                Assert.True(r.SCAN_DOCUMENT_KEY < 0);
                Assert.Equal("img", r.DOC_EXTENSION);
                // FF D8 is the JPEG start-of-image marker, so requisition pages are stored as
                // JPEG.
                Assert.Equal(new byte[] { 0xFF, 0xD8 }, r.CONTENTS.Take(2));
                Assert.Equal("Left knee", r.DESCRIPTION);
                Assert.Equal(10m, r.ORDER_KEY);
                // A study argument of 0 leaves SPS_ID null rather than storing 0.
                Assert.True(r.IsSPS_IDNull());
                Assert.Equal(77m, r.PERSON_KEY);
                Assert.Equal(501m, r.SCANNED_BY_PERSON_KEY);
                Assert.Equal(ScanData.Requisition, r.SCAN_DOC_TYPE_KEY);
            });
            Assert.Equal(new Size(300, 200), new Bitmap(new System.IO.MemoryStream(rows[0].CONTENTS)).Size);
            // The list rows match and are accepted; the detail rows wait to be sent.
            Assert.Equal(rows.Select(r => r.SCAN_DOCUMENT_KEY), ctx.scanDocumentList.SCAN_DOCUMENT.Select(r => r.SCAN_DOCUMENT_KEY));
            // GetChanges returns null when a data set has no pending changes, so the list rows
            // have been accepted while the detail rows are still pending.
            Assert.Null(ctx.scanDocumentList.GetChanges());
            Assert.NotNull(ctx.scanDocumentDetail.GetChanges());
        }

        [Fact]
        public void TiffTypesAreSavedAsTiffAndStudyScansCarryTheStudy()
        {
            // The study argument 100 is what lands in each row's SPS_ID below.
            controller.Aquire(Type(ScanData.Consent), "Consent", "", false, ctx, 10, 100);

            Assert.Equal(2, accepted);
            Assert.All(ctx.scanDocumentDetail.SCAN_DOCUMENT, r =>
            {
                Assert.Equal("tiff", r.DOC_EXTENSION);
                // 49 49 2A 00 is the little-endian TIFF header.
                Assert.Equal(new byte[] { 0x49, 0x49, 0x2A, 0x00 }, r.CONTENTS.Take(4));
                Assert.Equal(100m, r.SPS_ID);
            });
        }

        [Fact]
        public void ImportedImagesAndPdfBecomeDrafts()
        {
            // An acquisition first binds the controller to this context; its rows are then cleared
            // and the counter reset, so only the imports below are counted.
            controller.Aquire(Type(ScanData.Requisition), "Scan", "", false, ctx, 0, 0);
            ctx.scanDocumentDetail.Clear();
            accepted = 0;

            controller.DisplayImageFromFile(new List<Bitmap> { ScanData.Page(50, 40) }, false);
            Assert.Equal(1, accepted);
            // The acquisition passed order key 0, so the imported row carries no order key.
            Assert.True(ctx.scanDocumentDetail.SCAN_DOCUMENT[0].IsORDER_KEYNull());

            byte[] pdf = System.Text.Encoding.ASCII.GetBytes("%PDF-1.4\n%%EOF\n");
            // The extension is set on the controller before the PDF import, and the bytes are
            // stored unchanged.
            controller.msDocExtension = "pdf";
            controller.DisplayPDFFromFile(pdf, false);
            Assert.Equal(2, accepted);
            // This is index 1 because the imported image took index 0.
            var row = ctx.scanDocumentDetail.SCAN_DOCUMENT[1];
            Assert.Equal("pdf", row.DOC_EXTENSION);
            Assert.Equal(pdf, row.CONTENTS);
            Assert.Equal(77m, row.PERSON_KEY);
        }

        [Fact]
        public void NothingToSaveOrAFailedSaveRaisesScanFailed()
        {
            controller.Aquire(Type(ScanData.Requisition), "Scan", "", false, ctx, 0, 0);
            ctx.patientDetail.PATIENT.Clear();
            accepted = 0;

            // The context has no patient: saving throws, the error is shown, ScanFailed is raised.
            ScanUi.Answer(() => controller.DisplayImageFromFile(new List<Bitmap> { ScanData.Page(50, 40) }, false), "OK");
            Assert.Equal(0, accepted);
            Assert.Equal(1, failed);
            // No scanned, imported or PDF pages in memory.
            ScanUi.Answer(() => controller.DisplayImageFromFile(new List<Bitmap>(), false), "OK");
            Assert.Equal(2, failed);
        }

        [Fact]
        public void DevicesResolutionsAndDocumentTypeRights()
        {
            string device = controller.DefaultDevice;
            Assert.Equal(new[] { device }, controller.Devices.Select(d => d.DeviceName));
            // A request for 280 dpi resolves to 300, one of the resolutions the device offers.
            Assert.Equal(300f, controller.GetClosestResolution(280, device));
            Assert.Contains(600f, controller.GetDeviceDPIs(device));
            // The document types come back in alphabetical order of name.
            Assert.Equal(new[] { "Consent", "ID card", "Psych note", "Requisition" }, controller.DocumentTypeList.Select(t => t.NAME));
            Assert.Equal(2m, Type(ScanData.Consent).PALETTE);

            // A type without its own right is fully available; otherwise the user's level for it counts.
            Assert.Equal(AuthLevelEnum.Full, ScanningController.GetAuthorizationOfScanDocType(ScanData.Consent));
            Assert.Equal(AuthLevelEnum.Hidden, ScanningController.GetAuthorizationOfScanDocType(ScanData.PsychNote));
        }
    }
}
