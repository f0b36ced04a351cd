/*
 * Groups the detail DataSets of one patient, order and study context into settable properties. It
 * renders them as a single XML text, with each non-null DataSet's own GetXml output placed between
 * DataSetContainer tags.
 */
using System.Data;
using System.Text;

namespace Velneto.RISr2.Datastore.WebReference
{
    /// <summary>The detail DataSets of one patient/order/study context, as the services pass them around.</summary>
    public class DataSetContainer
    {
        public PatientDetail patientDetail { get; set; }
        public OrderDetail orderDetail { get; set; }
        public SPSDetail spsDetail { get; set; }
        public PPSDetail ppsDetail { get; set; }
        public ProtocolDetail protocolDetail { get; set; }
        public ReportDetail reportDetail { get; set; }
        public DictationDetail dictationDetail { get; set; }
        public ScanDocumentDetail scanDocumentDetail { get; set; }
        public ScanDocumentList scanDocumentList { get; set; }

        /// <summary>The XML of every DataSet the container holds.</summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("<DataSetContainer>");
            // The output order comes from this array, not from the order in which properties were
            // set. Null members are skipped, so an empty container gives just the two wrapping
            // tags.
            foreach (DataSet ds in new DataSet[] { patientDetail, orderDetail, spsDetail, ppsDetail, protocolDetail, reportDetail, dictationDetail, scanDocumentDetail, scanDocumentList })
                if (ds != null)
                    sb.Append(ds.GetXml());
            return sb.Append("</DataSetContainer>").ToString();
        }
    }
}
