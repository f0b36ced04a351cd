// Stands in for the RoboHelp API (RoboHelpAPI.CRoboHelpAPI) that opens a WebHelp topic by context id.
// A plain stand-in: the help is the WebHelp folder (or its start page) given; a topic (start page and
// context id) is shown in a plain window of its own, and showing fails when the folder holds no help.
using System;
using System.IO;
using System.Windows.Forms;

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

        /// <summary>Shows the help's start page at the context id; false when there is no help to show.</summary>
        public bool RH_ShowHelp(int hwnd, string helpPath, uint command, int contextId)
        {
            string path = string.IsNullOrEmpty(helpPath) ? mHelpPath : helpPath;
            string page = null;
            if (!string.IsNullOrEmpty(path) && Directory.Exists(path) && Directory.GetFiles(path).Length > 0)
                page = Path.Combine(path, Path.GetFileName((mDefaultTopic ?? "index.htm").Replace('\\', '/')));   // a Windows-style default topic too
            else if (!string.IsNullOrEmpty(path) && File.Exists(path))
                page = path;
            if (page == null || !File.Exists(page))
                return false;
            Form window = new Form { Text = "Help - context id " + contextId, Width = 560, Height = 120 };
            window.Controls.Add(new Label { Dock = DockStyle.Fill, Text = new Uri(page).AbsoluteUri + "#context-id=" + contextId });
            window.Show();
            return true;
        }
    }
}
