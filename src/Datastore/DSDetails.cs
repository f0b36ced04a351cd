using Velneto.RISr2.Datastore.WebReference;

namespace Velneto.RISr2.Datastore
{
    /// <summary>Shared empty instances of the detail DataSets, read for their names and column names.</summary>
    public static class DSDetails
    {
        public static SPSCodes SPSCodes = new SPSCodes();
        public static ApplicationUser applicationUser = new ApplicationUser();
        public static SPSDetail SPSDetail = new SPSDetail();
        public static OrderDetail OrderDetail = new OrderDetail();
        public static PatientDetail PatientDetail = new PatientDetail();
        public static PPSDetail PPSDetail = new PPSDetail();
        public static VisitDetail VisitDetail = new VisitDetail();
        public static PersonDetail PersonDetail = new PersonDetail();
        public static ReportDetail ReportDetail = new ReportDetail();
        public static DictationDetail DictationDetail = new DictationDetail();
    }

    /// <summary>The data store's switch for logging lookup reads.</summary>
    public static class EncryptedDataStore
    {
        public static bool SuppressReadLog;
    }
}
