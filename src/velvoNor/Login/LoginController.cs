/*
 * Drives the login dialog. It reads the user ID, password, domain and web server from the view,
 * points the data store and the related HTTP proxies at the chosen server, and authenticates
 * against the authentication server. After that, it runs the data-store logon and lookup loading
 * on a background task. While that task runs, the UI thread keeps pumping messages, so the task's
 * mView.Invoke calls for view updates, error dialogs and the final credential bookkeeping can
 * execute. When a different user logs in over an active session, open forms are closed first, and
 * the previous credentials are kept so they can be restored if the new login fails. Login state,
 * user details and credentials are shared through the UserContext and RISDataStore singletons.
 */
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabControl;
using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.Lib.util;
using Velneto.RISr2.velvoNor.ControlIntercept;
using Velneto.RISr2.velvoNor.Controls;
using Velneto.RISr2.velvoNor.Utils;
using Velneto.RISr2.r2Lib.util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using System.Xml.Serialization;


namespace Velneto.RISr2.velvoNor.Login
{
    /// <summary>
    /// Controller for a single LoginView. The constructor already writes into the view's user ID
    /// and compression controls, so those controls must exist before it is created.
    /// </summary>
    public class LoginController : ILoginController
    {
        private string mOriginalText;

        private int mTotalWebServersInRegistry;

        /// <summary>
        /// The view whose controls are read and whose cursor, focus and DialogResult are set. The
        /// background login task reaches it only through Invoke.
        /// </summary>
        private LoginView mView;

        public delegate void LoginSuccededDelegate();
        /// <summary>
        /// Raised from OnLogin on the background task, after the authentication server accepted the
        /// user but before the data-store logon. Handlers therefore run off the UI thread and
        /// cannot assume the logon itself succeeded.
        /// </summary>
        public event LoginSuccededDelegate LoginSucceded;
        /// <summary>
        /// Starts true and is cleared when a logged-in user turns out to have no user group. While
        /// it is false, the next login skips the log-out warning for the current user.
        /// </summary>
        private bool UserHasGroups = true;
        /// <summary>
        /// Snapshot of the data-store and user credentials taken at the start of OnLogin.
        /// performLoginEnd puts these back if the new login does not end in LoginState.Successful.
        /// </summary>
        private ICredentials mPreviousDataStoreCredential;
        private NetworkCredential mPreviousNetworkCredential;

        public LoginController(LoginView aView)
        {
            mView = aView;
			loadLoginInfo();           
        }

        /// <summary>
        /// Convenience overload that logs in with decompression turned off.
        /// </summary>
        public void LoginClick(string sUserID, string sPassword, string sWebService, string sDomainLDAP)
        {
            LoginClick(sUserID, sPassword, sWebService, sDomainLDAP, false);
        }
        public void LoginClick(string sUserID, string sPassword, string sWebService, string sDomainLDAP, bool compression)
        {
            bool currentlySwitchingBetweenDifferentUsers = false;
            // Asks before logging out only when a user is logged in, had user groups and a
            // different ID is entered. The comparison ignores case, so typing "JSMITH" while
            // "jsmith" is logged in does not count as a switch.
            if (UserContext.getInstance().userDetail != null
                && sUserID.ToUpper() != UserContext.getInstance().userIDOriginalCase.ToUpper()
                && UserContext.getInstance().IsUserLoggedIn
                && UserHasGroups
                )
            {
                string message = GUIIntercept.ApplyTranslation("The following user will be logged out: {0}.  Any unsaved changes will be lost.");
                // Button2 (Cancel) is the default button, so pressing Enter keeps the current user
                // logged in.
                if (MessageBoxCS.Show(string.Format(message, UserContext.getInstance().FullName), "Vue RIS", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2, false) == DialogResult.Cancel)
                {
                    // Cancelling closes the dialog with Cancel and marks the attempt Aborted; no
                    // server is contacted.
                    mView.DialogResult = DialogResult.Cancel;
                    UserContext.getInstance().LoginState = LoginState.Aborted;
                    return;
                }
                currentlySwitchingBetweenDifferentUsers = true;
                // Closes the current user's open forms before any network call, so a later failure
                // still leaves those forms closed.
                mView.Invoke((Action)(() => performLoginPreperations(currentlySwitchingBetweenDifferentUsers)));
            }

            mView.Cursor = Cursors.WaitCursor;
            // Lets the wait cursor repaint before the calls below block the UI thread.
            Application.DoEvents();

            // we have to set the connection URL here (since we might be changing it by another login )
            if (!setMyConnectionURL(sWebService))
            {
                // setMyConnectionURL has already shown its own message when it returns false, so
                // only the cursor is reset here.
                mView.Cursor = Cursors.Default;
                return;
            }

            var loginStatus = new AuthServer.Proxy.LoginStatus(false, -1, "");
            // Must follow setMyConnectionURL, which configures the authentication server's base
            // URL. Running doLogin on the thread pool and waiting synchronously blocks the UI
            // until the server answers.
            Task.Run(async () => loginStatus = await AuthServer.Proxy.AuthServerProxy.Instance.doLogin(sUserID, sPassword, sDomainLDAP)).Wait();
            

            if (!loginStatus.LoginSuccessful)
            {
                // A rejected login is reported on the UI thread without ever starting OnLogin, so
                // no data-store credentials are replaced.
                handleFailureLogin(new Exception(loginStatus.ErrorDescription));
            }
            else
            {
                var loginTask = new Task(() => OnLogin(sUserID, sPassword, sWebService, sDomainLDAP, compression, currentlySwitchingBetweenDifferentUsers));
                loginTask.Start();
                // Loops while the task is waiting to start or still running. Application.DoEvents
                // lets the UI thread service the Invoke calls made from OnLogin, which would
                // otherwise wait forever on the blocked UI thread.
                while (!(loginTask.Status != TaskStatus.WaitingForActivation && loginTask.Status != TaskStatus.WaitingToRun) || loginTask.Status == TaskStatus.Running)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
            }
        }

