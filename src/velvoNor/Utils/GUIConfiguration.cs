/*
 * Provides a lazily built singleton that holds the configuration lookup table of the current
 * RISDataStore. getInstance rebuilds it whenever RISDataStore.getInstance returns a different
 * object than on the previous call. It then loads the table through InitFromDB and subscribes to
 * LookupTableChanged, so a change to that table reloads it in place. Invalid-configuration notices
 * appear in a message box, and a helper derives the report service URL from the data store URL.
 */
using System;
using Velneto.RISr2.Configuration;
using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.velvoNor.Controls;

namespace Velneto.RISr2.velvoNor.Utils
{
    /// <summary>
    /// Apply decorator pattern to SystemConfiguration class
    /// adding GUI specific information/behavior such as
    /// what message to pop up when encountering configuration problems
    /// or logging errors.
    /// </summary>
    public class GUIConfiguration : SystemConfiguration
    {
        GUIConfiguration()
        {
        }

        public static GUIConfiguration getInstance()
        {
            // The lock covers the data store check, creation and loading, so two callers cannot
            // build instances at the same time.
            lock (mObjGetInstanceLock)
            {
                RISDataStore currRISDataStore = RISDataStore.getInstance();
                // The comparison is by reference, so any new data store object drops the cached
                // instance.
                if (prevRISDataStore != currRISDataStore)
                {
                    //RISDataStore.RIS_DATASTORE_URL has been changed, therefore force to reload the mInstance Singleton
                    mInstance = null;
                    prevRISDataStore = currRISDataStore;
                }

                if (null == mInstance)
                {
                    // The instance is assigned before InitFromDB because InitFromDB writes into
                    // mInstance.configuration.
                    mInstance = new GUIConfiguration();
                    try
                    {
                        InitFromDB();
                        // Removing before adding keeps this static handler from being attached
                        // twice to the same data store when the instance is rebuilt.
                        RISDataStore.getInstance().LookupTableChanged -= new RISDataStore.LookupTableChangedHandler(GUIConfiguration_LookupTableChanged);
                        RISDataStore.getInstance().LookupTableChanged += new RISDataStore.LookupTableChangedHandler(GUIConfiguration_LookupTableChanged);
                    }
                    catch
                    {
                        // On failure the partly built instance is discarded and the exception is
                        // rethrown, so the next call tries again.
                        mInstance = null;                    
                        throw;
                    }                    
                }
            }
            return mInstance;
        }

        private static void GUIConfiguration_LookupTableChanged(System.Collections.Generic.List<string> lookups)
        {
            // A reload happens only when the list contains the upper-cased configuration data set
            // name.
            if (lookups.Contains(mInstance.configuration.DataSetName.ToUpper()))
            {
                InitFromDB();
            }
        }

        protected override void NotifyInvalidConfiguration(string title, string message)
        {
            MessageBoxCS.Show(message, title, System.Windows.Forms.MessageBoxButtons.OK, false);
        }

        private static void InitFromDB()
        {
            Velneto.RISr2.Datastore.WebReference.Configuration config = new Velneto.RISr2.Datastore.WebReference.Configuration();
            config = (Velneto.RISr2.Datastore.WebReference.Configuration)RISDataStore.getInstance().getLookupTable(config.DataSetName);
            mInstance.configuration = config;
        }

        #region Application Specific Information Retrieval

        public static string GetCrystalReportsWSPath()
        {
            RISDataStore ds = RISDataStore.getInstance();
            String path = ds.Url;
            String rootUrl = "";
            // trim off url of last forward-slash.
            for (int i = path.Length - 1; i >= 0; i--)
            {
                if (path[i] == '/')
                {
                    rootUrl = path.Substring(0, i);
                    break;
                }
            }
            return rootUrl + "/ManagementReportService.asmx";
        }




        #endregion


        private static GUIConfiguration mInstance = null;
        private static object mObjGetInstanceLock = new object();
        private static RISDataStore prevRISDataStore = null;
    }
}
