using System;
using System.Collections.Generic;
using System.Linq;

namespace Velneto.RISr2.Lib.util
{
    public static class UtilMethods
    {
        /// <summary>
        /// When the server uses SSL, an http:// URL is turned into https://; otherwise the URL is
        /// returned as given.
        /// </summary>
        public static string checkAndReplaceToSSLIsInUse(bool isSSLInUse, string url)
        {
            if (isSSLInUse && url != null && url.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
                return "https://" + url.Substring("http://".Length);
            return url;
        }

        /// <summary>
        /// Merges a GUI action's parameters ("name=value" pairs separated by ';') with the site's
        /// override. For a system action (SYSTEM "Y") the override is laid over the built-in
        /// parameters name by name; for a site-defined action the override, when present,
        /// replaces them. Returns null when neither is given.
        /// </summary>
        public static string mergeGUIActionsParams(string actionParams, string actionParamsOverride, string system)
        {
            if (string.IsNullOrEmpty(actionParamsOverride))
                return actionParams;
            if (string.IsNullOrEmpty(actionParams) || system != "Y")
                return actionParamsOverride;

            List<KeyValuePair<string, string>> merged = SplitParams(actionParams);
            foreach (KeyValuePair<string, string> over in SplitParams(actionParamsOverride))
            {
                int index = merged.FindIndex(p => string.Equals(p.Key, over.Key, StringComparison.OrdinalIgnoreCase));
                if (index >= 0)
                    merged[index] = over;
                else
                    merged.Add(over);
            }
            return string.Join(";", merged.Select(p => p.Value == null ? p.Key : p.Key + "=" + p.Value));
        }

        private static List<KeyValuePair<string, string>> SplitParams(string actionParams)
        {
            List<KeyValuePair<string, string>> pairs = new List<KeyValuePair<string, string>>();
            foreach (string part in actionParams.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = part.IndexOf('=');
                pairs.Add(eq < 0 ? new KeyValuePair<string, string>(part.Trim(), null)
                                 : new KeyValuePair<string, string>(part.Substring(0, eq).Trim(), part.Substring(eq + 1)));
            }
            return pairs;
        }
    }
}