        /// <summary>
        /// True when the logged-in user has at least one entry in USER_X_USER_GROUP. It needs
        /// userDetail to be set, so it is called only after the logon has stored the user.
        /// </summary>
        private bool CheckForUserGroups()
        {
            var user = UserContext.getInstance().userDetail;
            if (user.USER_X_USER_GROUP.Count == 0)
                return false;
            return true;
        }
        /// <summary>
        /// Runs on a background task and performs the data-store side of the login. Any exception,
        /// including the explicit "No User Group" one, ends in handleFailureLogin. performLoginEnd
        /// always runs afterwards on the UI thread.
        /// </summary>
        private void OnLogin(string sUserID, string sPassword, string sWebService, string sDomainLDAP, bool compression, bool currentlySwitchingBetweenDifferentUsers)
        {
            // Captured before the credentials are replaced below, so performLoginEnd can restore
            // the previous session if this login fails.
            mPreviousDataStoreCredential = RISDataStore.getInstance().Credentials;
            mPreviousNetworkCredential = UserContext.getInstance().networkCredentials;

            if (LoginSucceded!=null)
                LoginSucceded();
            string sEncryptedPassword = "";
            NetworkCredential newUserNetworkCredentials = null;
            CredentialCache credentialCache = null; ;
            // With no domain (empty, "NONE" or null), the password sent to the data store is
            // derived from user ID and password by PasswordGenerator. With a domain, the plain
            // password is sent together with the domain.
            if (((sDomainLDAP == "") || (sDomainLDAP == "NONE")) || sDomainLDAP == null)
            {
                sEncryptedPassword = PasswordGenerator.GeneratePassword(sUserID, sPassword);
                newUserNetworkCredentials = new NetworkCredential(sUserID, sEncryptedPassword);
            }
            else
            {
                newUserNetworkCredentials = new NetworkCredential(sUserID, sPassword, sDomainLDAP);
            }
            credentialCache = new CredentialCache();
            // The credentials are registered only for the data store's URL and the Basic scheme,
            // so other hosts do not receive them.
            credentialCache.Add(new Uri(RISDataStore.getInstance().Url), "Basic", newUserNetworkCredentials);
            RISDataStore.getInstance().Credentials = credentialCache;

            try
            {
                // Detaching first means a repeated login adds the exit handler only once at the
                // attach below. Removing a handler that is not attached does nothing.
                Application.ApplicationExit -= new EventHandler(Application_ApplicationExit);

                ServiceWse.mServerTimeZoneInfo = TimeZoneInfo.FromSerializedString(RISDataStore.getInstance().getTimeZone());
                // The server time zone must be deserialized before this comparison runs. The
                // comparison is marshalled to the UI thread.
                mView.Invoke((Action)(() => ServiceWse.IsClientAndServerInTheSameTimeZoneWithRetry()));

                // The first call made with the new credentials; an authentication failure here
                // goes to the catch below.
                ApplicationUser user = RISDataStore.getInstance().logon();
                RISDataStore.getInstance().getLookupTableControl(true);

                // Loaded synchronously before the user context is filled in, so these tables are
                // present before the login completes.
                string[] listOfFirstBasicLookups = new string[]
                {
                    "Plugin",
                    "ResourceRole",
                    "OrganizationStructure",
                    "UserGroup",
                    "AuthAssignment",
                    "AuthItem",
                    "AuthLevel",
                    "ModalityDuration",
                    "Holiday",
                    "Language",
                    "RPCodes",
                    "SPSCodes",
                    "ProcedureCodes",
                    "ModalityScheduleGroup",
                    "ScheduleTemplate",
                    "ResourceSchedule",
                    "ResourceAvailableException",
                    "AvailabilityIndicator",
                    "ProcedurePlan",
                    "Modality",
                };

                // Loaded on a separate background task that does not block the login.
                string[] secondListOfBasicLookups = new string[]
                {
                    "GuiScreenDetail",
                    "PersonResource",
                    "IndicatorSet",
                    "WorklistSpec",
                    "GUITheme",
                    "ConfigurationFileList",
                    "StatusRule",
                    "Status",
                    "TraceLevel",
                    "TraceEvent",
                    "ExpressionEditor",
                    "ProtocolTable",
                    "ADDRESSUSAGE",
                    "GENDER",
                    "YESNO",
                    "BIRADS",
                    "WorklistFlag",
                    "WorklistRowColour",
                    "ConfigurationDetail",
                    "TablesExtensionsMetaData",
                    "StudySeries",
                };
                                
                EncryptedDataStore.SuppressReadLog = false;
                // Tells the view the logon succeeded before the lookups load and before the
                // user-group check below, which can still turn the login into a failure.
                mView.Invoke((Action)(() => mView.UserLoginSuccessful()));

                try
                {
                    // A failure here is only logged; the login continues without these tables.
                    RISDataStore.getInstance().GetLookupTables(listOfFirstBasicLookups);
                }
                catch (Exception ex)
                {
                    r2Lib.util.VSDebug.WriteLine("Exception occourd on GetLookupTables (first - sync): \n" + ex.ToString());
                }

                // Fire-and-forget: any exception is swallowed, and nothing waits for this task.
                new Task(() => { try { RISDataStore.getInstance().GetLookupTables(secondListOfBasicLookups); } catch { } } ).Start();

                // Overwrites the shared singleton's user fields, including the plain-text
                // password, for the new user.
                UserContext newUserContext = UserContext.getInstance();
                newUserContext.DomainOriginalCase = sDomainLDAP;
                newUserContext.userIDOriginalCase = sUserID;
                newUserContext.userDetail = user;
                newUserContext.PlainTextPassword = sPassword;
                UserPreferenceContainer.getInstance(user);
                // The state is set to Successful before the user-group check, which can set it
                // back to Failed.
                UserContext.getInstance().LoginState = LoginState.Successful;
                // From here on, closing the application logs this session off.
                Application.ApplicationExit += new EventHandler(Application_ApplicationExit);
                // Closes the dialog with OK; the group check below can replace this with Retry.
                mView.Invoke((Action)(() => mView.DialogResult = DialogResult.OK));

                // Applied only after a successful logon, so a failed attempt keeps the previous
                // decompression setting.
                if (compression)
                {
                    RISDataStore.getInstance().EnableDecompression = true;
                }
                else
                {
                    RISDataStore.getInstance().EnableDecompression = false;
                }
                Prefetch();                
                // A user without groups counts as a failed login. The state goes back to Failed,
                // the exit handler is detached, the dialog result becomes Retry, and the thrown
                // message is matched by handleFailureLogin to show the user-group dialog.
                if (!CheckForUserGroups())
                {
                    UserContext.getInstance().LoginState = LoginState.Failed;
                    Application.ApplicationExit -= new EventHandler(Application_ApplicationExit);
                    mView.Invoke((Action)(() => mView.DialogResult = DialogResult.Retry));
                    UserHasGroups = false;
                    throw new Exception("No User Group");
                }
                UserHasGroups = true;
                
                mView.Invoke((Action)(() => mView.Cursor = Cursors.Default));
            }
            catch (Exception ex)
            {
                // Error dialogs must be shown on the UI thread, so the handler is marshalled
                // there.
                mView.Invoke((Action)(() => handleFailureLogin(ex)));
            }
            finally
            {
                // Runs after both success and failure, so credential restore and cursor reset
                // always happen.
                mView.Invoke((Action)(() => performLoginEnd(newUserNetworkCredentials, currentlySwitchingBetweenDifferentUsers)));
            }

        }

