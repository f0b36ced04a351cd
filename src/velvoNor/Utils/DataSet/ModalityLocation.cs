/*
 * Builds dotted location strings such as Site.CT.CT1 for modalities from the organization
 * structure and modality lookups held by the data store. The lookups are loaded lazily by
 * InitData. Location strings and facility keys are cached per modality key. When the store reports
 * a change to either lookup, both caches are replaced and the lookups reloaded.
 * GetCustomModalityLookupTable pairs each modality key with its location string in a table that
 * reuses the modality column names.
 */
using System;
using System.Data;
using System.Collections.Generic;

using Velneto.RISr2.Datastore.WebReference;

namespace Velneto.RISr2.velvoNor.Utils.DataSet
{
    /// <summary>
    /// store the a location string for a modality.  I.e. Site.CT.CT1
    /// </summary>
    public class ModalityLocation
    {
        /// <summary>
        /// Modality key to location string; unknown keys are cached as "" as well.
        /// </summary>
        private static Dictionary<decimal, string> modalityLocationStrings = new Dictionary<decimal, string>();
        // lookups
        private static OrganizationStructure mOrgStruct = null;
        private static Modality mModality = null;
        /// <summary>
        /// Reset to null by InitData, so the next GetCustomModalityLookupTable call rebuilds it
        /// from the reloaded lookups.
        /// </summary>
        private static DataTable mCustumModalityLookup = null;
        private static Dictionary<decimal, decimal> cacheOfFacilitiesByModality = new Dictionary<decimal, decimal>();



        public static OrganizationStructure OrgStructure
        {
            get
            {
                if (mOrgStruct == null)
                {
                    InitData();
                }
                return mOrgStruct;
            }
        }

        /// <summary>
        /// init.  
        /// </summary>
        private static void InitData()
        {
            try
            {
                // The new instance is used only for its DataSetName and is then replaced by the
                // store's instance.
                mOrgStruct = new OrganizationStructure();
                mOrgStruct = (OrganizationStructure)Datastore.RISDataStore.getInstance().getLookupTable(mOrgStruct.DataSetName);

                mModality = new Modality();
                mModality = (Modality)Datastore.RISDataStore.getInstance().getLookupTable(mModality.DataSetName);

                mCustumModalityLookup = null;
            }
            finally
            {
                // Removing the handler before adding it keeps a single subscription however often
                // InitData runs. The finally block also subscribes when loading throws.
                Datastore.RISDataStore.getInstance().LookupTableChanged -=
                    new Velneto.RISr2.Datastore.RISDataStore.LookupTableChangedHandler(ModalityLocation_LookupTableChanged);
                Datastore.RISDataStore.getInstance().LookupTableChanged +=
                    new Velneto.RISr2.Datastore.RISDataStore.LookupTableChangedHandler(ModalityLocation_LookupTableChanged);
            }
        }

        /// <summary>
        /// Gets a string that shows the full path of the modality
        /// </summary>
        /// <param name="modalityKey">modality key of the modality</param>
        /// <returns>string that represents the order structure i.e. Site.CT.CT1</returns>
        public static string GetModalityLocationString(decimal modalityKey)
        {
            if (!modalityLocationStrings.ContainsKey(modalityKey))
            {
                try
                {
                    // GetStringFor loads the lookups if needed, so a first call here also triggers
                    // InitData.
                    modalityLocationStrings[modalityKey] = ModalityLocation.GetStringFor(modalityKey);
                }
                catch
                {
                    throw;
                }
            }
            return modalityLocationStrings[modalityKey];
        }

        /// <summary>
        /// Returns a custom modality lookup table.  
        /// giving the location string the same column sepcs as a modality lookup table.
        /// </summary>
        /// <returns>the table</returns>
        public static DataTable GetCustomModalityLookupTable()
        {
            if (mCustumModalityLookup == null)
            {
                if (mModality == null)
                {
                    InitData();
                }

                mCustumModalityLookup = new DataTable("CustomModalitys");
                // Columns.Add with only a name creates string columns, so the key is stored as
                // text next to the location string held in the CODE column.
                mCustumModalityLookup.Columns.Add(mModality.MODALITY.MODALITY_KEYColumn.ColumnName);
                mCustumModalityLookup.Columns.Add(mModality.MODALITY.CODEColumn.ColumnName);

                foreach (Modality.MODALITYRow row in mModality.MODALITY.Rows)
                {
                    mCustumModalityLookup.LoadDataRow(
                        new Object[] { row.MODALITY_KEY, ModalityLocation.GetModalityLocationString(row.MODALITY_KEY) },
                        false);
                }
            }
            return mCustumModalityLookup;
        }

        /// <summary>
        /// Gets a string that shows the full path of the modality
        /// </summary>
        /// <param name="modalityKey">modality key of the modality</param>
        /// <returns>string that represents the order structure i.e. Site.CT.CT1</returns>
        private static string GetStringFor(decimal modalityKey)
        {
            if (mModality == null)
            {
                InitData();
            }

            OrganizationStructure orgStructureLookup = ModalityLocation.OrgStructure;

            // get the modality items
            Modality.MODALITYRow modality = mModality.MODALITY.FindByMODALITY_KEY(modalityKey);
            if (modality == null)
            {
                // An unknown modality gives an empty string, which the caller then caches.
                return "";
            }

            // get the org
            string retStr = "";
            // Example: org rows with codes "Site " and "CT" and modality code "CT1" give
            // "Site.CT.CT1". If the org key finds no rows, the result starts with a dot, as in
            // ".CT1".
            retStr = GetStringForOrg(modality.ORG_STRUCTURE_KEY);
            retStr += "." + modality.CODE;

            return retStr;
        }

