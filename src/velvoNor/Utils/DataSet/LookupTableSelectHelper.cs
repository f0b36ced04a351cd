/*
 * Caches the results of DataTable.Select per dataset, table, query and sort. Results are held only
 * through weak references and are reused only while the data store reports the same last-updated
 * time for the dataset. Each new result is passed with minKeepAlive to HoldObjectInMemory.
 * ClearSelectCache swaps in fresh dictionaries under mLock, and Select works on the pair it read
 * under that lock.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace Velneto.RISr2.velvoNor.Utils.DataSet
{
    public class LookupTableSelectHelper
    {
        private static Dictionary<String, WeakReference> mSelectResultsByKey = new Dictionary<String, WeakReference>();
        private static Dictionary<String, DateTime> mLastUpdatedByKey = new Dictionary<string, DateTime>();
        private static Object mLock = new Object();

        public static void ClearSelectCache() 
        {
            lock (mLock)
            {
                // The dictionaries are replaced rather than cleared, so a Select already running
                // keeps its own references to the old pair.
                mSelectResultsByKey = new Dictionary<string, WeakReference>();
                mLastUpdatedByKey = new Dictionary<string, DateTime>();
            }
        }

        public static DataRow[] Select(DataTable dt, string query, string sort, int minKeepAlive)
        {
            Dictionary<String, WeakReference> selectResultsByKey = null;
            Dictionary<String, DateTime> lastUpdatedByKey = null;
            lock (mLock)
            {
                selectResultsByKey = mSelectResultsByKey;
                lastUpdatedByKey = mLastUpdatedByKey;
            }

            DataRow[] results = null;
            try
            {

                // Example key: "Modality.MODALITY - CODE='CT'-CODE ASC". Two calls differing only
                // in sort text get separate entries.
                string key = dt.DataSet.DataSetName + "." + dt.TableName + " - " + query + "-" + sort;
                DateTime updatedTime = Datastore.RISDataStore.getInstance().getLookupTableLastUpdated(dt.DataSet.DataSetName);

                // determine if we have key in the cache
                lock (selectResultsByKey)
                {
                    // Both dictionaries are written together further down, so a key present here
                    // also has a timestamp.
                    if (selectResultsByKey.ContainsKey(key) && selectResultsByKey[key].IsAlive)
                    {
                        if (updatedTime == lastUpdatedByKey[key])
                        {
                            WeakReference wr = selectResultsByKey[key];
                            if (wr.IsAlive)
                            {
                                // Reading Target into a local keeps the array reachable; the
                                // second IsAlive check catches collection between the first check
                                // and the read, which leaves results null and falls through to a
                                // fresh select.
                                results = (DataRow[])wr.Target;
                                if (wr.IsAlive)
                                    return results;
                                else
                                    results = null;
                            }
                        }
                        else 
                        {
                            WeakReference oldWr = selectResultsByKey[key];
                            if (oldWr.IsAlive)
                            {
                                // The dataset has been updated since this entry was stored, so the
                                // old array is released from HoldObjectInMemory and replaced
                                // below.
                                CacheImplementation.HoldObjectInMemory.Release(oldWr.Target);
                            }
                        }
                    }
                }

                // Only the dataset and table names of dt are used; the rows come from the store's
                // current copy of the lookup.
                System.Data.DataSet ds = Datastore.RISDataStore.getInstance().getLookupTable(dt.DataSet.DataSetName);
                results = ds.Tables[dt.TableName].Select(query, sort);

                // store it
                lock (selectResultsByKey)
                {
                    selectResultsByKey[key] = new WeakReference(results);
                    lastUpdatedByKey[key] = updatedTime;

                    // remove dead references while we're here
                    try
                    {
                        List<string> removeList = new List<string>();
                        foreach (string k in selectResultsByKey.Keys)
                        {
                            // Entries whose arrays were collected are dropped; their timestamps
                            // stay in lastUpdatedByKey.
                            if (!selectResultsByKey[k].IsAlive)
                                removeList.Add(k);
                        }

                        foreach (string k in removeList)
                        {
                            selectResultsByKey.Remove(k);
                        }
                    }
                    catch 
                    {
                        // this is a cleanup method, no big if this fails due to changes in the collection
                        Velneto.RISr2.r2Lib.util.VSDebug.WriteLine("Select helper cleanup delayed.");
                    }
                }

                CacheImplementation.HoldObjectInMemory.HoldObject(minKeepAlive, results);

                return results;
            }
            finally
            {
            }

        }
    }
}
