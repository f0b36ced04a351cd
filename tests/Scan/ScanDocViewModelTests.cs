/*
 * Tests the scan document view model over one patient's scan history, and in preview mode for a
 * new scan, without a window. The constructor builds a listing dataset and a detail dataset in
 * memory. Document 4 exists only in the server's detail data, and the whole listing is copied to
 * the server, so deletes can be checked in the server's XML. Every test then builds a view model
 * over the local datasets and answers its message boxes with Yes. The tests check grouping,
 * filtering, paging, reverting and dropping pages. The collection attribute keeps these tests from
 * running in parallel with others that share the data folder and signed-in user.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.velvoNor.Scanning.NewScanDocViewer.Model;
using Velneto.RISr2.velvoNor.Scanning.NewScanDocViewer.ViewModel;
using Xunit;

namespace RIS.Tests.Scan
{
    /// <summary>The new viewer's view model over a patient's scan history, without a window.</summary>
    [Collection("RIS data folder")]
    public class ScanDocViewModelTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own shell, datasets
        /// and folder.
        /// </summary>
        private readonly Form shell = ScanData.OpenShell();
        private readonly string folder;
        /// <summary>
        /// Listing rows, one per document and per order or study group. The view model builds its
        /// groups from these.
        /// </summary>
        private readonly ScanDocumentList list = new ScanDocumentList();
        /// <summary>
        /// Detail rows carry each document's image in CONTENTS.
        /// </summary>
        private readonly ScanDocumentDetail detail = new ScanDocumentDetail();

        public ScanDocViewModelTests()
        {
            // Order 10 with an order-level group and the CT head study; order 20 with an MR study.
            Group(10, null, "Order 10", "CT", null);
            // CT Head is SPS 100 of order 10 with body part 7. The keys are written between
            // commas, like ",7,".
            Group(10, 100, "CT Head", "CT", ",7,");
            // Two study names are joined with '|', and the filter lists them separately.
            Group(20, 200, "MR Knee|MR Ankle", "MR", ",9,");
            // Document 1 has an order but no SPS, so it is an order-level scan of order 10.
            Doc(1, 10, null, ScanData.Requisition);
            Doc(2, 10, 100, ScanData.Consent);
            Doc(3, 10, 100, ScanData.Consent);
            Doc(4, 20, 200, ScanData.Requisition, stored: true);
            // Document 5 has neither an order nor an SPS, so it belongs to the patient.
            Doc(5, null, null, ScanData.IdCard);
            // Psych note is the type whose right is hidden from group 3.
            Doc(6, 20, 200, ScanData.PsychNote);
            // A negative key marks a draft; order 30 has no group row, so the view model makes a
            // "Current Order" group for it.
            Doc(-1, 30, null, ScanData.Requisition);
            // The stored document 4 is read from the server, and can be marked deleted there.
            ScanDocumentDetail server = new ScanDocumentDetail();
            // Document 4's detail row is copied to the server data before the local copy is
            // deleted. AcceptChanges then removes it from the local table, so its image can only
            // come from the server.
            server.SCAN_DOCUMENT.ImportRow(detail.SCAN_DOCUMENT.FindBySCAN_DOCUMENT_KEY(4));
            detail.SCAN_DOCUMENT.FindBySCAN_DOCUMENT_KEY(4).Delete();
            detail.AcceptChanges();
            ScanDocumentList serverList = new ScanDocumentList();
            // The server gets a copy of every listing row, so dropping a stored page can mark it
            // inactive in the server's file.
            foreach (ScanDocumentList.SCAN_DOCUMENTRow r in list.SCAN_DOCUMENT)
                serverList.SCAN_DOCUMENT.ImportRow(r);
            // Signing in and setting the folder come last, after both server datasets are built.
            folder = ScanData.UseFolder(server, serverList);
        }

        public void Dispose()
        {
            shell.Close();
            // Restores the user who was current before the test and deletes the data folder.
            ScanData.SignOut();
        }

        private void Group(decimal order, decimal? sps, string study, string modality, string bodyParts)
        {
            var g = list.VWSCANDOCEXTRA.NewVWSCANDOCEXTRARow();
            g.ORDER_KEY = order;
            if (sps.HasValue) g.SPS_ID = sps.Value;
            g.STUDY_NAME = study; g.MODALITY = modality; g.STATUS = "Final";
            // Each order's time is its key in days after a fixed base date, so order 20 sorts
            // after order 10.
            g.STUDY_RELEVANT_TIME = new DateTime(2026, 1, 1).AddDays((double)order);
            if (bodyParts != null) g.BODY_PART_KEYS = bodyParts;
            list.VWSCANDOCEXTRA.AddVWSCANDOCEXTRARow(g);
        }

        private void Doc(decimal key, decimal? order, decimal? sps, decimal type, bool stored = false)
        {
            var r = list.SCAN_DOCUMENT.NewSCAN_DOCUMENTRow();
            r.SCAN_DOCUMENT_KEY = key; r.PERSON_KEY = 77; r.SCAN_DOC_TYPE_KEY = type; r.DOC_EXTENSION = "img";
            // The scanned date is |key| days after a base date, so document -1 shares document 1's
            // date.
            r.DESCRIPTION = "doc " + key; r.SCANNED_DATE = new DateTime(2026, 3, 1).AddDays((double)Math.Abs(key)); r.ACTIVE = "Y";
            if (order.HasValue) r.ORDER_KEY = order.Value;
            if (sps.HasValue) r.SPS_ID = sps.Value;
            list.SCAN_DOCUMENT.AddSCAN_DOCUMENTRow(r);
            var d = detail.SCAN_DOCUMENT.NewSCAN_DOCUMENTRow();
            d.SCAN_DOCUMENT_KEY = key; d.PERSON_KEY = 77; d.SCAN_DOC_TYPE_KEY = type; d.DOC_EXTENSION = "img";
            // The image width is 40 + |key| pixels, so each document's contents differ: document 2
            // is 42 × 30 and document 3 is 43 × 30.
            d.SCANNED_DATE = r.SCANNED_DATE; d.CONTENTS = ScanData.Png(40 + (int)Math.Abs(key), 30);
            detail.SCAN_DOCUMENT.AddSCAN_DOCUMENTRow(d);
        }

        private ScanDocViewModel History(params decimal[] bodyParts)
        {
            // The model is built over the local datasets, with current order 10, current SPS list
            // {100} and the given body part keys.
            ScanDocViewModel vm = new ScanDocViewModel(null, list, detail, 10, new List<decimal> { 100 }, bodyParts.ToList(), false);
            // Every prompt is answered Yes, so confirmations go through without a window. The
            // lambda names its parameter types because of the out parameter.
            vm.ShowMessageBox += (object s, string m, string c, MessageBoxButtons b, MessageBoxIcon i, out DialogResult res) => res = DialogResult.Yes;
            return vm;
        }

        private static StudyScanGroupVM GroupOf(ScanDocViewModel vm, decimal order, decimal? sps)
        {
            // Order-level groups have a null SPS_ID. Single fails unless exactly one group
            // matches.
            return vm.StudiesList.Single(g => g.ORDER_KEY == order && g.SPS_ID == sps);
        }

        [Fact]
        public void HistoryIsGroupedByOrderStudyAndDocumentType()
        {
            ScanDocViewModel vm = History();

            // One group per order/study row, plus "Current Order" for the draft of order 30.
            Assert.Equal(4, vm.StudiesList.Count);
            // There are three listing group rows, plus the Current Order group for draft -1 of
            // order 30.
            Assert.Equal("Current Order", GroupOf(vm, 30, null).StudyName);
            // An order-level group holds the order's own scans; a study group also holds them.
            StudyScanGroupVM order10 = GroupOf(vm, 10, null), ctHead = GroupOf(vm, 10, 100);
            // The order-level group holds only order 10's own requisition, document 1.
            Assert.Equal(new[] { ScanData.Requisition }, order10.AttachedScanDocListByTypes.Select(t => t.ScanDocTypeKey));
            // CT Head also holds the order-level requisition, next to its consents. The keys are
            // sorted because the order of the types is not part of the check.
            Assert.Equal(new[] { ScanData.Requisition, ScanData.Consent }, ctHead.AttachedScanDocListByTypes.Select(t => t.ScanDocTypeKey).OrderBy(k => k));
            ScanDocListByTypeVM consent = ctHead.AttachedScanDocListByTypes.Single(t => t.ScanDocTypeKey == ScanData.Consent);
            // Pages follow the key order, documents 2 then 3.
            Assert.Equal(new decimal[] { 2, 3 }, consent.Pages.Select(p => p.ScanDocKey));
            Assert.Equal("Consent", consent.ScanDocTypeName);
            Assert.Equal(StudyLevelType.STUDY, consent.ScanLevel);
            // Types hidden from the user are left out.
            Assert.Equal(new[] { ScanData.Requisition }, GroupOf(vm, 20, 200).AttachedScanDocListByTypes.Select(t => t.ScanDocTypeKey));
            // The shared order-level scan is one page view model in both groups.
            Assert.Same(order10.AttachedScanDocListByTypes[0].Pages[0], ctHead.AttachedScanDocListByTypes.Single(t => t.ScanDocTypeKey == ScanData.Requisition).Pages[0]);
            // Scans of neither order nor study are the patient's.
            Assert.True(vm.PatientScanExists);
            // Document 5 is the only patient-level list; it stays hidden until patient scans are
            // switched on.
            ScanDocListByTypeVM idCard = vm.ScanDocListByType.Single(t => t.ScanLevel == StudyLevelType.PATIENT);
            Assert.Equal(ScanData.IdCard, idCard.ScanDocTypeKey);
            Assert.False(idCard.IsVisible);
            vm.ShowPatientScans = true;
            Assert.True(idCard.IsVisible);
        }

        [Fact]
        public void FiltersKeepOnlyMatchingStudiesAndDocumentTypes()
        {
            ScanDocViewModel vm = History(7);
            // History(7) passes CT Head's body part as the current one.
            StudyScanGroupVM ctHead = GroupOf(vm, 10, 100), mr = GroupOf(vm, 20, 200);

            vm.ModalityTypes.Single(m => m.Name == "MR").Check = true;
            // Checked modalities are joined into a string with '|' on each side.
            Assert.Equal("|MR|", vm.SelectedModalityTypes);
            Assert.True(mr.PassFilter);
            Assert.False(ctHead.PassFilter);
            vm.ModalityTypes.Single(m => m.Name == "MR").Check = false;
            // With no modality checked, the modality filter no longer excludes any group.
            Assert.True(ctHead.PassFilter);

            // Group study names are split on '|'.
            Assert.Contains(vm.StudyNames, s => s.Name == "MR Ankle");
            // Only MR Knee|MR Ankle carries MR Ankle, so CT Head drops out.
            vm.StudyNames.Single(s => s.Name == "MR Ankle").Check = true;
            Assert.True(mr.PassFilter);
            Assert.False(ctHead.PassFilter);
            vm.StudyNames.Single(s => s.Name == "MR Ankle").Check = false;

            // CT Head has body part 7, which matches the current one; the MR group has body part
            // 9.
            vm.SameBodyPartChecked = true;
            Assert.True(ctHead.PassFilter);
            Assert.False(mr.PassFilter);
            vm.SameBodyPartChecked = false;

            // Same document type as the one displayed: other types and groups without it drop out.
            vm.DisplaySpecificScanDocType(10, 100, ScanData.Consent);
            // The consent list of CT Head has just been displayed, so only Consent lists pass.
            vm.SameScanDocTypeChecked = true;
            Assert.False(ctHead.AttachedScanDocListByTypes.Single(t => t.ScanDocTypeKey == ScanData.Requisition).PassFilter);
            // CT Head still passes through its consent list, while the MR group has only a
            // requisition and fails.
            Assert.True(ctHead.PassFilter);
            Assert.False(mr.PassFilter);
        }

        [Fact]
        public void PagesTurnRevertAndDrop()
        {
            // Shows CT Head's consent list; its first page is document 2.
            ScanDocViewModel vm = History();
            vm.DisplaySpecificScanDocType(10, 100, ScanData.Consent);
            ScanDocListByTypeVM consent = vm.SelectedScanDocListByType;
            Assert.Equal(ScanData.Consent, consent.ScanDocTypeKey);
            // Page numbers start at 1, so there is nothing before the first page.
            Assert.Equal(1, vm.CurrentlyDisplayedPageNumber);
            Assert.False(vm.PrevPageCommand.CanExecute(null));
            vm.NextPageCommand.Execute(null);
            // The next page is document 3, the last of the two, so the next command is disabled.
            Assert.Equal(3m, vm.CurrentlyDisplayedPage.ScanDocKey);
            Assert.False(vm.NextPageCommand.CanExecute(null));

            // An edit is undone from the original contents.
            byte[] original = vm.CurrentlyDisplayedPage.OriginalImageContents;
            // The page is marked edited by hand before the model is asked to revert it.
            vm.CurrentlyDisplayedPage.EditedScanImageContents = new byte[] { 1, 2, 3 };
            vm.CurrentlyDisplayedPage.IsDirty = true;
            // ScanReverted has an event handler signature, so it is called directly with null
            // arguments.
            vm.ScanReverted(null, null);
            Assert.Equal(original, vm.CurrentlyDisplayedPage.EditedScanImageContents);
            Assert.False(vm.CurrentlyDisplayedPage.IsDirty);

            // Dropping page 2 shows page 1; the stored document is marked deleted on the server.
            vm.DropCurrentPage(null, null);
            // Document 3 is removed locally, and the list falls back to document 2, the only page
            // left.
            Assert.Equal(new decimal[] { 2 }, consent.Pages.Select(p => p.ScanDocKey));
            Assert.Equal(2m, vm.CurrentlyDisplayedPage.ScanDocKey);
            Assert.Null(list.SCAN_DOCUMENT.FindBySCAN_DOCUMENT_KEY(3));
            ScanDocumentList stored = new ScanDocumentList();
            // The server file is read back to confirm document 3 was set inactive there with
            // ACTIVE "N" rather than removed.
            stored.ReadXml(Path.Combine(folder, "Server", "ScanDocumentList.xml"));
            Assert.Equal("N", stored.SCAN_DOCUMENT.FindBySCAN_DOCUMENT_KEY(3).ACTIVE);

            // A draft is only removed locally; its type list goes once empty. A stored page is read from the server.
            vm.DisplaySpecificScanDocType(20, 200, ScanData.Requisition);
            // Document 4 has no local detail row, so contents here prove they were read from the
            // server.
            Assert.NotNull(vm.CurrentlyDisplayedPage.OriginalImageContents);
            // The draft group has no SPS, and 0 is passed for it.
            vm.DisplaySpecificScanDocType(30, 0, ScanData.Requisition);
            ScanDocListByTypeVM draft = vm.SelectedScanDocListByType;
            // The draft was never stored, so dropping it removes its rows from both local
            // datasets.
            vm.DropCurrentPage(null, null);
            Assert.Null(list.SCAN_DOCUMENT.FindBySCAN_DOCUMENT_KEY(-1));
            Assert.Null(detail.SCAN_DOCUMENT.FindBySCAN_DOCUMENT_KEY(-1));
            // Its type list held only this page, so the list goes from the model and from the
            // group.
            Assert.DoesNotContain(draft, vm.ScanDocListByType);
            Assert.Empty(GroupOf(vm, 30, null).AttachedScanDocListByTypes);
        }
            [Fact]
        public void PreviewOfANewScanDropsPagesAndDiscardsWithTheLast()
        {
            // The patient row gives person key 77, which PatientPersonKey reports.
            PatientDetail patient = new PatientDetail();
            patient.PERSON.AddPERSONRow(77, "Ann", "Lee", DateTime.Today);
            patient.PATIENT_ID_LIST.AddPATIENT_ID_LISTRow("P-1", 1, "Y", 77);
            // A preview takes bitmaps straight from the scanner instead of history rows: order 10,
            // SPS 0, the description, comment and document type.
            ScanDocViewModel vm = new ScanDocViewModel(patient, new List<System.Drawing.Bitmap> { ScanData.Page(30, 20), ScanData.Page(20, 30) }, 10, 0, "Requisition", "Left knee", ScanData.Requisition);
            vm.ShowMessageBox += (object s, string m, string c, MessageBoxButtons b, MessageBoxIcon i, out DialogResult res) => res = DialogResult.Yes;
            int discarded = 0;
            // Counts ScanDiscarded events, which are expected only once the last page is dropped.
            vm.ScanDiscarded += (s, e) => discarded++;

            Assert.True(vm.IsPreviewMode);
            Assert.False(vm.HistoryDisplayed);
            Assert.Equal(77m, vm.PatientPersonKey);
            Assert.Equal(2, vm.SelectedScanDocListByType.Pages.Count);
            Assert.Equal("Left knee", vm.CurrentlyDisplayedPage.ScanComment);

            vm.DropCurrentPage(null, null);
            // With one page dropped, one remains and the scan is not discarded.
            Assert.Single(vm.SelectedScanDocListByType.Pages);
            Assert.Equal(0, discarded);
            vm.DropCurrentPage(null, null);
            Assert.Equal(1, discarded);
            // Dropping the last page raises ScanDiscarded once, and the page stays in the list.
            Assert.Single(vm.SelectedScanDocListByType.Pages);
        }
    }
}
