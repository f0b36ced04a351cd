/*
 * Builds real plug-in folders during the test and checks how PluginIntegrator loads them and how
 * PreLoadCleanup applies the actions queued in the pre-load actions file. Each folder holds a
 * compiled DLL whose Start stores "started" in the AppDomain under the plug-in's name, plus a
 * manifest. The static constructor points RIS_DATA_ROOT at a fresh temp root before FolderHelper
 * resolves any folder, so every plug-in path lies under it. Reading the AppDomain data slot lets a
 * test see that a plug-in started without holding a reference to it.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using Microsoft.CSharp;
using RISPlugin;
using Velneto.RISr2.Lib.util;
using Velneto.RISr2.UI.Main_Components.PluginIntegration;
using Velneto.RISr2.velvoNor.Utils.PreLoadConfiguration;
using Xunit;

namespace RIS.Tests.Platform
{
    /// <summary>
    /// Plug-ins as a plug-in maker ships them: a folder under the plug-in folder with its DLL (an
    /// IRISPlugin) and manifest.xml. The plug-in folders are fixed for the process (RIS_DATA_ROOT).
    /// </summary>
    public class PluginTests
    {
        /// <summary>
        /// A new GUID for each process keeps this root apart from roots made by other runs.
        /// </summary>
        private static readonly string Root = Path.Combine(Path.GetTempPath(), "ris-plugins-" + Guid.NewGuid().ToString("N"));

        static PluginTests()
        {
            // The static constructor runs before any member of the class is used, so the variable
            // is set before PluginDir asks FolderHelper for a path.
            Environment.SetEnvironmentVariable("RIS_DATA_ROOT", Root);
        }

        private static string PluginDir(string name)
        {
            return Path.Combine(FolderHelper.getRISDirectoryPath(FolderHelper.RISFolders.PluginFolder), name);
        }

        private static string MakePlugin(string name, string installFile = "")
        {
            string dir = PluginDir(name);
            Directory.CreateDirectory(dir);
            // The class is named after the plug-in plus "Plugin". Start stores "started" under the
            // plug-in's name, which the tests read back with GetData.
            string source = "public class " + name + "Plugin : RISPlugin.IRISPlugin { public void Start() { System.AppDomain.CurrentDomain.SetData(\"" + name + "\", \"started\"); } }";
            // Referencing the assembly that defines IRISPlugin lets the source compile against the
            // interface. The output lands in the plug-in's folder as name.dll.
            var options = new CompilerParameters(new[] { typeof(IRISPlugin).Assembly.Location }, Path.Combine(dir, name + ".dll"));
            // A compile error fails the test here, instead of later as a plug-in that never loads.
            Assert.Empty(new CSharpCodeProvider().CompileAssemblyFromSource(options, source).Errors);
            // The manifest carries the name, a description, a version and the install file; the
            // uninstall file is left empty.
            File.WriteAllText(Path.Combine(dir, "manifest.xml"),
                "<PluginConfiguration><Name>" + name + "</Name><Description>Test</Description><VersionNumber>1.0</VersionNumber>" +
                "<InstallFile>" + installFile + "</InstallFile><UninstallFile></UninstallFile></PluginConfiguration>");
            return dir;
        }

        [Fact]
        public void LoadPluginsStartsEachPluginFolderExceptOnesMarkedForRemoval()
        {
            MakePlugin("Sample");
            string removed = MakePlugin("Retired");
            var actions = PreLoadConfigurationHelper.getPreLoadActionsFile();
            // The row's values are action, plug-in type, folder, name and install file. This
            // queued Remove must make LoadPlugins skip the Retired folder.
            actions.PluginActions.AddPluginActionsRow("Remove", "Regular", removed, "Retired", "");
            PreLoadConfigurationHelper.saveNewPreLoadActionsFile(actions);

            PluginIntegrator.Instance.LoadPlugins();

            Assert.Equal("started", AppDomain.CurrentDomain.GetData("Sample"));
            Assert.IsAssignableFrom<IRISPlugin>(PluginIntegrator.Instance.LoadedPlugins["Sample"]);
            Assert.Null(AppDomain.CurrentDomain.GetData("Retired"));
            Assert.False(PluginIntegrator.Instance.LoadedPlugins.ContainsKey("Retired"));
            // After loading, the Remove action is still the first row of the actions file.
            Assert.Equal("Remove", PreLoadConfigurationHelper.getPreLoadActionsFile().PluginActions[0].ActionType);
        }

        [Fact]
        public void PreLoadCleanupInstallsQueuedDownloadsAndRemovesQueuedPlugins()
        {
            string old = MakePlugin("Old");
            // "Fresh" names /bin/true as its install file, a command that does nothing and exits
            // successfully.
            string download = MakePlugin("Fresh", "/bin/true");
            string staged = Path.Combine(FolderHelper.getRISDirectoryPath(FolderHelper.RISFolders.TempDownloadInfected), "Fresh");
            // The plug-in is moved into the TempDownloadInfected folder, and the queued Install
            // row below points at this staged copy.
            Directory.Move(download, staged);
            var actions = PreLoadConfigurationHelper.getPreLoadActionsFile();
            // Rows left by the other test are cleared first, because both tests share one root for
            // the whole process.
            actions.PluginActions.Clear();
            actions.PluginActions.AddPluginActionsRow("Remove", "Regular", old, "Old", "");
            actions.PluginActions.AddPluginActionsRow("Install", "Regular", staged, "Fresh", "/bin/true");
            // A Server plug-in's manifest needs no install or uninstall file, and is left alone.
            string server = Directory.CreateDirectory(PluginDir("Served")).FullName;
            File.WriteAllText(Path.Combine(server, "manifest.xml"), "<PluginConfiguration><Name>Served</Name><Description>Test</Description><VersionNumber>1.0</VersionNumber><Type>Server</Type></PluginConfiguration>");
            actions.PluginActions.AddPluginActionsRow("Install", "Server", server, "Served", "");
            PreLoadConfigurationHelper.saveNewPreLoadActionsFile(actions);

            PluginIntegrator.Instance.PreLoadCleanup();

            // After cleanup the Old folder is gone, Fresh has been moved into the plug-in folder
            // with its DLL, the staged copy is removed, and the actions file is empty.
            Assert.False(Directory.Exists(old));
            Assert.True(File.Exists(Path.Combine(PluginDir("Fresh"), "Fresh.dll")));
            Assert.False(Directory.Exists(staged));
            Assert.Equal(0, PreLoadConfigurationHelper.getPreLoadActionsFile().PluginActions.Count);
        }
    }
}