        /// <summary>
        /// get the org key for a modality
        /// </summary>
        /// <param name="modalityKey">modality key</param>
        /// <returns>org key, -1 if not found</returns>
        public static decimal GetOrgKey(decimal modalityKey)
        {
            if (mModality == null)
            {
                InitData();
            }

            OrganizationStructure orgStructureLookup = ModalityLocation.OrgStructure;

            // get the modality items
            Modality.MODALITYRow modality = mModality.MODALITY.FindByMODALITY_KEY(modalityKey);
            if (modality == null)
            {
                // -1 is the not-found value, because decimal keys cannot be null here.
                return -1;
            }

            return modality.ORG_STRUCTURE_KEY;
        }

        public static string GetStringForOrg(decimal orgKey)
        {
            OrganizationStructure.ORG_STRUCTURERow[] levels = GetOrgDataRows(orgKey);

            string retStr = "";
            for (int i = 0; i < levels.Length; i++)
            {
                if (i != 0) { retStr += "."; }
                // Codes are trimmed and joined with dots, top level first, in the order
                // GetOrgDataRows returns them.
                retStr += levels[i].CODE.Trim();
            }
            return retStr;
        }

        public static decimal GetParentFacilityKey(decimal modalityKey)
        {
            if (mModality == null)
            {
                InitData();
            }


            if (!cacheOfFacilitiesByModality.ContainsKey(modalityKey))
            {
                decimal retKey = -1;

                // Assumes modalityKey exists; FindByMODALITY_KEY returns null for an unknown key.
                OrganizationStructure.ORG_STRUCTURERow[] levels = GetOrgDataRows(mModality.MODALITY.FindByMODALITY_KEY(modalityKey).ORG_STRUCTURE_KEY);

                foreach (OrganizationStructure.ORG_STRUCTURERow row in levels)
                {
                    // Levels run top-first, so the deepest row flagged "Y" wins. For example, if
                    // both Hospital and CT are flagged, CT's key is taken.
                    if (row.FACILITY_FLAG == "Y")
                    {
                        retKey = row.ORG_STRUCTURE_KEY;
                    }
                }
                if (retKey == -1)
                {
                    // With no flagged row, the fallback is the parent of the first collected row,
                    // or that row itself when it has no parent. An empty levels array makes this
                    // index throw.
                    if (levels[0].IsPARENT_ORG_STRUCTURE_KEYNull())
                    {
                        retKey = levels[0].ORG_STRUCTURE_KEY;
                    }
                    else
                    {
                        retKey = levels[0].PARENT_ORG_STRUCTURE_KEY;
                    }

                }

                cacheOfFacilitiesByModality[modalityKey] = retKey;
            }
            return cacheOfFacilitiesByModality[modalityKey];
        }

        /// <summary>
        /// Returns the datarow of the org structure
        /// </summary>
        /// <param name="orgStructureKey">org structure key</param>
        /// <returns>the org rows, top level first</returns>
        public static OrganizationStructure.ORG_STRUCTURERow[] GetOrgDataRows(decimal orgStructureKey)
        {
            if (mModality == null)
            {
                InitData();
            }

            OrganizationStructure orgStructureLookup = mOrgStruct;
            List<OrganizationStructure.ORG_STRUCTURERow> orgIndexList = new List<OrganizationStructure.ORG_STRUCTURERow>();
            if (orgStructureLookup == null)
            {
                return orgIndexList.ToArray();
            }

            // find the org
            OrganizationStructure.ORG_STRUCTURERow org = orgStructureLookup.ORG_STRUCTURE.FindByORG_STRUCTURE_KEY(orgStructureKey);

            // The walk adds the starting row and then climbs by parent key. It stops once the next
            // row has no parent, so that topmost row is added only when the walk starts on it.
            do
            {
                if (org != null)
                {
                    orgIndexList.Add(org);
                    if (org.IsPARENT_ORG_STRUCTURE_KEYNull())
                    {
                        org = null;
                    }
                    else
                    {
                        org = orgStructureLookup.ORG_STRUCTURE.FindByORG_STRUCTURE_KEY(org.PARENT_ORG_STRUCTURE_KEY);
                    }
                }
            }
            while (org != null && !org.IsPARENT_ORG_STRUCTURE_KEYNull());

            // Rows were collected bottom-up, so reversing puts the highest collected level first.
            orgIndexList.Reverse();

            return orgIndexList.ToArray();
        }

        static void ModalityLocation_LookupTableChanged(List<string> lookups)
        {
            // Matches against upper-cased dataset names, so the change list is expected to use
            // upper case.
            if (lookups.Contains(OrgStructure.DataSetName.ToUpper()) ||
                lookups.Contains(mModality.DataSetName.ToUpper()) )
            { 
                modalityLocationStrings = new Dictionary<decimal, string>();
                cacheOfFacilitiesByModality = new Dictionary<decimal, decimal>();

                InitData();
            }
        }
    }
}