        /// <summary>
        /// Reads the form's inputs and hands them to the full overload, including the compression
        /// checkbox.
        /// </summary>
        public void LoginClick()
        {
            mView.Cursor = Cursors.WaitCursor;
            string sUser = mView.txtUserID.Text;
            string sPassword = mView.txtPassword.Text;
            // SelectedValue can be null. OnLogin treats null the same as "" or "NONE", meaning no
            // domain.
            string sDomain = (string)mView.cboDomainLDAP.SelectedValue;
            
            string wsurl = null;
            // The server comes from whichever web-server control is visible: the combo box or the
            // free-text box.
            if (mView.cboWebServers.Visible)
            {
                wsurl = mView.cboWebServers.Text;
            }
            else
            {
                wsurl = mView.txtWebServer.Text;
            }

            LoginClick(sUser, sPassword, wsurl, sDomain, mView.chkCompression.Checked);
        }
        /// <summary>
        /// Logs off only while credentials are set and clears them afterwards, so a second call
        /// does nothing.
        /// </summary>
        private static void Application_ApplicationExit(object sender, EventArgs e)
        {
            if (RISDataStore.getInstance().Credentials != null)
            {
                RISDataStore.getInstance().logoffAsync();
                RISDataStore.getInstance().Credentials = null;
            }
        }
        private void Prefetch()
        {
        }

