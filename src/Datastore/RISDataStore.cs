using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Velneto.RISr2.Datastore.WebReference;

namespace Velneto.RISr2.Datastore
{
    /// <summary>
    /// The client's single data store: the web-service proxy plus a cache of lookup tables. A table is
    /// fetched on first use and kept until the server's lookup control shows it updated; then it is dropped
    /// and LookupTableChanged is raised with the upper-cased names of the changed tables.
    /// </summary>
    public class RISDataStore : ServiceWse
    {
        public delegate void LookupTableChangedHandler(List<string> lookups);
        public event LookupTableChangedHandler LookupTableChanged;

        private static RISDataStore mInstance;
        private readonly Dictionary<string, DataSet> mCache = new Dictionary<string, DataSet>(StringComparer.OrdinalIgnoreCase);
        private LookupTableControl mControl;
        private readonly object mLock = new object();

        public bool ApplicationExiting { get; set; }

        private string mDataFolder;

        /// <summary>
        /// The data store of the current server. When the server's data folder setting changes, a new data store
        /// (with an empty cache) takes over, keeping the address, credentials and compression of the old one; its
        /// users see the new instance, as after a change of server URL.
        /// </summary>
        public static RISDataStore getInstance()
        {
            string folder = DataFolderSetting;
            if (mInstance == null || mInstance.mDataFolder != folder)
            {
                RISDataStore old = mInstance;
                mInstance = new RISDataStore { mDataFolder = folder };
                if (old != null)
                {
                    mInstance.Url = old.Url;
                    mInstance.Credentials = old.Credentials;
                    mInstance.EnableDecompression = old.EnableDecompression;
                }
            }
            return mInstance;
        }

        public void Configure(string url)
        {
            Url = url;
        }

        /// <summary>The Windows user running the client, without its domain.</summary>
        public string UserNameWithoutDomain
        {
            get { return Environment.UserName.Split('\\').Last(); }
        }

        public LookupTableControl getLookupTableControl()
        {
            return getLookupTableControl(true);
        }

        /// <summary>
        /// Reads the server's lookup control. When a table's stamp differs from the last control read, the
        /// cached copy is dropped and (if notifyChanges) LookupTableChanged is raised for the changed tables.
        /// The same control object is returned while nothing has changed.
        /// </summary>
        public LookupTableControl getLookupTableControl(bool notifyChanges)
        {
            LookupTableControl fresh = base.getLookupTableControl();
            List<string> changed = new List<string>();
            lock (mLock)
            {
                if (mControl == null)
                {
                    mControl = fresh;
                    return mControl;
                }
                foreach (LookupTableControl.LOOKUPTABLE_CONTROLRow row in fresh.LOOKUPTABLE_CONTROL)
                {
                    var old = mControl.LOOKUPTABLE_CONTROL.FindByDATA_SET_NAME(row.DATA_SET_NAME);
                    if (old == null || old.LAST_UPDATED != row.LAST_UPDATED)
                        changed.Add(row.DATA_SET_NAME.ToUpper());
                }
                if (changed.Count == 0 && fresh.LOOKUPTABLE_CONTROL.Count == mControl.LOOKUPTABLE_CONTROL.Count)
                    return mControl;
                mControl = fresh;
                foreach (string name in changed)
                    mCache.Remove(name);
            }
            if (notifyChanges && changed.Count > 0 && LookupTableChanged != null)
                LookupTableChanged(changed);
            return mControl;
        }

        public DateTime getLookupTableLastUpdated(string dataSetName)
        {
            return getLookupTableLastUpdatedTime(dataSetName);
        }

        /// <summary>The cached lookup table, fetched from the server on first use.</summary>
        public DataSet getLookupTable(string dataSetName)
        {
            if (mControl == null)
                getLookupTableControl(false);
            lock (mLock)
            {
                DataSet ds;
                if (!mCache.TryGetValue(dataSetName, out ds))
                {
                    ds = getLookupTableByName(dataSetName);
                    mCache[dataSetName] = ds;
                }
                return ds;
            }
        }

        /// <summary>
        /// Fills ds with the rows of the cached lookup's table whose column holds value, and with the rows of its
        /// other tables that share a key (a *_KEY column) with them, e.g. a user's PERSON row.
        /// </summary>
        public void getLookupTable(DataSet ds, DataTable table, DataColumn column, string value)
        {
            DataSet source = getLookupTable(ds.DataSetName);
            ds.Clear();
            DataRow[] rows = source.Tables[table.TableName].Select(column.ColumnName + " = '" + value.Replace("'", "''") + "'");
            foreach (DataRow r in rows)
                ds.Tables[table.TableName].ImportRow(r);
            foreach (DataTable other in source.Tables)
            {
                if (other.TableName == table.TableName || !ds.Tables.Contains(other.TableName))
                    continue;
                var keys = other.Columns.Cast<DataColumn>().Select(c => c.ColumnName)
                    .Where(c => c.EndsWith("_KEY") && source.Tables[table.TableName].Columns.Contains(c)).ToList();
                foreach (DataRow o in other.Rows)
                    if (keys.Any(k => o[k] != DBNull.Value && rows.Any(r => o[k].Equals(r[k]))))
                        ds.Tables[other.TableName].ImportRow(o);
            }
            ds.AcceptChanges();
        }

        public void GetLookupTables(string[] dataSetNames)
        {
            foreach (string name in dataSetNames)
                getLookupTable(name);
        }

        /// <summary>Reloads ds from the server (whatever the cache holds) and refreshes the cache with it.</summary>
        public void loadLookupTable(DataSet ds)
        {
            DataSet fresh = getLookupTableByName(ds.DataSetName);
            ds.Clear();
            ds.Merge(fresh);
            ds.AcceptChanges();
            lock (mLock)
                mCache[ds.DataSetName] = fresh;
        }

        /// <summary>Sends ds's changes to the server, accepts them, and reports the update to the listeners.</summary>
        public void updateLookupTable(DataSet ds)
        {
            updateLookupTableData(ds);
            ds.AcceptChanges();
            getLookupTableControl(true);
        }
    }
}
