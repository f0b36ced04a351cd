/*
 * Decides which reporting features the current user, or a given person, gets, based on the
 * configuration flag UseExternalReporting. "Y" turns external reporting on for everyone and "P"
 * defers to a per-user preference; any other value leaves it off. SMEnabledSite and the
 * connect-on-load check return false for external reporting users and otherwise pass the matching
 * configuration flag through. Side-by-side reporting needs "P", the user's preference switched on,
 * and AllowSideBySideReporting set to "Y".
 */
using System;
using System.Collections.Generic;

using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.Lib;

namespace Velneto.RISr2.velvoNor.Utils
{
    public class ReportingModeHelper
    {
        /// <summary>
        /// This static method check to see whether the logged on user is an external reporting user or not.
        /// </summary>
        /// <returns></returns>
        public static bool ExternalReportingUser()
        {
            // Example: with "P" configured and the current user's preference off, the result is
            // false; with "Y" it is true whatever the preference.
            if (GUIConfiguration.getInstance().UseExternalReporting == "Y")
            {
                return true;
            }
            else if (GUIConfiguration.getInstance().UseExternalReporting == "P")
            {
                // Get user profile preference for UseExternalReporting
                return UserPreferenceContainer.getInstance().UseExternalReporting;
            }

            return false;
        }

        public static bool IsSideBySideReportingAvailableForUser()
        {
            // Side-by-side reporting is offered only to users who opted into external reporting
            // under "P"; a site-wide "Y" never qualifies.
            if (GUIConfiguration.getInstance().UseExternalReporting == "P"
                && UserPreferenceContainer.getInstance().UseExternalReporting
                && GUIConfiguration.getInstance().AllowSideBySideReporting.Equals("Y"))
            {
                return true;
            }

            return false;
        }

        // When an exam is opened the configuration may not yet have been re-read, so the caller
        // passes the user's earlier UseExternalReporting preference.
        public static bool IsSideBySideReportingAvailableForUser(bool UseExternalReportingPreference)
        {
            // This applies the same rule as the parameterless overload, but takes the preference
            // from the caller instead of UserPreferenceContainer.
            if (GUIConfiguration.getInstance().UseExternalReporting == "P"
                & UseExternalReportingPreference
                && GUIConfiguration.getInstance().AllowSideBySideReporting.Equals("Y"))
            {
                return true;
            }

            return false;
        }

        public static bool SMEnabledSite()
        {
            // External reporting users are excluded first, so the site flag only decides the
            // result for everyone else.
            if (ExternalReportingUser())
            {
                return false;
            }
            else
            {
                return GUIConfiguration.getInstance().SMEnabledSite;
            }
        }

        // ReSharper disable once InconsistentNaming
        public static bool ReportingConnectToSpeechMikeOnLoad()
        {
            if (ExternalReportingUser())
            {
                return false;
            }
            else
            {
                return GUIConfiguration.getInstance().ReportingConnectToSpeechMikeOnLoad;
            }
        }

        /// <summary>
        /// Reads PacsDrivesWorkflow from the action parameters, and a missing entry means false. A
        /// present value must parse as a Boolean such as "true" or "False"; any other text makes
        /// bool.Parse throw FormatException.
        /// </summary>
        public static bool PacsDrivesWorkflow(Dictionary<string, string> RisActionParams)
        {
            bool PacsWorkflowFlag = false;
            string RisActionParamPacsDrivesWorkflow;
            if (RisActionParams.TryGetValue("PacsDrivesWorkflow", out RisActionParamPacsDrivesWorkflow))
            {
                PacsWorkflowFlag = bool.Parse(RisActionParamPacsDrivesWorkflow);
            }
            return PacsWorkflowFlag;
        }

        /// <summary>
        /// This static method check to see whether the specified user is an external reporting user or not.
        /// </summary>
        /// <returns></returns>
        public static bool IsExternalReportingUser(decimal personKey)
        {
            if (GUIConfiguration.getInstance().UseExternalReporting == "Y")
            {
                return true;
            }
            else if (GUIConfiguration.getInstance().UseExternalReporting == "P")
            {
                // For "P", this finds the person's user ID in the user lookup table, fetches that
                // user's details, and parses the stored preferences XML. It returns true only when
                // the GUI preference UseExternalReporting is present and set. No matching user, no
                // preferences, or an unset flag all give false.
                ApplicationUser userDs = new ApplicationUser();
                userDs = RISDataStore.getInstance().getLookupTable(userDs.DataSetName) as ApplicationUser;
                // personKey is a decimal, so the filter is a plain numeric comparison such as
                // PERSON_KEY=1042. Only the first matching row is used.
                ApplicationUser.APPLICATION_USERRow[] userRows = userDs.APPLICATION_USER.Select(userDs.APPLICATION_USER.PERSON_KEYColumn.ColumnName + "=" + personKey) as ApplicationUser.APPLICATION_USERRow[];
                if (userRows.Length > 0)
                {
                    ApplicationUser appUserDs = RISDataStore.getInstance().getUserDetailByUserID(userRows[0].USERID, true);
                    if (appUserDs.APPLICATION_USER.Count > 0 && !appUserDs.APPLICATION_USER[0].IsPREFERENCESNull())
                    {
                        UserPreferencesDS userPreferencesDataSet = new UserPreferencesDS();
                        userPreferencesDataSet.ReadXml(new System.IO.StringReader(appUserDs.APPLICATION_USER[0].PREFERENCES));
                        if (!userPreferencesDataSet.GUI[0].IsUseExternalReportingNull() && userPreferencesDataSet.GUI[0].UseExternalReporting)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }

            return false;
        }
    }
}
