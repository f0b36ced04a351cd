/*
 * Builds and caches the list of lookup-table DataSets named by the data store's lookup-table
 * control, and loads them again only when that control changes. GetCachedLookups decides whether
 * to reload by comparing the current control object and its LTCToString signature with the ones it
 * saw last; these are held in static fields shared across all callers.
 */
using System;
using System.Data;
using Velneto.RISr2.Datastore.WebReference;
using System.Collections.Generic;
using Velneto.RISr2.Datastore;
using System.Text;

namespace Velneto.RISr2.velvoNor.Login
{
    public class CacheTrigger
    {
        /// <summary>
        /// Result of the last full load; it stays null until a load finishes, so the first call
        /// always loads.
        /// </summary>
        private static List<DataSet> mLastCollection = null;
        private static string mStrLastString = "";
        private static LookupTableControl mLastLookupTableControl = new LookupTableControl();
        public static List<DataSet> GetCachedLookups()
        {
            LookupTableControl ltc = RISDataStore.getInstance().getLookupTableControl();
            // Reloads only when the control object differs from the last one seen and its
            // signature differs too, so a new but identical control reuses the cached list.
            if (mLastCollection == null || (mLastLookupTableControl != ltc && !mStrLastString.Equals(LTCToString(ltc))))
            {
                List<DataSet> localLookupTables = new List<DataSet>();
                RISDataStore ds = RISDataStore.getInstance();
                foreach (LookupTableControl.LOOKUPTABLE_CONTROLRow row in ltc.LOOKUPTABLE_CONTROL)
                {
                    // Leaves the cache untouched and returns null if the application starts
                    // shutting down partway through the load.
                    if (RISDataStore.getInstance().ApplicationExiting)
                    {
                        return null;
                    }
                    // The control's own table and the local lookup table are skipped. A table that
                    // throws while loading is silently left out, so the list can be shorter than
                    // the control's row count.
                    if (!"LOOKUPTABLECONTROL".Equals(row.DATA_SET_NAME) && !"LOCALLOOKUPTABLE".Equals(row.DATA_SET_NAME))
                    {
                        try
                        {
                            localLookupTables.Add(ds.getLookupTable(row.DATA_SET_NAME));
                        }
                        catch { }
                    }
                }

                mLastCollection = localLookupTables;
            }
            // The control and its signature are recorded after the check, so the next call
            // compares against this one.
            if (mLastLookupTableControl != ltc)
            {
                mLastLookupTableControl = ltc;
                mStrLastString = LTCToString(ltc);
            }
            
            return mLastCollection;
        }

        /// <summary>
        /// Joins each row's DATA_SET_NAME and LAST_UPDATED. A null LAST_UPDATED becomes the current
        /// time, so a row "A" with no date gives "A" plus the time, which changes between calls.
        /// </summary>
        private static string LTCToString(LookupTableControl ltc)
        {
            StringBuilder sb = new StringBuilder();
            foreach (LookupTableControl.LOOKUPTABLE_CONTROLRow row in ltc.LOOKUPTABLE_CONTROL)
            {
                sb.Append(row.DATA_SET_NAME);
                if (row.IsLAST_UPDATEDNull())
                {
                    sb.Append(DateTime.Now.ToString());
                }
                else
                {
                    sb.Append(row.LAST_UPDATED);
                }
            }
            return sb.ToString();
        }

        
    }
}
