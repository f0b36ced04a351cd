/*
 * Builds worklist contexts from a single worklist row and from a container of detail data sets,
 * then checks key lookups by name and the context's XML form. The XML is parsed back and queried
 * with XPath, so values that contain markup characters must survive escaping.
 */
using System;
using System.Data;
using System.Linq;
using System.Xml;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.UI.Main_Components.DataWindowViewers;
using Xunit;

namespace RIS.Tests.Worklist
{
    [Collection("RIS data folder")]
    public class ContextTests
    {
        [Fact]
        public void ContextFromAWorklistRowGivesItsKeysAndTheRowInXml()
        {
            DataTable t = new DataTable("SITE_WORKLIST");
            foreach (string c in new[] { "SITE_WORKLIST_KEY", "ORDER_KEY", "PATIENT_PERSON_KEY", "PPS_KEY", "SPS_ID", "LINKED_ID", "VISIT_KEY" })
                t.Columns.Add(c, typeof(decimal));
            // LINKED_ID is left as DBNull; VISIT_KEY holds 5, which the lookup by name does not
            // return but the XML carries as VisitID.
            DataRow row = t.Rows.Add(900m, 12m, 7m, 31m, 41m, DBNull.Value, 5m);

            RISContext ctx = RISContext.CreateContextFromWLRow(row);
            Assert.Equal(900m, ctx.SiteWorklistKey);
            Assert.Equal(12m, ctx.GetValueByKeyName("ORDER_KEY"));
            Assert.Equal(41m, ctx.GetValueByKeyName("SPS_ID"));
            // A DBNull key reads back as 0 rather than null.
            Assert.Equal(0m, ctx.GetValueByKeyName("LINKED_ID"));
            Assert.Null(ctx.GetValueByKeyName("VISIT_KEY"));
            XmlDocument x = new XmlDocument();
            x.LoadXml(ctx.ToXML);
            Assert.Equal("5", x.SelectSingleNode("/RISContext/VisitID").InnerText);
            Assert.Equal("31", x.SelectSingleNode("/RISContext/PPSKEY").InnerText);
            Assert.Equal("900", x.SelectSingleNode("/RISContext/WorklistRow//SITE_WORKLIST_KEY").InnerText);

            t.Columns.Remove("SITE_WORKLIST_KEY");
            // Assert.Throws matches the exact type, so a row without its key column must raise a
            // plain Exception, not a subclass.
            Assert.Throws<Exception>(() => RISContext.CreateContextFromWLRow(row));
        }

        [Fact]
        public void ContextFromAContainerTakesItsPatientStudyAndLatestLiveDictation()
        {
            WorklistData.UseFolder(new DataSet[] { new Configuration() });
            DataSetContainer dsc = new DataSetContainer { patientDetail = new PatientDetail(), spsDetail = new SPSDetail(), ppsDetail = new PPSDetail(),
                orderDetail = new OrderDetail(), reportDetail = new ReportDetail(), dictationDetail = new DictationDetail() };
            dsc.patientDetail.PERSON.AddPERSONRow(7, " Ann", "Smith & Jones ", DateTime.Today);
            dsc.patientDetail.PATIENT.AddPATIENTRow(7, "Y", 2);
            dsc.patientDetail.PATIENT_ID_LIST.AddPATIENT_ID_LISTRow("MRN<1>", 3, "N", 7);
            dsc.spsDetail.REQUESTED_PROCEDURE.AddREQUESTED_PROCEDURERow(21, 1, 12, 1);
            dsc.spsDetail.SPS.AddSPSRow(41, 1, 1, 21, 1, 1, DateTime.Now);
            dsc.ppsDetail.PPS.AddPPSRow(31, 1, 1, 1, 8, 55);
            dsc.orderDetail.ORDERS.AddORDERSRow(12, 1, DateTime.Now, "ACC1");
            dsc.reportDetail.REPORT.AddREPORTRow(61);
            // Dictation 70 is accepted and then deleted, so only the still-added dictation 71 is
            // live and counts as the latest.
            dsc.dictationDetail.DICTATION.AddDICTATIONRow(70).AcceptChanges();
            dsc.dictationDetail.DICTATION.AddDICTATIONRow(71);
            dsc.dictationDetail.DICTATION[0].Delete();

            RISContext ctx = new RISContext { DSC = dsc };
            // Both name parts lose their leading and trailing spaces, and the family name comes
            // first, followed by a comma.
            Assert.Equal("Smith & Jones, Ann", ctx.PatientFullName);
            Assert.Equal("MRN<1>", ctx.GetValueByKeyName("PATIENT_ID"));
            // 55 and 8 are the last two values of the PPS row, and 2 is the last value of the
            // patient row.
            Assert.Equal(new object[] { 7m, 21m, 31m, 41m, 12m, 61m, 71m, 55m, 8m, 2m }, new[] { "PATIENT_PERSON_KEY", "REQUESTED_PROCEDURE_ID", "PPS_KEY",
                "SPS_ID", "ORDER_KEY", "REPORT_KEY", "DICTATION_KEY", "LINKED_ID", "MESSAGE_CR_KEY", "PERMISSION_LEVEL" }.Select(ctx.GetValueByKeyName));
            XmlDocument x = new XmlDocument();
            x.LoadXml(ctx.ToXML);
            // The ampersand and angle brackets come back intact through the parsed XML, so ToXML
            // escapes them.
            Assert.Equal("Smith & Jones, Ann", x.SelectSingleNode("/RISContext/PatientFullName").InnerText);
            Assert.Equal("MRN<1>", x.SelectSingleNode("/RISContext/PatientID").InnerText);
        }
    }
}
