using System;
using System.Data;
using System.Xml;
using System.Drawing;
using System.Collections.Generic;
using Infragistics.Win.UltraWinGrid;
using Velneto.RISr2.Datastore;
using Velneto.RISr2.velvoNor.Utils;
using Velneto.RISr2.Logging;
using Velneto.RISr2.Configuration;


namespace Velneto.RISr2.UI.Main_Components.DataWindowViewers
{
    #region RIS Context value class
    /// <summary>
    /// The RIS Context also holds the current chosen conference's name and key.
    /// This will help help knowing what conference to assign the examination to when creating a new exam from the Downtime Inflow window.
    /// This Class holds the current user's RIS context. (i.e. current patient, dictation and report working on)
    /// </summary>
    public class RISContext : ICloneable
    {
        private string mPatientFullName;
        private decimal mPatientPK;
        private string mPatientID;
        private decimal mRequestedProcID;
        private decimal mPPSKEY;
        private decimal mSPSID;
        private decimal mOrderID;
        private decimal mAccessionNumber;
        // current selected report status
        private decimal mStatusKey;
        // current selected report search's VisitNumber
        private string mVisitID;
        private string mDisplayedBirthDate;
        private string mWorklistName;
        
        private Bitmap mFlags;
        private ulong mOrderFlags;
        private ulong mPatientFlags;
        private ulong mRPFlags;
        private UltraGridCell mInclusionFlags;
        private UltraGridCell mExlusionFlags;

        private bool mDeceased;

        private decimal mReportKey;
        private decimal mDictationKey;
        private decimal mLinkedID;
        private decimal mCRMessageKey;
        
        //we create a new Context object every time a patient reopened (DW) in AddDataWindow method, in this way it will be initilize with our
        //value set as its default (=0)
        private decimal mConferenceKey = 0;
        private string mConferenceName = "";
        // the patient Permision level 
        private decimal mPatientPermissionLevel = 0;

        /// <summary>
        /// this attribute shows whether the deceased warning has been shown or not,
        /// at first this attribute is false, after shown the deceased warning it will
        /// be true (the deceased warning will show only once each document window).
        /// </summary>
        public bool DeceasedWarningShown = false;

        /// <summary>
        /// This Dictionary stores extra information that is aquired, stored or resued during the report authorizing process.
        /// </summary>
        private Dictionary<string, object> mExtraInformation = null;


        // in order to deal with the new re-designed AutoRefreshGridComponent, we need to permit lazy invalidation
        // and Row seletcion .
        /// <summary>
        /// the SelectedRow property is the user-initiated Row selection from the grid.
        /// we might need this information for the Lazy Worklist Refresh regression ... stay tuned.
        /// </summary>
        public DataRow SelectedRow = null;
        
        /// <summary>
        /// Creates an empty context without extra information.
        /// </summary>
        public RISContext()
        {
            mExtraInformation = null;
        }

        /// <summary>
        /// Returns the stored object for the name, or an empty string, not null, when no dictionary
        /// exists yet or the name is absent. Callers cannot tell a missing entry from a stored "".
        /// </summary>
        public object getExtraInfo(string wInfoName)
        {
            if (mExtraInformation != null && mExtraInformation.ContainsKey(wInfoName))
            {
                return mExtraInformation[wInfoName];
            }
            else
                return "";
        }

        /// <summary>
        /// This sets a value in the ExtraInformation dictionary.
        /// If the ExtraInformation dictionary is null, it will be created.
        /// </summary>
        /// <param name="aInfoName"></param>
        /// <param name="aValue"></param>
        public void setInfo(string aInfoName, object aValue)
        {
            if (mExtraInformation == null)
            {
                mExtraInformation = new Dictionary<string, object>();
            }
            // The indexer adds the entry or overwrites an existing one, so setting the same name
            // twice keeps the last value.
            mExtraInformation[aInfoName] = aValue;
        }

        public decimal ConferenceKey
        {
            get{return mConferenceKey;}
            set{this.mConferenceKey = value;}
        }
        /// <summary>
        /// The conference Name
        /// </summary>
        public string ConferenceName
        {
            get { return mConferenceName; }
            set { this.mConferenceName = value; }
        }
        /// <summary>
        /// Is deceased (based on current patient)?
        /// </summary>
        public bool Deceased
        {
            get { return mDeceased; }
            set { mDeceased = value; }
        }
        /// <summary>
        /// The displayed date of birth for the patient.
        /// </summary>
        public string DisplayedBirthDate
        {
            get { return mDisplayedBirthDate; }
            set { mDisplayedBirthDate = value; }
        }
        /// <summary>
        /// This is the worklist name that the user chose to look at,
        /// based on this string we'll decide which validation should be used while Saving the exam data.
        /// </summary>
        public string WorklistName
        {
            get { return mWorklistName; }
            set { mWorklistName = value; }
        }

