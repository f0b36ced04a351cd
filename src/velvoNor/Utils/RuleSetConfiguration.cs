using System;
using System.Collections.Generic;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.Datastore;

namespace Velneto.RISr2.velvoNor.Utils
{
    // ReSharper disable once InconsistentNaming
    /// <summary>
    /// The major purpose of this class is to provide functionality to maintain the current configuration and expose it for
    /// other RIS classes to retrieve rule set event configuration data.
    /// </summary>
    public static class RuleSetConfiguration
    {
        //Key=Webmethod Name, Value=TriggerName
        private static Dictionary<String, String> _WebMethodToTriggerName = null;
        private static String _lastMapConfiguration = null;

        /// <summary>
        /// Parses configuration of the form "method=trigger;method=trigger" and rebuilds the cache
        /// only when the configuration string changes. For example, "SaveExam = OnSave;" maps
        /// SaveExam to OnSave. Unmapped names are returned unchanged.
        /// </summary>
        public static string MapWebMethodToTriggerName(string webMethodName)
        {
            string myConfig = GUIConfiguration.getInstance().MapWebMethodToRuleSetTriggerName;
            if (_lastMapConfiguration != myConfig || _WebMethodToTriggerName == null)
            {
                _lastMapConfiguration = myConfig;
                _WebMethodToTriggerName = new Dictionary<string, string>();

                string[] maps = myConfig.Split(';');
                foreach (string s in maps)
                {
                    if (!string.IsNullOrEmpty(s))
                    {
                        string[] kvp = s.Split('=');
                        // An entry without '=' throws IndexOutOfRangeException, and a repeated
                        // method name throws ArgumentException from Add.
                        _WebMethodToTriggerName.Add(kvp[0].Trim(), kvp[1].Trim());
                    }
                }
            }
            string triggerName;
            _WebMethodToTriggerName.TryGetValue(webMethodName, out triggerName);

            if (string.IsNullOrEmpty(triggerName))
                triggerName = webMethodName;

            return triggerName;
        }


        #region rule sets
        /// <summary>
        /// Returns the names of the rule sets to execute for the given container and trigger.
        /// </summary>
        /// <param name="RuleSetType">Returns the RuleSetType associated to the found rule in the db, if any.</param>
        public static String[] GetRuleSetNamesForEvent(String containerName, String triggerName, ref String RuleSetType)
        {
            // Names are returned only when exactly one container row matches. Zero or several
            // matches give an empty array and leave RuleSetType unchanged. Names are split on
            // commas and not trimmed.
            RuleSetEventContainers ds = new RuleSetEventContainers();
            RISDataStore.getInstance().loadLookupTable(ds);
            String filterStr = "CONTAINER_NAME='" + EscapeFilterValue(containerName) + "' and EVENT_NAME='" + EscapeFilterValue(triggerName) + "'";

            RuleSetEventContainers.RULESET_CONTAINERSRow[] rows = (RuleSetEventContainers.RULESET_CONTAINERSRow[])ds.RULESET_CONTAINERS.Select(filterStr);
            if (rows.Length == 1)
            {
                if (!rows[0].IsRULESETS_TO_EXECUTENull())
                {
                    RuleSetType = rows[0].RULESET_TYPE;
                    return rows[0].RULESETS_TO_EXECUTE.Split(',');
                }
            }
            return new string[0];
        }

        public static String[] GetRuleSetNamesForEvent(string containerName, string triggerName)
        {
            String RuleSetTypeOut = "";
            return GetRuleSetNamesForEvent(containerName, triggerName, ref RuleSetTypeOut);
        }

        /// <summary>
        /// DataTable.Select literals double single quotes, so it's becomes it''s. null stays null,
        /// and concatenation turns it into an empty literal.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #endregion

    }
}
