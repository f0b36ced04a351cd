// Stands in for the RoboHelp API (RoboHelpAPI.CRoboHelpAPI) that opens a WebHelp topic by context id.
// A plain stand-in: the help is the WebHelp folder (or its start page) given; a topic is shown by
// opening the start page with the context id, and showing fails when the folder holds no help files.
using System;
using System.Diagnostics;
using System.IO;

namespace RoboHelpAPI
{
    public class CRoboHelpAPI
    {
        public enum ShowTypes : uint
        {
            HELP_CONTEXT = 0x0001,
            POPUP_TYPE = 0x0002
        }

        private string mHelpPath;
        private string mDefaultTopic;

        public void RH_AssociateOfflineHelp(string helpPath, string defaultTopic)
        {
            mHelpPath = helpPath;
            mDefaultTopic = defaultTopic;
        }

        /// <summary>Opens the help's start page at the context id; false when there is no help to open.</summary>
        public bool RH_ShowHelp(int hwnd, string helpPath, uint command, int contextId)
        {
            string path = string.IsNullOrEmpty(helpPath) ? mHelpPath : helpPath;
            string page = null;
            if (!string.IsNullOrEmpty(path) && Directory.Exists(path) && Directory.GetFiles(path).Length > 0)
                page = Path.Combine(path, Path.GetFileName(mDefaultTopic ?? "index.htm"));
            else if (!string.IsNullOrEmpty(path) && File.Exists(path))
                page = path;
            if (page == null || !File.Exists(page))
                return false;
            try
            {
                Process.Start(new ProcessStartInfo(new Uri(page).AbsoluteUri + "#context-id=" + contextId) { UseShellExecute = true });
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
