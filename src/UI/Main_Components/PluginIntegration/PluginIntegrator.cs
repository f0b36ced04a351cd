using System;
using System.Collections.Generic;
using System.Reflection;

using Velneto.RISr2.velvoNor.Controls;

using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Net.Sockets;
using System.Data;
using Velneto.RISr2.Datastore;
using System.ComponentModel;
using WebReference = Velneto.RISr2.Datastore.WebReference;
using PreLoadConfiguration = Velneto.RISr2.velvoNor.Utils.PreLoadConfiguration;


namespace Velneto.RISr2.UI.Main_Components.PluginIntegration
{
    public class PluginIntegrator
    {
        /// <summary>
        /// Member order matters because MSI is the zero value and so the default Type of an empty
        /// PluginManifest. Names are written to the preload file by ToString and compared
        /// upper-cased.
        /// </summary>
        public enum pluginType
        {
            MSI,
            Regular,
            Server
        }

        private const string ACTIVE_KEY = "Active";
        private const string VERSION_KEY = "Version";
        private const string CONFIG_FILE_VERSION_KEY = "ConfigurationFileVersion";
        private const string INSTALLFILE_KEY = "InstallFile";
        private const string UNINSTALLFILE_KEY = "UninstallFile";
        private const string PLUGIN_TYPE = "PluginType";

        /// <summary>
        /// pluginDir is static and is used by the install, uninstall and copy steps. The privileged
        /// and temp folders are per instance.
        /// </summary>
        static string pluginDir = Velneto.RISr2.Lib.util.FolderHelper.getRISDirectoryPath(Velneto.RISr2.Lib.util.FolderHelper.RISFolders.PluginFolder);
        string priviligedPluginDir = Velneto.RISr2.Lib.util.FolderHelper.getRISDirectoryPath(Velneto.RISr2.Lib.util.FolderHelper.RISFolders.PluginFolderForPriviligedPlugins);
        string tempDownloadFolder = Velneto.RISr2.Lib.util.FolderHelper.getRISDirectoryPath(Velneto.RISr2.Lib.util.FolderHelper.RISFolders.TempDownloadInfected);
        static PluginIntegrator mInstance;

        private Dictionary<string, RISPlugin.IRISPlugin> mPlugins = null;

        public event EventHandler PluginsChangedRequiringRestart;

        private PluginIntegrator()
        {
            mPlugins = new Dictionary<string, RISPlugin.IRISPlugin>();
        }

        /// <summary>
        /// The static constructor creates the single instance before first use.
        /// </summary>
        static PluginIntegrator()
        {
            mInstance = new PluginIntegrator();
        }

        public static PluginIntegrator Instance
        {
            get { return PluginIntegrator.mInstance; }
        }

        public int LoadedPluginCount
        {
            get { return mPlugins.Count; }
        }

        /// <summary>
        /// Returns the live dictionary, not a copy.
        /// </summary>
        public Dictionary<string, RISPlugin.IRISPlugin> LoadedPlugins
        {
            get
            {
                return mPlugins;
            }
        }
        private List<DirectoryInfo> getAllPluginFolders()
        {
            List<DirectoryInfo> wFolders = new List<DirectoryInfo>();
            wFolders.AddRange(getRegularPluginFolders());
            wFolders.AddRange(getPrivilegedPluginFolders());
            return wFolders;
        }

        private List<DirectoryInfo> getRegularPluginFolders()
        {
            return getFoldersList(pluginDir);
        }
        private List<DirectoryInfo> getPrivilegedPluginFolders()
        {
            return getFoldersList(priviligedPluginDir);
        }

        /// <summary>
        /// A missing root yields an empty list. Only immediate subfolders are returned.
        /// </summary>
        private List<DirectoryInfo> getFoldersList(string path)
        {
            List<DirectoryInfo> wFolders = new List<DirectoryInfo>();


            if (!Directory.Exists(path))
                return wFolders; //no plugins in this type

            wFolders.AddRange(new DirectoryInfo(path).GetDirectories());
            return wFolders;
        }

