using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.Lib.LogWriter;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Velneto.RISr2.velvoNor.Utils
{
    /// <summary>
    /// All lookups read the ORG_STRUCTURE lookup table from RISDataStore, so results reflect
    /// whatever that cached table holds at call time.
    /// </summary>
    public static class OrganizationStructureHelper
    {
        public static readonly ILog perfLogger = LogManager.GetCachedLogger("RISActions");
        public static readonly ILog orgStructLogger = LogManager.GetCachedLogger("velvonor.OrganizationStructureHelper");

        /// <summary>
        /// Gets description of organization structure by organization structure key
        /// </summary>
        /// <param name="decOrgKey">Organization structure key to get description for</param>
        /// <returns>Description ofTheorg structure key</returns>
        public static string GetOrgDescriptionByKey(decimal decOrgKey)
        {
            string strDescription = string.Empty;
            OrganizationStructure OrganizationDS = new OrganizationStructure();
            // The dataset created above only supplies DataSetName; the instance actually used is
            // the one returned by the data store.
            OrganizationDS = (OrganizationStructure)RISDataStore.getInstance().getLookupTable(OrganizationDS.DataSetName);
            OrganizationStructure.ORG_STRUCTURERow aRow = OrganizationDS.ORG_STRUCTURE.FindByORG_STRUCTURE_KEY(decOrgKey);
            // An unknown key yields an empty string rather than null.
            if (aRow != null)
            {
                strDescription = aRow.DESCRIPTION;
            }
            return strDescription;
        }

        /// <summary>
        /// Gets the actual org structure location, following parents while USE_PARENT_LOCATION is set
        /// </summary>
        /// <param name="aOrgRow">
        /// </param>
        /// <param name="OrganizationDS">
        /// </param>
        /// <returns>
        /// a DataRow of the actual org structure location
        /// </returns>
        public static OrganizationStructure.ORG_STRUCTURERow getActualOrgStructureLocation_Recursive(
          OrganizationStructure.ORG_STRUCTURERow aOrgRow,
          OrganizationStructure OrganizationDS)
        {


            // Follows parents while USE_PARENT_LOCATION is "Y"; a parent key that is not in the
            // table makes the next call receive null and throw.
            if (aOrgRow.USE_PARENT_LOCATION == "Y")
            {

                return getActualOrgStructureLocation_Recursive(OrganizationDS.ORG_STRUCTURE.FindByORG_STRUCTURE_KEY(aOrgRow.PARENT_ORG_STRUCTURE_KEY), OrganizationDS);
            }
            else
            {
                // Returned results for function
                return aOrgRow;
            }
        }

        /// <summary>
        /// Recursive function to get parent node organization structure from son
        /// </summary>
        /// <param name="decOrgKey">Son org structure key</param>
        /// <param name="dsOrgStructure">Full org structure source dataset</param>
        /// <param name="lstOrgKeys">List of org keys already in the hierarchy</param>
        private static void GetParentOrgStructure(decimal decOrgKey, OrganizationStructure dsOrgStructure, ref List<string> lstOrgKeys)
        {
            // Assumes decOrgKey exists in the table; an unknown key gives a null row and a
            // NullReferenceException.
            OrganizationStructure.ORG_STRUCTURERow aOrgRow = dsOrgStructure.ORG_STRUCTURE.FindByORG_STRUCTURE_KEY(decOrgKey);
            if (!aOrgRow.IsPARENT_ORG_STRUCTURE_KEYNull())
            {
                // The Contains check keeps duplicates out of the list, but it does not stop the
                // recursion, so a cycle in the parent keys would recurse until stack overflow.
                if (!lstOrgKeys.Contains(aOrgRow.PARENT_ORG_STRUCTURE_KEY.ToString()))
                    lstOrgKeys.Add(aOrgRow.PARENT_ORG_STRUCTURE_KEY.ToString());

                // Keys are added child-to-root, so for node 7 with parent 3 and root 1 the list
                // grows as 3, 1.
                GetParentOrgStructure(aOrgRow.PARENT_ORG_STRUCTURE_KEY, dsOrgStructure, ref lstOrgKeys);
            }
        }

        /// <summary>
        /// Get the path of organization structures from input organization structure to organization structure root
        /// </summary>
        /// <param name="decSonOrgStruchture">
        /// The 'son' node of organization structure
        /// </param>
        /// <returns>
        /// String containing the organization structures path from son node to root, comma separated
        /// </returns>
        public static string GetOrgHeirarchyFromSon(decimal decSonOrgStruchture)
        {
            OrganizationStructure dsOrgStructure = new OrganizationStructure();
            dsOrgStructure = (OrganizationStructure)RISDataStore.getInstance().getLookupTable(dsOrgStructure.DataSetName);

            List<string> lstOrgStructureKeys = new List<string>();
            // The start node goes first so the result reads from the son to the root, e.g. "7, 3,
            // 1".
            lstOrgStructureKeys.Add(decSonOrgStruchture.ToString());
            GetParentOrgStructure(decSonOrgStruchture, dsOrgStructure, ref lstOrgStructureKeys);

            return string.Join(", ", lstOrgStructureKeys.ToArray());
        }

        /// <summary>
        /// Recursive function to get all son nodes organization structures from parent
        /// </summary>
        /// <param name="decOrgKey">Parent org structure key</param>
        /// <param name="dsOrgStructure">Full org structure source dataset</param>
        /// <param name="lstOrgKeys">List of org keys already in the hierarchy</param>
        public static void GetSonsOrgStructures(decimal decOrgKey, OrganizationStructure dsOrgStructure, ref List<string> lstOrgKeys)
        {
            // Builds the filter by string concatenation on the decimal's ToString, so the key must
            // format as a plain number for DataTable.Select.
            OrganizationStructure.ORG_STRUCTURERow[] aOrgRow =
                (OrganizationStructure.ORG_STRUCTURERow[])dsOrgStructure.ORG_STRUCTURE.
                    Select("PARENT_ORG_STRUCTURE_KEY = " + decOrgKey.ToString());

            if (aOrgRow.Length > 0)
            {
                for (int iLoop = 0; iLoop < aOrgRow.Length; iLoop++)
                {
                    // Children are added depth-first: each child is listed before its own
                    // descendants.
                    if (!lstOrgKeys.Contains(aOrgRow[iLoop].ORG_STRUCTURE_KEY.ToString()))
                        lstOrgKeys.Add(aOrgRow[iLoop].ORG_STRUCTURE_KEY.ToString());

                    GetSonsOrgStructures(aOrgRow[iLoop].ORG_STRUCTURE_KEY, dsOrgStructure, ref lstOrgKeys);
                }
            }
        }

        /// <summary>
        /// Gets all the sons and parents organization structures
        /// </summary>
        /// <param name="orgStructureNode"></param>
        /// <returns>Returns a list of organization structure keys</returns>
        public static List<decimal> GetChildAndParentOrgStructures(decimal orgStructureNode)
        {
            int startTickCount = Environment.TickCount;
            if (perfLogger.IsInfoEnabled)
                perfLogger.Info(String.Format("GetChildAndParentOrgStructures started with " +
                                                "OrgStructureKey = {0},{1}",
                                          orgStructureNode, 0));
            try
            {
                // -1 is treated as "no org structure" and yields an empty list without touching
                // the data store.
                if (orgStructureNode == -1)
                {
                    return new List<decimal>();
                }
                else
                {
                    List<decimal> orgStructures = new List<decimal>();
                    OrganizationStructure dsOrgStructure = new OrganizationStructure();
                    dsOrgStructure = (OrganizationStructure)RISDataStore.getInstance().
                                        getLookupTable(dsOrgStructure.DataSetName);

                    List<string> parentOrgStructures = new List<string>();
                    List<string> sonOrgStructures = new List<string>();

                    // The parent and son lists both exclude the node itself, so the result holds
                    // ancestors first, then descendants, but never orgStructureNode.
                    GetParentOrgStructure(orgStructureNode, dsOrgStructure, ref parentOrgStructures);
                    GetSonsOrgStructures(orgStructureNode, dsOrgStructure, ref sonOrgStructures);

                    orgStructures.AddRange((from orgKey in parentOrgStructures
                                            select Convert.ToDecimal(orgKey)).ToList());
                    orgStructures.AddRange((from orgKey in sonOrgStructures
                                            select Convert.ToDecimal(orgKey)).ToList());

                    return orgStructures;
                }
            }
            finally
            {
                // Elapsed milliseconds from Environment.TickCount; the subtraction stays correct
                // across the tick counter wrapping.
                int endTickCount = Environment.TickCount;
                if (perfLogger.IsInfoEnabled)
                    perfLogger.Info(String.Format("GetChildAndParentOrgStructures ended ,{0}", (endTickCount - startTickCount)));
            }
        }

        /// <summary>
        /// Get the organization structures from input organization structure down to all its sons
        /// </summary>
        /// <param name="decParentOrgStruchture">The 'parent' node of organization structure</param>
        /// <returns>String containing the organization structures keys, comma separated</returns>
        public static string GetOrgHeirarchyFromParent(decimal decParentOrgStruchture)
        {
            OrganizationStructure dsOrgStructure = new OrganizationStructure();
            dsOrgStructure = (OrganizationStructure)RISDataStore.getInstance().getLookupTable(dsOrgStructure.DataSetName);

            List<string> lstOrgStructureKeys = new List<string>();
            // The parent node goes first, followed by all descendants in depth-first order.
            lstOrgStructureKeys.Add(decParentOrgStruchture.ToString());
            GetSonsOrgStructures(decParentOrgStruchture, dsOrgStructure, ref lstOrgStructureKeys);

            return string.Join(", ", lstOrgStructureKeys.ToArray());
        }

        /// <summary>
        /// Gets the location string of the organization structure with the delimiter supplied
        /// The location string consists of the code of Parent root down to son. 
        /// </summary>
        /// <param name="decOrgStructure"></param>
        /// <param name="strDelimiter"></param>
        /// <returns>Organization structure location</returns>
        public static string GetLocationString(decimal decOrgStructure, string strDelimiter)
        {
            string strLocation = string.Empty;

            OrganizationStructure dsOrgStructure = new OrganizationStructure();
            dsOrgStructure = (OrganizationStructure)RISDataStore.getInstance().getLookupTable(dsOrgStructure.DataSetName);

            List<string> lstOrgKeysHeirarchy = new List<string>();
            lstOrgKeysHeirarchy.Add(decOrgStructure.ToString());
            // Collected child-to-root here, reversed below.
            GetParentOrgStructure(decOrgStructure, dsOrgStructure, ref lstOrgKeysHeirarchy);

            // Reverse it in order to begin from the root down to the son
            lstOrgKeysHeirarchy.Reverse();

            foreach (string strOrgKey in lstOrgKeysHeirarchy)
            {
                // Every segment, including the first, is prefixed with the delimiter, so with "/"
                // a path root 1 (code RAD) to son 7 (code CT) gives "/RAD/CT".
                strLocation = strLocation + strDelimiter +
                                     dsOrgStructure.ORG_STRUCTURE.
                                     FindByORG_STRUCTURE_KEY(decimal.Parse(strOrgKey)).CODE;
            }
            return strLocation;
        }

        /// <summary>
        /// Gets the location string of the organization structure with the delimiter supplied
        /// The location string consists of the description of Parent root down to son. 
        /// </summary>
        /// <param name="decOrgStructure"></param>
        /// <param name="strDelimiter"></param>
        /// <returns>Organization structure location</returns>
        public static string GetDescriptionLocationString(decimal decOrgStructure, string strDelimiter)
        {
            string strLocation = string.Empty;

            OrganizationStructure dsOrgStructure = new OrganizationStructure();
            dsOrgStructure = (OrganizationStructure)RISDataStore.getInstance().getLookupTable(dsOrgStructure.DataSetName);

            List<string> lstOrgKeysHeirarchy = new List<string>();
            lstOrgKeysHeirarchy.Add(decOrgStructure.ToString());
            GetParentOrgStructure(decOrgStructure, dsOrgStructure, ref lstOrgKeysHeirarchy);

            // Reverse it in order to begin from the root down to the son
            lstOrgKeysHeirarchy.Reverse();

            foreach (string strOrgKey in lstOrgKeysHeirarchy)
            {
                // Same layout as GetLocationString but using DESCRIPTION, e.g. "/Radiology/CT".
                strLocation = strLocation + strDelimiter +
                                     dsOrgStructure.ORG_STRUCTURE.
                                     FindByORG_STRUCTURE_KEY(decimal.Parse(strOrgKey)).DESCRIPTION;
            }
            return strLocation;
        }

        /// <summary>
        /// Gets OrgnaizationStructure data table and add a column holds full org path from root to the org (e.g. /Rad/CT/X-ray)
        /// </summary>
        /// <returns>OrgnizationStructure data table</returns>
        public static DataTable GetOrganizationStructureWithFullFath()
        {
            const string cstrFullPathColumn = "FULL_PATH";

            OrganizationStructure dsOrgStructure = new OrganizationStructure();
            dsOrgStructure = (OrganizationStructure)RISDataStore.getInstance().getLookupTable(dsOrgStructure.DataSetName);

            // Works on a copy so the added FULL_PATH column never alters the shared lookup table.
            DataTable dtOrgStructure = dsOrgStructure.ORG_STRUCTURE.Copy();

            dtOrgStructure.Columns.Add(cstrFullPathColumn, typeof(string));

            foreach (DataRow aRow in dtOrgStructure.Rows)
            {
                // The column starts as DBNull, and += concatenates onto it, giving for example
                // "/RAD/CT(Computed Tomography)". Each row rescans the ancestors, so cost grows
                // with row count times depth.
                aRow[cstrFullPathColumn] += OrganizationStructureHelper.GetLocationString
                    (decimal.Parse(aRow[dsOrgStructure.ORG_STRUCTURE.ORG_STRUCTURE_KEYColumn.ColumnName].ToString()), "/")
                    + "(" + aRow[dsOrgStructure.ORG_STRUCTURE.DESCRIPTIONColumn.ColumnName] + ")";
            }

            return dtOrgStructure;
        }

        /// <summary>
        /// Gets the root organization in the organization structure hierarchy
        /// </summary>
        /// <returns>The root organization</returns>
        public static decimal GetRootOrganization()
        {
            // -1 is returned when no row has a null parent.
            decimal decRootOrgKey = -1;

            OrganizationStructure dsOrgStructure = new OrganizationStructure();
            dsOrgStructure = (OrganizationStructure)RISDataStore.getInstance().getLookupTable(dsOrgStructure.DataSetName);

            OrganizationStructure.ORG_STRUCTURERow[] aRowRoot =
                (OrganizationStructure.ORG_STRUCTURERow[])dsOrgStructure.
                    ORG_STRUCTURE.Select(string.Format("{0} is null",
                    dsOrgStructure.ORG_STRUCTURE.PARENT_ORG_STRUCTURE_KEYColumn.ColumnName));

            // If several rows have a null parent, only the first one the Select returns is used.
            if (aRowRoot.Length > 0)
                decRootOrgKey = aRowRoot[0].ORG_STRUCTURE_KEY;

            return decRootOrgKey;
        }

        /// <summary>
        /// Gets the default org structure for a proedure by a mixture of the options currently set.
        /// Call this function once for a modality change, do not call inside a loop or settings will be ignored.
        /// </summary>
        /// <param name="aOrgStructureFromProtData">
        /// Organization structure chosen by the user in the advanced protocolling area (Protocol details popup).
        /// Pass a null value if this is not available. (typically in acquisition step)
        /// </param>
        /// <param name="aOrgStructureFromOrder">
        /// Organization structure from the characteristics at order ('Order Context' from Order Entrance). Pass a null value if this is not available.
        /// </param>
        /// <param name="aModalityKeyFromSPS">
        /// Modality from Scheduled Procedure Step ('Context' from Order Entrance). Pass a null value if this is not available.
        /// </param>
        /// <param name="aModalityKeyFromPPS">
        /// Modality from Performed Procedure Step (currently-pending exam). Pass a null value if this is not available.
        /// </param>
        /// <returns></returns>
        public static decimal GetDefaultProtocolingOrgStructute(decimal? aOrgStructureFromProtData,
                                                                decimal? aOrgStructureFromOrder,
                                                                decimal? aModalityKeyFromSPS,
                                                                decimal? aModalityKeyFromPPS)
        {
            int startTickCount = Environment.TickCount;
            if (perfLogger.IsInfoEnabled)
                perfLogger.Info(String.Format("GetDefaultProtocolingOrgStructute started  ,{0}",
                                          0));
            try
            {
                orgStructLogger.DebugFormat("GetDefaultProtocolingOrgStructute started.");

                // The fallback order is: the single protocol-allowing org, then the protocol data,
                // then the user preference, then the order (only when no modality is given), then
                // the PPS modality, then the SPS modality, else -1.
                decimal dOnlyOrgKeyAllowingProtocols = GetTheSingleAllowProtOrgKey();
                orgStructLogger.DebugFormat("dOnlyOrgKeyAllowingProtocols = {0}", dOnlyOrgKeyAllowingProtocols);

                // decimal.MinValue in the preference means it is not set.
                bool bUserPrefOrgKeyExists = (UserPreferenceContainer.getInstance().ProtocolingDefaultOrgStructure
                                               > decimal.MinValue);
                bool bPPSModalityKeyExists = aModalityKeyFromPPS.HasValue;
                bool bSPSModalityKeyExists = aModalityKeyFromSPS.HasValue;
                bool bOrderOrgStructKeyExists = aOrgStructureFromOrder.HasValue;
                bool bProtDataOrgStructKeyExists = aOrgStructureFromProtData.HasValue;
                bool bOnlyOneOrgStructAllowsProtocoling = dOnlyOrgKeyAllowingProtocols > -1.0M;

                orgStructLogger.DebugFormat(@"bUserPrefOrgKeyExists = {0}
                        , bPPSModalityKeyExists = {1}, bSPSModalityKeyExists = {2}
                        , bOrderOrgStructKeyExists = {3},bProtDataOrgStructKeyExists = {4}, bOnlyOneOrgStructAllowsProtocoling = {5}",
                                 bUserPrefOrgKeyExists,
                                 bPPSModalityKeyExists, bSPSModalityKeyExists,
                                 bOrderOrgStructKeyExists,
                                 bProtDataOrgStructKeyExists,
                                 bOnlyOneOrgStructAllowsProtocoling);

                // Only one org stucture can be active for protocoling usage at the same time 
                if (bOnlyOneOrgStructAllowsProtocoling)
                {
                    return dOnlyOrgKeyAllowingProtocols;
                }

                if (bProtDataOrgStructKeyExists)
                {
                    return aOrgStructureFromProtData.Value;
                }

                if (bUserPrefOrgKeyExists)
                {
                    return UserPreferenceContainer.getInstance().ProtocolingDefaultOrgStructure;
                }

                // Non-short-circuit & is used here; all operands are plain bools, so the result is
                // the same as &&.
                if (bOrderOrgStructKeyExists & (!bSPSModalityKeyExists) & (!bPPSModalityKeyExists))
                {
                    decimal dOrgKeyToReturn = GetParentAllowingProtocols(aOrgStructureFromOrder.Value);
                    orgStructLogger.DebugFormat("dOrgKeyToReturn returned from GetParentAllowingProtocols function is {0}", dOrgKeyToReturn);
                    // -1 means no ancestor allows protocols, so the code falls through to the
                    // modality-based lookups.
                    if (dOrgKeyToReturn > -1.0M)
                    {
                        return dOrgKeyToReturn;
                    }
                }

                if (bPPSModalityKeyExists)
                {
                    decimal dOrgKeyToReturn = GetOrgStructureByModalityKey(aModalityKeyFromPPS.Value);
                    orgStructLogger.DebugFormat("dOrgKeyToReturn returned from GetOrgStructureByModalityKey function is {0} for aModalityKeyFromPPS = {1}", dOrgKeyToReturn, aModalityKeyFromPPS);
                    if (dOrgKeyToReturn > -1.0M)
                    {
                        return dOrgKeyToReturn;
                    }
                }

                if (bSPSModalityKeyExists)
                {
                    decimal dOrgKeyToReturn = GetOrgStructureByModalityKey(aModalityKeyFromSPS.Value);
                    orgStructLogger.DebugFormat("dOrgKeyToReturn returned from GetOrgStructureByModalityKey function is {0} for aModalityKeyFromSPS = {1}", dOrgKeyToReturn, aModalityKeyFromSPS);
                    if (dOrgKeyToReturn > -1.0M)
                    {
                        return dOrgKeyToReturn;
                    }
                }

                // No luck
                orgStructLogger.DebugFormat("No resolution was reached for a valid org structure key. Returning -1.");
                return decimal.MinusOne;
            }
            finally
            {
                int endTickCount = Environment.TickCount;
                if (perfLogger.IsInfoEnabled)
                    perfLogger.Info(String.Format("GetDefaultProtocolingOrgStructute ended ,{0}", (endTickCount - startTickCount)));
            }

        }

        /// <summary>
        /// Finds the 'root' of the organization structure, starting with the modality
        /// and recursively finding the ORG_STRUCTURE_KEY of the first org structures
        /// that has ALLOW_PROTOCOLS set to 'Y'.
        /// </summary>
        /// <param name="aModalityKey">The modality to start with.</param>
        /// <returns>The ORG_STRUCTURE_KEY of the 'root' or -1 if not found</returns>
        public static decimal GetOrgStructureByModalityKey(decimal aModalityKey)
        {
            int startTickCount = Environment.TickCount;
            if (perfLogger.IsInfoEnabled)
                perfLogger.Info(String.Format("GetOrgStructureByModalityKey started with " +
                                                "ModalityKey = {0},{1}",
                                          aModalityKey, 0));
            try
            {
                Modality dsModality = new Modality();
                dsModality = (Modality)RISDataStore.getInstance().
                                    getLookupTable(dsModality.DataSetName);
                // An unknown modality key gives a null row and throws here.
                Modality.MODALITYRow aRow = dsModality.MODALITY.FindByMODALITY_KEY(aModalityKey);

                return GetParentAllowingProtocols(aRow.ORG_STRUCTURE_KEY);
            }
            finally
            {
                int endTickCount = Environment.TickCount;
                if (perfLogger.IsInfoEnabled)
                    perfLogger.Info(String.Format("GetOrgStructureByModalityKey ended ,{0}", (endTickCount - startTickCount)));
            }
        }

        /// <summary>
        /// Get the only organizationStructure key that has the ALLOW_PROTOCOLS flag set to true
        /// </summary>
        /// <returns>The only allowing organizationStructureKey or -1 if no organizationStructure or more
        /// thatn 1 allowed</returns>
        private static decimal GetTheSingleAllowProtOrgKey()
        {
            OrganizationStructure aOrgStructDataSource = new OrganizationStructure();
            aOrgStructDataSource = (OrganizationStructure)RISDataStore.getInstance().getLookupTable(aOrgStructDataSource.DataSetName);

            // The filter is "ALLOW_PROTOCOLS = 'Y'".
            string strWhereClause = string.Format("{0} = {1}",
                                                aOrgStructDataSource.ORG_STRUCTURE.ALLOW_PROTOCOLSColumn.ColumnName,
                                                "'Y'");
            OrganizationStructure.ORG_STRUCTURERow[] aRows =
                (OrganizationStructure.ORG_STRUCTURERow[])aOrgStructDataSource.ORG_STRUCTURE.Select(strWhereClause);
            // Zero matches and more than one match both return -1, so "single" means exactly one.
            if (aRows.Length == 1)
            {
                return aRows[0].ORG_STRUCTURE_KEY;
            }

            return decimal.MinusOne;
        }

        /// <summary>
        /// Gets the parent which allows protocols.
        /// Starting from the organization structure key passed, the hierarchy will be scanned
        /// recursively upwards till it reaches a keys which has ALLOW_PROTOCOLS == 'Y'
        /// </summary>
        /// <param name="aOrgKey"></param>
        /// <returns></returns>
        private static decimal GetParentAllowingProtocols(decimal aOrgKey)
        {
            int startTickCount = Environment.TickCount;
            if (perfLogger.IsInfoEnabled)
                perfLogger.Info(String.Format("GetParentAllowingProtocols started with OrgKey = {0},{1}"
                                                , aOrgKey, 0));
            try
            {
                OrganizationStructure aOrgStructDataSource = new OrganizationStructure();
                aOrgStructDataSource = (OrganizationStructure)RISDataStore.getInstance().getLookupTable(aOrgStructDataSource.DataSetName);

                // Assumes the key exists; a missing row throws on the ALLOW_PROTOCOLS read.
                OrganizationStructure.ORG_STRUCTURERow aDataRow = aOrgStructDataSource.ORG_STRUCTURE.FindByORG_STRUCTURE_KEY(aOrgKey);

                // End recursive loop when organization structure has no parents (root organization level)
                if (aDataRow.ALLOW_PROTOCOLS == "N")
                {
                    if (!aDataRow.IsPARENT_ORG_STRUCTURE_KEYNull())
                        return GetParentAllowingProtocols(aDataRow.PARENT_ORG_STRUCTURE_KEY);
                    else
                        return decimal.MinusOne;
                }
                else
                {
                    // If the value of ALLOW_PROTOCOLS is 'Y'
                    return aDataRow.ORG_STRUCTURE_KEY;
                }
            }
            finally
            {
                int endTickCount = Environment.TickCount;
                if (perfLogger.IsInfoEnabled)
                    perfLogger.Info(String.Format("GetParentAllowingProtocols ended ,{0}", (endTickCount - startTickCount)));
            }

        }

    }
}
