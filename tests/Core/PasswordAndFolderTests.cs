/*
 * Checks that PasswordGenerator's hash ignores the case of the user name and keeps the case of the
 * password. Also checks that FolderHelper returns distinct folders under RIS_DATA_ROOT and creates
 * them. The folder test points the variable at a fresh temp root and clears both in finally.
 */
using System;
using System.IO;
using Velneto.RISr2.Lib.util;
using Xunit;

namespace RIS.Tests.Core
{
    public class PasswordAndFolderTests
    {
        [Fact]
        public void PasswordHashIsOneWayAndSaltedByTheUser()
        {
            string stored = PasswordGenerator.GeneratePassword("jsmith", "Secret1");
            // The user name's case does not change the hash, but the password's case and a
            // different user both do.
            Assert.Equal(stored, PasswordGenerator.GeneratePassword("JSMITH", "Secret1"));
            Assert.NotEqual(stored, PasswordGenerator.GeneratePassword("jsmith", "secret1"));
            Assert.NotEqual(stored, PasswordGenerator.GeneratePassword("ajones", "Secret1"));
            Assert.DoesNotContain("Secret1", stored);
            // The stored value is the Base64 text of a 32-byte hash.
            Assert.Equal(32, Convert.FromBase64String(stored).Length);
        }

        [Fact]
        public void RISFoldersAreSeparateAndCreated()
        {
            string root = Path.Combine(Path.GetTempPath(), "ris-folders-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("RIS_DATA_ROOT", root);
            try
            {
                // Each call returns a path under the root and creates that directory.
                string plugins = FolderHelper.getRISDirectoryPath(FolderHelper.RISFolders.PluginFolder);
                string privileged = FolderHelper.getRISDirectoryPath(FolderHelper.RISFolders.PluginFolderForPriviligedPlugins);
                string downloads = FolderHelper.getRISDirectoryPath(FolderHelper.RISFolders.TempDownloadInfected);
                Assert.NotEqual(plugins, privileged);
                Assert.NotEqual(plugins, downloads);
                foreach (string dir in new[] { plugins, privileged, downloads })
                {
                    Assert.StartsWith(root, dir);
                    Assert.True(Directory.Exists(dir));
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("RIS_DATA_ROOT", null);
                // The check avoids an exception if no folder was created.
                if (Directory.Exists(root))
                    Directory.Delete(root, true);
            }
        }
    }
}
