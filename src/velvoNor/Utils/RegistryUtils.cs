/*
 * Stores and reads the application's settings under one registry path, switching between
 * HKEY_LOCAL_MACHINE and HKEY_CURRENT_USER when a hive cannot be used. Writes, creates and deletes
 * try LocalMachine first and repeat in CurrentUser when an exception is thrown.
 * ReadRegistry_FailSafe works the other way: it looks in CurrentUser first and uses LocalMachine
 * only when the value there is missing or empty, so a per-user value shadows a machine-wide one.
 * The printer, config and login-ID accessors only build a sub-branch of RISRegistryPath and call
 * these two methods. The last-used web server keeps its own Name/URL pair under WebServers and
 * follows the same two-hive pattern.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using Velneto.RISr2.Logging;
using log4net.Appender;
using Velneto.RISr2.Datastore;

namespace Velneto.RISr2.velvoNor.Utils
{
    public static class RegistryUtils
    {
        /// <summary>
        /// This path is relative to either hive and ends in a separator, so callers add
        /// sub-branches straight after it, as in RISRegistryPath + "Config\".
        /// </summary>
        public const string RISRegistryPath = "Software\\Lanvirio RIS\\RISR2\\";

        static RegistryKey mCurrentRegistryKey = null;
        public static RegistryKey CurrentRegistryKey
        {
            get { return RegistryUtils.mCurrentRegistryKey; }
            set { RegistryUtils.mCurrentRegistryKey = value; }
        }

        #region Last used report printer

        /// <summary>
        /// The report file name is the value name under ReportPrinters, so each report keeps its
        /// own last printer. getLastReportPrinter reads it back and gives "" when nothing is
        /// stored.
        /// </summary>
        public static void setLastReportPrinter(string reportFile, string printer)
        {
            Logger.Log(102380, "reportFile: " + reportFile + " printer: " + printer);
            RegistryUtils.WriteToRegistry_FailSafe(RISRegistryPath + "ReportPrinters\\", reportFile, printer);
        }

        public static string getLastReportPrinter(string reportFile)
        {
            Logger.Log(102381, "reportFile: " + reportFile);
            return RegistryUtils.ReadRegistry_FailSafe(RISRegistryPath + "ReportPrinters\\", reportFile);
        }

        /// <summary>
        /// The default printer of a printing consumer (IDefaultPrinter), under DefaultPrinters: the
        /// value name is the consumer's identifier. "" when nothing has been stored.
        /// </summary>
        public static void setDefaultPrinter(string consumer, string printer)
        {
            RegistryUtils.WriteToRegistry_FailSafe(RISRegistryPath + "DefaultPrinters\\", consumer, printer);
        }

        public static string getDefaultPrinter(string consumer)
        {
            return RegistryUtils.ReadRegistry_FailSafe(RISRegistryPath + "DefaultPrinters\\", consumer);
        }

        #endregion

        #region DeleteRegistryKey

        /// <summary>
        /// These overloads act on RISRegistryPath as the branch.
        /// </summary>
        public static bool DeleteRegistryKey_FailSafe(string aKey)
        {
            return DeleteRegistryKey_FailSafe(RISRegistryPath, aKey);
        }
        public static bool DeleteRegistryKeyTree_FailSafe(string aTree)
        {
            return DeleteRegistryKeyTree_FailSafe(RISRegistryPath, aTree);
        }

        /// <summary>
        /// Opens the branch for writing in LocalMachine and deletes the subkey there. Any
        /// exception, including the one from a null branch key, repeats the same steps in
        /// CurrentUser. An exception in that second attempt propagates, so the method either
        /// returns true or throws. DeleteSubKey fails on a missing subkey and on one that still has
        /// children, and either failure also leads to the CurrentUser attempt.
        /// </summary>
        public static bool DeleteRegistryKey_FailSafe(string aBranch, string aKey)
        {
            bool lRetVal = false;
            RegistryKey lKey = null;

            try
            {
                lKey = Registry.LocalMachine.OpenSubKey(aBranch, true);
                lKey.DeleteSubKey(aKey);
                lRetVal = true;
            }
            catch
            {
                // there is no key under local machine?
                lKey = Registry.CurrentUser.OpenSubKey(aBranch, true);
                lKey.DeleteSubKey(aKey);
                lRetVal = true;
            }
            return lRetVal;
        }

        /// <summary>
        /// Uses the same LocalMachine-then-CurrentUser fallback as DeleteRegistryKey_FailSafe, but
        /// DeleteSubKeyTree removes the subkey together with all its descendants.
        /// </summary>
        public static bool DeleteRegistryKeyTree_FailSafe(string aBranch, string aTree)
        {
            bool lRetVal = false;
            RegistryKey lKey = null;

            try
            {
                lKey = Registry.LocalMachine.OpenSubKey(aBranch, true);
                lKey.DeleteSubKeyTree(aTree);
                lRetVal = true;
            }
            catch
            {
                // there is no key under local machine?
                lKey = Registry.CurrentUser.OpenSubKey(aBranch, true);
                lKey.DeleteSubKeyTree(aTree);
                lRetVal = true;
            }
            return lRetVal;

        }
        #endregion

        #region CreateRegistryKey

        /// <summary>
        /// Returns the existing LocalMachine key, or creates it there when it is absent. If either
        /// step throws, the path is created or opened under CurrentUser instead. A key from
        /// OpenSubKey(name) is read-only, while one from CreateSubKey is writable, so whether the
        /// result can be written depends on which step produced it. The returned key is not closed
        /// here; the caller owns it.
        /// </summary>
        public static RegistryKey CreateRegistryKey_FailSafe_ReturnKey(string aBranch, string aKey)
        {
            RegistryKey lKey = null;
            try
            {
                lKey = Registry.LocalMachine.OpenSubKey(aBranch + aKey);
                if (lKey == null)
                {
                    lKey = Registry.LocalMachine.CreateSubKey(aBranch + aKey);
                }
            }
            catch (Exception ex)
            {
                lKey = Registry.CurrentUser.OpenSubKey(aBranch);
                lKey = Registry.CurrentUser.CreateSubKey(aBranch + aKey);
            }

            return lKey;
        }

        /// <summary>
        /// Creates aKey directly below RISRegistryPath.
        /// </summary>
        public static RegistryKey CreateRegistryKey_FailSafe_ReturnKey(string aKey)
        {
            return CreateRegistryKey_FailSafe_ReturnKey(RISRegistryPath, aKey);
        }

        /// <summary>
        /// Creates aBranch + aKey. Returns true or throws from the HKCU attempt.
        /// </summary>
        public static bool CreateRegistryKey_FailSafe(string aBranch, string aKey)
        {
            bool lRetVal = false;
            RegistryKey lKey = null;

            try
            {
                lKey = Registry.LocalMachine.OpenSubKey(aBranch);
                lKey = Registry.LocalMachine.CreateSubKey(aBranch + aKey);
                lRetVal = true;
            }
            catch
            {
                lKey = Registry.CurrentUser.OpenSubKey(aBranch);
                lKey = Registry.CurrentUser.CreateSubKey(aBranch + aKey);
                lRetVal = true;
            }
            return lRetVal;
        }

        public static bool CreateRegistryKey_FailSafe(string aKey)
        {
            return CreateRegistryKey_FailSafe(RISRegistryPath, aKey);
        }
        #endregion
        #region WriteToRegistry_FailSafe
        /// <summary>
        /// Sets aValue as a string value named aKey under aBranch. In each hive it opens the branch
        /// for writing, creates the branch if it is missing, and then sets the value. An exception
        /// in LocalMachine, for example from lacking write rights, moves the whole attempt to
        /// CurrentUser. It returns false only when the CurrentUser attempt also fails or a created
        /// key comes back null.
        /// </summary>
        public static bool WriteToRegistry_FailSafe(string aBranch, string aKey, string aValue)
        {
            bool lRetVal = false;
            RegistryKey lKey = null;
            try
            {
                lKey = Registry.LocalMachine.OpenSubKey(aBranch, true);
                if (lKey != null)
                {
                    lKey.SetValue(aKey, aValue);
                    lRetVal = true;
                }
                else
                {
                    // CreateSubKey also creates any missing intermediate keys and returns the key
                    // with write access, so the value can be set straight away.
                    lKey = Registry.LocalMachine.CreateSubKey(aBranch);
                    if (lKey != null)
                    {
                        lKey.SetValue(aKey, aValue);
                        lRetVal = true;
                    }
                    else
                    {
                        lRetVal = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // This nested try makes a CurrentUser failure return false instead of letting the
                // exception leave the method.
                try
                {
                    lKey = Registry.CurrentUser.OpenSubKey(aBranch, true);
                    if (lKey != null)
                    {
                        lKey.SetValue(aKey, aValue);
                        lRetVal = true;
                    }
                    else
                    {
                        lKey = Registry.CurrentUser.CreateSubKey(aBranch);

                        if (lKey != null)
                        {
                            lKey.SetValue(aKey, aValue);
                            lRetVal = true;
                        }
                        else
                        {
                            lRetVal = false;
                        }
                    }
                }
                catch (Exception ex2)
                {
                    lRetVal = false;
                }
            }
            finally
            {
                // Close tolerates null, so this runs whether or not any open succeeded.
                Close(lKey);
            }
            return lRetVal;
        }

        public static bool WriteToRegistry_FailSafe(string aKey, string aValue)
        {
            return WriteToRegistry_FailSafe(RISRegistryPath, aKey, aValue);
        }
        #endregion
        #region ReadFromRegistry_FailSafe
        /// <summary>
        /// Returns the string value aKey under aBranch, preferring CurrentUser: a missing branch, a
        /// missing value or an empty string there falls through to LocalMachine. Example:
        /// CurrentUser holds "" and LocalMachine holds "P1", so the result is "P1". When neither
        /// hive holds the value, the result is "" and never null.
        /// </summary>
        public static string ReadRegistry_FailSafe(string aBranch, string aKey)
        {
            RegistryKey lKey = null;
            string lRetVal = "";

            try
            {
                // Both keys are opened read-only, so reading needs no write rights in either hive.
                // A value that is not a string makes the cast throw, and control then reaches the
                // catch below.
                lKey = Registry.CurrentUser.OpenSubKey(aBranch);
                if (lKey != null)
                    lRetVal = (String)lKey.GetValue(aKey);

                //if not found in CurrentUser try for Local Machine
                if (lKey != null && lRetVal != null && lRetVal != "")
                {

                }
                else
                {
                    lKey = Registry.LocalMachine.OpenSubKey(aBranch);
                    if (lKey != null)
                        lRetVal = (String)lKey.GetValue(aKey);
                }
            }
            catch 
            {
                //in case can't read from CurrentUser, read from LocalMachine as a last resort
                try
                {
                    // This is reached when CurrentUser access or a cast throws. A failure here too
                    // leaves lRetVal as it already was, which is "" unless a value was read
                    // earlier.
                    lKey = Registry.LocalMachine.OpenSubKey(aBranch);
                    if (lKey != null)
                        lRetVal = (String)lKey.GetValue(aKey);
                }
                catch 
                {
                }
            }
            finally
            {
                if (lKey != null)
                    Close(lKey);
            }
            // Normalises a missing value to "", so callers can compare or concatenate the result
            // without a null check.
            if (lRetVal == null)
                lRetVal = "";
            return lRetVal;
        }

        /// <summary>
        /// Reads aKey directly below RISRegistryPath.
        /// </summary>
        public static string ReadRegistry_FailSafe(string aKey)
        {
            return ReadRegistry_FailSafe(RISRegistryPath,
                aKey);
        }

        #endregion

        #region LastUsedWebServer
        // ReSharper disable once InconsistentNaming

        public static void setLastUsedWebServerURL(string wsName, string wsURL)
        {
            // Stores the server under the fixed value names Name and URL in WebServers, so only
            // one last-used server is kept and each call overwrites it. If the LocalMachine write
            // throws or its writable key is null, the same write is made in CurrentUser. Failures
            // there are ignored.
            Logger.Log(102082);
            bool success = false;
            try
            {
                // Only the top-level path is checked here. When it exists but WebServers does not,
                // the writable open below returns null, success stays false, and the write moves
                // to CurrentUser.
                RegistryKey lKey = Registry.LocalMachine.OpenSubKey(RISRegistryPath);

                if (lKey == null)
                {
                    Registry.LocalMachine.CreateSubKey(RISRegistryPath + "WebServers\\");
                }

                RegistryKey key = Registry.LocalMachine.OpenSubKey(RISRegistryPath + "WebServers\\", true);
                try
                {
                    if (key != null)
                    {
                        key.SetValue("Name", wsName);
                        key.SetValue("URL", wsURL);
                        success = true;
                    }
                }
                finally
                {
                    Close(key);
                }
            }
            catch (Exception ex)
            {// Can't write to local machine registry
                success = false;
            }
      
            if (!success)
            {
                try
                {
                    // Here the WebServers key itself is checked, so it is created when it is
                    // missing and the writable open that follows finds it.
                    RegistryKey lKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RISRegistryPath + "WebServers\\");

                    if (lKey == null)
                    {
                        Microsoft.Win32.Registry.CurrentUser.CreateSubKey(RISRegistryPath + "WebServers\\");
                    }
                    RegistryKey key = Registry.CurrentUser.OpenSubKey(RISRegistryPath + "WebServers\\", true);
                    try
                    {
                        if (key != null)
                        {
                            key.SetValue("Name", wsName);
                            key.SetValue("URL", wsURL);
                        }
                    }
                    finally
                    {
                        Close(key);
                    }
                }
                catch (Exception ex)
                {// Can't write to user registry
                }
            }
        }

        /// <summary>
        /// Returns a dictionary with at most one entry, whose key is the stored name and whose
        /// value is the URL. When LocalMachine has no WebServers key, the key is created there and
        /// its empty pair ("", "") is returned. CurrentUser is read only when LocalMachine can be
        /// neither opened nor created.
        /// </summary>
        public static Dictionary<string, string> getLastUsedWebServerNameAndURL()
        {
            Logger.Log(102083);

            Dictionary<string, string> retVal = new Dictionary<string, string>();

            bool success = false;
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(RISRegistryPath + "WebServers"))
                {
                    if (key != null)
                    {
                        string name = "";
                        string URL = "";
                        try
                        {
                            name = (string)key.GetValue("Name");
                           URL = (string)key.GetValue("URL");
                        }
                        finally
                        {
                            // The finally block records the pair, with null replaced by "", even
                            // when a read throws, before that exception reaches the outer catch.
                            if (name == null) name = "";
                            if (URL == null) URL = "";
                            retVal.Add(name, URL);
                        }

                        success = true;
                    }
                    else
                        throw new Exception("registry key not found");
                }
            }
            catch (Exception ex)
            {// Couldn't read from local machine registry.  Try to create key (so that it can be read again).
                try
                {
                    using (RegistryKey key = Registry.LocalMachine.CreateSubKey(RISRegistryPath + "WebServers"))
                    {
                        string name = "";
                        string URL = "";
                        try
                        {
                            name = (string)key.GetValue("Name");
                            URL = (string)key.GetValue("URL");
                        }
                        finally
                        {
                            if (name == null) name = "";
                            if (URL == null) URL = "";
                            retVal.Add(name, URL);
                        }
                        success = true;
                    }
                }
                catch
                {
                    // swallow exception.  Can't read from or write to local machine registry.
                    success = false;
                }
            }

            // In this last step CurrentUser is only read, never created, so when no key exists
            // there the dictionary comes back empty.
            if (!success)
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RISRegistryPath + "WebServers"))
                {
                    if (key != null)
                    {
                        string name = (string)key.GetValue("Name");
                        string URL = (string)key.GetValue("URL");
                        retVal.Add(name, URL);
                    }
                }
            }

            return retVal;
        }

        #endregion Last Used Web Server

        #region Save/Use Digital Compression Choice
        internal static Boolean getLastUsedCompressionSetting()
        {
            Logger.Log(102094);
            Boolean lRetVal = false;
            try
            {
                lRetVal = true;
            }
            catch (Exception ex)
            {
                lRetVal = true;
            }
            return lRetVal;
        }
        #endregion

        #region Config Registry
        /// <summary>
        /// Reads aKeyName from the Config\&lt;aNode&gt;\ sub-branch through ReadRegistry_FailSafe,
        /// so the CurrentUser value wins and "" means the setting is not present.
        /// </summary>
        public static string getConfigStringFromRegistry(string aNode, string aKeyName)
        {
            Logger.Log(102090, "Node: " + aNode + " - KeyName: " + aKeyName);
            return RegistryUtils.ReadRegistry_FailSafe(RISRegistryPath + "Config\\" + aNode + "\\", aKeyName);
        }
        #endregion

        /// <summary>
        /// Reads the default (unnamed) value of a fixed key under ClassesRoot. The result is ""
        /// when the key is absent and null when the key exists without a default value.
        /// </summary>
        public static string getWordExePath()
        {
            Logger.Log(102074);
            RegistryKey lKey = Registry.ClassesRoot.OpenSubKey("WordDocument\\protocol\\StdFileEditing\\server\\");
            try
            {
                if (lKey == null)
                    return "";
                else
                    return (string)lKey.GetValue("");
            }
            finally
            {
                Close(lKey);
            }
        }

        /// <summary>
        /// Closes a key and tolerates null, so finally blocks can call it whatever the open
        /// returned.
        /// </summary>
        private static void Close(RegistryKey key)
        {
            if (key != null)
            {
                key.Close();
            }
        }


        /// <summary>
        /// The login ID is the value LoginID under Config\LoginID\. As with every
        /// ReadRegistry_FailSafe call, a per-user value takes precedence.
        /// </summary>
        public static string getLoginIDFromRegistry()
        {
            Logger.Log(102086);
            return RegistryUtils.ReadRegistry_FailSafe(RISRegistryPath + "Config\\LoginID\\", "LoginID");
        }
    }
}
