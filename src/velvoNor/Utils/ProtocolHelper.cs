/*
 * Static helpers for assigning protocols to studies. They build the protocol pick list for a set
 * of procedure codes and org structures, and they keep the user's favorite protocol keys in a
 * comma-delimited user preference string. They also create, update, blank or delete rows in the
 * CURRENT_PROTOCOL_DATA and HISTORY_PROTOCOL_DATA tables of a ProtocolDetail dataset. Every row
 * lookup goes through BuildProtocolDataQuery, which filters by PPS key first, then SPS id, then
 * order key plus procedure codes. The SPS, PPS and ordered-procedure overloads of
 * UpdateProtocolDataRow and DeleteProtocolDataRow gather those keys and funnel into one core
 * update and into DeleteProtocolData. A row with a negative PROTOCOL_DATA_KEY counts as unsaved
 * and is deleted outright, while a saved row is kept and blanked; the remaining methods detect
 * protocol holds owned by other users and ask the user through message boxes how to proceed.
 */
using Infragistics.Win.UltraWinGrid;
using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.Lib.LogWriter;
using Velneto.RISr2.velvoNor;
using Velneto.RISr2.velvoNor.ControlIntercept;
using Velneto.RISr2.velvoNor.Controls;
using Velneto.RISr2.velvoNor.Login;
using Velneto.RISr2.velvoNor.Properties;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Utils.MessageBoxExLib;

namespace Velneto.RISr2.velvoNor.Utils
{
    /// <summary>
    /// Has no instance state: the only shared fields are the two loggers and the fixed column list,
    /// so each method takes its data from its arguments, the RISDataStore lookup tables,
    /// UserContext or the UserPreferenceContainer singleton.
    /// </summary>
    public static class ProtocolHelper
    {
        /// <summary>
        /// Timing logger: each timed method writes "name started ,0" and later "name ended
        /// ,elapsed", where elapsed is the Environment.TickCount difference in milliseconds, so the
        /// figure after the last comma of each line can be read as the duration.
        /// </summary>
        public static readonly ILog perfLogger = LogManager.GetCachedLogger("RISActions");

        /// <summary>
        /// Trace logger; nearly every call is guarded by IsDebugEnabled so the string.Format and
        /// string.Join work over key lists is skipped when debug output is off.
        /// </summary>
        public static readonly log4net.ILog protHelperLogger = LogManager.GetCachedLogger("velvonor.ProtocolHelper");

        /// <summary>
        /// Columns that RemoveProtocolInformation leaves untouched when it blanks a saved row: the
        /// keys tying the row to its order, procedure codes, series, SPS and PPS plus its version
        /// flags, so BuildProtocolDataQuery filters still find the row after its protocol is
        /// cleared. PROTOCOL_BY_PERSON_KEY and PROTOCOL_ASSIGN_DATE are listed too, but
        /// RemoveProtocolInformation overwrites both right after blanking.
        /// </summary>
        private static List<String> mNotBlankColumns = new List<string>() { "PROTOCOL_DATA_KEY",
                                                                   "ORDER_KEY",
                                                                   "RP_CODE_KEY",
                                                                   "SPS_CODE_KEY",
                                                                   "STUDY_SERIES_KEY",
                                                                   "SERIES_SEQUENCE_ID",
                                                                   "SPS_ID",
                                                                   "PPS_KEY",
                                                                   "VERSION",
                                                                   "PROTOCOL_BY_PERSON_KEY",
                                                                   "PROTOCOL_ASSIGN_DATE",
                                                                   "IS_MAX_VERSION"};

