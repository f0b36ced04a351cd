/*
 * Shows worklist indicators for DrFirst prescription and refill notifications, and opens a browser
 * dialog on the matching portal page when one is clicked. The constructor resolves the caller's
 * user group names to keys and requests the notification counts asynchronously. The completion
 * handler rebuilds the indicators only when the current group role key is one of those keys. A
 * click records the indicator's name in _drFirstNotificationKind and opens a modal form with a
 * blank browser. The form's Load handler requests the portal URL, and that request's completion
 * navigates the browser; after the dialog closes, counts are requested again so the indicators
 * refresh.
 */
using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.velvoNor.ControlIntercept;
using Velneto.RISr2.velvoNor.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using Velneto.RISr2.Logging;
using System.Drawing;
using Velneto.RISr2.velvoNor;

namespace Velneto.RISr2.velvoNor.WorkListIndicators
{
    public class DrFirstIndicatorPanel : FlowLayoutPanel, IDisposable
    {
        /// <summary>
        /// Lower-cased in the constructor and passed unchanged to every count and portal request.
        /// </summary>
        private string _userId = null;
        /// <summary>
        /// User group lookup table from the shared data store, searched once in
        /// parseUserGroupRoles.
        /// </summary>
        private UserGroup _wUserGroupDS = null;
        /// <summary>
        /// Compared as a string against _userGroupRolesKeys; set by the constructor and by
        /// refreshDrFirstIndicatorPanel.
        /// </summary>
        private string _currentGroupRoleKey = string.Empty;
        /// <summary>
        /// Dialog size, applied only when both width and height are positive; otherwise the form
        /// keeps its default size.
        /// </summary>
        private int _formWidth = 0;
        private int _formHeight = 0;

        /// <summary>
        /// USER_GROUP_KEY values, as strings, of the groups whose NAME appears in the constructor's
        /// userGroupRoles list.
        /// </summary>
        List<string> _userGroupRolesKeys = new List<string>();

        /// <summary>
        /// Name of the clicked indicator, "NumOfPrescriptions" or "numOfRenewalRequests", which
        /// picks the dialog title and the portal page requested, so these strings must match the
        /// indicator names exactly, case included.
        /// </summary>
        private string _drFirstNotificationKind = string.Empty;

        /// <summary>
        /// Form hosting the DrFirst pages
        /// </summary>

        System.Windows.Forms.Form _form = null;

        /// <summary>
        /// Create a webBrowser and navigate to the drFirst WebPage
        /// </summary>
        System.Windows.Forms.WebBrowser _webBrowser = null;
        public DrFirstIndicatorPanel(string userId,
                                      string userGroupRoles,
                                     string currentGroupRoleKey,
                                     int formWidth,
                                     int formHeight)
        {
            this._userId = userId.ToLower();// Should never be 'null'

            this.BackColor = Color.FromKnownColor(KnownColor.Control);

            _formWidth = formWidth;
            _formHeight = formHeight;

            // Create User Group Dataset from the master Data set.
            _wUserGroupDS = new UserGroup();
            // The fresh UserGroup only supplies its DataSetName to find the shared table, then is
            // replaced by the data store's instance.
            _wUserGroupDS = (UserGroup)RISDataStore.getInstance().getLookupTable(_wUserGroupDS.DataSetName);

            //Parse the userGroupRoles
            parseUserGroupRoles(userGroupRoles);

            this._currentGroupRoleKey = currentGroupRoleKey;

            Logger.Log(124832);

            // Starts the count request; the completion handler builds the indicators and stays
            // registered on the shared data store until Dispose.
            RISDataStore.getInstance().GetDrFirstNotificationsCountAsync(this._userId);
            RISDataStore.getInstance().GetDrFirstNotificationsCountCompleted +=
                                                          new GetDrFirstNotificationsCountCompletedEventHandler(DrFirstIndicatorPanel_GetDrFirstNotificationsCountCompleted);

        }

