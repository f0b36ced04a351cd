/*
 * Keeps process-wide login state in static fields: a first-login flag, a login screen
 * initialization flag, the web service table, and the logged-on, configuration and back-door URLs.
 * Any code can read or replace these values. The two URL setters that call
 * LoginController.UseSSLInRIS store whatever UtilMethods.checkAndReplaceToSSLIsInUse returns.
 */
using Velneto.RISr2.Datastore.WebReference.Workstation;
using Velneto.RISr2.Lib.util;
using Velneto.RISr2.velvoNor.Login;

namespace Velneto.RISr2.velvoNor.Utils
{
    public static class FirstTimeLoginInfo
    {
        /// <summary>
        /// Starts true, and only code outside this class clears it.
        /// </summary>
        static bool mFirstTimeLogin = true;
        static bool mDidIInitializeLoginScreen = false;
        /// <summary>
        /// Starts as an empty table, so readers get an empty table rather than null until one is
        /// assigned.
        /// </summary>
        static WEBSERVICEDataTable mWebServiceList = new WEBSERVICEDataTable();
        private static string mLoggedOnURL;
        private static string mLoggedOnURLName;
        private static string mConfigurationURL;
        private static string mBackDoorURL;

        public static bool FirstTimeLogin
        {
            get { return mFirstTimeLogin; }
            set { mFirstTimeLogin = value; }
        }

        public static string LoggedOnURL
        {
            get { return mLoggedOnURL; }
            set { mLoggedOnURL = value; }
        }

        public static string LoggedOnURLName
        {
            get { return mLoggedOnURLName; }
            set { mLoggedOnURLName = value; }
        }

        public static bool DidIInitializeLoginScreen
        {
            get { return mDidIInitializeLoginScreen; }
            set { mDidIInitializeLoginScreen = value; }
        }

        public static string ConfigurationURL
        {
            get { return mConfigurationURL;  }
            set
            {
                // The SSL decision is taken from the assigned URL itself. The value read back can
                // therefore differ from the value that was set.
                bool isSSLInUse = LoginController.UseSSLInRIS(value);
                mConfigurationURL = UtilMethods.checkAndReplaceToSSLIsInUse(isSSLInUse, value);
            }
        }


        public static WEBSERVICEDataTable WebServiceList
        {
            get { return mWebServiceList; }
            set { mWebServiceList = value; }
        }

        public static string BackDoorURL
        {
            get { return mBackDoorURL; }
            set
            {
                bool isSSLInUse = LoginController.UseSSLInRIS(value);
                mBackDoorURL = UtilMethods.checkAndReplaceToSSLIsInUse(isSSLInUse, value);
            }
        }
    }
}