        /// <summary>
        /// Determines whether all the current contexts are of the same patient.
        /// </summary>
        /// <param name="currentContexts">The current contexts.</param>
        /// <returns></returns>
        public static bool AreContextsOfTheSamePatient(List<Velneto.RISr2.UI.Main_Components.DataWindowViewers.RISContext> currentContexts)
        {
            // Precondition: the list holds at least one context; indexing an empty list throws
            // ArgumentOutOfRangeException. The first context's patient key is the reference every
            // other context is compared with.
            var firstContext = currentContexts[0];
            var firstContextPatientPK = firstContext.PatientPK;
            foreach (var context in currentContexts)
            {
                // Stops at the first mismatch: for patient keys [7, 7, 9] the loop returns false
                // on the third context; the first context is also compared with itself, which
                // always matches.
                if (context.PatientPK != firstContextPatientPK)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Are the context statuses all non ORDER status keys.
        /// </summary>
        /// <param name="currentContexts">The current contexts.</param>
        /// <returns></returns>
        public static bool AreContextsOfValidStatuses(List<Velneto.RISr2.UI.Main_Components.DataWindowViewers.RISContext> currentContexts)
        {
            if (protHelperLogger.IsDebugEnabled) protHelperLogger.Debug("AreContextsOfValidStatuses started.");

            // The new Status instance only supplies DataSetName for the cached lookup request and
            // is then replaced by the dataset returned from RISDataStore.
            var lookupDS = new Status();
            lookupDS = (Status)(RISDataStore.getInstance().getLookupTable(lookupDS.DataSetName));
            foreach (var context in currentContexts)
            {
                if (protHelperLogger.IsDebugEnabled) protHelperLogger.Debug(string.Format("context.StatusKey = {0}", context.StatusKey));
                // The filter is built by concatenating the status key, e.g. "STATUS_KEY =12", and
                // Select returns every matching STATUS lookup row.
                var statusRow = (Status.STATUSRow[])lookupDS.STATUS.Select("STATUS_KEY =" + context.StatusKey);
                // A status key with no lookup row or with several rows is treated as invalid: the
                // error is logged and the whole selection is rejected, so a context of unknown
                // type never passes.
                if (statusRow.Length != 1)
                {
                    if (protHelperLogger.IsErrorEnabled) protHelperLogger.Error(string.Format("context.StatusKey = {0} has {1} entries in the STATUS lookup.", context.StatusKey, statusRow.Length));
                    return false;
                }

                // Any single context whose status TYPE is "ORDER" rejects the whole selection; an
                // empty list skips the loop and returns true.
                if (statusRow[0].TYPE == "ORDER")
                {
                    if (protHelperLogger.IsDebugEnabled) protHelperLogger.Debug(string.Format(@"One of the studies' statuses is invalid. SITE_WL_KEY = {0}, 
                                                                    STATUS_KEY = {1}, STATUS_TYPE = {2}", context.SiteWorklistKey, context.StatusKey, statusRow[0].TYPE));
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Gets the protocols by studies and location.
        /// </summary>
        /// <param name="spsCodeKeysList">The SPS code keys list.</param>
        /// <param name="orgStructures">The org structures.</param>
        /// <returns></returns>
        public static System.Data.DataSet GetProtocolsByStudiesAndLocation(List<decimal> spsCodeKeysList, List<decimal> orgStructures, bool showOnlyFavorites)
        {
            // Start time for the duration written by the finally block; TickCount is in
            // milliseconds.
            int startTickCount = Environment.TickCount;

            if (perfLogger.IsInfoEnabled)
            {
                perfLogger.Info("GetProtocolsByStudiesAndLocation started ,0");
            }
            // try/finally so the "ended" timing line is written even when the lookup or the query
            // throws.
            try
            {   
                if (protHelperLogger.IsDebugEnabled) protHelperLogger.Debug(string.Format("GetProtocolsByStudiesAndLocation started. spsCodeKeysList = ({0}), orgStructures = ({1}), showOnlyFavorites = {2}",
                                                                         string.Join(",", spsCodeKeysList), string.Join(",", orgStructures), showOnlyFavorites));

                // Favorites are read once and used twice: as a filter when showOnlyFavorites is
                // set, and to choose the star icon and check state of every result row.
                var lstFavProtKeys = GetFavoriteProtocols();
                if (protHelperLogger.IsDebugEnabled) protHelperLogger.Debug(string.Format("Favorite protocol keys: {0}", string.Join(",", lstFavProtKeys)));

                // Schema of the returned table; ConfigureFavoriteColumns looks up the FAV and
                // FAV_CHECK_STATE columns by these exact names, so renaming one here breaks the
                // grid setup.
                var protTable = new DataTable("ProtocolList");
                protTable.Columns.Add("PROTOCOL_KEY", typeof(Decimal));
                protTable.Columns.Add("PROTOCOL_DESCRIPTION", typeof(String));
                protTable.Columns.Add("FAV", typeof(Image));
                protTable.Columns.Add("FAV_CHECK_STATE", typeof(Boolean));

                var protDS = new System.Data.DataSet();

                // With no org structures nothing can match, so an empty table with the full schema
                // is returned and the protocol lookup is never loaded; a grid bound to it still
                // gets its columns.
                if (orgStructures.Count == 0)
                {
                    protDS.Tables.Add(protTable);
                    return protDS;
                }

                // As with Status above, the new instance only provides DataSetName for fetching
                // the cached Protocol lookup dataset.
                var lookUpProt = new Velneto.RISr2.Datastore.WebReference.Protocol();
                lookUpProt = (Velneto.RISr2.Datastore.WebReference.Protocol)
                    (RISDataStore.getInstance().getLookupTable(lookUpProt.DataSetName));

                // Joins each protocol to its PROTOCOL_X_STUDY links and keeps active ("Y")
                // protocols of a given org structure whose link is for a requested SPS code (plus
                // favorites only, if asked). It then groups by protocol and keeps a group only
                // when its row count equals the number of distinct requested codes, so only
                // protocols that cover every selected study remain. Example: codes {10, 20};
                // protocol A linked to 10, 20 and 30 keeps two rows (30 fails Contains) and
                // passes, protocol B linked only to 10 has one row and is dropped. Results are
                // sorted by LOCAL_DESCRIPTION.
                var protocolDescriptions =
                    from protocolsAndStudies in
                        (from protocol in lookUpProt.PROTOCOL.Cast<Velneto.RISr2.Datastore.WebReference.Protocol.PROTOCOLRow>()
                         join protStudies in
                             lookUpProt.PROTOCOL_X_STUDY.Cast<Velneto.RISr2.Datastore.WebReference.Protocol.PROTOCOL_X_STUDYRow>()
                                 on protocol.PROTOCOL_KEY equals protStudies.PROTOCOL_KEY
                         select new { p = protocol, ps = protStudies })
                    where ((showOnlyFavorites && lstFavProtKeys.Contains(protocolsAndStudies.p.PROTOCOL_KEY)) || (!showOnlyFavorites))
                        && (protocolsAndStudies.p.ACTIVE.Equals("Y"))
                        && (orgStructures.Contains(protocolsAndStudies.p.ORG_STRUCTURE))
                        && (spsCodeKeysList.Contains(protocolsAndStudies.ps.SPS_CODE_KEY))
                    group protocolsAndStudies.p by new { protocolsAndStudies.p.PROTOCOL_KEY, protocolsAndStudies.p.LOCAL_DESCRIPTION } into protocolGrp
                    where protocolGrp.Count() == spsCodeKeysList.Distinct().Count()
                    orderby protocolGrp.Key.LOCAL_DESCRIPTION
                    select protocolGrp;

                // The query is deferred: Count() here runs it once and the foreach below runs it
                // again, so with debug logging on the join is evaluated twice.
                if (protHelperLogger.IsDebugEnabled) protHelperLogger.Debug(string.Format("Protocol query result count = {0}", protocolDescriptions.Count()));

                foreach (var protocolGrp in protocolDescriptions)
                {
                    if (protHelperLogger.IsDebugEnabled) protHelperLogger.Debug(string.Format("Result item. Protocol_Key = {0}, Description = {1}", protocolGrp.Key.PROTOCOL_KEY, protocolGrp.Key.LOCAL_DESCRIPTION));
                    // A favorite row gets the full star image with check state true, any other row
                    // the empty star with false, so the visible icon and the hidden flag always
                    // agree.
                    if (lstFavProtKeys.Contains(protocolGrp.Key.PROTOCOL_KEY))
                    {
                        protTable.Rows.Add(
                        new object[] { protocolGrp.Key.PROTOCOL_KEY, protocolGrp.Key.LOCAL_DESCRIPTION, global::Velneto.RISr2.velvoNor.Properties.Resources.FavFull, true });
                    }
                    else
                    {
                        protTable.Rows.Add(
                            new object[] { protocolGrp.Key.PROTOCOL_KEY, protocolGrp.Key.LOCAL_DESCRIPTION, global::Velneto.RISr2.velvoNor.Properties.Resources.FavEmpty, false });

                    }
                }

                // The dataset returned holds exactly one table, named ProtocolList, filled only
                // after all rows are added.
                protDS.Tables.Add(protTable);
            
                return protDS;
            }
            finally
            {
                // Elapsed milliseconds for the RISActions log; the value is computed whether or
                // not the try block returned normally.
                int endTickCount = Environment.TickCount;
                if (perfLogger.IsInfoEnabled)
                {
                    perfLogger.Info(string.Format("GetProtocolsByStudiesAndLocation ended ,{0}", (endTickCount - startTickCount)));
                }
            }
        }

        /// <summary>
        /// Get child org structures and parent ones, if item is assigned to child only then it will be shown otherwise hidden
        /// </summary>
        /// <param name="orgStructureNode"></param>
        /// <returns></returns>
        public static List<Decimal> GetProtocolChildAndParentOrgStructures(Decimal orgStructureNode)
        {
            int startTickCount = Environment.TickCount;

            if (perfLogger.IsInfoEnabled)
            {
                perfLogger.Info(string.Format("GetProtocolChildAndParentOrgStructures started; OrgStructureKey = {0},0", orgStructureNode));
            }
            try
            {
                if (protHelperLogger.IsDebugEnabled) protHelperLogger.Debug(string.Format("GetProtocolChildAndParentOrgStructures started with orgStructureNode = {0}", orgStructureNode));

                // Seeds the list with the node itself so that it is filtered by ALLOW_PROTOCOLS
                // together with its relatives.
                List<Decimal> parentAndChildOrgStructureKeys = new List<Decimal>() {orgStructureNode};

                // Relatives come from OrganizationStructureHelper; duplicates in this list are
                // harmless because the IN filter below selects each lookup row at most once.
                parentAndChildOrgStructureKeys.AddRange(OrganizationStructureHelper.GetChildAndParentOrgStructures(orgStructureNode));

                if (protHelperLogger.IsDebugEnabled)
                    protHelperLogger.Debug(
                        string.Format("parentAndChildOrgStructureKeys after getting child and parent orgs = {0}", string.Join(",",parentAndChildOrgStructureKeys)));

                var osLookup = new OrganizationStructure();
                osLookup = (OrganizationStructure)(RISDataStore.getInstance().getLookupTable(osLookup.DataSetName));
                // Replaces the list with the keys of ORG_STRUCTURE lookup rows that are in the
                // list and have ALLOW_PROTOCOLS = 'Y'. Example: node 5 with relatives 2 and 8,
                // where only 2 and 5 allow protocols, gives {2, 5}; the node itself is dropped
                // when it does not allow protocols. The IN list is never empty since the node is
                // always in it, and the result order comes from Select, not from the input.
                parentAndChildOrgStructureKeys = (from p in (OrganizationStructure.ORG_STRUCTURERow[])osLookup.ORG_STRUCTURE.Select(string.Format("ORG_STRUCTURE_KEY IN ({0}) AND ALLOW_PROTOCOLS = 'Y'", string.Join(",", parentAndChildOrgStructureKeys))) select p.ORG_STRUCTURE_KEY).ToList();

                if (protHelperLogger.IsDebugEnabled)
                    protHelperLogger.Debug(
                        string.Format("parentAndChildOrgStructureKeys after filtering by ALLOW_PROTOCOLS field = {0}",
                                      string.Join(",", parentAndChildOrgStructureKeys)));

                // Can be an empty list when no key in the family allows protocols;
                // GetProtocolsByStudiesAndLocation then returns an empty table.
                return parentAndChildOrgStructureKeys;
            }
            finally
            {
                int endTickCount = Environment.TickCount;
                if (perfLogger.IsInfoEnabled)
                {
                    perfLogger.Info(string.Format("GetProtocolChildAndParentOrgStructures ended ,{0}", (endTickCount - startTickCount)));
                }
            }
        }

        /// <summary>
        /// Parses the FavoriteProtocols preference, a comma-delimited string of protocol keys such
        /// as "12,45", into decimals such as [12, 45].
        /// </summary>
        public static List<decimal> GetFavoriteProtocols()
        {
            if (protHelperLogger.IsDebugEnabled) protHelperLogger.Debug("GetFavoriteProtocols started.");

            var lstOfFavProtocols = new List<decimal>();

            var sSavedProtocolList = UserPreferenceContainer.getInstance().FavoriteProtocols;
            if (protHelperLogger.IsDebugEnabled) protHelperLogger.Debug(string.Format("sSavedProtocolList = {0}", sSavedProtocolList));

            // The empty check is required: splitting an empty string gives one empty token, and
            // Decimal.Parse on it would throw a FormatException.
            if (sSavedProtocolList == String.Empty)
            {
                if (protHelperLogger.IsDebugEnabled) protHelperLogger.Debug("lstOfFavProtocols is empty!");
                return lstOfFavProtocols;
            }
            
            // Every token must parse as a decimal; a non-numeric or blank token throws
            // FormatException from Decimal.Parse and no list is returned.
            foreach (var keyString in sSavedProtocolList.Split(','))
            {
                lstOfFavProtocols.Add(Decimal.Parse(keyString));
            }

            if (protHelperLogger.IsDebugEnabled) protHelperLogger.Debug(string.Format("lstOfFavProtocols = {0}", string.Join(",", lstOfFavProtocols)));

            return lstOfFavProtocols;
        }

        /// <summary>
        /// Adds one key to the favorites preference and saves preferences only when the key was not
        /// already present.
        /// </summary>
        public static void AddFavoriteProtocol(Decimal aProtocolKey)
        {
            bool needSave = false;
            string sSavedProtocolList = UserPreferenceContainer.getInstance().FavoriteProtocols;

            List<string> lstOfProtocolKeys = new List<string>();

            // An empty preference is turned into an empty list rather than split; otherwise the
            // list would start with an empty entry and adding 7 would store ",7".
            if (!sSavedProtocolList.Equals(String.Empty))
            {
                lstOfProtocolKeys = sSavedProtocolList.Split(',').ToList();
            }
            // Keys are compared by their string form, so a key already in the list is not added
            // twice and nothing is saved. Example: "12,45" plus 7 is stored as "12,45,7"; plus 12
            // leaves it unchanged.
            if (!lstOfProtocolKeys.Contains(aProtocolKey.ToString()))
            {
                lstOfProtocolKeys.Add(aProtocolKey.ToString());
                needSave = true;
            }

            if (needSave == true)
            {
                // Writes the joined list back and saves the preferences right away, so the change
                // persists without any later save call.
                UserPreferenceContainer.getInstance().FavoriteProtocols = ParseKeysToCommaDelimitedList(lstOfProtocolKeys);
                UserPreferenceContainer.getInstance().saveUserPreferences(true);
            }
        }

        /// <summary>
        /// Removes one key from the favorites preference and saves only when the key was found.
        /// </summary>
        public static void RemoveFavoriteProtocol(Decimal aProtocolKey)
        {
            bool needSave = false;
            string sSavedProtocolList = UserPreferenceContainer.getInstance().FavoriteProtocols;

            // No empty check here: an empty preference splits into one empty entry, which never
            // equals a key's string, so nothing is removed or saved.
            var lstOfProtocolKeys = sSavedProtocolList.Split(',').ToList();

            if (lstOfProtocolKeys.Contains(aProtocolKey.ToString()))
            {
                // List.Remove drops only the first matching entry; "12,45" minus 12 is stored as
                // "45", and removing the last key stores an empty string.
                lstOfProtocolKeys.Remove(aProtocolKey.ToString());
                needSave = true;
            }

            if (needSave == true)
            {
                UserPreferenceContainer.getInstance().FavoriteProtocols = ParseKeysToCommaDelimitedList(lstOfProtocolKeys);
                UserPreferenceContainer.getInstance().saveUserPreferences(true);
            }
        }

        public static bool IsShowFavoriteByDefault()
        {
            // Reads the flag that SetShowFavoriteByDefault writes; the preference container holds
            // the value.
            return UserPreferenceContainer.getInstance().ShowFavoritesByDefault;
        }

        public static void SetShowFavoriteByDefault(bool IsShowByDefault)
        {
            if (protHelperLogger.IsDebugEnabled) protHelperLogger.Debug(string.Format("SetShowFavoriteByDefault started with IsShowByDefault= {0}", IsShowByDefault));

            // The flag is saved immediately, like the favorites list.
            UserPreferenceContainer.getInstance().ShowFavoritesByDefault = IsShowByDefault;
            UserPreferenceContainer.getInstance().saveUserPreferences(true);
        }

        /// <summary>
        /// Joins keys with commas; ["12", "45"] builds "12,45," and TrimEnd gives "12,45". An empty
        /// list returns an empty string. TrimEnd strips every trailing comma, so trailing empty
        /// keys also vanish: ["12", ""] gives "12".
        /// </summary>
        private static string ParseKeysToCommaDelimitedList(List<string> alstOfKeys)
        {
            string sKeys = String.Empty;
            if (alstOfKeys.Count > 0)
            {
                StringBuilder strBuild = new StringBuilder();
                foreach (string sKey in alstOfKeys)
                {
                    strBuild.Append(sKey);
                    strBuild.Append(",");
                }

                sKeys = strBuild.ToString().TrimEnd(',');
            }

            return sKeys;
        }

        /// <summary>
        /// Get default org structure for protocoling from the current context and protocol details data set
        /// The provided org structure determines the default protocoling org
        /// This value is retrieved from existing protocol, order detail or passed parameters
        /// </summary>
        /// <param name="DSC">Data container with protocol, order, sps and pps details</param>
        /// <param name="sectionPickerOrgStrcuture">Section picker org strucuture</param>
        /// <returns>defaultOrgStructure</returns>
        public static decimal GetDefaultProtocolOrg(DataSetContainer DSC, decimal? sectionPickerOrgStrcuture = null)
        {
            // Collects four candidates from the first row of each detail table (the current
            // protocol's org, the order's org or the section picker value, the SPS modality and
            // the PPS modality), logs them and lets OrganizationStructureHelper choose the result.
            if (protHelperLogger.IsDebugEnabled)
            {
                string secOrgStr = (sectionPickerOrgStrcuture.HasValue ? sectionPickerOrgStrcuture.Value.ToString() : "NULL");
                protHelperLogger.Debug(string.Format("GetDefaultProtocolOrg started with sectionPickerOrgStrcuture = {0}", secOrgStr));
            }

            // Stays null when there is no protocol detail, no row, a deleted row or no org on the
            // protocol; the helper then decides from the other candidates.
            decimal? protOrgStructure = null;

            //get current protocol org structure
            if ((DSC.protocolDetail != null) &&
                (DSC.protocolDetail.CURRENT_PROTOCOL_DATA.Rows.Count > 0) &&
                (DSC.protocolDetail.CURRENT_PROTOCOL_DATA[0].RowState != DataRowState.Deleted) && 
                (!DSC.protocolDetail.CURRENT_PROTOCOL_DATA[0].IsPROTOCOL_ORG_STRUCTURE_KEYNull()))
            {
                // Only the first CURRENT_PROTOCOL_DATA row is used. Deleted rows are skipped first
                // because reading a field of a deleted DataRow throws
                // DeletedRowInaccessibleException.
                protOrgStructure = DSC.protocolDetail.CURRENT_PROTOCOL_DATA[0].PROTOCOL_ORG_STRUCTURE_KEY;
                if (protHelperLogger.IsDebugEnabled)
                {
                    string protOrgStr = (protOrgStructure.HasValue ? protOrgStructure.Value.ToString() : "NULL");
                   protHelperLogger.Debug(string.Format("protOrgStructure = {0}", protOrgStr));
                }
            }

            //get org structure from order detail
            decimal? orderOrgStructure = null;

            // The order's org wins when a live order row exists; otherwise
            // sectionPickerOrgStrcuture is used, which may itself be null.
            if ((DSC.orderDetail != null) &&
                (DSC.orderDetail.ORDERS.Rows.Count > 0) &&
                (DSC.orderDetail.ORDERS[0].RowState != DataRowState.Deleted))
            {
                orderOrgStructure = DSC.orderDetail.ORDERS[0].ORG_STRUCTURE_KEY;
                protHelperLogger.Debug(string.Format("protOrgStructure was assigned by the DSC with value = {0}", orderOrgStructure.Value));
            }
            else
                orderOrgStructure = sectionPickerOrgStrcuture;

            if (protHelperLogger.IsDebugEnabled)
            {
                string orderOrgStr = (orderOrgStructure.HasValue ? orderOrgStructure.Value.ToString() : "NULL");
                protHelperLogger.Debug(string.Format("orderOrgStructure = {0}", orderOrgStr));
            }

            //get modality from SPS
            decimal? spsModalityKey = null;

            // SPS modality is taken only from a live first SPS row with a non-null MODALITY_KEY;
            // otherwise it stays null.
            if ((DSC.spsDetail != null) &&
                (DSC.spsDetail.SPS.Rows.Count > 0) &&
                (DSC.spsDetail.SPS[0].RowState != DataRowState.Deleted) &&
                (!DSC.spsDetail.SPS[0].IsMODALITY_KEYNull()))
            {
                spsModalityKey = DSC.spsDetail.SPS[0].MODALITY_KEY;
            }
            if (protHelperLogger.IsDebugEnabled)
            {
                string spsModalityStr = (spsModalityKey.HasValue ? spsModalityKey.Value.ToString() : "NULL");
                protHelperLogger.Debug(string.Format("spsModalityKey = {0}", spsModalityStr));
            }

            //get modality from PPS
            decimal? ppsModalityKey = null;

            // Same rule for the PPS modality: first PPS row, not deleted, with a non-null
            // MODALITY_KEY.
            if ((DSC.ppsDetail != null) &&
                (DSC.ppsDetail.PPS.Rows.Count > 0) &&
                (DSC.ppsDetail.PPS[0].RowState != DataRowState.Deleted) &&
                (!DSC.ppsDetail.PPS[0].IsMODALITY_KEYNull()))
            {
                ppsModalityKey = DSC.ppsDetail.PPS[0].MODALITY_KEY;
            }
            if (protHelperLogger.IsDebugEnabled)
            {
                string ppsModalityStr = (ppsModalityKey.HasValue ? ppsModalityKey.Value.ToString() : "NULL");
                protHelperLogger.Debug(string.Format("ppsModalityKey = {0}", ppsModalityStr));
            }

            // The choice among these four nullable candidates is made by
            // OrganizationStructureHelper; this method only gathers them.
            return OrganizationStructureHelper.GetDefaultProtocolingOrgStructute(protOrgStructure, orderOrgStructure, spsModalityKey, ppsModalityKey);
        }

        /// <summary>
        /// Blanks a saved protocol row in place rather than deleting it: every column not in
        /// mNotBlankColumns becomes DBNull, then the assign date, acting user and reason are
        /// stamped.
        /// </summary>
        public static void RemoveProtocolInformation(ProtocolDetail.CURRENT_PROTOCOL_DATARow removedRow, string reasonForChangeIsRemove)
        {
            // Loops over every column of the row's table, so columns added to the schema later are
            // blanked too unless they are added to mNotBlankColumns; each blanked column must
            // allow DBNull.
            foreach (DataColumn removedColumn in removedRow.Table.Columns)
            {
                if (mNotBlankColumns.Contains(removedColumn.ColumnName) == false)
                {
                    removedRow[removedColumn.ColumnName] = DBNull.Value;
                }
            }

            // These stamps come after the blanking loop and overwrite the kept values, recording
            // who removed the protocol and when.
            removedRow.PROTOCOL_ASSIGN_DATE = DateTime.Now;
            removedRow.PROTOCOL_BY_PERSON_KEY = UserContext.getInstance().userPersonKey;
            // A null reason becomes an empty string before translation, so
            // REASON_FOR_PROTOCOL_CHANGE is never left null by this method.
            if (reasonForChangeIsRemove == null)
                reasonForChangeIsRemove = String.Empty;
            removedRow.REASON_FOR_PROTOCOL_CHANGE = GUIIntercept.ApplyTranslation(reasonForChangeIsRemove);
        }

        /// <summary>
        /// Writes a new PPS key into the protocol rows found by SPS id: the first current row and
        /// every history row.
        /// </summary>
        public static void UpdatePPSKeyInProtocolDataRows(ProtocolDetail protocolDetailDS, decimal spsId, Decimal newPpsKey)
        {
            if (protHelperLogger.IsDebugEnabled)
                protHelperLogger.Debug(string.Format("ProtocolHelper.UpdatePPSKeyInProtocolDataRows() filling pps_key {0} for sps_id {1}", newPpsKey, spsId));

            //try to find the protocol data row by sps_id
            String filterExpression = BuildProtocolDataQuery(protocolDetailDS, null, spsId, null, null, null, null, null);

            //update current_protocol_data row
            var currentProtocolDataRow = (ProtocolDetail.CURRENT_PROTOCOL_DATARow[])protocolDetailDS.CURRENT_PROTOCOL_DATA.Select(filterExpression);
            // Only the first matching current row is changed; at most one current row per SPS is
            // expected.
            if (currentProtocolDataRow != null && currentProtocolDataRow.Length > 0)
            {
                currentProtocolDataRow[0].PPS_KEY = newPpsKey;
            }

            //update history_protocol_data rows
            var historyProtocolDataRows = (ProtocolDetail.HISTORY_PROTOCOL_DATARow[])protocolDetailDS.HISTORY_PROTOCOL_DATA.Select(filterExpression);
            // The filter was built from CURRENT_PROTOCOL_DATA column names and is reused on
            // HISTORY_PROTOCOL_DATA, so both tables must keep the same column names. Every
            // matching history row gets the new key.
            if (historyProtocolDataRows != null && historyProtocolDataRows.Length > 0)
            {
                foreach (var historyProtocolDataRow in historyProtocolDataRows)
                {
                    historyProtocolDataRow.PPS_KEY = newPpsKey;
                }
            }
        }

        /// <summary>
        /// Writes a new SPS id into protocol rows that were matched on order key, RP and SPS code
        /// keys and the two series fields (order-level rows that have no SPS id of their own yet).
        /// </summary>
        public static void UpdateSPSIDInProtocolDataRows(ProtocolDetail protocolDetailDS, decimal newSPSKey, decimal orderKey, decimal rpCodeKey, decimal spsCodeKey, decimal? studySeriesKey, decimal? seriesSequenceID)
        {
            if (protHelperLogger.IsDebugEnabled)
            {
                protHelperLogger.Debug(string.Format("ProtocolHelper.UpdateSPSIDInProtocolDataRows() filling sps_id {0} for orderKey = {1}, rpCodeKey = {2} , spsCodeKey = {3}", newSPSKey, orderKey, rpCodeKey, spsCodeKey));
                if (studySeriesKey.HasValue)
                    protHelperLogger.Debug(string.Format("ProtocolHelper.UpdateSPSIDInProtocolDataRows() studySeriesKey = {0}", studySeriesKey));
                if (seriesSequenceID.HasValue)
                    protHelperLogger.Debug(string.Format("ProtocolHelper.UpdateSPSIDInProtocolDataRows() seriesSequenceID= {0}", seriesSequenceID));
            }
                
            //try to find the protocol data row by order_key, rp_code_key, sps_code_key, study_series_key and series_sequence_id
            String filterExpression = BuildProtocolDataQuery(protocolDetailDS, orderKey, null, null, rpCodeKey, spsCodeKey, studySeriesKey, seriesSequenceID);

            //update current_protocol_data row
            var currentProtocolDataRow = (ProtocolDetail.CURRENT_PROTOCOL_DATARow[])protocolDetailDS.CURRENT_PROTOCOL_DATA.Select(filterExpression);
            // First current row only, as in UpdatePPSKeyInProtocolDataRows.
            if (currentProtocolDataRow != null && currentProtocolDataRow.Length > 0)
            {
                currentProtocolDataRow[0].SPS_ID = newSPSKey;
            }

            //update history_protocol_data rows
            var historyProtocolDataRows = (ProtocolDetail.HISTORY_PROTOCOL_DATARow[])protocolDetailDS.HISTORY_PROTOCOL_DATA.Select(filterExpression);
            // Every history row for the same order and procedure codes gets the new SPS id too, so
            // history stays linked to the same SPS as the current row.
            if (historyProtocolDataRows != null && historyProtocolDataRows.Length > 0)
            {
                foreach (var historyProtocolDataRow in historyProtocolDataRows)
                {
                    historyProtocolDataRow.SPS_ID = newSPSKey;
                }
            }
        }

        /// <summary>
        /// protocolKey = null - protocol should be removed,
        /// if currently protocol is not assigned do nothing
        /// </summary>
        /// <param name="protocolDetailDS"></param>
        public static void UpdateProtocolDataRow(ProtocolDetail protocolDetailDS, decimal? orderKey, decimal? spsId, decimal? ppsKey,
                                                 decimal? newOrderKey, decimal? newSpsId, decimal? newPpsKey,
                                                 decimal rpCodeKey, decimal spsCodeKey,
                                                 decimal? studySeriesKey, decimal? seriesSequenceID,
                                                 decimal? protocolKey, decimal? orgStructure,
                                                 string reasonForChange)
        {
            // Core update used by all the UpdateProtocolDataRow overloads. It finds the current
            // row with the same priority as BuildProtocolDataQuery (PPS key, else SPS id, else
            // order and codes). A null protocolKey clears or deletes that row. Otherwise it moves
            // keys to the new SPS or PPS values, sets the protocol, org and reason, and creates a
            // new row when none matched.
            if (protHelperLogger.IsDebugEnabled)
                protHelperLogger.Debug("ProtocolHelper.UpdateProtocolDataRow()");

            //build query for the filter expression
            String filterExpression = BuildProtocolDataQuery(protocolDetailDS, orderKey, spsId, ppsKey, rpCodeKey, spsCodeKey, studySeriesKey, seriesSequenceID);

            //get protocol data row
            var currentProtocolDataRow = (ProtocolDetail.CURRENT_PROTOCOL_DATARow[])protocolDetailDS.CURRENT_PROTOCOL_DATA.Select(filterExpression);
            // The row being edited: either the first match or a new detached row that is added to
            // the table only at the end of the method.
            ProtocolDetail.CURRENT_PROTOCOL_DATARow wrkCurrentProtocolDataRow = null;
            // A new row is created only when a protocol is being assigned; clearing a protocol on
            // a study that has none leaves the table untouched.
            if (currentProtocolDataRow == null || currentProtocolDataRow.Length == 0)
            {
                //we need new protocol row only if new protocol is being assigned
                if (protocolKey != null)
                    wrkCurrentProtocolDataRow = protocolDetailDS.CURRENT_PROTOCOL_DATA.NewCURRENT_PROTOCOL_DATARow();
            }
            else
                wrkCurrentProtocolDataRow = currentProtocolDataRow[0];

            //if protocol is being set to empty then delete the row if possible
            if (protocolKey == null)
            {
                // Nothing matched and nothing is being assigned, so there is nothing to clear.
                if (wrkCurrentProtocolDataRow == null)
                    return;

                // A never-saved row (negative PROTOCOL_DATA_KEY) is deleted outright; a saved row
                // is kept and blanked so the server still receives the change with its reason.
                if (IsNewProtocolDataRow(wrkCurrentProtocolDataRow))
                {
                    wrkCurrentProtocolDataRow.Delete();
                    return;
                }
                else
                {
                    // RemoveProtocolInformation also guards against null, so this assignment only
                    // makes the empty reason explicit.
                    if (reasonForChange == null)
                        reasonForChange = String.Empty;
                    RemoveProtocolInformation(wrkCurrentProtocolDataRow, reasonForChange);

                    return;
                }
            }

            //find and update history protocol data rows
            if (newSpsId != null)
            {
                // History rows are matched with the filter built from the old keys, before the
                // current row's SPS id is changed, and each gets the new SPS id.
                var historyProtocolDataRows = (ProtocolDetail.HISTORY_PROTOCOL_DATARow[])protocolDetailDS.HISTORY_PROTOCOL_DATA.Select(filterExpression);
                if (historyProtocolDataRows.Length > 0)
                {
                    foreach (var historyProtocolDataRow in historyProtocolDataRows)
                    {
                        historyProtocolDataRow.SPS_ID = newSpsId.Value;
                    }
                }

                // Without a new SPS id, a given spsId is still written so a newly created row
                // carries it.
                wrkCurrentProtocolDataRow.SPS_ID = newSpsId.Value;
            }
            else if (spsId != null)
                wrkCurrentProtocolDataRow.SPS_ID = spsId.Value;

            //find and update pps key
            if (newPpsKey != null)
            {
                // Same as for SPS: history rows found by the old keys get the new PPS key first,
                // then the current row.
                var historyProtocolDataRows = (ProtocolDetail.HISTORY_PROTOCOL_DATARow[])protocolDetailDS.HISTORY_PROTOCOL_DATA.Select(filterExpression);
                if (historyProtocolDataRows.Length > 0)
                {
                    foreach (var historyProtocolDataRow in historyProtocolDataRows)
                    {
                        historyProtocolDataRow.PPS_KEY = newPpsKey.Value;
                    }
                }

                // A new PPS key is written to the current row after its history rows; otherwise
                // the plain ppsKey fills the field.
                wrkCurrentProtocolDataRow.PPS_KEY = newPpsKey.Value;
            }
            else if (ppsKey != null)
                wrkCurrentProtocolDataRow.PPS_KEY = ppsKey.Value;

            //set rp_code_key, sps_code_key
            wrkCurrentProtocolDataRow.RP_CODE_KEY = rpCodeKey;
            // The RP and SPS code keys are always overwritten, so a matched row takes the caller's
            // procedure codes.
            wrkCurrentProtocolDataRow.SPS_CODE_KEY = spsCodeKey;

            //modify/clear ddta depending on if protocol_key and org is null or not
            if (protocolKey != null)
            {
                // Assigns the protocol; from here on protocolKey is known to be non-null, since
                // the null case returned earlier.
                wrkCurrentProtocolDataRow.PROTOCOL_KEY = protocolKey.Value;

                // With no org given, an existing PROTOCOL_ORG_STRUCTURE_KEY is left as it was and
                // a new row keeps the column's default.
                if (orgStructure != null)
                {
                        wrkCurrentProtocolDataRow.PROTOCOL_ORG_STRUCTURE_KEY = orgStructure.Value;
                }
                // A reason is recorded only on saved rows; a brand-new row gets none because
                // nothing is being changed on the server yet.
                if (reasonForChange != null && IsNewProtocolDataRow(wrkCurrentProtocolDataRow) == false)
                    wrkCurrentProtocolDataRow.REASON_FOR_PROTOCOL_CHANGE = reasonForChange;//translation is done by the UI
            }
            else
            {
                if (wrkCurrentProtocolDataRow.IsPROTOCOL_KEYNull())
                    return;   //protocol key is already empty - nothing to clear

                wrkCurrentProtocolDataRow.SetPROTOCOL_KEYNull();
                wrkCurrentProtocolDataRow.SetPROTOCOL_ORG_STRUCTURE_KEYNull();
                if (reasonForChange != null && IsNewProtocolDataRow(wrkCurrentProtocolDataRow) == false)
                    wrkCurrentProtocolDataRow.REASON_FOR_PROTOCOL_CHANGE = reasonForChange;//translation is done by the UI
            }

            // A null series key is written as DBNull, matching the "IS NULL" condition that
            // BuildProtocolDataQuery uses, so the same row is found again on the next lookup.
            if (studySeriesKey != null)
                wrkCurrentProtocolDataRow.STUDY_SERIES_KEY = studySeriesKey.Value;
            else
                wrkCurrentProtocolDataRow.SetSTUDY_SERIES_KEYNull();

            // Same for the series sequence id: null becomes DBNull so the order-path filter keeps
            // matching.
            if (seriesSequenceID != null)
                wrkCurrentProtocolDataRow.SERIES_SEQUENCE_ID = seriesSequenceID.Value;
            else
                wrkCurrentProtocolDataRow.SetSERIES_SEQUENCE_IDNull();

            //we may get a row not associated with the dataset (coming from ordered procedure item) - need to make sure 
            if (currentProtocolDataRow == null || currentProtocolDataRow.Length == 0)
            {
                // Initializes a row that matched nothing: order key when known, VERSION -1, the
                // current user and time, and IS_MAX_VERSION "Y". It is added to the table only
                // after all fields are set.
                if (orderKey != null)
                    wrkCurrentProtocolDataRow.ORDER_KEY = orderKey.Value;
                wrkCurrentProtocolDataRow.VERSION = -1;
                wrkCurrentProtocolDataRow.PROTOCOL_BY_PERSON_KEY = UserContext.getInstance().userPersonKey;
                wrkCurrentProtocolDataRow.PROTOCOL_ASSIGN_DATE = DateTime.Now;
                wrkCurrentProtocolDataRow.IS_MAX_VERSION = "Y";
                protocolDetailDS.CURRENT_PROTOCOL_DATA.AddCURRENT_PROTOCOL_DATARow(wrkCurrentProtocolDataRow);
            }
        }

        /// <summary>
        /// A negative PROTOCOL_DATA_KEY marks a row that has never been saved; a null row counts as
        /// saved (false).
        /// </summary>
        private static bool IsNewProtocolDataRow(ProtocolDetail.CURRENT_PROTOCOL_DATARow protocolDataRow)
        {
            if (protocolDataRow != null && protocolDataRow.PROTOCOL_DATA_KEY < Decimal.Zero)
                return true;
            return false;
        }

        /// <summary>
        /// Builds a DataTable.Select filter over CURRENT_PROTOCOL_DATA, using column names taken
        /// from the typed table so they follow the schema.
        /// </summary>
        public static String BuildProtocolDataQuery(ProtocolDetail protocolDetailDS, decimal? orderKey, decimal? spsId, decimal? ppsKey, decimal? rpCodeKey, decimal? spsCodeKey, decimal? studySeriesKey, decimal? seriesSequenceID)
        {
            if (protHelperLogger.IsDebugEnabled)
                protHelperLogger.Debug("ProtocolHelper.BuildProtocolDataQuery()");

            String orderKeyColumnName = protocolDetailDS.CURRENT_PROTOCOL_DATA.ORDER_KEYColumn.ColumnName;
            String spsIdColumnName = protocolDetailDS.CURRENT_PROTOCOL_DATA.SPS_IDColumn.ColumnName;
            String ppsKeyColumnName = protocolDetailDS.CURRENT_PROTOCOL_DATA.PPS_KEYColumn.ColumnName;
            String rpCodeKeyColumnName = protocolDetailDS.CURRENT_PROTOCOL_DATA.RP_CODE_KEYColumn.ColumnName;
            String spsCodeKeyColumnName = protocolDetailDS.CURRENT_PROTOCOL_DATA.SPS_CODE_KEYColumn.ColumnName;
            String studySeriesKeyColumnName = protocolDetailDS.CURRENT_PROTOCOL_DATA.STUDY_SERIES_KEYColumn.ColumnName;
            String seriesSequenceIDColumnName = protocolDetailDS.CURRENT_PROTOCOL_DATA.SERIES_SEQUENCE_IDColumn.ColumnName;

            StringBuilder filterExpression = new StringBuilder();

            // Priority: a PPS key alone, then an SPS id alone, then the order path; lower-priority
            // arguments are ignored once a higher one is set. Example: ppsKey 55 with spsId 7
            // gives "PPS_KEY = 55".
            if (ppsKey != null)
            {
                //search by pps_key to ignore other rows
                filterExpression.Append(string.Format("{0} = {1}", ppsKeyColumnName, ppsKey));
            }
            else if (spsId != null)
            {
                //search by sps_id to ignore other rows
                filterExpression.Append(string.Format("{0} = {1}", spsIdColumnName, spsId));
            }
            else if (orderKey != null)
            {
                //this situation may happen only with order protocol
                if (rpCodeKey == null || spsCodeKey == null)
                {
                    // The order path needs both code keys; without them an empty filter is
                    // returned, and DataTable.Select with an empty filter matches every row.
                    if (protHelperLogger.IsErrorEnabled)
                        protHelperLogger.Error("BuildProtocolDataQuery rpCodeKey or spsCodeKey are null");
                    return String.Empty;
                }

                //search by order_key, rp_code_key, sps_code_key to ignore other rows
                filterExpression.Append(string.Format("{0} = {1}", orderKeyColumnName, orderKey));
                // Order path example: order 100, RP code 3, SPS code 9, no series key, sequence 2
                // gives "ORDER_KEY = 100 AND RP_CODE_KEY = 3 AND SPS_CODE_KEY = 9 AND
                // STUDY_SERIES_KEY IS NULL AND SERIES_SEQUENCE_ID = 2".
                filterExpression.Append(string.Format(" AND {0} = {1}", rpCodeKeyColumnName, rpCodeKey));
                filterExpression.Append(string.Format(" AND {0} = {1}", spsCodeKeyColumnName, spsCodeKey));

                //also query by StudySeriesKey and SeriesSequenceId
                if (studySeriesKey != null)
                    filterExpression.Append(string.Format(" AND {0} = {1}", studySeriesKeyColumnName, studySeriesKey));
                else
                    filterExpression.Append(string.Format(" AND {0} IS NULL", studySeriesKeyColumnName));

                // Missing series values become "IS NULL" conditions, so a row with a series key
                // never matches a request without one, and the reverse.
                if (seriesSequenceID != null)
                    filterExpression.Append(string.Format(" AND {0} = {1}", seriesSequenceIDColumnName, seriesSequenceID));
                else
                    filterExpression.Append(string.Format(" AND {0} IS NULL", seriesSequenceIDColumnName));
            }

            //get protocol data row
            return filterExpression.ToString();
        }


        /// <summary>
        /// Protocol data row deletion logic
        /// </summary>
        /// <param name="protocolDetail"></param>
        /// <param name="orderedProcedureItem"></param>
        /// <param name="dsOrigOrderDetail"></param>
        /// <param name="reasonForChange"></param>
        public static void DeleteProtocolDataRow(ProtocolDetail protocolDetail,
                                    OrderDetail.ORDERED_PROCEDURE_ITEMRow orderedProcedureItem,
                                    Velneto.RISr2.Datastore.WebReference.OrderDetail dsOrigOrderDetail,
                                    string reasonForChange)
        {
            // Removes the protocol for an ordered procedure by finding its row on the order path
            // (order key, RP and SPS codes, series fields).
            if (protHelperLogger.IsDebugEnabled)
                protHelperLogger.Debug(string.Format("ProtocolHelper.GetRequestedProcedureRow(protocolDetail, orderedProcedureItem, dsOrigOrderDetail, reasonForChange= {0})", reasonForChange));

            //procedure is deleted
            string orderedProcedureKeyColumnName = dsOrigOrderDetail.ORDERED_PROCEDURE_ITEM.ORDERED_PROCEDURE_KEYColumn.ColumnName;
            DataRow wrkOrderedProcedureItem;
            // A deleted row's current values cannot be read, so its key is read from the Original
            // version and the row is fetched from the cached original order dataset instead.
            if (orderedProcedureItem.RowState == DataRowState.Deleted)
                //we need to look up the row in the cached orig dsOrigOrderDetail
                wrkOrderedProcedureItem = dsOrigOrderDetail.ORDERED_PROCEDURE_ITEM.FindByORDERED_PROCEDURE_KEY((decimal)orderedProcedureItem[orderedProcedureKeyColumnName, DataRowVersion.Original]);
            else
                wrkOrderedProcedureItem = orderedProcedureItem;

            // The lookup in the original dataset returns null when the procedure was never saved;
            // in that case nothing is removed.
            if (wrkOrderedProcedureItem == null)
            {
                //procedure for which the SPS or PPS was created was not saved yet.
                //this condition should never happen - to be safe do nothing
                return;
            }

            //for ordered procedures the stydyseriesKey and series seq id cell can have DBNULL and not null values
            decimal? studySeriesKey = null;
            decimal? seriesSequenceId = null;
            // Series fields are read by column name and may hold DBNull; they are turned into null
            // so BuildProtocolDataQuery emits "IS NULL" for them.
            if (wrkOrderedProcedureItem.IsNull("STUDY_SERIES_KEY") == false)
                studySeriesKey = ((decimal)wrkOrderedProcedureItem["STUDY_SERIES_KEY"]);
            if (wrkOrderedProcedureItem.IsNull("SERIES_SEQUENCE_ID") == false)
                seriesSequenceId = ((decimal)wrkOrderedProcedureItem["SERIES_SEQUENCE_ID"]);

            //build query to search for protocol data row
            string filterExpression = BuildProtocolDataQuery(protocolDetail,
                                        (decimal)wrkOrderedProcedureItem["ORDER_KEY"],
                                        null,
                                        null,
                                        (decimal)wrkOrderedProcedureItem["RP_CODE_KEY"],
                                        (decimal)wrkOrderedProcedureItem["SPS_CODE_KEY"],
                                        studySeriesKey,
                                        seriesSequenceId);

            // DeleteProtocolData decides between deleting the row and blanking it.
            DeleteProtocolData(protocolDetail, filterExpression, reasonForChange);
        }

        public static void DeleteProtocolDataRow(ProtocolDetail protocolDetail,
                                                 SPSDetail    spsDetail,
                                                 SPSDetail.SPSRow spsRow,
                                                 string          reasonForChange)
        {
            // Removes the protocol of an SPS. The requested procedure lookup serves as a check
            // that the procedure exists before anything is touched.
            if (protHelperLogger.IsDebugEnabled)
                protHelperLogger.Debug(string.Format("ProtocolHelper.GetRequestedProcedureRow(protocolDetail, spsDetail, spsRow, reasonForChange= {0})", reasonForChange));

            // A null SPS detail returns without a change.
            if (spsDetail == null)
            {
                //error - should never be null at this point
                return;
            }

            //get requested procedure row
            SPSDetail.REQUESTED_PROCEDURERow reqProcedureRow = GetRequestedProcedureRow(spsRow, spsDetail);

            // No requested procedure row means the procedure is unsaved; the method returns
            // without touching protocol data.
            if (reqProcedureRow == null)
            {
                //procedure for which the SPS or PPS was created was not saved yet.
                //this condition should never happen - to be safe do nothing
                return;
            }

            //build query to search for protocol data row
            string filterExpression = BuildProtocolDataQuery(protocolDetail,
                                        null,
                                        spsRow.SPS_ID,
                                        null,
                                        reqProcedureRow.RP_CODE_KEY,
                                        spsRow.SPS_CODE_KEY,
                                        null,
                                        null);

            // Because spsId is set, the filter is by SPS_ID alone; the RP and SPS code keys passed
            // in do not enter it.
            DeleteProtocolData(protocolDetail, filterExpression, reasonForChange);
        }

        /// <summary>
        /// Delete protocol data when SPS is deleted - note that in RIS there can be only one study per sps
        /// </summary>
        /// <param name="protocolDetail"></param>
        /// <param name="spsId"></param>
        /// <param name="reasonForChange"></param>
        public static void DeleteProtocolDataRow(ProtocolDetail protocolDetail,
                                         decimal spsId,
                                         string reasonForChange)
        {
            //build query to search for protocol data row
            string filterExpression = BuildProtocolDataQuery(protocolDetail,
                                    null,
                                    spsId,
                                    null,
                                    null,
                                    null,
                                    null,
                                    null);

            // With only spsId given, the filter is "SPS_ID = n" and at most the first matching
            // current row is affected.
            DeleteProtocolData(protocolDetail, filterExpression, reasonForChange);
        }

        /// <summary>
        /// Delete protocol data when PPS is deleted - note that in RIS there can be only one study per pps
        /// </summary>
        /// <param name="protocolDetail"></param>
        /// <param name="ppsKey"></param>
        /// <param name="reasonForChange"></param>
        public static void DeleteProtocolDataRow(ProtocolDetail protocolDetail,
                                         decimal ppsKey,
                                         decimal rpCodeKey,
                                         decimal spsCodeKey,
                                         decimal studySeriesKey,
                                         decimal seriesSequenceId,
                                         string reasonForChange)
        {
            // Removes the protocol of a PPS. With ppsKey set, the filter is by PPS_KEY alone, and
            // the code and series arguments appear only in the debug line.
            if (protHelperLogger.IsDebugEnabled)
                protHelperLogger.Debug(string.Format("ProtocolHelper.GetRequestedProcedureRow(protocolDetail, ppsKey {0}, rpCodeKey, spsCodeKey = {1}, studySeriesKey = {2}, seriesSequenceId = {3}, reasonForChange= {4})",
                ppsKey, spsCodeKey, studySeriesKey, seriesSequenceId, reasonForChange));

            //build query to search for protocol data row
            string filterExpression = BuildProtocolDataQuery(protocolDetail,
                                    null,
                                    null,
                                    ppsKey,
                                    rpCodeKey,
                                    spsCodeKey,
                                    studySeriesKey,
                                    seriesSequenceId);

            // The same delete-or-blank handling as the other overloads.
            DeleteProtocolData(protocolDetail, filterExpression, reasonForChange);
        }

        /// <summary>
        /// Finds the requested procedure that an SPS row belongs to by REQUESTED_PROCEDURE_ID
        /// within the same SPSDetail dataset.
        /// </summary>
        public static SPSDetail.REQUESTED_PROCEDURERow GetRequestedProcedureRow(SPSDetail.SPSRow spsRow, SPSDetail spsDetail)
        {
            if (protHelperLogger.IsDebugEnabled)
                protHelperLogger.Debug("ProtocolHelper.GetRequestedProcedureRow(spsRow, spsDetail)");

            String requestedProcedureIdColumnName = spsDetail.REQUESTED_PROCEDURE.REQUESTED_PROCEDURE_IDColumn.ColumnName;

            var filterString = string.Format("{0} = {1}", requestedProcedureIdColumnName, spsRow.REQUESTED_PROCEDURE_ID);

            var reqProcedureRow = (SPSDetail.REQUESTED_PROCEDURERow[])spsDetail.REQUESTED_PROCEDURE.Select(filterString);

            // Returns the first match, or null when the procedure is not in the dataset; callers
            // treat null as "not saved yet" and stop.
            if (reqProcedureRow != null && reqProcedureRow.Length > 0)
            {
                return (reqProcedureRow[0]);
            }

            return null;
        }

        /// <summary>
        /// Acts only on the first current row matching the filter: an unsaved row is deleted, a
        /// saved row is blanked and its temporary negative SPS and PPS ids are cleared on it and on
        /// matching history rows.
        /// </summary>
        public static void DeleteProtocolData(ProtocolDetail protocolDetails, string query, string reason)
        {
            if (protHelperLogger.IsDebugEnabled)
                protHelperLogger.Debug(string.Format("ProtocolHelper.DeleteProtocolData() with params protocolDetail, quesy = {0}, reason = {1}",
                                       query, reason));

            // An empty query from BuildProtocolDataQuery makes Select return every row, of which
            // only the first is handled.
            var protocolDataRows = (ProtocolDetail.CURRENT_PROTOCOL_DATARow[])protocolDetails.CURRENT_PROTOCOL_DATA.Select(query);

            if (protocolDataRows != null && protocolDataRows.Length > 0)
            {
                //delete row if possible (only if row is new)
                if (IsNewProtocolDataRow(protocolDataRows[0]))
                {
                    // Deleting a row that was added and never saved removes it from the table
                    // entirely.
                    protocolDataRows[0].Delete();
                }
                else
                {
                    // RemoveProtocolInformation keeps SPS_ID and PPS_KEY (they are in
                    // mNotBlankColumns), so the history Select on the next line still matches with
                    // the same query.
                    RemoveProtocolInformation(protocolDataRows[0], reason);//translation is done by the UI

                    var protHistoryDataRows = (ProtocolDetail.HISTORY_PROTOCOL_DATARow[])protocolDetails.HISTORY_PROTOCOL_DATA.Select(query);

                    //after removing protocol we can not use necessary details for history query,
                    //we need to mark the record as deleted manually to find it at a later date
                    if (!protocolDataRows[0].IsSPS_IDNull() && protocolDataRows[0].SPS_ID < 0)
                    {
                        // Negative ids stand for SPS or PPS records not yet saved; they are set to
                        // null so the blanked row no longer points at them. Example: SPS_ID -3
                        // becomes null, SPS_ID 812 is kept.
                        protocolDataRows[0].SetSPS_IDNull();
                    }
                    if (!protocolDataRows[0].IsPPS_KEYNull() && protocolDataRows[0].PPS_KEY < 0)
                    {
                        protocolDataRows[0].SetPPS_KEYNull();
                    }

                    if (protHistoryDataRows != null && protHistoryDataRows.Length > 0)
                    {
                        foreach (var protHistoryDataRow in protHistoryDataRows)
                        {
                            // Matching history rows get the same treatment: only negative SPS ids
                            // and PPS keys are nulled, positive ones are kept.
                            if (!protHistoryDataRow.IsSPS_IDNull() && protHistoryDataRow.SPS_ID < 0)
                            {
                                protHistoryDataRow.SetSPS_IDNull();
                            }
                            if (!protHistoryDataRow.IsPPS_KEYNull() && protHistoryDataRow.PPS_KEY < 0)
                            {
                                protHistoryDataRow.SetPPS_KEYNull();
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Protocol data row update logic for protocol data rows based on the SPS
        /// </summary>
        public static void UpdateProtocolDataRow(ProtocolDetail protocolDetail,
                                                 SPSDetail spsDetail,
                                                 SPSDetail.SPSRow spsRow,
                                                 decimal orgStructure,
                                                 string reason)
        {
            // Syncs protocol data with an SPS row: finds its requested procedure, reads the SPS's
            // protocol key (null means remove) and series fields, then calls the core update
            // filtered by SPS id.
            if (protHelperLogger.IsDebugEnabled)
                protHelperLogger.Debug(string.Format("ProtocolHelper.UpdateProtocolDataRow() with params protocolDetail, spsDetail, spsRow, orgStructure = {0}, reason = {1}",
                       orgStructure, reason));
            if (spsDetail == null)
            {
                //error - should never be null at this point
                return;
            }

            //get requested procedure row
            SPSDetail.REQUESTED_PROCEDURERow reqProcedureRow = GetRequestedProcedureRow(spsRow, spsDetail);

            if (reqProcedureRow == null)
            {
                //procedure for which the SPS or PPS was created was not saved yet.
                //this condition should never happen - to be safe do nothing
                return;
            }

            //a null protocol key on the record removes the protocol
            decimal? spsProtocolKey = null;
            // A null PROTOCOL_KEY on the SPS row turns the core update into a removal.
            if (spsRow.IsPROTOCOL_KEYNull() == false)
                spsProtocolKey = spsRow.PROTOCOL_KEY;

            //for ordered procedures the stydyseriesKey and series seq id cell can have DBNULL and not null values
            decimal? studySeriesKey = null;
            decimal? seriesSequenceId = null;
            // The study series key comes from the requested procedure, while the sequence id comes
            // from the SPS row itself.
            if (reqProcedureRow.IsSTUDY_SERIES_KEYNull() == false)
                studySeriesKey = reqProcedureRow.STUDY_SERIES_KEY;
            if (spsRow.IsSERIES_SEQUENCE_IDNull() == false)
                seriesSequenceId = spsRow.SERIES_SEQUENCE_ID;

            //do the update by the sps id of the row
            UpdateProtocolDataRow(protocolDetail, reqProcedureRow.ORDER_KEY, spsRow.SPS_ID, null, null, null, null, reqProcedureRow.RP_CODE_KEY, spsRow.SPS_CODE_KEY, studySeriesKey, seriesSequenceId, spsProtocolKey, orgStructure, reason);
        }


        /// <summary>
        /// Protocol data row update logic for protocol data rows based on the PPS
        /// </summary>
        /// <param name="protocolDetail"></param>
        /// <param name="ppsDetail"></param>
        /// <param name="spsDetail"></param>
        /// <param name="ppsRow"></param>
        /// <param name="spsID"></param>
        /// <param name="orderKey"> used to enable creating new PD row which is required for protocol history </param>
        /// <param name="orgStructure"></param>
        /// <param name="reason"></param>
        public static void UpdateProtocolDataRow(ProtocolDetail protocolDetail,
                                                 PPSDetail ppsDetail,
                                                 SPSDetail spsDetail,
                                                 PPSDetail.PPSRow ppsRow,
                                                 decimal spsID, decimal? orderKey,
                                                 decimal orgStructure,
                                                 string reason)
        {
            // Syncs protocol data with a PPS row. The PPS key drives the filter, the SPS id is
            // written onto the row, and orderKey is used only when a new row must be created.
            if (protHelperLogger.IsDebugEnabled)
                protHelperLogger.Debug(string.Format("ProtocolHelper.UpdateProtocolDataRow() with params protocolDetail, ppsDetail, ppsRow, spsID = {0}, orderKey = {1}, orgStructure = {2}",
                                       spsID, orderKey, orgStructure));

            if (ppsDetail == null || spsDetail == null)
            {
                //error - should never be null at this point
                if (protHelperLogger.IsErrorEnabled)
                    protHelperLogger.Error("UpdateProtocolDataRow(PPS) ppsDetail or spsDetail are null");
                return;
            }

            //get requested procedure id based on the spsId
            var filterString = string.Format("{0} = {1}", spsDetail.SPS.SPS_IDColumn.ColumnName, spsID);
            // Precondition: spsDetail holds an SPS row with this id; with no match, indexing the
            // empty Select result throws IndexOutOfRangeException.
            var spsRow = spsDetail.SPS.Select(filterString)[0] as SPSDetail.SPSRow;

            //get requested procedure row
            SPSDetail.REQUESTED_PROCEDURERow reqProcedureRow = GetRequestedProcedureRow(spsRow, spsDetail);

            // No requested procedure means the procedure is unsaved; the error is logged and
            // nothing changes.
            if (reqProcedureRow == null)
            {
                //procedure for which the SPS or PPS was created was not saved yet.
                //this condition should never happen - to be safe do nothing
                if (protHelperLogger.IsErrorEnabled)
                    protHelperLogger.Error(string.Format("UpdateProtocolDataRow(PPS) coukd not find requested procedure row for spsId = {0}", spsID));
                return;
            }

            //a null protocol key on the record removes the protocol
            decimal? ppsProtocolKey = null;
            // A null PROTOCOL_KEY on the PPS row removes the protocol through the core update.
            if (ppsRow.IsPROTOCOL_KEYNull() == false)
                ppsProtocolKey = ppsRow.PROTOCOL_KEY;

            //for ordered procedures the stydyseriesKey and series seq id cell can have DBNULL and not null values
            decimal? studySeriesKey = null;
            decimal? seriesSequenceId = null;
            if (reqProcedureRow.IsSTUDY_SERIES_KEYNull() == false)
                studySeriesKey = reqProcedureRow.STUDY_SERIES_KEY;
            // The PPS's PPS_CODE_KEY is passed as the SPS code key of the protocol row.
            if (spsRow.IsSERIES_SEQUENCE_IDNull() == false)
                seriesSequenceId = spsRow.SERIES_SEQUENCE_ID;

            //do the update by the pps key of the row
            UpdateProtocolDataRow(protocolDetail, orderKey, spsID, ppsRow.PPS_KEY, null, null, null, reqProcedureRow.RP_CODE_KEY, ppsRow.PPS_CODE_KEY, studySeriesKey, seriesSequenceId, ppsProtocolKey, orgStructure, reason);
        }

        /// <summary>
        /// Protocol data row update logic for protocol data rows based on the ordered procedure
        /// </summary>
        public static void UpdateProtocolDataRow(ProtocolDetail protocolDetail,
                                                 OrderDetail.ORDERED_PROCEDURE_ITEMRow orderedProcedureItem,
                                                 decimal orgStructure, string reason = null)
                                                    //reason can get translation by the boject that opens this dialog
        {
            // Syncs protocol data with an ordered procedure by order key, RP and SPS codes and
            // series fields. With the default null reason, saved rows keep their existing reason
            // when a protocol is assigned, and an empty reason is stamped when one is removed.
            if (protHelperLogger.IsDebugEnabled)
                protHelperLogger.Debug(
                string.Format("ProtocolHelper.UpdateProtocolDataRow() with params protocolDetail, orgStructure = {0}",
                orgStructure));

            //for ordered procedures the stydyseriesKey and series seq id cell can have DBNULL and not null values
            decimal? studySeriesKey = null;
            decimal? seriesSequenceId = null;
            decimal? orderedProcedureProtocolKey = null;
            if (orderedProcedureItem.IsSTUDY_SERIES_KEYNull() == false)
                studySeriesKey = orderedProcedureItem.STUDY_SERIES_KEY;
            if (orderedProcedureItem.IsSERIES_SEQUENCE_IDNull() == false)
                seriesSequenceId = orderedProcedureItem.SERIES_SEQUENCE_ID;
            // A null PROTOCOL_KEY on the item removes the protocol for that procedure.
            if (orderedProcedureItem.IsPROTOCOL_KEYNull() == false)
                orderedProcedureProtocolKey = orderedProcedureItem.PROTOCOL_KEY;

            //do the update by the order key of the ordered procedure
            UpdateProtocolDataRow(protocolDetail, orderedProcedureItem.ORDER_KEY, null, null, null, null, null, orderedProcedureItem.RP_CODE_KEY, orderedProcedureItem.SPS_CODE_KEY, studySeriesKey, seriesSequenceId, orderedProcedureProtocolKey, orgStructure, reason);
        }

        /// <summary>
        /// Count number of studies in protocol including linked studies
        /// </summary>
        /// <param name="aSPSIDs">sps id that is selected for protocol</param>
        /// <returns>number of studies in protocol</returns>
        public static int CountStudiesIncludingLinked(List<decimal> aSPSIDs)
        {
            //User is prompted for input if >1 studies are selected
            int nStudiesInProtocol = aSPSIDs.Count;

            //Fetch linked studies
            Velneto.RISr2.Datastore.WebReference.ServiceWse svcDictionaryService = RISDataStore.getInstance();
            // Starts from the number of selected SPS ids and adds one for each row the service
            // returns for related protocols. Example: 2 ids with 3 returned rows gives 5.
            var dsRelStudy = svcDictionaryService.getRelatedProtocolsBySpsIDs(aSPSIDs.ToArray());

            //Count all studies in protocol
            if (dsRelStudy.Tables.Count == 1)
                nStudiesInProtocol = nStudiesInProtocol + dsRelStudy.Tables[0].Rows.Count;

            // If the returned dataset does not have exactly one table, linked studies are not
            // counted and only the selected ids are counted.
            return nStudiesInProtocol;
        }


        /// <summary>
        /// Like GetDefaultProtocolOrg, but takes the order org and both modalities as arguments and
        /// reads the protocol org from the current row found by BuildProtocolDataQuery.
        /// </summary>
        public static decimal GetOrgStructure(ProtocolDetail protocolDetail, decimal aOrgStructureFromOrder,
                                              decimal? aModalityKeyFromSPS, decimal? aModalityKeyFromPPS,
                                              decimal? orderKey, decimal? spsId, decimal? ppsKey,
                                              decimal? rpCodeKey, decimal? spsCodeKey, decimal? studySeriesKey, decimal? seriesSequenceId)
        {
            if (protHelperLogger.IsDebugEnabled)
                protHelperLogger.Debug("ProtocolHelper.GetOrgStructure()");

            // Stays null when no current row matches or its org is null.
            decimal? protocolOrgStructure = null;

            //build query filter expression
            String filterExpression = BuildProtocolDataQuery(protocolDetail, orderKey, spsId, ppsKey, rpCodeKey, spsCodeKey, studySeriesKey, seriesSequenceId);

            //get row information
            var protocolDataRows = (ProtocolDetail.CURRENT_PROTOCOL_DATARow[])protocolDetail.CURRENT_PROTOCOL_DATA.Select(filterExpression);
            if (protocolDataRows != null && protocolDataRows.Length > 0)
            {
                if (protocolDataRows[0].IsPROTOCOL_ORG_STRUCTURE_KEYNull() == false)
                {
                    // Only the first matching row's org is used.
                    protocolOrgStructure = protocolDataRows[0].PROTOCOL_ORG_STRUCTURE_KEY;
                }
            }

            //get org structure based on business rules (it may return default org structure)
            return OrganizationStructureHelper.GetDefaultProtocolingOrgStructute(protocolOrgStructure, aOrgStructureFromOrder,
                                                       aModalityKeyFromSPS, aModalityKeyFromPPS);
        }

        /// <summary>
        /// Get org structure key from current protocol
        /// </summary>
        /// <param name="protocolDetail"></param>
        /// <param name="spsId"></param>
        /// <returns>org structure in which the selected study is protocoled or null if study is not protocoled</returns>
        public static decimal? GetOrgStructure(ProtocolDetail protocolDetail, decimal? spsId)
        {
            // Returns the org the SPS is protocoled in, or null when no current row has that SPS
            // id or the row's org is null.
            if (protHelperLogger.IsDebugEnabled)
                protHelperLogger.Debug("GetOrgStructure(ProtocolDetail protocolDetail, decimal? spsId)");
            //build query filter expression
            String filterExpression = BuildProtocolDataQuery(protocolDetail, null, spsId, null, null, null, null, null);

            //get row information
            var protocolDataRows = (ProtocolDetail.CURRENT_PROTOCOL_DATARow[])protocolDetail.CURRENT_PROTOCOL_DATA.Select(filterExpression);
            if (protocolDataRows != null && protocolDataRows.Length > 0)
            {
                if (protocolDataRows[0].IsPROTOCOL_ORG_STRUCTURE_KEYNull() == false)
                {
                    return protocolDataRows[0].PROTOCOL_ORG_STRUCTURE_KEY;
                }
            }

            return null;
        }

        /// <summary>
        /// For each context, fetches its site worklist row and treats PROT_HOLD_BY_PERSON_KEY, when
        /// set to another user, as a hold. It lists each held procedure with its holder and asks
        /// the user to Override, open Read Only, Exclude or Cancel. It returns the answer, or
        /// NoResolution when nothing is held.
        /// </summary>
        public static ProtocolHoldAnswer CheckForProtocolHold(List<Velneto.RISr2.UI.Main_Components.DataWindowViewers.RISContext> CurrentContexts, bool aAllowExclude)
        {
            decimal loggedInUserKey = UserContext.getInstance().userPersonKey;
            // Both permissions require the Full level; any other level hides the Override button
            // or the holder's name.
            bool canOverrideProtHold = AuthorizationManager.GetAuthLevelCurrentUser("UI.SPS.Protocoling.OverrideProtocolHold") == AuthLevelEnum.Full;
            bool canViewLockHolder = AuthorizationManager.GetAuthLevelCurrentUser("UI.Misc.Locks.ViewLockHolder") == AuthLevelEnum.Full;
            string result = "";

            // Lookups for procedure descriptions and person names are loaded once before the loop,
            // not per context.
            var lookupSPSCodes = (SPSCodes)(RISDataStore.getInstance().getLookupTable(DSDetails.SPSCodes.DataSetName));
            var lookupApplicationUser = (ApplicationUser)(RISDataStore.getInstance().getLookupTable(DSDetails.applicationUser.DataSetName));

            List<string> heldUsers = new List<string>();
            List<Velneto.RISr2.UI.Main_Components.DataWindowViewers.RISContext> contextsWithHolds = new List<Velneto.RISr2.UI.Main_Components.DataWindowViewers.RISContext>();
            foreach (Velneto.RISr2.UI.Main_Components.DataWindowViewers.RISContext context in CurrentContexts)
            {
                // One RISDataStore call per context, so the time taken grows with the size of the
                // selection.
                System.Data.DataSet siteWorklist = RISDataStore.getInstance().getSiteWorklistBySiteWLKey(context.SiteWorklistKey);
                // A hold counts only when the person key is set and differs from the logged-in
                // user; the user's own holds never block.
                if (siteWorklist != null && siteWorklist.Tables.Count > 0
                    && siteWorklist.Tables[0].Rows.Count > 0
                    && siteWorklist.Tables[0].Rows[0]["PROT_HOLD_BY_PERSON_KEY"] != DBNull.Value
                    && (decimal)siteWorklist.Tables[0].Rows[0]["PROT_HOLD_BY_PERSON_KEY"] != loggedInUserKey)
                {
                    contextsWithHolds.Add(context);

                    var holderName = GUIIntercept.ApplyTranslation("Another user");
                    
                    // Without the lock-holder permission the translated "Another user" is shown
                    // instead of "LAST, FIRST".
                    if (canViewLockHolder)
                    {
                        var personKey = (decimal)siteWorklist.Tables[0].Rows[0]["PROT_HOLD_BY_PERSON_KEY"];
                        var person = lookupApplicationUser.PERSON.FindByPERSON_KEY(personKey);
                        holderName = string.Format("{0}, {1}", person.LAST_NAME, person.FIRST_NAME);
                    }

                    var procedureDescription = "";

                    // The description comes from the PPS code when the context has a PPS, else
                    // from the SPS code; a context with neither lists an empty description.
                    if (context.PPSKEY > 0)
                    {
                        decimal spsCodeKey = 0;
                        if (context.DSC != null && context.DSC.ppsDetail != null
                            && context.DSC.ppsDetail.PPS.Rows.Count > 0
                            && !context.DSC.ppsDetail.PPS[0].IsPPS_CODE_KEYNull())
                        {
                            spsCodeKey = context.DSC.ppsDetail.PPS[0].PPS_CODE_KEY;
                        }
                        else
                        {
                            // When the context has no loaded PPS detail, the PPS is fetched from
                            // the server to get its code key.
                            var ppsDetail = RISDataStore.getInstance().getPPSDetails(context.PPSKEY);
                            spsCodeKey = ppsDetail.PPS[0].PPS_CODE_KEY;
                        }
                        
                        procedureDescription = lookupSPSCodes.SPS_CODE.FindBySPS_CODE_KEY(spsCodeKey).DESCRIPTION;
                    }
                    else if (context.SPSID > 0)
                    {
                        decimal spsCodeKey = 0;
                        if (context.DSC != null && context.DSC.spsDetail != null
                            && context.DSC.spsDetail.SPS.Rows.Count > 0
                            && !context.DSC.spsDetail.SPS[0].IsSPS_CODE_KEYNull())
                        {
                            spsCodeKey = context.DSC.spsDetail.SPS[0].SPS_CODE_KEY;
                        }
                        else
                        {
                            // Same fallback for SPS: fetch the SPS details when the context's own
                            // detail has no usable code key.
                            var dsc = RISDataStore.getInstance().getSPSDetails(context.SPSID);
                            spsCodeKey = dsc.spsDetail.SPS[0].SPS_CODE_KEY;
                        }

                        procedureDescription = lookupSPSCodes.SPS_CODE.FindBySPS_CODE_KEY(spsCodeKey).DESCRIPTION;
                    }

                    // Each line reads "description, Held by - holder".
                    heldUsers.Add(string.Format("{0}, {1} - {2}", procedureDescription, GUIIntercept.ApplyTranslation("Held by"), holderName));
                }
            }

            // The dialog is built only when at least one context is held; its message text and
            // buttons are assembled together so every button has a matching explanation line.
            if (contextsWithHolds.Count > 0)
            {
                MessageBoxEx msgBox = MessageBoxExManager.CreateMessageBox("");
                msgBox.Caption = GUIIntercept.ApplyTranslation("Studies with Protocols on Hold");

                StringBuilder msgSB = new StringBuilder();
                msgSB.AppendLine(GUIIntercept.ApplyTranslation("Some of the selected studies are on protocol hold by the following users:"));
                msgSB.AppendLine();

                foreach (string s in heldUsers)
                {                   
                    msgSB.AppendLine(s);
                }

                msgSB.AppendLine();
                msgSB.AppendLine(GUIIntercept.ApplyTranslation("How would you like to proceed?"));
                    

                // Override is offered only to users with the Full override permission.
                if (canOverrideProtHold)
                {
                    var btnOverride = new MessageBoxExCustomButton();
                    btnOverride.Text = GUIIntercept.ApplyTranslation("Override");
                    btnOverride.Value = "Override";
                    btnOverride.HelpText = GUIIntercept.ApplyTranslation("Override the protocol hold on locked studies.");
                    msgBox.AddButton(btnOverride);
                    msgSB.AppendLine("- " + GUIIntercept.ApplyTranslation("Override the protocol hold on locked studies."));
                }
                
                // Read Only is always offered.
                var btnReadOnly = new MessageBoxExCustomButton();
                btnReadOnly.Text = GUIIntercept.ApplyTranslation("Read Only");
                btnReadOnly.Value = "Read Only";
                btnReadOnly.HelpText = GUIIntercept.ApplyTranslation("Open all studies as read only.");
                msgBox.AddButton(btnReadOnly);
                msgSB.AppendLine("- " + GUIIntercept.ApplyTranslation("Open all studies as read only."));

                //disallow exclude to handle cases like linked studies not in current selection
                if (aAllowExclude && CurrentContexts.Count > contextsWithHolds.Count)
                {
                    // Exclude also needs at least one unheld context left: 3 selected with 2 held
                    // shows it, 3 selected with 3 held does not.
                    var btnExclude = new MessageBoxExCustomButton();
                    btnExclude.Text = GUIIntercept.ApplyTranslation("Exclude");
                    btnExclude.Value = "Exclude";
                    btnExclude.HelpText = GUIIntercept.ApplyTranslation("Exclude the studies on protocol hold.");
                    msgBox.AddButton(btnExclude);
                    msgSB.AppendLine("- " + GUIIntercept.ApplyTranslation("Exclude the studies on protocol hold."));
                }

                // Cancel is always offered and marked as the dialog's cancel button.
                var btnCancel = new MessageBoxExCustomButton();
                btnCancel.Text = GUIIntercept.ApplyTranslation("Cancel");
                btnCancel.Value = "Cancel";
                btnCancel.HelpText = GUIIntercept.ApplyTranslation("Cancel and return to the worklist.");
                btnCancel.IsCancelButton = true;
                msgBox.AddButton(btnCancel);
                msgSB.AppendLine("- " + GUIIntercept.ApplyTranslation("Cancel and return to the worklist."));

                msgBox.Text = msgSB.ToString();

                // Show returns the Value of the chosen button; the string comparisons below must
                // match the Value strings set above.
                result = msgBox.Show();

                if (result == "Exclude")
                {
                    foreach (Velneto.RISr2.UI.Main_Components.DataWindowViewers.RISContext context in contextsWithHolds)
                    {
                        // Exclude removes the held contexts from the caller's own list, so the
                        // caller continues with only the unheld ones.
                        CurrentContexts.Remove(context);
                    }
                    return ProtocolHoldAnswer.Exclude;
                }
                else if (result == "Override")
                    return ProtocolHoldAnswer.Override;
                else if  (result == "Read Only")
                    return ProtocolHoldAnswer.ReadOnly;
                else if (result == "Cancel")
                    return ProtocolHoldAnswer.Cancel;
            }

            // Reached when nothing was held, or when the returned string matched none of the four
            // button values.
            return ProtocolHoldAnswer.NoResolution;
        }

        /// <summary>
        /// configure column of fav image and checkbox mode
        /// </summary>
        /// <param name="aGridToConfigure"></param>
        public static void ConfigureFavoriteColumns(UltraGrid aGridToConfigure)
        {
            // Expects a grid bound to the ProtocolList table: FAV_CHECK_STATE stays hidden as
            // data, and FAV shows the star image centred.
            aGridToConfigure.DisplayLayout.Bands[0].Columns["FAV_CHECK_STATE"].Hidden = true;
            aGridToConfigure.DisplayLayout.Bands[0].Columns["FAV"].CellAppearance.ImageHAlign = Infragistics.Win.HAlign.Center;
            aGridToConfigure.DisplayLayout.Bands[0].Columns["FAV"].CellAppearance.ImageVAlign = Infragistics.Win.VAlign.Middle;
            aGridToConfigure.DisplayLayout.Bands[0].Columns["FAV"].Header.Caption = String.Empty;
            // Equal minimum and maximum widths fix the star column at 43 pixels so it cannot be
            // resized.
            aGridToConfigure.DisplayLayout.Bands[0].Columns["FAV"].MinWidth = 43;
            aGridToConfigure.DisplayLayout.Bands[0].Columns["FAV"].MaxWidth = 43;
            aGridToConfigure.DisplayLayout.Bands[0].Columns["FAV"].Hidden = false;
        }

        public static HoldMismatchCorrectiveDecision ShowRemoveOrFixMissingHold()
        {
            // Asks whether to remove holds or extend them to every study linked by the same
            // protocol ID.
            MessageBoxEx msgBox = MessageBoxExManager.CreateMessageBox("");
            msgBox.Caption = GUIIntercept.ApplyTranslation("Linked studies hold mismatch");

            StringBuilder msgSB = new StringBuilder();
            msgSB.AppendLine(GUIIntercept.ApplyTranslation("All studies linked by Protocol ID must be held together,"));
            msgSB.AppendLine(GUIIntercept.ApplyTranslation("How would you like to proceed?"));
            msgSB.AppendLine();

            var btnRemove = new MessageBoxExCustomButton();
            btnRemove.Text = GUIIntercept.ApplyTranslation("Remove Hold");
            btnRemove.Value = "Remove";
            btnRemove.HelpText = GUIIntercept.ApplyTranslation("Remove the hold from studies marked with Protocol Hold.");
            msgBox.AddButton(btnRemove);
            msgSB.AppendLine("- " + GUIIntercept.ApplyTranslation("Remove the hold from studies marked with Protocol Hold."));

            var btnExpand = new MessageBoxExCustomButton();
            btnExpand.Text = GUIIntercept.ApplyTranslation("Extend Hold");
            btnExpand.Value = "Expand";
            btnExpand.HelpText = GUIIntercept.ApplyTranslation("Extend the hold to the other studies for the protocol ID");
            msgBox.AddButton(btnExpand);
            msgSB.AppendLine("- " + GUIIntercept.ApplyTranslation("Extend the hold to the other studies for the protocol ID"));

            msgBox.Text = msgSB.ToString();
            string result = msgBox.Show();
            // Any result other than "Expand", including a dialog closed without a choice, is
            // treated as Remove.
            if (result == "Expand")
            {
                return HoldMismatchCorrectiveDecision.Expand;
            }

            return HoldMismatchCorrectiveDecision.Remove;
        }

        /// <summary>
        /// Same hold detection as CheckForProtocolHold, but it only informs: if any context is held
        /// by another user it shows a message that procedures cannot be edited and returns true;
        /// otherwise it returns false.
        /// </summary>
        public static bool CheckForProtocolHoldForProcedureCodeEdit(List<Velneto.RISr2.UI.Main_Components.DataWindowViewers.RISContext> CurrentContexts)
        {
            if (protHelperLogger.IsDebugEnabled)
                protHelperLogger.Debug("CheckForProtocolHoldForProcedureCodeEdit");

            decimal loggedInUserKey = UserContext.getInstance().userPersonKey;
            bool canViewLockHolder = AuthorizationManager.GetAuthLevelCurrentUser("UI.Misc.Locks.ViewLockHolder") == AuthLevelEnum.Full;

            var lookupSPSCodes = (SPSCodes)(RISDataStore.getInstance().getLookupTable(DSDetails.SPSCodes.DataSetName));
            var lookupApplicationUser = (ApplicationUser)(RISDataStore.getInstance().getLookupTable(DSDetails.applicationUser.DataSetName));
            List<string> heldUsers = new List<string>();
            List<Velneto.RISr2.UI.Main_Components.DataWindowViewers.RISContext> contextsWithHolds = new List<Velneto.RISr2.UI.Main_Components.DataWindowViewers.RISContext>();

            foreach (Velneto.RISr2.UI.Main_Components.DataWindowViewers.RISContext context in CurrentContexts)
            {
                System.Data.DataSet siteWorklist = RISDataStore.getInstance().getSiteWorklistBySiteWLKey(context.SiteWorklistKey);
                if (siteWorklist != null && siteWorklist.Tables.Count > 0
                    && siteWorklist.Tables[0].Rows.Count > 0
                    && siteWorklist.Tables[0].Rows[0]["PROT_HOLD_BY_PERSON_KEY"] != DBNull.Value
                    && (decimal)siteWorklist.Tables[0].Rows[0]["PROT_HOLD_BY_PERSON_KEY"] != loggedInUserKey)
                {
                    contextsWithHolds.Add(context);

                    var holderName = GUIIntercept.ApplyTranslation("Another user");

                    if (canViewLockHolder)
                    {
                        var personKey = (decimal)siteWorklist.Tables[0].Rows[0]["PROT_HOLD_BY_PERSON_KEY"];
                        var person = lookupApplicationUser.PERSON.FindByPERSON_KEY(personKey);
                        holderName = string.Format("{0}, {1}", person.LAST_NAME, person.FIRST_NAME);
                    }

                    var procedureDescription = "";

                    // Only the SPS code gives a description here; a context without an SPS id is
                    // listed with an empty description.
                    if (context.SPSID > 0)
                    {
                        decimal spsCodeKey = 0;
                        if (context.DSC != null && context.DSC.spsDetail != null
                            && context.DSC.spsDetail.SPS.Rows.Count > 0
                            && !context.DSC.spsDetail.SPS[0].IsSPS_CODE_KEYNull())
                        {
                            spsCodeKey = context.DSC.spsDetail.SPS[0].SPS_CODE_KEY;
                        }
                        else
                        {
                            var dsc = RISDataStore.getInstance().getSPSDetails(context.SPSID);
                            spsCodeKey = dsc.spsDetail.SPS[0].SPS_CODE_KEY;
                        }

                        procedureDescription = lookupSPSCodes.SPS_CODE.FindBySPS_CODE_KEY(spsCodeKey).DESCRIPTION;
                    }

                    heldUsers.Add(string.Format("{0}, {1} - {2}", procedureDescription, GUIIntercept.ApplyTranslation("Held by"), holderName));
                }
            }

            if (contextsWithHolds.Count > 0)
            {
                string aCaption = GUIIntercept.ApplyTranslation("Studies with Protocols on Hold");

                StringBuilder msgSB = new StringBuilder();
                msgSB.AppendLine(GUIIntercept.ApplyTranslation("Some of the selected studies are on protocol hold by the following users:"));
                msgSB.AppendLine();

                foreach (string s in heldUsers)
                {
                    msgSB.AppendLine(s);
                }

                msgSB.AppendLine();
                msgSB.AppendLine(GUIIntercept.ApplyTranslation("You cannot edit the procedures."));

                // A plain message with no choices; the caller stops editing when true is returned.
                MessageBoxCS.Show(msgSB.ToString(), aCaption, false);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks if SPS id exist in sps detail
        /// </summary>
        /// <param name="protocolDetail"></param>
        /// <param name="spsDetail"></param>
        public static void DeleteDetachedProtocolDataRows(ProtocolDetail protocolDetail, SPSDetail spsDetail)
        {
            // Cleans up current protocol rows whose SPS id no longer exists in spsDetail: unsaved
            // rows are deleted, and saved rows are blanked with the reason "SPS was removed".
            if (protHelperLogger.IsDebugEnabled)
                protHelperLogger.Debug("ProtocolHelper.DeleteDetachedProtocolDataRows");

            List<DataRow> copyOfRows = new List<DataRow>();

            foreach (ProtocolDetail.CURRENT_PROTOCOL_DATARow cpd in protocolDetail.CURRENT_PROTOCOL_DATA.Rows)
            {
                // A row with a null SPS_ID is passed over.
                if(cpd.IsSPS_IDNull())
                    continue;//not possible

                // Looks the row's SPS id up in the SPS table; no match means the SPS was removed.
                List<DataRow> lstOfSPS = (spsDetail.SPS.Select(string.Format("{0} = {1}", spsDetail.SPS.SPS_IDColumn.ColumnName, cpd.SPS_ID))).ToList();
                if (lstOfSPS.Count == 0)
                {
                    // Unsaved rows are collected and deleted after the loop, because deleting an
                    // added row removes it from Rows and would break the foreach.
                    if (cpd.PROTOCOL_DATA_KEY < 0)
                    {
                        copyOfRows.Add(cpd);
                    }
                    else
                    {
                        // Saved rows are blanked, not removed, through DeleteProtocolData, so the
                        // Rows collection does not change during the loop.
                        DeleteProtocolDataRow(protocolDetail, cpd.SPS_ID, "SPS was removed");
                    }
                }
            }

            // Deletes the collected unsaved rows once enumeration has finished.
            foreach (var dataRow in copyOfRows)
            {
                dataRow.Delete();
            }
        }
    }
}