        private void DoPrefetch()
        {
        }
		/// <summary>
		/// Validates the chosen URL, decides between http and https, and configures the data store
		/// and the three service proxies. Returns false, after showing a message, when the scheme
		/// is neither http nor https; LoginClick then stops.
		/// </summary>
		private bool setMyConnectionURL(string selectedURL)
        {
            // check selectedURL to make sure it has HTTP or HTTPS at the front
            UriBuilder selectedURLBuilder = new UriBuilder(selectedURL);
            if (selectedURLBuilder.Scheme == "https" || selectedURLBuilder.Scheme == "http")
            {
                // Asks the server whether SSL should be used.
                // UtilMethods.checkAndReplaceToSSLIsInUse applies that answer, and its result
                // becomes the URL used from here on.
                bool useSSL = UseSSLInRIS(selectedURL);
                selectedURL = UtilMethods.checkAndReplaceToSSLIsInUse(useSSL, selectedURL);

                // Sets the data store URL that OnLogin later uses as the key for its credential
                // cache.
                RISDataStore.getInstance().Configure(selectedURL);

                if (selectedURL.ToUpper().Contains("/WS/SERVICE.ASMX")) {
                  
                    string baseURL = selectedURL.Substring(0,selectedURL.ToUpper().IndexOf("/WS/SERVICE.ASMX"));
                    CentralManagement.Proxy.CentralManagementHttpClientProxy.Configure(baseURL + "/EnterpriseManagerWS/");
                    RisServices.Proxy.RisServicesHttpClientProxy.Configure(baseURL + "/RisServicesWS/");
                    AuthServer.Proxy.AuthServerProxy.Instance.Configure($"{baseURL}/AuthenticationServer/");
                }
                return true;
            }
            else
            {
                // A new TopMost form as owner keeps the message above other windows. Every dialog
                // in this file uses the same pattern.
                MessageBox.Show(new System.Windows.Forms.Form { TopMost = true },"Your workstation has not been properly configured with a valid URL.  Please select an alternate web server, on contact your support centre.");
                return false;
            }
        }

        /// <summary>
        /// Focuses the first empty field: user ID, then password; when both are filled, the login
        /// button.
        /// </summary>
        public void LoginView_Activated()
        {
            if (mView.txtUserID.Text == "")
                mView.txtUserID.Focus();
            else if (mView.txtPassword.Text == "")
                mView.txtPassword.Focus();
            else
                mView.btn_Login.Focus();
        }

        /// <summary>
        /// Pre-fills the last used login ID and compression setting from the registry.
        /// </summary>
        private void loadLoginInfo()
        {
            mView.txtUserID.Text = RegistryUtils.getLoginIDFromRegistry();
            mView.chkCompression.Checked = RegistryUtils.getLastUsedCompressionSetting();
        }

        public void cboWebServers_KeyUp()
        {
        }

        

