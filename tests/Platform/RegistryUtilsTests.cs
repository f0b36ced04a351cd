/*
 * Checks RegistryUtils' fail-safe wrappers against the real registry. Writes land in HKLM under
 * the RIS branch. Reads take a non-empty HKCU value before the HKLM one and give "" for a missing
 * value. Keys are created and deleted under RISRegistryPath. The last-used web server is kept
 * under WebServers and read back as a single name-to-URL pair. Each test removes the keys it made.
 */
using Microsoft.Win32;
using Velneto.RISr2.velvoNor.Utils;
using Xunit;

namespace RIS.Tests.Platform
{
    /// <summary>Mono keeps the registry in files; HKLM is writable here, as for an administrator.</summary>
    public class RegistryUtilsTests
    {
        /// <summary>
        /// The first test keeps all its values in one Tests subkey, so a single DeleteSubKeyTree
        /// removes them at the end.
        /// </summary>
        private const string Branch = RegistryUtils.RISRegistryPath + "Tests\\";

        [Fact]
        public void WritesGoToHklmAndReadsPreferANonEmptyHkcuValue()
        {
            Assert.True(RegistryUtils.WriteToRegistry_FailSafe(Branch, "Order", "machine"));
            using (RegistryKey lm = Registry.LocalMachine.OpenSubKey(Branch))
                Assert.Equal("machine", lm.GetValue("Order"));
            using (RegistryKey cu = Registry.CurrentUser.CreateSubKey(Branch))
            {
                cu.SetValue("Order", "user");
                Assert.Equal("user", RegistryUtils.ReadRegistry_FailSafe(Branch, "Order"));
                // An empty HKCU value does not count, so the read falls back to HKLM's "machine".
                cu.SetValue("Order", "");
                Assert.Equal("machine", RegistryUtils.ReadRegistry_FailSafe(Branch, "Order"));
                cu.DeleteValue("Order");
            }
            // A value found in neither hive reads as "", not null.
            Assert.Equal("", RegistryUtils.ReadRegistry_FailSafe(Branch, "Missing"));
            Registry.LocalMachine.DeleteSubKeyTree(Branch);
        }

        [Fact]
        public void KeysAreCreatedUnderTheRisBranch()
        {
            Assert.True(RegistryUtils.CreateRegistryKey_FailSafe("TestsCreated"));
            using (RegistryKey created = Registry.LocalMachine.OpenSubKey(RegistryUtils.RISRegistryPath + "TestsCreated"))
                Assert.NotNull(created);
            Assert.True(RegistryUtils.DeleteRegistryKey_FailSafe("TestsCreated"));
        }

        [Fact]
        public void LastWebServerIsKeptInOnePlaceAndReadBackOnce()
        {
            // Passing false lets DeleteSubKeyTree skip a missing key, so the clean start also
            // works on a fresh registry.
            Registry.LocalMachine.DeleteSubKeyTree(RegistryUtils.RISRegistryPath + "WebServers", false);
            Registry.CurrentUser.DeleteSubKeyTree(RegistryUtils.RISRegistryPath + "WebServers", false);
            Registry.CurrentUser.CreateSubKey(RegistryUtils.RISRegistryPath + "WebServers").Close();
            // With an empty WebServers key, the result maps "" to "".
            Assert.Equal("", RegistryUtils.getLastUsedWebServerNameAndURL()[""]);

            RegistryUtils.setLastUsedWebServerURL("Main", "http://localhost/RIS/Service.asmx");
            var read = RegistryUtils.getLastUsedWebServerNameAndURL();
            Assert.Single(read);
            Assert.Equal("http://localhost/RIS/Service.asmx", read["Main"]);
            using (RegistryKey cu = Registry.CurrentUser.OpenSubKey(RegistryUtils.RISRegistryPath + "WebServers"))
                Assert.Null(cu.GetValue("Name"));
            Registry.CurrentUser.DeleteSubKeyTree(RegistryUtils.RISRegistryPath + "WebServers");
        }
    }
}