        /// <summary>
        /// Splits the names on commas without trimming, so "Radiology,Admin" yields both names but
        /// "Radiology, Admin" yields " Admin", which matches no NAME. Null or empty input leaves
        /// the list empty, so no key is added and no indicators will ever show.
        /// </summary>
        private void parseUserGroupRoles(string userGroupRoles)
        {
            List<string> userGroupRolesNames = new List<string>();

            if (userGroupRoles != null && userGroupRoles != string.Empty)
            {
                if (userGroupRoles.Contains(","))// Just in case it's not comma separated.
                {
                    userGroupRolesNames.AddRange(userGroupRoles.Split(',').ToList());
                }
                else
                {
                    userGroupRolesNames.Add(userGroupRoles);// Only one user group selected.
                }
            }

            // Every USER_GROUP row whose NAME is in the list adds its key; a name repeated in the
            // input adds nothing extra, but two rows sharing a NAME would both be added.
            foreach (UserGroup.USER_GROUPRow iRow in this._wUserGroupDS.USER_GROUP)
            {
                if (userGroupRolesNames.Contains(iRow.NAME))
                {
                    _userGroupRolesKeys.Add(iRow.USER_GROUP_KEY.ToString());
                }
            }
        }

        /// <summary>
        /// Runs for every completed count request on the shared data store, including those started
        /// by refresh and after the dialog closes. On error it only logs and leaves the current
        /// indicators in place.
        /// </summary>
        private void DrFirstIndicatorPanel_GetDrFirstNotificationsCountCompleted(object sender, GetDrFirstNotificationsCountCompletedEventArgs e)
        {
            Logger.Log(124833);

            if (e.Error != null)
            {
                Logger.Log(124842, e.Error.Message);
            }
            else
            {
                // Clearing happens before the role check, so when the current role is not one of
                // the user's group keys the panel ends up empty.
                this.Controls.Clear();

                if (_userGroupRolesKeys.Contains(this._currentGroupRoleKey))
                {
                    NotificationCount[] notificationsCounts = e.Result;

                    // The prescription total sums the counts of all rx_need_signing and rx_pending
                    // entries, e.g. counts 2 and 3 give 5; no such entries give 0.
                    decimal numOfPrescriptions = (decimal)notificationsCounts.Where(t => t.Type == "rx_need_signing"
                                                                                    ||
                                                                                    t.Type == "rx_pending").Sum(t => t.Count);
                    // SingleOrDefault throws if the result holds more than one refill entry; no
                    // entry gives null and so a count of 0.
                    NotificationCount refillCount = notificationsCounts.SingleOrDefault(t => t.Type == "refill");
                    decimal numOfRenewalRequests = refillCount != null ? (decimal)refillCount.Count : 0;

                    //   Show the relevant indicator for each notification kind.

                    string strDrFirstIndicatorTitle = string.Empty;
                    // Fixed range passed to each WorkListIndicator along with its default image
                    // and title.
                    decimal min = 0;
                    decimal max = 99999999;

                    // Converts the embedded resource images to byte arrays, the form in which
                    // WorkListIndicator takes them.
                    ImageConverter converter = new ImageConverter();

                    byte[] _numOfPrescriptionsIndicatorDefault =
                                   (byte[])converter.ConvertTo(Velneto.RISr2.velvoNor.Properties.Resources.GroupOfPillsEdit32, typeof(byte[]));

                    byte[] _numOfRenewalRequestsIndicatorDefault =
                                   (byte[])converter.ConvertTo(Velneto.RISr2.velvoNor.Properties.Resources.GroupOfPillsRefresh32, typeof(byte[]));

                    // An indicator is added only for a positive count, so a zero count leaves it
                    // out entirely.
                    if (numOfPrescriptions > 0)
                    {
                        strDrFirstIndicatorTitle = GUIIntercept.ApplyTranslation("num of Prescriptions: ") + numOfPrescriptions;

                        WorkListIndicator numOfPrescriptionsIndicator = new WorkListIndicator(string.Empty,
                                                                              string.Empty,
                                                                              min,
                                                                              max,
                                                                              _numOfPrescriptionsIndicatorDefault,
                                                                              strDrFirstIndicatorTitle);
                        // This Name becomes _drFirstNotificationKind on click and must match the
                        // switch in OpenPopUpDWWithURL and the checks in _form_Load.
                        numOfPrescriptionsIndicator.Name = "NumOfPrescriptions";
                        this.Controls.Add(numOfPrescriptionsIndicator);

                        numOfPrescriptionsIndicator.MouseClick += new MouseEventHandler(DrFirstIndicator_Clicked);
                    }

                    // The title is built before the count check but is used only when the renewal
                    // indicator is shown.
                    strDrFirstIndicatorTitle = GUIIntercept.ApplyTranslation("num of renewal requests: ") + numOfRenewalRequests;

                    if (numOfRenewalRequests > 0)
                    {
                        WorkListIndicator numOfRenewalRequestsIndicator = new WorkListIndicator(string.Empty,
                                                                              string.Empty,
                                                                             min,
                                                                             max,
                                                                              _numOfRenewalRequestsIndicatorDefault,
                                                                              strDrFirstIndicatorTitle);
                        numOfRenewalRequestsIndicator.Name = "numOfRenewalRequests";
                        this.Controls.Add(numOfRenewalRequestsIndicator);

                        numOfRenewalRequestsIndicator.MouseClick += new MouseEventHandler(DrFirstIndicator_Clicked);
                    }
                }
            }
        }