        /// <summary>
        /// Calls the UseSSLForRIS web method over both https and http and returns the server's
        /// answer. If no answer arrives or anything throws, it returns whether the given URL itself
        /// starts with https.
        /// </summary>
        public static bool UseSSLInRIS(string wsUrl)
        {
            bool useSSL = false;
            try
            {
                string httpWebServiceURL = wsUrl;
                if (httpWebServiceURL.ToLower().Contains("https"))
                {
                    httpWebServiceURL = Regex.Replace(httpWebServiceURL, "https", "http", RegexOptions.IgnoreCase);
                }
                string httpsWebServiceURL = Regex.Replace(httpWebServiceURL, "http", "https", RegexOptions.IgnoreCase);
                // Leading spaces are ignored and case does not matter. This value is also the
                // result used when no server answers.
                bool httpsRequested = wsUrl.TrimStart().StartsWith("https", StringComparison.OrdinalIgnoreCase);
                useSSL = httpsRequested;

                // Both requests start at once; each wait below is capped at 15 seconds.
                Task<System.IO.Stream> httpPostTask = postRequestToWebservice(httpWebServiceURL
                                                     , "UseSSLForRIS"
                                                     , 15000);
                Task<System.IO.Stream> httpsPostTask = postRequestToWebservice(httpsWebServiceURL
                                                     , "UseSSLForRIS"
                                                     , 15000);
                Dictionary<string, Exception> exDictionary = new Dictionary<string, Exception>();

                // the answer received over HTTPS takes precedence; the plain HTTP answer is only used when HTTPS is unreachable
                Task<System.IO.Stream> resultTask = null;
                string url = null;
                // A faulted task makes Wait throw AggregateException. It is swallowed because the
                // task status is checked next.
                try { httpsPostTask.Wait(15000); } catch (AggregateException) { }
                if (httpsPostTask.Status == TaskStatus.RanToCompletion)
                {
                    resultTask = httpsPostTask;
                    url = httpsWebServiceURL;
                }
                else
                {
                    // The task's exception is null when it simply had not finished within the
                    // wait, so a TimeoutException is recorded instead.
                    exDictionary.Add(httpsWebServiceURL, (Exception)httpsPostTask.Exception ?? new TimeoutException());
                    // When https was asked for explicitly, there is no fallback to plain http.
                    if (!httpsRequested)
                    {
                        // This second wait can add up to another 15 seconds, so the UI can block
                        // for about 30 seconds in total.
                        try { httpPostTask.Wait(15000); } catch (AggregateException) { }
                        if (httpPostTask.Status == TaskStatus.RanToCompletion)
                        {
                            resultTask = httpPostTask;
                            url = httpWebServiceURL;
                        }
                        else
                        {
                            exDictionary.Add(httpWebServiceURL, (Exception)httpPostTask.Exception ?? new TimeoutException());
                        }
                    }
                }
                if (resultTask != null)
                {
                    Velneto.RISr2.Lib.LogWriter.LogManager.GetCachedLogger("SSL").Info("URL to be used for checking SSL: " + url);

                    XmlSerializer serializer = new XmlSerializer(typeof(bool), "http://Velneto.RISr2.WebServices/");
                    // The response body is an XML-serialized bool in the web-service namespace. A
                    // deserialization error ends in the outer catch and keeps the default.
                    useSSL = (bool)serializer.Deserialize(resultTask.Result);
                    Velneto.RISr2.Lib.LogWriter.LogManager.GetCachedLogger("SSL").Info("Using SSL: " + useSSL);
                }
                else
                {
                    //url checks failed - log it
                    foreach (KeyValuePair<string, Exception> pair in exDictionary)
                    {
                        // Logs every URL that was tried together with why it failed.
                        Velneto.RISr2.Lib.LogWriter.LogManager.GetCachedLogger("SSL").Info("URL to be used for checking SSL: " + pair.Key);
                        Velneto.RISr2.Lib.LogWriter.LogManager.GetCachedLogger("SSL").Error("UseSSLInRIS failed: " + pair.Value.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                // Any unexpected error is only logged, and the scheme-based default is returned.
                Velneto.RISr2.Lib.LogWriter.LogManager.GetCachedLogger("SSL").Error("UseSSLInRIS failed: " + ex.ToString());
            }
            return useSSL;
        }


        /// <summary>
        /// POSTs an empty form body to webServiceURL/webMethodName without credentials and returns
        /// the open response stream for the caller to read. Failures propagate through the returned
        /// task.
        /// </summary>
        private static async Task<System.IO.Stream> postRequestToWebservice(string webServiceURL, string webMethodName, int timeout = -1)
        {
            try
            {
                string PostCommand = "";
                string url = webServiceURL + "/" + webMethodName;

                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Credentials = null;
                // The default of -1 leaves the request's own timeout unchanged.
                if (timeout > -1)
                {
                    request.Timeout = timeout;
                }
                request.ProtocolVersion = HttpVersion.Version11;
                request.Method = "POST";
                request.UserAgent = "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 5.1; Trident/4.0; .NET CLR 2.0.50727; .NET CLR 3.0.04506.648; .NET CLR 3.5.21022; .NET CLR 3.0.4506.2152; .NET CLR 3.5.30729; .NET CLR 1.1.4322; InfoPath.1)";

                // The command is empty, so the body and Content-Length are zero bytes.
                byte[] postBytes = System.Text.Encoding.UTF8.GetBytes(System.Web.HttpUtility.UrlPathEncode(PostCommand));
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = postBytes.Length;
                // ConfigureAwait(false) lets the rest of the method resume on the thread pool
                // instead of the UI thread, which may be blocked in UseSSLInRIS's Wait.
                System.IO.Stream requestStream = await request.GetRequestStreamAsync().ConfigureAwait(false);
                await requestStream.WriteAsync(postBytes, 0, postBytes.Length);
                requestStream.Close();
                System.Net.WebResponse response = await request.GetResponseAsync().ConfigureAwait(false);
                // The stream is not closed here; its caller deserializes from it.
                return (response as System.Net.HttpWebResponse).GetResponseStream();


                
            }
            catch
            {
                throw;
            }
        }

        public void AddWebServer()
        {
        }

        public void cboWebServers_KeyDown(KeyEventArgs e)
        {
        }

        public void compressionCheck()
        {
        }

        /// <summary>
        /// Marks the login Failed, resets the cursor, closes child windows and picks one message
        /// from the exception text.
        /// </summary>
        private void handleFailureLogin(Exception ex)
        {
            ICredentials oldDataStoreCredential = RISDataStore.getInstance().Credentials;
            UserContext.getInstance().LoginState = LoginState.Failed;

            // Used only when no earlier text match applies, to read non-standard HTTP status
            // codes.
            WebException wex = ex as WebException;
            mView.Cursor = Cursors.Default;
            mView.CloseChildWindows();

            // While a previous user's details and data-store credentials are still present,
            // dirtyLogin is reset to false.
            if (oldDataStoreCredential != null && UserContext.getInstance().userDetail != null)
            {
                RISDataStore.getInstance().Credentials = oldDataStoreCredential;
                UserContext.getInstance().dirtyLogin = false;
            }

            // Branches are substring tests tried in order, and the first match wins. For example,
            // "The remote server returned an error: (503) Server Unavailable." matches none of the
            // earlier codes and shows the 503 text, so adding or reordering branches can change
            // which message appears.
            if (ex.Message.Contains("There is an error in XML document (1, 1943)"))
            {
                MessageBox.Show(new System.Windows.Forms.Form { TopMost = true }, "The web server has indicated there is an error in the returned XML document.\nThis could be an indication that your application is not properly synchronized with the web services.\nPlease contact your system administrator for support.", "Login Error");
            }
            else if (ex.Message.Contains("ORA-16000"))
            {
                MessageBox.Show(new System.Windows.Forms.Form { TopMost = true },"Login failed.  Database open for read-only access.  (ORA-16000)", "Login Error");
                // For read-only database, 400 and 401 failures the password is cleared and focused
                // for re-entry.
                mView.txtPassword.Text = string.Empty;
                mView.txtPassword.Focus();
            }
            else if (ex.Message.Contains("400"))
            {
                MessageBox.Show(new System.Windows.Forms.Form { TopMost = true },"Login failed.", "Login Error");
                mView.txtPassword.Text = string.Empty;
                mView.txtPassword.Focus();
            }
            else if (ex.Message.Contains("401"))
            {
                MessageBox.Show(new System.Windows.Forms.Form { TopMost = true },"Login failed.  Please check your username and password.  (401)", "Login Error");
                mView.txtPassword.Text = string.Empty;
                mView.txtPassword.Focus();
            }
            else if (ex.Message.Contains("402"))
            {
                MessageBox.Show(new System.Windows.Forms.Form { TopMost = true },"Login failed.  Please check your username and password.  (401)", "Login Error");
            }
            else if (ex.Message.Contains("No User Group"))
            {
                MessageBox.Show(new System.Windows.Forms.Form { TopMost = true },"Your account has not been properly configured. There is no User Group defined for your Login ID. Please check with your system administrator", "No User Group defined", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else if (ex.Message.Contains("403"))
            {
                MessageBox.Show(new System.Windows.Forms.Form { TopMost = true },"Login failed.  Please check your username and password.   (403 Forbidden)", "Login Error");
            }
            else if (ex.Message.Contains("404"))
            {
                MessageBox.Show(new System.Windows.Forms.Form { TopMost = true },"The web server you selected is not responding.  \n Please try an alternate server or notify your system administrator. \n (404 Not found)", "Login Error");
            }
            else if (ex.Message.Contains("405"))
            {
                MessageBox.Show(new System.Windows.Forms.Form { TopMost = true },"The web server you selected is not responding.  \n Please try an alternate server or notify your system administrator. \n (405 Method Not Allowed)", "Login Error");
            }
            else if (ex.Message.Contains("406"))
            {
                MessageBox.Show(new System.Windows.Forms.Form { TopMost = true },"The web server you selected is not responding.  \n Please try an alternate server or notify your system administrator. \n (406 Not Acceptable)", "Login Error");
            }
            else if (ex.Message.Contains("407"))
            {
                MessageBox.Show(new System.Windows.Forms.Form { TopMost = true },"The web server you selected is not responding.  \n Please try an alternate server or notify your system administrator. \n (407 Proxy Authentication Required)", "Login Error");
            }
            else if (ex.Message.Contains("408"))
            {
                MessageBox.Show(new System.Windows.Forms.Form { TopMost = true },"The web server you selected is not responding.  \n Please try an alternate server or notify your system administrator. \n (408 Request Timeout)", "Login Error");
            }
            else if (ex.Message.Contains("409"))
            {
                MessageBox.Show(new System.Windows.Forms.Form { TopMost = true },"The web server you selected is not responding.  \n Please try an alternate server or notify your system administrator. \n (409 Conflict)", "Login Error");
            }
            else if (ex.Message.Contains("410"))
            {
                MessageBox.Show(new System.Windows.Forms.Form { TopMost = true },"The web server you selected is not responding.  \n Please try an alternate server or notify your system administrator. \n (410 Gone)", "Login Error");
            }
            else if (ex.Message.Contains("411"))
            {
                MessageBox.Show(new System.Windows.Forms.Form { TopMost = true },"The web server you selected is not responding.  \n Please try an alternate server or notify your system administrator. \n (411 Length Required)", "Login Error");
            }
            else if (ex.Message.Contains("412"))
            {
                MessageBox.Show(new System.Windows.Forms.Form { TopMost = true },"The web server you selected is not responding.  \n Please try an alternate server or notify your system administrator. \n (412 Precondition Failed)", "Login Error");
            }
            else if (ex.Message.Contains("413"))
            {
                MessageBox.Show(new System.Windows.Forms.Form { TopMost = true },"The web server you selected is not responding.  \n Please try an alternate server or notify your system administrator. \n (413 Request Entity Too Large)", "Login Error");
            }
            else if (ex.Message.Contains("414"))
            {
                MessageBox.Show(new System.Windows.Forms.Form { TopMost = true },"The web server you selected is not responding.  \n Please try an alternate server or notify your system administrator. \n (414 Request-URI Too Long)", "Login Error");
            }
            else if (ex.Message.Contains("415"))
            {
                MessageBox.Show(new System.Windows.Forms.Form { TopMost = true },"The web server you selected is not responding.  \n Please try an alternate server or notify your system administrator. \n (415 Unsupported Media Type)", "Login Error");
            }
            else if (ex.Message.Contains("416"))
            {
                MessageBox.Show(new System.Windows.Forms.Form { TopMost = true },"The web server you selected is not responding.  \n Please try an alternate server or notify your system administrator. \n (416 Requested Range Not Satisfiable)", "Login Error");
            }
            else if (ex.Message.Contains("417"))
            {
                MessageBox.Show(new System.Windows.Forms.Form { TopMost = true },"The web server you selected is not responding.  \n Please try an alternate server or notify your system administrator. \n (417 Expectation Failed)", "Login Error");
            }
            else if (ex.Message.Contains("444"))
            {
                MessageBox.Show(new System.Windows.Forms.Form { TopMost = true },"The LDAP server you selected is not responding.  \n Please try an alternate server or notify your system administrator. \n (444 LDAP Server Down)", "Login Error");
            }
            else if (ex.Message.Contains("445"))
            {
                MessageBox.Show(new System.Windows.Forms.Form { TopMost = true },"There was an unspecified error with the LDAP server.  \n Please try an alternate server or notify your system administrator. \n (445 Unspecified LDAP Error)", "Login Error");
            }
            else if (ex.Message.Contains("500"))
            {
                MessageBox.Show(new System.Windows.Forms.Form { TopMost = true },"The requested server is currently unavailable.  \n (500 Internal Server Error)", "Login Error");
            }
            else if (ex.Message.Contains("501"))
            {
                MessageBox.Show(new System.Windows.Forms.Form { TopMost = true },"The requested server is currently unavailable.  \n (501 Not Implemented)", "Login Error");
            }
            else if (ex.Message.Contains("502"))
            {
                MessageBox.Show(new System.Windows.Forms.Form { TopMost = true },"The requested server is currently unavailable.  \n (502 Bad Gateway)", "Login Error");
            }
            else if (ex.Message.Contains("503"))
            {
                MessageBox.Show(new System.Windows.Forms.Form { TopMost = true },"The requested server is currently unavailable.  \n (503 Service Unavailable)", "Login Error");
            }
            else if (ex.Message.Contains("504"))
            {
                MessageBox.Show(new System.Windows.Forms.Form { TopMost = true },"The requested server is currently unavailable.  \n (504 Gateway Timeout)", "Login Error");
            }
            else if (ex.Message.Contains("505"))
            {
                MessageBox.Show(new System.Windows.Forms.Form { TopMost = true },"The requested server is currently unavailable.  \n (505 HTTP Version Not Supported)", "Login Error");
            }
            else if (ex.Message.Contains("Login failed due to an internal server error."))
            {
                MessageBox.Show(new System.Windows.Forms.Form { TopMost = true },ex.Message + " \nPlease try an alternate server or notify your system administrator.", "Login Error");
            }
            else if (wex != null && wex.Response is HttpWebResponse)
            {
                // Handles the custom status codes 601, 602 and 603. Any other status code that
                // reaches this branch shows no dialog.
                HttpWebResponse res = (HttpWebResponse)wex.Response;
                switch ((int)res.StatusCode)
                {
                    case 601:
                        MessageBox.Show(new System.Windows.Forms.Form { TopMost = true },"Password expired. Please call your administrator in order to change it.", "Login Error");
                        break;
                    case 602:
                        MessageBox.Show(new System.Windows.Forms.Form { TopMost = true }, "Your account has not been properly configured. There is no User Group defined for your Login ID. Please check with your system administrator.", "Login Error");
                        break;
                    case 603:
                        MessageBox.Show(new System.Windows.Forms.Form { TopMost = true }, "Your local client machine is not allowable for RIS. Please check with your system administrator.", "Login Error");
                        break;
                }
            }
            else
            {
                // Any other exception is shown through MessageBoxCS.ShowException.
                MessageBoxCS.ShowException(ex);
            }
        }
        #region private performLogoutPreperations
        /// <summary>
        /// Only when switching users: closes every FormCS form that belongs to the calling thread,
        /// closes the MDI children of the form named "RISShellView", and sets dirtyLogin.
        /// </summary>
        private void performLoginPreperations(bool currentlySwitchingBetweenDifferentUsers)
        {
            if (currentlySwitchingBetweenDifferentUsers)
            {
                Form activeShell = null;

                // Iterates over a copy, because closing a form removes it from
                // Application.OpenForms during the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f.Name == "RISShellView")
                    {
                        activeShell = f;
                    }
                    if (f is FormCS)
                    {
                        // Forms owned by another thread are left open, since Close may only be
                        // called on their own thread.
                        if (!f.InvokeRequired)
                        {
                            f.Enabled = true;   // under Mono a form that the modal login disabled ignores Close
                            f.Close();
                        }
                    }
                }

                // Set before the login outcome is known; handleFailureLogin can reset it.
                UserContext.getInstance().dirtyLogin = true;
                if (activeShell != null)
                {
                    // The shell itself stays open; only its child windows are closed.
                    foreach (Form f in activeShell.MdiChildren)
                    {
                        f.Close();
                    }
                }
            }
        }
        #endregion private performLogoutPreperations
        #region private performLoginEnd
        /// <summary>
        /// Decides which credentials stay active after OnLogin. A successful login keeps the new
        /// ones. A failed login with a saved previous session puts back both the saved network and
        /// data-store credentials. In every other case, including a first failed login, the new
        /// network credentials are stored.
        /// </summary>
        private void performLoginEnd(NetworkCredential newUserNetworkCredentials, bool currentlySwitchingBetweenDifferentUsers)
        {
            ICredentials oldDataStoreCredential = mPreviousDataStoreCredential;
            NetworkCredential oldCredential = mPreviousNetworkCredential;
            if (currentlySwitchingBetweenDifferentUsers && UserContext.getInstance().LoginState == LoginState.Successful)
            {
                UserContext.getInstance().networkCredentials = newUserNetworkCredentials;
            }
            else if (UserContext.getInstance().LoginState != LoginState.Successful && oldDataStoreCredential != null && oldCredential != null)
            {
                // Applies when, for example, user B's logon fails while user A's credentials were
                // saved: A's credentials become current again in both places.
                UserContext.getInstance().networkCredentials = oldCredential;
                RISDataStore.getInstance().Credentials = oldDataStoreCredential;
            }
            else
            {
                UserContext.getInstance().networkCredentials = newUserNetworkCredentials;
            }
            // Reached on every path out of OnLogin, so the wait cursor never stays on.
            mView.Cursor = Cursors.Default;
        }
        #endregion private performLoginEnd
    }
}
