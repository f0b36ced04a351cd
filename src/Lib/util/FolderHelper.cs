using System;
using System.IO;

namespace Velneto.RISr2.Lib.util
{
    /// <summary>
    /// The folders the RIS client keeps on the workstation. Each is created on first request
    /// (the shared one only when the user may).
    /// The per-user root is the local application data folder, the shared root the common
    /// application data folder; the setting RIS_DATA_ROOT (an environment variable) replaces
    /// both, as tests and separate installations do.
    /// </summary>
    public static class FolderHelper
    {
        public enum RISFolders
        {
            /// <summary>Plug-ins installed for the current user.</summary>
            PluginFolder,
            /// <summary>Plug-ins installed for all users of the workstation (by an administrator).</summary>
            PluginFolderForPriviligedPlugins,
            /// <summary>Downloads not yet checked, kept apart from installed files.</summary>
            TempDownloadInfected
        }

        public static string getRISDirectoryPath(RISFolders folder)
        {
            string root = Environment.GetEnvironmentVariable("RIS_DATA_ROOT");
            string path;
            switch (folder)
            {
                case RISFolders.PluginFolder:
                    path = Path.Combine(root ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "RIS"), "Plugins");
                    break;
                case RISFolders.PluginFolderForPriviligedPlugins:
                    path = Path.Combine(root ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "RIS"), "PrivilegedPlugins");
                    break;
                case RISFolders.TempDownloadInfected:
                    path = Path.Combine(root ?? Path.Combine(Path.GetTempPath(), "RIS"), "Downloads");
                    break;
                default:
                    throw new ArgumentOutOfRangeException("folder");
            }
            try
            {
                Directory.CreateDirectory(path);
            }
            catch (UnauthorizedAccessException)
            {
                // The shared folder is made by an administrator; others only read it.
            }
            return path;
        }
    }
}