        /// <summary>
        /// the flag icon found in the worklist grid row and the patient header rows/banners
        /// </summary>
        public Bitmap Flags
        {
            get { return mFlags; }
            set { mFlags = value; }
        }
        /// <summary>
        /// Get/Set the Order flags signature
        /// </summary>
        public ulong OrderFlagsSignature
        {
            get { return mOrderFlags; }
            set { mOrderFlags = value; }
        }
        /// <summary>
        /// Get/Set the patient flags signature
        /// </summary>
        public ulong PatientFlagsSignature
        {
            get { return mPatientFlags; }
            set { mPatientFlags = value; }
        }
        /// <summary>
        /// Get/Set the resource-program flags signature
        /// </summary>
        public ulong RPFlagsSignature
        {
            get { return mRPFlags; }
            set { mRPFlags = value; }
        }
        /// <summary>
        /// Inclusion settings which come from the resource-program table. 
        /// Alerts the user if there is a mismatched from one row on 
        /// the table to another.
        /// </summary>
        public UltraGridCell InclusionFlagsSignature
        {
            get { return mInclusionFlags; }
            set { mInclusionFlags = value; }
        }

        /// <summary>
        /// Exclusion settings which come from the resource-program table. 
        /// Alerts the user if there is a mismatched from one row on 
        /// the table to another.
        /// </summary>
        public UltraGridCell ExclusionFlagsSignature
        {
            get { return mExlusionFlags; }
            set { mExlusionFlags = value; }
        }
        /// <summary>
        /// the visit database primary key
        /// </summary>
        public string VisitID
        {
            get { return mVisitID; }
            set { mVisitID = value; }
        }
        /// <summary>
        /// the current report status key for the ris context
        /// </summary>
        public decimal StatusKey
        {
            get { return mStatusKey; }
            set { mStatusKey = value; }
        }

        /// <summary>
        /// emits whenever a new DW activated 
        /// </summary>
        public event EventHandler ContextChanged;
        /// <summary>
        /// Gets/sets the current Patient's full name for ris context
        /// </summary>
        public string PatientFullName
        {
            get { return mPatientFullName; }
            set { mPatientFullName = value; }
        }

        /// <summary>
        /// Gets/sets the current selected PatientPersonKey
        /// </summary>
        public decimal PatientPK
        {
            get { return mPatientPK; }
            set { mPatientPK = value; }
        }
        /// <summary>
        /// Gets/set the current selected requested procedure primary key
        /// </summary>
        public decimal RequestedProcID
        {
            get { return mRequestedProcID; }
            set { mRequestedProcID = value; }
        }
        /// <summary>
        /// Gets/sets the current selected PPSKey primary key
        /// </summary>
        public decimal PPSKEY
        {
            get { return mPPSKEY; }
            set { mPPSKEY = value; }
        }
        /// <summary>
        /// Gets/sets the current selected CR Message primary key
        /// </summary>
        public decimal CRMessageKey
        {
            get { return mCRMessageKey; }
            set { mCRMessageKey = value; }
        }
        /// <summary>
        /// Gets/sets the current selected report primary key
        /// </summary>
        public decimal ReportKey
        {
            get { return mReportKey; }
            set { mReportKey = value; }
        }
        /// <summary>
        /// Gets/sets the current selected Dictation primary key
        /// </summary>
        public decimal DictationKey
        {
            get { return mDictationKey; }
            set { mDictationKey = value; }
        }
        /// <summary>
        /// Gets/sets the current selected Linked ID key
        /// </summary>
        public decimal LinkedID
        {
            get { return mLinkedID; }
            set { mLinkedID = value; }
        }
        /// <summary>
        /// Gets/sets the current selected ScheduledPreocedure step key
        /// </summary>
        public decimal SPSID
        {
            get { return mSPSID; }
            set { mSPSID = value; }
        }

        /// <summary>
        /// Gets/sets the current selected order primary key
        /// </summary>
        public decimal OrderID
        {
            get { return mOrderID; }
            set { mOrderID = value; }
        }
        public decimal PatientPermissionLevel
        {
            get { return mPatientPermissionLevel; }
            set { this.mPatientPermissionLevel = value; }
        }

        /// <summary>
        /// Gets/sets the current worklist primary key
        /// </summary>
        private decimal mSiteWorkListKey = decimal.MinValue;
        public decimal SiteWorklistKey
        {
            get { return mSiteWorkListKey; }
            set { mSiteWorkListKey = value; }
        }
        /// <summary>
        /// Gets/sets the current worklist row
        /// </summary>
        private DataRow mRow = null;
        public DataRow WorklistRow
        {
            get
            {
                return mRow;
            }
            set
            {
                mRow = value;
            }
        }
        /// <summary>
        /// the accession number property for this context
        /// </summary>
        public decimal AccessionNumber
        {
            get
            { return mAccessionNumber; }
            set
            { mAccessionNumber = value; }
        }