        /// <summary>
        /// Stores the new role key and re-requests counts; the already registered completion
        /// handler redraws the panel using this key.
        /// </summary>
        public void refreshDrFirstIndicatorPanel(string currentGroupRoleKey)
        {
            this._currentGroupRoleKey = currentGroupRoleKey;

            Logger.Log(124834);

            RISDataStore.getInstance().GetDrFirstNotificationsCountAsync(_userId);
        }
        /// <summary>
        /// Detaches the count handler so the shared data store no longer calls into a disposed
        /// panel.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                RISDataStore.getInstance().GetDrFirstNotificationsCountCompleted -=
                                                          new GetDrFirstNotificationsCountCompletedEventHandler(DrFirstIndicatorPanel_GetDrFirstNotificationsCountCompleted);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Component.Dispose() calls Dispose(true), so this also runs the detach in the override
        /// above.
        /// </summary>
        public void Dispose()
        {
            base.Dispose();
        }

        void DrFirstIndicator_Clicked(object sender,
                                        MouseEventArgs me)
        {
            // The URL stays empty, so the dialog opens on about:blank; the real portal URL is
            // requested in _form_Load and navigated to when it arrives.
            string webPageUrl = "";

            this._drFirstNotificationKind = ((WorkListIndicator)sender).Name;

            OpenPopUpDWWithURL(webPageUrl);
        }

        #region emulateEventHandling
        /// <summary>
        /// Completion of the portal page request made in _form_Load. It navigates the dialog's
        /// browser only if a URL came back and the form is still open; on success it detaches
        /// itself, so the next dialog's Load can register afresh.
        /// </summary>
        void DrFirstIndicatorPanel_GetDrFirstPortalWebPageCompleted(object sender, GetDrFirstPortalWebPageCompletedEventArgs e)
        {
            Logger.Log(124835);

            if (e.Error != null)
            {
                Logger.Log(124842, e.Error.Message);
            }
            else
            {
                string webPageUrl = e.Result;
                // if navigating to actual prescription we must make sure the form is not disposed by the time
                // we are calling navigate method
                if (webPageUrl != null && webPageUrl != string.Empty && !this._form.IsDisposed)
                {
                    this._webBrowser.Navigate(webPageUrl);
                }

                RISDataStore.getInstance().GetDrFirstPortalWebPageCompleted -=
                                                                  new GetDrFirstPortalWebPageCompletedEventHandler(DrFirstIndicatorPanel_GetDrFirstPortalWebPageCompleted);
            }
        }
        #endregion
        /// <summary>
        /// Builds a modal dialog holding a WebBrowser and a Close button and blocks until it is
        /// closed; afterwards it disposes the form and requests fresh counts.
        /// </summary>
        private void OpenPopUpDWWithURL(string webPageUrl)
        {
            // So open a toolwindow within the RIS MDI Container which houses the 
            //   Web DR first applet.

            _form = new System.Windows.Forms.Form();
            _form.Text = "Dr First";
            // Any other kind keeps the "Dr First" title set just above.
            switch (_drFirstNotificationKind)
            {
                case "NumOfPrescriptions":
                    _form.Text = GUIIntercept.ApplyTranslation("Pending Prescriptions");
                    break;
                case "numOfRenewalRequests":
                    _form.Text = GUIIntercept.ApplyTranslation("Refill Requests");
                    break;
            }
            _form.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            _form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;

            _webBrowser = new System.Windows.Forms.WebBrowser();

            if (webPageUrl == null || webPageUrl == string.Empty)
            {
                _webBrowser.Navigate("about:blank");
            }
            else
            {
                _webBrowser.Navigate(webPageUrl);
            }

            // Without positive stored sizes the form keeps the Windows Forms default size, which
            // the layout arithmetic below then uses.
            if (_formWidth > 0 && _formHeight > 0)
            {
                _form.Size = new System.Drawing.Size(_formWidth, _formHeight);
            }

            _webBrowser.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);