        /// <summary>
        /// Each subfolder of both plugin roots is one plugin. Every DLL in it is scanned, and each
        /// concrete type implementing IRISPlugin is created and started.
        /// </summary>
        public void LoadPlugins()
        {
            List<DirectoryInfo> directories = getAllPluginFolders();
            if (directories.Count == 0)
                return; // nothing to do

            PreLoadConfiguration.DataSet.PreLoadConfigurationDS preLoadContigurationFile =
                velvoNor.Utils.PreLoadConfiguration.PreLoadConfigurationHelper.getPreLoadActionsFile();

            foreach (DirectoryInfo subDir in directories)
            {
                try
                {
                    //check if this specific plugin is marked as deleted since this last run in
                    //which case we do not want to load it in this session
                    if (getMarkedPluginDeletedRow(preLoadContigurationFile, subDir.Name) != null)
                    {
                        continue;
                    }

                    string[] dllFileNames = System.IO.Directory.GetFiles(subDir.FullName, "*.dll");

                    for (int i = 0; i < dllFileNames.Length; i++)
                    {
                        Assembly wAssembly = Assembly.LoadFrom(dllFileNames[i]);

                        foreach (Type wType in wAssembly.GetTypes())
                        {
                            // The interface is matched by its simple name only.
                            Type wMyInterface = wType.GetInterface(typeof(RISPlugin.IRISPlugin).Name);

                            if (wMyInterface != null &&
                                wType.Equals(typeof(RISPlugin.IRISPlugin)) == false &&
                                wType.IsAbstract == false && wType.IsInterface == false)
                            {
                                RISPlugin.IRISPlugin wPlugin = (RISPlugin.IRISPlugin)Activator.CreateInstance(wType);
                                // Keyed by folder name. A second plugin type in the same folder,
                                // or a folder of the same name under both plugin roots, makes Add
                                // throw, and the outer catch reports the folder. The plugin is
                                // added before Start so a failed start can be undone by key.
                                mPlugins.Add(subDir.Name, wPlugin);
                                try
                                {
                                    wPlugin.Start();
                                }
                                catch (Exception ex)
                                {
                                    // A Start failure whose text mentions "cboWebServers" drops
                                    // that plugin and loading goes on; any other failure is
                                    // rethrown to the outer catch, which reports the folder and
                                    // skips its remaining DLLs.
                                    if (ex.ToString().Contains("cboWebServers"))
                                    {
                                        mPlugins.Remove(subDir.Name);
                                    }
                                    else
                                    {
                                        throw;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Failures are reported per folder and do not stop the loop over the other
                    // folders.
                    MessageBoxCS.Show(string.Format("Could not load plugins from {0}", subDir.FullName) + Environment.NewLine + ex.Message, false);
                }
            }

        }


        public RISPlugin.IRISPlugin GetPlugin(System.Type aPluginType)
        {
            foreach (RISPlugin.IRISPlugin wPlugin in mPlugins.Values)
            {
                Type wType = wPlugin.GetType();
                // Matches the exact type or a subclass and returns the first hit in dictionary
                // order. An interface type never matches, because IsSubclassOf ignores interfaces.
                if (wType == aPluginType || wType.IsSubclassOf(aPluginType))
                {
                    return wPlugin;
                }
            }
            return null;
        }

        #region PluginSync

        void PluginIntegrator_LookupTableChanged(List<string> lookups)
        {
            WebReference.Plugin wPlugins = new WebReference.Plugin();
            // Changed table names are matched case-sensitively against the upper-cased plugin
            // table name.
            if (lookups.Contains(wPlugins.PLUGIN.TableName.ToUpper()))
            {
                SyncPlugins();
            }
        }

        /// <summary>
        /// This function will sync the local plugins with the DB
        /// </summary>
        /// <returns>returns true if installed new plugins or uninstalled old ones</returns>
        public bool SyncPlugins()
        {
            // Removing before adding keeps a single subscription however often SyncPlugins is
            // called; removing an absent handler does nothing.
            RISDataStore.getInstance().LookupTableChanged -= new RISDataStore.LookupTableChangedHandler(PluginIntegrator_LookupTableChanged);
            RISDataStore.getInstance().LookupTableChanged += new RISDataStore.LookupTableChangedHandler(PluginIntegrator_LookupTableChanged);

            WebReference.Plugin wDBPluginList = new WebReference.Plugin();
            RISDataStore.getInstance().loadLookupTable(wDBPluginList);

            //prepare DBPlugin dictionary
            Dictionary<string, WebReference.Plugin.PLUGINRow> wDBPlugins = new Dictionary<string, WebReference.Plugin.PLUGINRow>(StringComparer.OrdinalIgnoreCase);
            foreach (WebReference.Plugin.PLUGINRow wPlugin in wDBPluginList.PLUGIN.Rows)
            {
                // Names compare case-insensitively; if two rows share a name the last one wins.
                wDBPlugins[wPlugin.NAME] = wPlugin;
            }

            //prepare Local plugins permenent
            List<string> wInstalledRegularPlugins = new List<string>();
            foreach (DirectoryInfo folder in getRegularPluginFolders())
            {
                wInstalledRegularPlugins.Add(folder.Name);
            }

            //prepare Local plugins - downloaded ones
            List<string> wInstalledPrivilegedPlugins = new List<string>();
            foreach (DirectoryInfo folder in getPrivilegedPluginFolders())
            {
                wInstalledPrivilegedPlugins.Add(folder.Name);
            }


            // Regular folders are validated before privileged ones. The call comes before the "||"
            // so both passes always run. Each pass takes the names it matched out of wDBPlugins,
            // so the install loop below only sees plugins with no local folder.
            bool wPluginWasAddedOrRemoved = false;
            PreLoadConfiguration.DataSet.PreLoadConfigurationDS preLoadContigurationFile =
                velvoNor.Utils.PreLoadConfiguration.PreLoadConfigurationHelper.getPreLoadActionsFile();



            //verify regular installed plugin types
            wPluginWasAddedOrRemoved = validateLocalInstalledPlugins(wInstalledRegularPlugins,
                                                                     wDBPlugins,
                                                                     pluginType.Regular,
                                                                     preLoadContigurationFile,
                                                                     pluginDir);

            //verify MSI installed plugin types
            wPluginWasAddedOrRemoved = validateLocalInstalledPlugins(wInstalledPrivilegedPlugins,
                                                                     wDBPlugins,
                                                                     pluginType.MSI,
                                                                     preLoadContigurationFile,
                                                                     priviligedPluginDir) || wPluginWasAddedOrRemoved;



            //now that we deleted the irrelevant plugins
            //lets check if we need to install new ones

            foreach (WebReference.Plugin.PLUGINRow wPluginDBEntry in wDBPlugins.Values)
            {
                string pluginName = wPluginDBEntry.NAME;
                string wPluginVersion = wPluginDBEntry.VERSION;

                // The list is fetched again for each plugin. A plugin whose configuration file key
                // is not listed is skipped.
                WebReference.ConfigurationFileList wConfigFileList = RISDataStore.getInstance().getConfigurationFileList(velvoNor.Utils.UserContext.getInstance().FileSchema);
                WebReference.ConfigurationFileList.CONFIGURATION_FILERow wConfigFileListRow = wConfigFileList.CONFIGURATION_FILE.FindByCONFIGURATION_FILE_KEY(wPluginDBEntry.CONFIGURATION_FILE_KEY);
                if (wConfigFileListRow == null)
                {
                    continue;
                }

                decimal wPluginCurrentConfigVersion = wConfigFileListRow.VERSION;
                // A null plugin type counts as Regular. Only the exact upper-case "SERVER" is kept
                // from installing.
                string wPluginType = (wPluginDBEntry.IsPLUGINTYPENull()) ? "Regular" : wPluginDBEntry.PLUGINTYPE;

                if (wPluginDBEntry.ACTIVE == "Y" && wPluginType != "SERVER")
                {
                    // New plugins are installed right away from the temp folder, while changed
                    // ones are queued for the next PreLoadCleanup.
                    string wDownloadedPluginPath = downloadAndExtractPlugin(pluginName);

                    if (string.IsNullOrEmpty(wDownloadedPluginPath))
                    {
                        continue;
                    }

                    // The manifest is read from the extracted temp folder, so the zip must hold
                    // manifest.xml at its root.
                    PluginManifest wPluginData = getPluginManifestData(tempDownloadFolder + @"\" + pluginName);
                    if (installPlugin(wPluginData, wDownloadedPluginPath))
                        wPluginWasAddedOrRemoved = true;
                }
            }

            if (wPluginWasAddedOrRemoved)
            {
                if (PluginsChangedRequiringRestart != null)
                {
                    // Raised with null event args, and only when something was queued or
                    // installed.
                    PluginsChangedRequiringRestart(this, null);
                }
            }
            return wPluginWasAddedOrRemoved;
        }

        /// <summary>
        /// Walks one plugin root and queues Remove and Install actions in the preload file. Returns
        /// true when any action was queued.
        /// </summary>
        private bool validateLocalInstalledPlugins(List<string> wInstalledPlugins, 
                                                  Dictionary<string, WebReference.Plugin.PLUGINRow> wDBPlugins,
                                                  pluginType currentInstalledPluginType,
                                                  PreLoadConfiguration.DataSet.PreLoadConfigurationDS preLoadContigurationFile,
                                                  string pluginsPath)
        {
            bool wPluginWasAddedOrRemoved = false;
            for (int i = 0; i < wInstalledPlugins.Count; i++)
            {
                string wPluginName = wInstalledPlugins[i];
                PluginManifest wPluginData = getPluginManifestData(pluginsPath + @"\" + wPluginName);

                // Name is null only when the folder has no manifest.xml.
                if (wPluginData.Name == null)
                {
                    //do nothing - no manifest file - this folder is not a plugin since all plugins
                    //need a manifest to work
                }
                else if (wPluginData.Type == pluginType.Server)
                {
                    //do nothing - server installed plugins are not touched by the PluginIntegrator
                }
                //check if the a folder with a manifest file exist - if regular installed plugin does not exist
                //in the DB then remove this plugin folder - this is a regular type(one that should be removed only by the plugin integrator)
                //the privileged plugin should be removed only by the uninstaller - we dont remove them
                else if (wDBPlugins.ContainsKey(wPluginName))
                {
                    WebReference.Plugin.PLUGINRow wDBPluginEntry = wDBPlugins[wPluginName];

                    //if is active but the installed version of the plugin is different from the one we need to install then take maintannance actions
                    //or if the plugin is deactivated we want to maintain the delete action for the future even if the installed plugin is 
                    //with the same version with the one needed
                    if (((wDBPluginEntry.ACTIVE == "Y") && 
                        (wPluginData.VersionNumber != wDBPluginEntry.VERSION)) ||
                        (wDBPluginEntry.ACTIVE == "N"))
                    {
                        //remove the plugin becuase this is when we synchronize walk the dog with one leg
                        MarkPluginInPreLoadFile(wPluginData.PluginPath,
                               currentInstalledPluginType.ToString(), wPluginData.Name, "Remove", wPluginData.UninstallFile);

                        //if is active then remove the old one and install the new one - so write to the preload a install action
                        //otherwise just remove it without installing the new one => the new one was also marked as inactive in the database
                        if (wDBPluginEntry.ACTIVE == "Y")
                        {
                            //re/install the plugin
                            string wDownloadedPluginPath = downloadAndExtractPlugin(wPluginData.Name);

                            if (string.IsNullOrEmpty(wDownloadedPluginPath))
                            {
                                // A failed download skips both the flag and the removal from
                                // wDBPlugins, so the install loop in SyncPlugins tries the
                                // download again. The Remove entry written above stays queued.
                                continue;
                            }

                            // The Install entry points at the temp download folder, which
                            // PreLoadCleanup installs from on the next start.
                            MarkPluginInPreLoadFile(wDownloadedPluginPath,
                                   currentInstalledPluginType.ToString(), wPluginData.Name, "Install", wPluginData.InstallFile);
                        }

                        wPluginWasAddedOrRemoved = true;

                    }
                    else
                    //make sure a stray "delete" entry will be removed from the preload configuration file if exists
                    {
                        // Versions match and the plugin is active, so a pending Remove for this
                        // folder name is dropped; only the first such row is deleted.
                        DataRow wRowExistsInPlugincontigurationFile = getMarkedPluginDeletedRow(preLoadContigurationFile, wPluginName);
                        if (wRowExistsInPlugincontigurationFile != null)
                        {
                            wRowExistsInPlugincontigurationFile.Delete();
                            velvoNor.Utils.PreLoadConfiguration.PreLoadConfigurationHelper.saveNewPreLoadActionsFile(preLoadContigurationFile);
                        }
                    }

                    //we dont want to process these plugins again
                    wDBPlugins.Remove(wPluginName);
                }
                else
                {
                    //in the local plugin but not in the data sture
                    //remove the plugin
                    if (currentInstalledPluginType == pluginType.Regular)
                    {
                        // Only Regular plugins are queued for removal here. Privileged plugins
                        // missing from the database are left for their uninstaller.
                        MarkPluginInPreLoadFile(pluginsPath + @"\" + wPluginName,
                            currentInstalledPluginType.ToString(), wPluginData.Name, "Remove", wPluginData.UninstallFile);

                        wPluginWasAddedOrRemoved = true;
                    }

                }
            }

            return wPluginWasAddedOrRemoved;
        }

        private string downloadAndExtractPlugin(string wPluginName)
        {
            string wPath = DownloadPlugin(wPluginName);
            return ExtractPlugin(wPluginName, wPath);
        }


        private void RunUninstallScript(string pluginName, string uninstallFile)
        {
            string wPath = pluginDir + @"\" + pluginName;
            try
            {
                System.Diagnostics.Process wUninstallProcess = new System.Diagnostics.Process();

                wUninstallProcess.StartInfo.WorkingDirectory = wPath;
                wUninstallProcess.StartInfo.FileName = uninstallFile;
                wUninstallProcess.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                wUninstallProcess.Start();
            }
            catch (Win32Exception)
            {
                 MessageBox.Show(new Form { TopMost = true},
                    @"Uninstallation file for " + pluginName + @" plugin is not a valid Win32 application. This plugin may not be installed properly. Please contact the plugin vendor.",
                    @"Plugin Installation Error", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// The process is started without waiting, and only a Win32Exception is caught. The working
        /// directory is under pluginDir, so this fits Regular plugins.
        /// </summary>
        private void RunInstallScript(string pluginName, string installFile)
        {
            string wPath = pluginDir + @"\" + pluginName;
            try
            {
                System.Diagnostics.Process wInstallProcess = new System.Diagnostics.Process();

                wInstallProcess.StartInfo.WorkingDirectory = wPath;
                wInstallProcess.StartInfo.FileName = installFile;
                wInstallProcess.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                wInstallProcess.Start();
            }
            catch (Win32Exception)
            {
                 MessageBox.Show(new Form { TopMost = true},
                    @"Installation file for " + pluginName + @" plugin is not a valid Win32 application. This plugin may not be installed properly. Please contact you system administrator.",
                    @"Plugin Installation Error", MessageBoxButtons.OK);
            }
        }


        /// <summary>
        /// Each call reloads the preload file and saves it at once. An existing entry with the same
        /// plugin name and action is kept as is, so a later call with another path or file does not
        /// replace it.
        /// </summary>
        private void MarkPluginInPreLoadFile(string pluginPath, string pluginType,
                                                string pluginName, string pluginAction, string actionFile)
        {
            PreLoadConfiguration.DataSet.PreLoadConfigurationDS wPreLoadContigurationFile =
                velvoNor.Utils.PreLoadConfiguration.PreLoadConfigurationHelper.getPreLoadActionsFile();

            //make sure we delete the same plugin only once
            if (getMarkedPluginRow(wPreLoadContigurationFile, pluginName, pluginAction) != null)
                return;

            wPreLoadContigurationFile.PluginActions.AddPluginActionsRow(pluginAction, pluginType, pluginPath, pluginName, actionFile);
            velvoNor.Utils.PreLoadConfiguration.PreLoadConfigurationHelper.saveNewPreLoadActionsFile(wPreLoadContigurationFile);
        }

        /// <summary>
        /// Returns the path of the written zip, or an empty string when the plugin cannot be
        /// fetched. Callers treat an empty result as skip.
        /// </summary>
        private string DownloadPlugin(string wPluginName)
        {
            //check the config file key and version in the database
            try
            {
                WebReference.Plugin wDBPluginList = new WebReference.Plugin();
                RISDataStore.getInstance().loadLookupTable(wDBPluginList);
                // With no active row for this name the array is empty. Indexing it below then
                // throws into the catch, which shows the download error.
                DataRow[] wPluginsRow = wDBPluginList.PLUGIN.Select(
                                            wDBPluginList.PLUGIN.NAMEColumn.ColumnName + " = '" + Velneto.RISr2.UI.Utils.UtilsLib.EscapeChars(wPluginName) +
                                            "' AND " + wDBPluginList.PLUGIN.ACTIVEColumn.ColumnName + " = 'Y'");


                WebReference.ConfigurationFileList wConfigFileList = new WebReference.ConfigurationFileList();
                RISDataStore.getInstance().loadLookupTable(wConfigFileList);
                WebReference.ConfigurationFileList.CONFIGURATION_FILERow wDBConfigFileRow =
                    wConfigFileList.CONFIGURATION_FILE.FindByCONFIGURATION_FILE_KEY(
                    Convert.ToDecimal(wPluginsRow[0][wConfigFileList.CONFIGURATION_FILE.CONFIGURATION_FILE_KEYColumn.ColumnName]));


                //if wDBConfigFileRow is null then trying to see if we need to get the history file as well
                if (wDBConfigFileRow == null)
                {
                    // When the current list lacks the key, the history for "<name>.zip" is merged
                    // in and the same key is looked up there.
                    wConfigFileList.Clear();
                    wConfigFileList.Merge(
                        RISDataStore.getInstance().getConfigurationFileHistory(wPluginName + ".zip"));
                    wDBConfigFileRow =
                        wConfigFileList.CONFIGURATION_FILE.FindByCONFIGURATION_FILE_KEY(
                        Convert.ToDecimal(wPluginsRow[0][wConfigFileList.CONFIGURATION_FILE.CONFIGURATION_FILE_KEYColumn.ColumnName]));
                }

                if (wDBConfigFileRow == null)
                {
                    // This return shows no message, unlike the catch below.
                    return ""; //this is an adminsitrational error
                }

                // create a directory just for this plugin
                if (!System.IO.Directory.Exists(tempDownloadFolder + @"\" + wPluginName))
                {
                    DirectoryInfo di = new DirectoryInfo(tempDownloadFolder + @"\" + wPluginName);
                    di.Create();
                }

                // FileMode.Create overwrites a zip left from an earlier download.
                string wZipFilePath = tempDownloadFolder + @"\" + wPluginName + @"\" + wPluginName + ".zip";
                FileStream wStreamWriter = new FileStream(wZipFilePath, FileMode.Create, FileAccess.ReadWrite);
                BinaryWriter wBW = new BinaryWriter(wStreamWriter);

                byte[] wConfig = new byte[RISDataStore.getInstance().getConfigurationFile(wDBConfigFileRow.NAME, wDBConfigFileRow.VERSION).Length];
                wConfig = RISDataStore.getInstance().getConfigurationFile(wDBConfigFileRow.NAME, wDBConfigFileRow.VERSION);

                wBW.Write(wConfig);
                wBW.Close();

                return wZipFilePath;
            }
            catch
            {
                 MessageBox.Show(new Form { TopMost = true},
                    @"Unable to download plugin " + wPluginName + ". Please contact your system administrator.",
                    @"Plugin Load Failed", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return ""; //nothing to do here enough to throw - either way we may get no system up and running - cant make the program crush
            }
        }

        /// <summary>
        /// Extracts into the folder holding the zip, overwriting existing files; the zip itself
        /// stays there. An empty zip path gives an empty result, so callers skip.
        /// </summary>
        private string ExtractPlugin(string wPluginName, string zipFilePath)
        {
            if (string.IsNullOrEmpty(zipFilePath))
                return "";

            string wPluginDir = tempDownloadFolder + @"\" + wPluginName;

            //seems that SharpZipLib is much faster than the C# library - need to define how we handle this
            ICSharpCode.SharpZipLib.Zip.FastZip wFastZip = new ICSharpCode.SharpZipLib.Zip.FastZip();
            wFastZip.ExtractZip(zipFilePath, wPluginDir, ICSharpCode.SharpZipLib.Zip.FastZip.Overwrite.Always, null, "", "", false);


            //ExtractZip closes the zip file

            return wPluginDir;

        }

        /// <summary>
        /// should be called at the end of the PreLoad stage only (before all UI loaded)
        /// it is responsible for installing/uninstalling the plugins since the last Operating System run
        /// </summary>
        public void PreLoadCleanup()
        {
            PreLoadConfiguration.DataSet.PreLoadConfigurationDS wPreLoadContigurationFile =
                velvoNor.Utils.PreLoadConfiguration.PreLoadConfigurationHelper.getPreLoadActionsFile();

            for (int i = 0; i < wPreLoadContigurationFile.PluginActions.Rows.Count; i++)
            {
                // Rows whose path has no manifest.xml are skipped and stay in the file for the
                // next run.
                string wPluginPath = wPreLoadContigurationFile.PluginActions[i].PluginPath;

                //Make sure the file exists. If the manifest file does not exist in that location
                //we know that that location does not have a plugin, thus we can not do anything with it
                if (!File.Exists(wPluginPath + @"\manifest.xml"))
                {
                    continue;
                }

                if (wPreLoadContigurationFile.PluginActions[i].ActionType == "Remove")
                {
                    //MSI types dont need to be removed since they are removed by the uninstaller
                    if (wPreLoadContigurationFile.PluginActions[i].PluginType.ToUpper() == "MSI")
                    {
                        // The uninstaller runs only for an administrator, but the row is removed
                        // either way.
                        if (velvoNor.Utils.UserContext.getInstance().CurrentWindowsUserIsAdministrator)
                        {
                            PluginManifest wPluginData = getPluginManifestData(wPluginPath);
                            uninstallMSIPlugin(wPluginData);
                        }
                    }
                    else
                    {
                        // Deletes pluginDir\PluginName. The stored path is used only for the
                        // manifest check above.
                        uninstallRegularPlugin(wPreLoadContigurationFile.PluginActions[i].PluginName,
                            wPreLoadContigurationFile.PluginActions[i].ActionFile);
                    }

                    wPreLoadContigurationFile.PluginActions.Rows.RemoveAt(i);
                    // RemoveAt shifts later rows down by one, so the index steps back to visit the
                    // same position again.
                    i--; //this is nasty here - we pay back in badly allocated loop if we dont decrement i                    
                }
                else if (wPreLoadContigurationFile.PluginActions[i].ActionType == "Install")
                {

                    // The result of installPlugin is not checked, so the row is dropped whether or
                    // not the install succeeded.
                    installPlugin(getPluginManifestData(wPluginPath), wPreLoadContigurationFile.PluginActions[i].PluginPath);
                    wPreLoadContigurationFile.PluginActions.Rows.RemoveAt(i);
                    i--; //this is nasty here - we pay back in badly allocated loop if we dont decrement i
                }
            }

            // Removed rows are persisted only by this single save. Rows with any other action type
            // are kept.
            velvoNor.Utils.PreLoadConfiguration.PreLoadConfigurationHelper.saveNewPreLoadActionsFile(wPreLoadContigurationFile);
        }


        /// <summary>
        /// Returns true after installing and deleting the temp folder. Returns false for Server
        /// plugins, for MSI without administrator rights, or when the MSI install fails, and in
        /// those cases the temp folder is left in place.
        /// </summary>
        private bool installPlugin(PluginManifest pluginsManifest, string pluginPathInsideTempFolder)
        {

            if (pluginsManifest.Type == pluginType.MSI) //type = MSI
            {
                if ((velvoNor.Utils.UserContext.getInstance().CurrentWindowsUserIsAdministrator))
                {
                    bool wInstallSuccessful = velvoNor.Utils.InstallHelper.installSoftware(
                                                                                            pluginPathInsideTempFolder + @"\" + pluginsManifest.InstallFile,
                                                                                            true);

                    if (!wInstallSuccessful)
                    {
                        popUpMessageBox(velvoNor.ControlIntercept.GUIIntercept.ApplyTranslation("Vue RIS"),
                            string.Format(velvoNor.ControlIntercept.GUIIntercept.ApplyTranslation("Could not install the following plugin: {0}, due to MSI installation issues. Please contact your system administrator."), pluginsManifest.Name),
                            MessageBoxIcon.Information, false);
                        return false;
                    }
                }
                else
                {
                    popUpMessageBox(velvoNor.ControlIntercept.GUIIntercept.ApplyTranslation("Vue RIS"),
                            string.Format(velvoNor.ControlIntercept.GUIIntercept.ApplyTranslation("Could not install the following plugin: {0}, due to insufficient privileges. Please contact your system administrator."), pluginsManifest.Name),
                            MessageBoxIcon.Information, false);
                    return false;
                }
            }
            else if (pluginsManifest.Type == pluginType.Server)
            {
                return false;
            }
            else
            {
                // Copies into pluginDir under the manifest name, not the database name, then
                // starts the install script from there.
                velvoNor.Utils.InstallHelper.XCopy(pluginPathInsideTempFolder, pluginDir + @"\" + pluginsManifest.Name, true);
                RunInstallScript(pluginsManifest.Name, pluginsManifest.InstallFile);
            }
            if (Directory.Exists(pluginPathInsideTempFolder))
                Directory.Delete(pluginPathInsideTempFolder, true);
            return true;
        }

        private void uninstallRegularPlugin(string pluginName, string uninstallFile)
        {
            string wPluginFolderFullPath = pluginDir + @"\" + pluginName;

            if (Directory.Exists(wPluginFolderFullPath))
                Directory.Delete(wPluginFolderFullPath, true);
        }

        private void uninstallMSIPlugin(PluginManifest pluginDataToRemove)
        {
            //must remove each plugin on its own - the changes must be made manually - the installer does not support multiple uninstall actions
            velvoNor.Utils.InstallHelper.uninstallSoftware(pluginDataToRemove.UninstallFile,
                        "RIS Remove Plugin " + pluginDataToRemove.Name);
        }


        /// <summary>
        /// Returns an empty manifest with null Name when manifest.xml is missing. The Name,
        /// Description and VersionNumber nodes must exist, or reading InnerText throws.
        /// </summary>
        private PluginManifest getPluginManifestData(string PluginPath)
        {
            PluginManifest wPluginData = new PluginManifest();
            XmlDocument wManifestFile = new XmlDocument();
            if (!File.Exists(PluginPath + @"\manifest.xml"))
                return wPluginData; //plugin does not have a manifest file - all plugins must have a manifest

            wManifestFile.Load(PluginPath + @"\manifest.xml");
            wPluginData.Name = wManifestFile.SelectSingleNode(@"/PluginConfiguration/Name").InnerText;
            wPluginData.Description = wManifestFile.SelectSingleNode(@"/PluginConfiguration/Description").InnerText;
            wPluginData.VersionNumber = wManifestFile.SelectSingleNode(@"/PluginConfiguration/VersionNumber").InnerText;
            XmlNode wTypeNode = wManifestFile.SelectSingleNode(@"/PluginConfiguration/Type");
            string wType = (wTypeNode == null) ? "Regular" : wTypeNode.InnerText; //i.e no type attribute in the XML - default type -> Regular
            pluginType wCurrentPluginType = PluginIntegrator.pluginType.Regular;
            // The type text is matched case-insensitively. Anything other than MSI or SERVER,
            // including empty, is Regular.
            if (!string.IsNullOrEmpty(wType) && wType.ToUpper() == "MSI")
                wCurrentPluginType = PluginIntegrator.pluginType.MSI;
            if (!string.IsNullOrEmpty(wType) && wType.ToUpper() == "SERVER")
                wCurrentPluginType = PluginIntegrator.pluginType.Server;

            wPluginData.Type = wCurrentPluginType;
            wPluginData.PluginPath = PluginPath;

            //no need for installfile & uninstall file with server allowad plugins
            if (wCurrentPluginType != pluginType.Server)
            {
                // Manifests that are not of type Server must carry InstallFile and UninstallFile
                // nodes.
                wPluginData.InstallFile =
                    wManifestFile.SelectSingleNode(@"/PluginConfiguration/InstallFile").InnerText;
                wPluginData.UninstallFile =
                    wManifestFile.SelectSingleNode(@"/PluginConfiguration/UninstallFile").InnerText;
            }
            return wPluginData;
        }


        /// <summary>
        /// Creates a new messagebox and checks if it needs to apply a translation on the text or not 
        /// </summary>
        /// <param name="title">msgbox title</param>
        /// <param name="content">msgbox content text</param>
        /// <param name="iconToShow">the icon to show on the msgbox</param>
        /// <param name="applyTranslation">should use the translation method on the msgbox content text or not</param>
        private void popUpMessageBox(string title, string content, MessageBoxIcon iconToShow, bool applyTranslation)
        {
            MessageBoxCS.Show(new Form { TopMost = true},
                content,
                title,
                MessageBoxButtons.OK,
                iconToShow,
                MessageBoxDefaultButton.Button1,
                applyTranslation
                );
        }

        /// <summary>
        /// convinient method to get the pending Remove action row of a plugin from the PreLoadConfiguration file
        /// </summary>
        /// <param name="preLoadConfigurationFile">PreLoadConfiguration file Strongly typed data set</param>
        /// <param name="pluginName">the plugin name</param>
        /// <returns>the matching row, null if the plugin is not marked for removal</returns>
        private DataRow getMarkedPluginDeletedRow(PreLoadConfiguration.DataSet.PreLoadConfigurationDS preLoadConfigurationFile, string pluginName)
        {
            // Single quotes are doubled for the DataTable.Select expression, and a null name is
            // treated as empty.
            DataRow[] wReturnedRows =
                preLoadConfigurationFile.PluginActions.Select("ActionType='Remove' and PluginName='" + (pluginName ?? "").Replace("'", "''") + "'");

            if (wReturnedRows.Length != 0)
                return wReturnedRows[0];
            else
                return null;
        }

        /// <summary>
        /// convinient method to get the action row of a plugin from the PreLoadConfiguration file
        /// </summary>
        /// <param name="preLoadConfigurationFile">PreLoadConfiguration file Strongly typed data set</param>
        /// <param name="pluginName">the plugin name</param>
        /// <param name="pluginActionType">the action type to look for</param>
        /// <returns>the matching row, null if the plugin is not marked with this action</returns>
        private DataRow getMarkedPluginRow(PreLoadConfiguration.DataSet.PreLoadConfigurationDS preLoadConfigurationFile, string pluginName, string pluginActionType)
        {
            DataRow[] wReturnedRows =
                preLoadConfigurationFile.PluginActions.Select("ActionType='" + (pluginActionType ?? "").Replace("'", "''") + "' and PluginName='" + (pluginName ?? "").Replace("'", "''") + "'");

            if (wReturnedRows.Length != 0)
                return wReturnedRows[0];
            else
                return null;
        }

        /// <summary>
        /// A default instance has every string null and Type MSI, because MSI is the zero value of
        /// pluginType. A null Name is what marks a missing manifest.
        /// </summary>
        private struct PluginManifest
        {
            public string PluginPath { get; set; }
            public string Name { get; set; }
            public string Description { get; set; }
            public string VersionNumber { get; set; }
            public string InstallFile { get; set; }
            public string UninstallFile { get; set; }
            public pluginType Type { get; set; }
        }
        #endregion
    }
}