        /// <summary>
        /// Gets/sets the patient ID
        /// </summary>
        public string PatientID
        {
            get { return mPatientID; }
            set { mPatientID = value; }
        }
        
        /// <summary>
        /// Gets a masked patient ID
        /// </summary>
        public string PatientIdentifier
        {
            get
            {
                // Tab title by configuration: ID gives the masked ID only, FullName gives the name
                // only, and any other setting gives "name masked-ID", joined with a single space.
                switch (GUIConfiguration.getInstance().TabsTitleContent)
                {
                    case Configuration.SystemConfiguration.TabsTitleContentType.ID:
                        return PatientIdByPattern(this.mPatientID);
                    case Configuration.SystemConfiguration.TabsTitleContentType.FullName:
                        return this.PatientFullName;
                    default:
                        return this.PatientFullName + PatientIdSeparator + PatientIdByPattern(this.mPatientID);
                }
            }
        }

        public static string PatientIdByPattern(string id)
        { 
            return MaskTextHelper.ApplyMask(GUIConfiguration.getInstance().IDMaskFormat, id );
        }

        public static string PatientIdSeparator
        { 
            get { return " "; } 
        }

        public decimal IssuerOfPidKey { get; set; }

        /// <summary>
        /// Setting this property makes it very easy to populate all relevant fields and keys
        /// used in creating a Context.
        /// </summary>
        private Datastore.WebReference.DataSetContainer mDSC = null;
        /// <summary>
        /// Setting this container fills the patient, order, step, report and dictation keys from
        /// its tables. Keys whose table is missing or ambiguous keep their earlier values; nothing
        /// is reset to 0, except PatientFullName.
        /// </summary>
        public Datastore.WebReference.DataSetContainer DSC
        {
            get { return mDSC; }
            set
            {
                mDSC = value;

                // Both branches guard on PERSON only: a null or empty PERSON table leaves every
                // key as it was before, while mDSC is still replaced. Each block after this has
                // its own try so that one missing or malformed table logs and skips just that
                // value; the rest are still filled.
                if (mDSC.patientDetail == null || mDSC.patientDetail.PERSON.Count == 0)
                { 
                }
                else
                {

                    // Reads PATIENT[0] even when the PATIENT table is empty; the index failure
                    // lands in the catch, is logged, and PatientPK keeps its prior value.
                    try { this.PatientPK = mDSC.patientDetail.PATIENT[0].PATIENT_PERSON_KEY; }
                    catch (Exception ex)
                    {
                        Logger.Log(100528, "R2UI - RISContext: DSC - Message:" + ex.Message);
                        Logger.Log(101566, "R2UI - RISContext: DSC - Stack Trace:" + ex.StackTrace);
                    }

                    try
                    {
                        // The primary patient ID is taken if present, otherwise the first one;
                        // PatientID and IssuerOfPidKey come from the same chosen entry.
                        PatientID = PatientIdListExtention.GetPrimaryOrFirstPatientId(mDSC.patientDetail.PATIENT_ID_LIST).PATIENT_ID;
                        IssuerOfPidKey = PatientIdListExtention.GetPrimaryOrFirstPatientId(mDSC.patientDetail.PATIENT_ID_LIST).ISSUER_OF_PID_KEY;
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(100528, "R2UI - RISContext: DSC - Message:" + ex.Message);
                        Logger.Log(101566, "R2UI - RISContext: DSC - Stack Trace:" + ex.StackTrace);
                    }

                    try
                    {
                        // The name is reset first so that a record with no usable name yields an
                        // empty string, not the name of the patient shown before.
                        PatientFullName = string.Empty;
                        if (mDSC != null && mDSC.patientDetail != null && mDSC.patientDetail.PERSON != null && mDSC.patientDetail.PERSON.Count > 0)
                        {
                            string wFirstName = string.Empty;
                            string wLastName = string.Empty;

                            if (!mDSC.patientDetail.PERSON[0].IsFIRST_NAMENull())
                            {
                                wFirstName = mDSC.patientDetail.PERSON[0].FIRST_NAME.Trim();
                            }

                            if (!mDSC.patientDetail.PERSON[0].IsLAST_NAMENull())
                            {
                                wLastName = mDSC.patientDetail.PERSON[0].LAST_NAME.Trim();
                            }

                            // Format is "Last, First", or whichever single part is present. For
                            // example, LAST_NAME "Doe " and FIRST_NAME " Ann" give "Doe, Ann"
                            // after trimming; with only FIRST_NAME it gives "Ann".
                            if (wLastName != string.Empty)
                            {
                                PatientFullName = wLastName;
                                if (wFirstName != string.Empty)
                                {
                                    PatientFullName = PatientFullName + ", " + wFirstName;
                                }
                            }
                            else if (wFirstName != string.Empty)
                            {
                                PatientFullName = wFirstName;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(100528, "R2UI - RISContext: DSC - Message:" + ex.Message);
                        Logger.Log(101566, "R2UI - RISContext: DSC - Stack Trace:" + ex.StackTrace);
                    }

                    try
                    {
                        // RequestedProcID, PPSKEY, SPSID and OrderID are set only when exactly one
                        // row exists. With zero or several rows they keep their earlier values,
                        // because it would be unclear which row to pick.
                        if (mDSC.spsDetail != null && mDSC.spsDetail.REQUESTED_PROCEDURE.Count == 1)
                        { this.RequestedProcID = mDSC.spsDetail.REQUESTED_PROCEDURE[0].REQUESTED_PROCEDURE_ID; }
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(100528, "R2UI - RISContext: DSC - Message:" + ex.Message);
                        Logger.Log(101566, "R2UI - RISContext: DSC - Stack Trace:" + ex.StackTrace);
                    }

                    try
                    {
                        if (mDSC.ppsDetail != null && mDSC.ppsDetail.PPS.Count == 1)
                        { this.PPSKEY = mDSC.ppsDetail.PPS[0].PPS_KEY; }
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(100528, "R2UI - RISContext: DSC - Message:" + ex.Message);
                        Logger.Log(101566, "R2UI - RISContext: DSC - Stack Trace:" + ex.StackTrace);
                    }


                    try
                    {
                        // The CR message key and LINKED_ID are taken from the first PPS row even
                        // when several exist; a null column leaves the earlier value.
                        if (mDSC.ppsDetail != null && mDSC.ppsDetail.PPS.Count > 0 && !mDSC.ppsDetail.PPS[0].IsCR_MESSAGE_KEYNull())
                        { this.CRMessageKey = mDSC.ppsDetail.PPS[0].CR_MESSAGE_KEY; }
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(100528, "R2UI - RISContext: DSC - Message:" + ex.Message);
                        Logger.Log(101566, "R2UI - RISContext: DSC - Stack Trace:" + ex.StackTrace);
                    }

                    try
                    {
                        if (mDSC.spsDetail != null && mDSC.spsDetail.SPS.Count == 1)
                        {
                            this.SPSID = mDSC.spsDetail.SPS[0].SPS_ID;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(100528, "R2UI - RISContext: DSC - Message:" + ex.Message);
                        Logger.Log(101566, "R2UI - RISContext: DSC - Stack Trace:" + ex.StackTrace);
                    }

                    try
                    {
                        if (mDSC.orderDetail != null && mDSC.orderDetail.ORDERS.Count == 1)
                        { mOrderID = mDSC.orderDetail.ORDERS[0].ORDER_KEY; }
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(100528, "R2UI - RISContext: DSC - Message:" + ex.Message);
                        Logger.Log(101566, "R2UI - RISContext: DSC - Stack Trace:" + ex.StackTrace);
                    }

                    try
                    {
                        // Only an explicit "Y" marks the patient deceased. A null indicator or any
                        // other value gives false.
                        this.mDeceased = mDSC != null && mDSC.patientDetail != null && mDSC.patientDetail.PATIENT.Count > 0 &&
                             (!mDSC.patientDetail.PATIENT[0].IsDEATH_INDICATORNull() &&
                             (mDSC.patientDetail.PATIENT[0].DEATH_INDICATOR == "Y"));
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(100528, "R2UI - RISContext: DSC - Message:" + ex.Message);
                        Logger.Log(101566, "R2UI - RISContext: DSC - Stack Trace:" + ex.StackTrace);
                    }

                    try
                    {
                        if (mDSC.patientDetail != null && mDSC.patientDetail.PATIENT.Count == 1)
                        {
                            if (!mDSC.patientDetail.PATIENT[0].IsPERMISSION_LEVELNull())
                            {
                                this.mPatientPermissionLevel =
                                    mDSC.patientDetail.PATIENT[0].PERMISSION_LEVEL;
                            }
                            else { this.mPatientPermissionLevel = 0; }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(100528, "R2UI - RISContext: DSC - Message:" + ex.Message);
                        Logger.Log(101566, "R2UI - RISContext: DSC - Stack Trace:" + ex.StackTrace);
                    }

                    try
                    {
                        if (mDSC.reportDetail != null && mDSC.reportDetail.REPORT.Count > 0)
                            this.ReportKey = mDSC.reportDetail.REPORT[0].REPORT_KEY;
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(100528, "R2UI - RISContext: DSC - Message:" + ex.Message);
                        Logger.Log(101566, "R2UI - RISContext: DSC - Stack Trace:" + ex.StackTrace);
                    }

                    try
                    {
                        // Rows marked deleted are skipped, because their fields cannot be read
                        // through the current version. The first row that is not deleted supplies
                        // the key; the IsAllRowsDeleted check ensures GetNotDeletedRowIndex never
                        // returns its sentinel here.
                        if (mDSC.dictationDetail != null && mDSC.dictationDetail.DICTATION.Count > 0
                            && !IsAllRowsDeleted(mDSC.dictationDetail.DICTATION))
                        {
                            int iIndex = GetNotDeletedRowIndex(mDSC.dictationDetail.DICTATION);
                            this.DictationKey = mDSC.dictationDetail.DICTATION[iIndex].DICTATION_KEY;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(100528, "R2UI - RISContext: DSC - Message:" + ex.Message);
                        Logger.Log(101566, "R2UI - RISContext: DSC - Stack Trace:" + ex.StackTrace);
                    }

                    try
                    {
                        if (mDSC.ppsDetail != null && mDSC.ppsDetail.PPS.Count > 0 && !mDSC.ppsDetail.PPS[0].IsLINKED_IDNull())
                        {
                            this.LinkedID = mDSC.ppsDetail.PPS[0].LINKED_ID;
                        }
                        else if (mDSC.ppsDetail != null && mDSC.ppsDetail.PPS.Count > 0)
                        {
                            //linked id value is null
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(100528, "R2UI - RISContext: DSC - Message:" + ex.Message);
                        Logger.Log(101566, "R2UI - RISContext: DSC - Stack Trace:" + ex.StackTrace);
                    }
                }
            }
        }

        /// <summary>
        /// Provides a System XML representation of the dataset container.
        /// </summary>
        private XmlDocument mXMLDSC = null;
        public XmlDocument XML
        {
            get
            {
                if (this.mXMLDSC == null)
                {
                    this.mXMLDSC = new XmlDocument();
                    // The XML is built once from the first container and cached. Setting DSC
                    // afterwards does not clear this cache, so the XML property keeps describing
                    // the container that was set when it was first read.
                    this.mXMLDSC.LoadXml(this.mDSC.ToString());
                }
                return mXMLDSC;
            }
        }

        // <summary>
        // A fully qualified XML node<RISContext>...</RISContext> representation of the RISContext
        // </summary>
        public string ToXML
        {
            get
            {
                XmlDocument wXMLDocument = new XmlDocument();

                // add the root element
                XmlNode wRootNode = wXMLDocument.CreateElement("RISContext");
                wXMLDocument.AppendChild(wRootNode);

                XmlNode wNode = null;

                wNode = wXMLDocument.CreateElement("VisitID");
                wRootNode.AppendChild(wNode);
                // The free-text values go in as text, so '<' or '&' in them is escaped. A null
                // VisitID or PatientID leaves the element empty.
                wNode.InnerText = this.VisitID;

                wNode = wXMLDocument.CreateElement("PatientPK");
                wRootNode.AppendChild(wNode);
                wNode.InnerXml = this.PatientPK.ToString();

                wNode = wXMLDocument.CreateElement("RequestedProcID");
                wRootNode.AppendChild(wNode);
                wNode.InnerXml = this.RequestedProcID.ToString();

                wNode = wXMLDocument.CreateElement("PPSKEY");
                wRootNode.AppendChild(wNode);
                wNode.InnerXml = this.PPSKEY.ToString();

                wNode = wXMLDocument.CreateElement("SPS_ID");
                wRootNode.AppendChild(wNode);
                wNode.InnerXml = this.SPSID.ToString();

                wNode = wXMLDocument.CreateElement("OrderID");
                wRootNode.AppendChild(wNode);
                wNode.InnerXml = this.OrderID.ToString();

                wNode = wXMLDocument.CreateElement("AccessionNumber");
                wRootNode.AppendChild(wNode);
                wNode.InnerXml = this.AccessionNumber.ToString();

                // PatientPK is written a second time here, so readers of this XML see two
                // PatientPK elements.
                wNode = wXMLDocument.CreateElement("PatientPK");
                wRootNode.AppendChild(wNode);
                wNode.InnerXml = this.PatientPK.ToString();

                wNode = wXMLDocument.CreateElement("PatientID");
                wRootNode.AppendChild(wNode);
                wNode.InnerText = this.PatientID;

                wNode = wXMLDocument.CreateElement("PatientFullName");
                wRootNode.AppendChild(wNode);
                wNode.InnerText = this.PatientFullName;

                wNode = wXMLDocument.CreateElement("ReportKey");
                wRootNode.AppendChild(wNode);
                wNode.InnerXml = this.ReportKey.ToString();

                wNode = wXMLDocument.CreateElement("DictationKey");
                wRootNode.AppendChild(wNode);
                wNode.InnerXml = this.DictationKey.ToString();

                wNode = wXMLDocument.CreateElement("LinkedID");
                wRootNode.AppendChild(wNode);
                wNode.InnerXml = this.LinkedID.ToString();

                if (mRow != null)
                {
                    // Merging into a fresh DataSet copies the row together with its table schema,
                    // so GetXml yields a self-contained <NewDataSet> fragment that is nested under
                    // WorklistRow.
                    DataSet wDS = new DataSet();
                    wDS.Merge(new DataRow[] { mRow });

                    XmlNode wDataRowNode = wXMLDocument.CreateElement("WorklistRow");
                    wRootNode.AppendChild(wDataRowNode);
                    wDataRowNode.InnerXml = wDS.GetXml();
                }

                wNode = wXMLDocument.CreateElement("CRMessageKey");
                wRootNode.AppendChild(wNode);
                wNode.InnerXml = this.CRMessageKey.ToString();
                
                wNode = wXMLDocument.CreateElement("PatientPermissionLevel");
                wRootNode.AppendChild(wNode);
                wNode.InnerXml = this.PatientPermissionLevel.ToString();

                return wXMLDocument.InnerXml;
            }
        }

        public static bool IsAllRowsDeleted(DataTable dt)
        {
            foreach (DataRow dr in dt.Rows)
            {
                if (dr.RowState != DataRowState.Deleted)
                {
                    return false;
                }
            }
            // An empty table counts as all deleted, so this returns true.
            return true;
        }

        public static int GetNotDeletedRowIndex(DataTable dt)
        {
            for (int index = 0; index < dt.Rows.Count; index++ )
            {
                DataRow dr = dt.Rows[index];
                if (dr.RowState != DataRowState.Deleted)
                {
                    return index;
                }
            }
            // Int32.MinValue means every row is deleted or the table is empty; callers must check
            // for it before using the result as an index.
            return Int32.MinValue;
        }

        /// <summary>
        /// Creates a RIS context fom an auth or portable worklist row. There are fields that are
        /// not contained in the this kind worklist rows that are mandatory for the context.
        /// The caller should handle this exception with appropriate error message, if any.
        /// </summary>
        /// <param name="drSiteWorklistRow">The row</param>
        /// <returns>RISContext</returns>
        public static RISContext CreateContextFromWLRow(DataRow drSiteWorklistRow)
        {
            RISContext wRISContext = new RISContext();
            wRISContext.WorklistRow = drSiteWorklistRow;

            // SITE_WORKLIST_KEY is the one mandatory column. Without it, or when it is null, the
            // method throws, and no context is returned. Every other key falls back to 0, or to an
            // empty string for VisitID, when its column is absent or null.
            if (drSiteWorklistRow.Table.Columns.Contains("SITE_WORKLIST_KEY") 
               && !drSiteWorklistRow.IsNull("SITE_WORKLIST_KEY"))
            {
                wRISContext.SiteWorklistKey = Convert.ToDecimal(drSiteWorklistRow["SITE_WORKLIST_KEY"]);
            }
            else
            { 
                throw new Exception("SITE_WORKLIST_KEY column in missing, or the value is null");
            }

            // for PRs which does not have dictation  then the DICTATION_KEY may be missing (i.e. will not select this field in the query)
            if ( drSiteWorklistRow.Table.Columns.Contains("DICTATION_KEY")
                && !drSiteWorklistRow.IsNull("DICTATION_KEY"))
            { 
                wRISContext.DictationKey = Convert.ToDecimal(drSiteWorklistRow["DICTATION_KEY"]);
            }
            else
            { wRISContext.DictationKey = 0; }

            if (drSiteWorklistRow.Table.Columns.Contains("LINKED_ID")
                && !drSiteWorklistRow.IsNull("LINKED_ID"))
            {
                wRISContext.LinkedID = Convert.ToDecimal(drSiteWorklistRow["LINKED_ID"]);
            }
            else
            { wRISContext.LinkedID = 0; }

            if (drSiteWorklistRow.Table.Columns.Contains("ORDER_KEY")
                && !drSiteWorklistRow.IsNull("ORDER_KEY"))
            {
                wRISContext.OrderID = Convert.ToDecimal(drSiteWorklistRow["ORDER_KEY"]);
            }
            else
            { wRISContext.OrderID = 0; }


            /* Hardcoding this if else here.
             This will be changed back to using the DSDetails.Worklist.ConstantColumn.PERSON_KEY property
             after Ris Services uses the appropriate assembly.
             */
            if (drSiteWorklistRow.Table.Columns.Contains("PATIENT_PERSON_KEY")
                && !drSiteWorklistRow.IsNull("PATIENT_PERSON_KEY"))
            {
                wRISContext.PatientPK = Convert.ToDecimal(drSiteWorklistRow["PATIENT_PERSON_KEY"]);
            }
            else
            { wRISContext.PatientPK = 0; }


            if (drSiteWorklistRow.Table.Columns.Contains("PPS_KEY") 
              && !drSiteWorklistRow.IsNull("PPS_KEY"))
            { 
                wRISContext.PPSKEY = Convert.ToDecimal(drSiteWorklistRow["PPS_KEY"]);
            }
            else
            { wRISContext.PPSKEY = 0; }


            if (drSiteWorklistRow.Table.Columns.Contains("MESSAGE_CR_KEY")
              && !drSiteWorklistRow.IsNull("MESSAGE_CR_KEY"))
            { 
                wRISContext.CRMessageKey = Convert.ToDecimal(drSiteWorklistRow["MESSAGE_CR_KEY"]);
            }
            else
            { wRISContext.CRMessageKey = 0; }


            if (drSiteWorklistRow.Table.Columns.Contains("REPORT_KEY")
                && !drSiteWorklistRow.IsNull("REPORT_KEY"))
            { 
                wRISContext.ReportKey = Convert.ToDecimal(drSiteWorklistRow["REPORT_KEY"]);
            }
            else
            {
                wRISContext.ReportKey = 0;
            }


            if (drSiteWorklistRow.Table.Columns.Contains("REQUESTED_PROCEDURE_ID")
                && !drSiteWorklistRow.IsNull("REQUESTED_PROCEDURE_ID"))
            { 
                wRISContext.RequestedProcID = Convert.ToDecimal(drSiteWorklistRow["REQUESTED_PROCEDURE_ID"]);
            }
            else 
            {
                wRISContext.RequestedProcID = 0;
            }


            if (drSiteWorklistRow.Table.Columns.Contains("SPS_ID")
                && !drSiteWorklistRow.IsNull("SPS_ID"))
            {
                wRISContext.SPSID = Convert.ToDecimal(drSiteWorklistRow["SPS_ID"]);
            }
            else
            {
                wRISContext.SPSID = 0;
            }


            if (drSiteWorklistRow.Table.Columns.Contains("STATUS_KEY")
              && !drSiteWorklistRow.IsNull("STATUS_KEY"))
            { 
                wRISContext.StatusKey = Convert.ToDecimal(drSiteWorklistRow["STATUS_KEY"]);
            }
            else
            { wRISContext.StatusKey = 0; }


            if (drSiteWorklistRow.Table.Columns.Contains("VISIT_KEY")
              && !drSiteWorklistRow.IsNull("VISIT_KEY"))
            { 
                // VISIT_KEY is kept as a string, unlike the other keys, because VisitID is
                // declared as a string.
                wRISContext.VisitID = Convert.ToString(drSiteWorklistRow["VISIT_KEY"]);
            }
            else
            { wRISContext.VisitID = String.Empty; }

            if (drSiteWorklistRow.Table.Columns.Contains("PERMISSION_LEVEL") &&
                !drSiteWorklistRow.IsNull("PERMISSION_LEVEL"))
            {
                wRISContext.PatientPermissionLevel = Convert.ToDecimal(drSiteWorklistRow["PERMISSION_LEVEL"]);
            }
            else
            { wRISContext.PatientPermissionLevel = 0; }
            
            // The same row is stored as both WorklistRow and SelectedRow.
            wRISContext.SelectedRow = drSiteWorklistRow;

            return wRISContext;
        }

        /// <summary>
        /// Allows Users to wholesale retrieve a constant set if Worklist table columns
        /// </summary>
        /// <returns>String array</returns>
        public static string[] ConstantColumnsForWorklistRetrieve()
        {
            List<string> wConstantColumnList = new List<string>();
            
            // Add the constant columns to the list of columns to retrieve
            wConstantColumnList.Add("SITE_WORKLIST_KEY");
            wConstantColumnList.Add("STATUS_KEY");
            wConstantColumnList.Add("ORDER_KEY");
            // Both PERSON_KEY and PATIENT_PERSON_KEY are requested; the context itself reads only
            // PATIENT_PERSON_KEY.
            wConstantColumnList.Add("PERSON_KEY");
            wConstantColumnList.Add("PATIENT_PERSON_KEY");
            wConstantColumnList.Add("LINKED_ID");
            wConstantColumnList.Add("SPS_FLAGSET");
            wConstantColumnList.Add("PPS_FLAGSET");
            wConstantColumnList.Add("ACCESSION_NUMBER");
            wConstantColumnList.Add("LAST_NAME");
            wConstantColumnList.Add("FIRST_NAME");
            // ORDER_KEY already appears above; the list can hold duplicates, and later
            // typed-column names may repeat literal names too.
            wConstantColumnList.Add("ORDER_KEY");
            wConstantColumnList.Add("DECEASED");
            wConstantColumnList.Add("RP_CODE_KEY");
            
            // The SPS_CODE_KEY column previously was missed from the db function
            // added here also prevent many stored procedure update to be done on the customer sites by changing database function  column would be
            // disabled with the worklist refresh in generic worklist if (worklist not using the column) 
            // and rp manager and qa manager do not use this column as well 
            wConstantColumnList.Add("SPS_CODE_KEY");
            
            // used in the WLFlags spec to get the site_worklist table's flags
            wConstantColumnList.Add("flags");
            wConstantColumnList.Add("Flags");

            // need this for the auto-refresh
            wConstantColumnList.Add("LAST_UPDATE_DATE");

            wConstantColumnList.Add("PERMISSION_LEVEL");

            wConstantColumnList.Add(Datastore.DSDetails.PatientDetail.PATIENT.PATIENT_PERSON_KEYColumn.ColumnName);
            wConstantColumnList.Add(Datastore.DSDetails.SPSDetail.REQUESTED_PROCEDURE.REQUESTED_PROCEDURE_IDColumn.ColumnName);
            wConstantColumnList.Add(Datastore.DSDetails.PPSDetail.PPS.PPS_KEYColumn.ColumnName);
            wConstantColumnList.Add("MESSAGE_CR_KEY");

            wConstantColumnList.Add(Datastore.DSDetails.SPSDetail.SPS.SPS_IDColumn.ColumnName);
            wConstantColumnList.Add(Datastore.DSDetails.OrderDetail.ORDERS.ACCESSION_NUMBERColumn.ColumnName);
            wConstantColumnList.Add(Datastore.DSDetails.PatientDetail.PATIENT_ID_LIST.PATIENT_IDColumn.ColumnName);
            wConstantColumnList.Add(Datastore.DSDetails.VisitDetail.VISIT.VISIT_NUMBERColumn.ColumnName);
            wConstantColumnList.Add(Datastore.DSDetails.PersonDetail.PERSON.BIRTH_DATEColumn.ColumnName);
            wConstantColumnList.Add(Datastore.DSDetails.ReportDetail.REPORT.REPORT_KEYColumn.ColumnName);
            wConstantColumnList.Add(Datastore.DSDetails.DictationDetail.DICTATION.DICTATION_KEYColumn.ColumnName);

            wConstantColumnList.Add(Datastore.DSDetails.PPSDetail.PPS.LINKED_IDColumn.ColumnName);
            wConstantColumnList.Add("ORDER_FLAGSET");
            wConstantColumnList.Add("PATIENT_FLAGSET");
            wConstantColumnList.Add("RP_FLAGSET");

            // AVAILABLE_FOR_REP_SYSTEM is fetched only when external reporting is set to "P".
            if (GUIConfiguration.getInstance().UseExternalReporting == "P")
            {
                wConstantColumnList.Add("AVAILABLE_FOR_REP_SYSTEM");
            }

            return wConstantColumnList.ToArray();
            
        }

        /// <summary>
        /// gets RIS Context property value by giving column name.
        /// </summary>
        /// <param name="keyName">column name</param>
        /// <returns>the value</returns>
        public object GetValueByKeyName(string keyName)
        {
            // Maps worklist column names to the matching context values. Names that are not
            // listed, including STATUS_KEY and VISIT_KEY, return null.
            switch (keyName)
            {
                case "PATIENT_ID":
                    return PatientID;
                case "PATIENT_PERSON_KEY":
                    return this.PatientPK;
                case "ORDER_KEY":
                    return this.OrderID;
                case "SPS_ID":
                    return this.SPSID;
                case "PPS_KEY":
                    return this.PPSKEY;
                case "MESSAGE_CR_KEY":
                    return this.CRMessageKey;
                case "REQUESTED_PROCEDURE_ID":
                    return this.RequestedProcID;
                case "REPORT_KEY":
                    return this.ReportKey;
                case "DICTATION_KEY":
                    return this.DictationKey;
                case "LINKED_ID":
                    return this.LinkedID;
                case "PERMISSION_LEVEL":
                    return this.PatientPermissionLevel;
                default:
                    return null;
            }
        }

        #region ICloneable Members

        /// <summary>
        /// Clone always throws, so nothing may rely on ICloneable to copy a context.
        /// </summary>
        public object Clone()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
    }
    #endregion
}