            System.Windows.Forms.Button closeBtn = new System.Windows.Forms.Button();
            closeBtn.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            // With DialogResult set, a click also closes the modal dialog even without the Click
            // handler.
            closeBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            // Places the 75x23 button 35 pixels from the right and 50 from the bottom of the
            // form's outer size; a 600x400 form puts it at (490, 327).
            closeBtn.Location = new System.Drawing.Point(_form.Size.Width - 35 - 75, _form.Size.Height - 50 - 23);
            closeBtn.Name = "closeBtn";
            closeBtn.Size = new System.Drawing.Size(75, 23);
            closeBtn.TabIndex = 1;
            closeBtn.Text = "Close";
            closeBtn.UseVisualStyleBackColor = true;
            closeBtn.BringToFront();
            closeBtn.Click += new EventHandler(closeBtn_Click);

            // The browser takes the width less 15 and the height less the button and 60 more, e.g.
            // a 600x400 form gives 585x317.
            _webBrowser.Size = new System.Drawing.Size(_form.Size.Width - 15, _form.Size.Height - closeBtn.Size.Height - 60);

            _form.Controls.Add(closeBtn);
            _form.Controls.Add(_webBrowser);

            // Load fires when ShowDialog first displays the form, and that is when the portal page
            // request is made.
            _form.Load += new EventHandler(_form_Load);

            // ShowDialog blocks here until the dialog closes; the form is disposed right after,
            // which the portal completion handler checks through IsDisposed.
            _form.ShowDialog();
            _form.Dispose();

            Logger.Log(124832);

            // Removing the count handler before adding it keeps a single registration, so one
            // completion does not rebuild the indicators twice.
            RISDataStore.getInstance().GetDrFirstNotificationsCountAsync(_userId);
            RISDataStore.getInstance().GetDrFirstNotificationsCountCompleted -=
                                                          new GetDrFirstNotificationsCountCompletedEventHandler(DrFirstIndicatorPanel_GetDrFirstNotificationsCountCompleted);
            RISDataStore.getInstance().GetDrFirstNotificationsCountCompleted +=
                                                          new GetDrFirstNotificationsCountCompletedEventHandler(DrFirstIndicatorPanel_GetDrFirstNotificationsCountCompleted);

        }

        private void closeBtn_Click(object sender, EventArgs e)
        {
            this._form.Close();

        }

        /// <summary>
        /// Requests the portal page matching the clicked indicator and attaches the handler that
        /// navigates the browser; any other kind requests nothing, and the browser stays on
        /// about:blank.
        /// </summary>
        private void _form_Load(object sender, EventArgs e)
        {
            if (_drFirstNotificationKind == "NumOfPrescriptions")
            {
                // load pending prescriptions page
                Logger.Log(124836);

                RISDataStore.getInstance().GetDrFirstPortalWebPageAsync(PortalWebPageTypes.PendingPrescriptions, this._userId);
                RISDataStore.getInstance().GetDrFirstPortalWebPageCompleted += new GetDrFirstPortalWebPageCompletedEventHandler(DrFirstIndicatorPanel_GetDrFirstPortalWebPageCompleted);
            }
            else if (_drFirstNotificationKind == "numOfRenewalRequests")
            {
                // load refill requests page
                Logger.Log(124837);

                RISDataStore.getInstance().GetDrFirstPortalWebPageAsync(PortalWebPageTypes.RefillRequests, this._userId);
                RISDataStore.getInstance().GetDrFirstPortalWebPageCompleted += new GetDrFirstPortalWebPageCompletedEventHandler(DrFirstIndicatorPanel_GetDrFirstPortalWebPageCompleted);
            }
        }
    }
}
