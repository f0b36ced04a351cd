/*
 * Loads a Word proxy assembly from raw bytes in the application's startup folder and uses
 * reflection to build an IReportingSystem from it. The loaded assembly and an installed flag are
 * kept in static fields that all the static members share. DependencyCheck looks up the
 * Word.Application ProgID, loads the assembly and sets the flag. IsWordInstalled reruns that check
 * until both are set. CreateInstance loads the assembly on demand and returns null on any failure.
 */
#region

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Windows.Forms;

#endregion

namespace WordProxyInf
{
    public class WordProxyFactory
    {
        public static readonly log4net.ILog msWordLogger = Velneto.RISr2.Lib.LogWriter.LogManager.GetCachedLogger("MicrosoftWord.WordProxyFactory");
        /// <summary>
        /// Cached proxy assembly. Once it is set it is never reloaded, so later calls reuse the
        /// first load.
        /// </summary>
        private static Assembly mAssmbly = null;
        // Set them all to false as the default
        private static bool mIsWordInstalled = false;
        #region Private Methods
        // Load the proxy assembly if it has not already been loaded
        private static Process StartInstance()
        {
            msWordLogger.Debug("StartInstance method start");

            if (mAssmbly == null)
            {
	            msWordLogger.Debug("StartInstance: loading r2WordProxy dll.");

                // If the dll is absent, ReadAllBytes throws, mAssmbly stays null and the exception
                // reaches the caller's catch.
                byte[] bAssemblyBytes;
                Assembly asm;
                //bind the pdb file as well
                bAssemblyBytes = File.ReadAllBytes(Application.StartupPath + "\\r2WordProxy.dll");
                // When a pdb sits beside the dll, its bytes are loaded too, so exceptions from the
                // proxy can carry symbol information.
                if (File.Exists(Application.StartupPath + "\\r2WordProxy.pdb"))
                {
                    byte[] bPDBFile = File.ReadAllBytes(Application.StartupPath + "\\r2WordProxy.pdb");
                    asm = Assembly.Load(bAssemblyBytes, bPDBFile);
                }
                else
                {
                    asm = Assembly.Load(bAssemblyBytes);
                }
                
                mAssmbly = asm;
            }
            return null;
        }

        private List<String> GetNodesInDocument()
        {
            return new List<string>();
        }
        #endregion

        /// <summary>
        /// lpResult receives the path of the executable associated with lpFile. The caller must
        /// size the buffer before the call.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "FindExecutable")]
        [SuppressUnmanagedCodeSecurity]
        public static extern IntPtr FindExecutableA(string lpFile,
                                                  string lpDirectory, StringBuilder lpResult);

        /// <summary>
        /// Loads the report schema element lookup table through the datastore singleton and returns
        /// each row's NAME value in row order. An empty table gives an empty list.
        /// </summary>
        public static List<String> GetAllGlobalSchemaNodes()
        {
                List<String> retList = new List<string>();
                Velneto.RISr2.Datastore.WebReference.ReportSchemaElement rse = new Velneto.RISr2.Datastore.WebReference.ReportSchemaElement();
                Velneto.RISr2.Datastore.RISDataStore.getInstance().loadLookupTable(rse);
                foreach (System.Data.DataRow dr in rse.REPORT_SCHEMA_ELEMENT.Rows)
                {
                    retList.Add(dr[rse.REPORT_SCHEMA_ELEMENT.NAMEColumn].ToString());
                }
                return retList;
            
        }

        static void WordProxyFactory_LookupTableChanged(List<string> lookups)
        {
            Velneto.RISr2.Datastore.WebReference.ReportSchemaElement rse = new Velneto.RISr2.Datastore.WebReference.ReportSchemaElement();
            if (lookups.Contains(rse.DataSetName.ToUpper()))
            {
                
            }
        }

        public static IReportingSystem CreateInstance()
        {
            try
            {
                msWordLogger.Debug("CreateInstance method start");

                StartInstance();

                if (mAssmbly == null)
                {
	                msWordLogger.Debug("CreateInstance: couldn't start instance. Word is not installed.");
	                mIsWordInstalled = false;
	                throw new Exception("Word not Installed");
                }
                // With false, GetType returns null for a missing type. Activator.CreateInstance
                // then throws, and the catch turns that into a null result.
                var myType = mAssmbly.GetType("r2WordProxy.WordProxy", false);
                return (IReportingSystem)Activator.CreateInstance(myType);
            }
            catch (Exception e)
            {
	            // Every failure path lands here: the full exception is logged, the installed flag
	            // is cleared and null is returned, so callers must check for null.
	            msWordLogger.Error(string.Format("CreateInstance failed. Error- {0}", e.ToString()));
	            mIsWordInstalled = false;
	            return null;
            }
        }

        public static string FindExecutable(String pv_strFilename)
        {
            // The 1024-character buffer is handed to FindExecutableA to receive the executable
            // path.
            var sb = new StringBuilder(1024);

            var lngResult = default(long);
            string strFilename;
            string strPathname;

            // The API takes the file name and the directory separately. For example,
            // C:\docs\a.docx becomes "a.docx" and "C:\docs".
            strFilename = Path.GetFileName(pv_strFilename);
            strPathname = Path.GetDirectoryName(pv_strFilename);

            lngResult = FindExecutableA(strFilename, strPathname, sb).ToInt64();

            // 0-31 denote error values
            if (lngResult >= 32)
            {
                return sb.ToString();
            }
            else
            {
                // A result below 32, such as 2, comes back as the string "Error: (2)" rather than
                // as an exception.
                return $"Error: ({lngResult})";
            }
        }

        public static void DependencyCheck()
        {
	        msWordLogger.Debug("DependencyCheck method start");

            try
            {
                // see the ProgID for Word in HKEY_CLASSES_ROOT\Word.Application
                Type objClassType = System.Type.GetTypeFromProgID("Word.Application");

                    // An unregistered ProgID yields null, and the flag is then left as it was.
                    if (objClassType != null)
                    {
                        // The flag is set only after the assembly loads. If loading throws, the
                        // catch below clears it instead.
                        StartInstance();
                        mIsWordInstalled = true;
                    }

		        msWordLogger.Debug("DependencyCheck method end");
	        }
            catch (Exception e)
            {
	            msWordLogger.Error(string.Format("DependencyCheck failed. Error- {0}", e.ToString()));
	            mIsWordInstalled = false;
	            Velneto.RISr2.Logging.Logger.Log(decimal.Parse("123456"), e.ToString());  
            }
        }

        /// <summary>
        ///     Gets if version of word is installed.
        /// </summary>
        public static Boolean IsWordInstalled
        {
            get
            {
                // While the flag is false, every read repeats the whole check, including the
                // ProgID lookup and the attempt to load the dll.
                if ((mAssmbly == null) || !mIsWordInstalled)
                {
                    DependencyCheck();
                }
                return mIsWordInstalled;
            }
        }

        /// <summary>
        /// The value is only stored here. Nothing in this class reads it.
        /// </summary>
        private static bool mUseAdobeInsteadOfWord = false;
        public static bool UseAdobeInsteadOfWord
        {
            get
            {
                return mUseAdobeInsteadOfWord;
            }
            set
            {
                mUseAdobeInsteadOfWord = value;
            }
        }
    }
}
