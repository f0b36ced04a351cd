using System;
using System.IO;
using Velneto.RISr2.velvoNor.Utils;
using WordProxyInf;

namespace Velneto.RISr2.velvoNor.Reporting
{
    /// <summary>
    /// Settings of the report editor, and the folder reports are written to on the workstation.
    /// </summary>
    public static class ReportingSettings
    {
        /// <summary>
        /// The folder for report documents and their temporary copies, ending in a separator so a
        /// file name can be added to it. It lies under RIS_DATA_ROOT when that is set (as for the
        /// other RIS folders), else under the user's local application data, and is made on first use.
        /// </summary>
        public static string ReportingPath
        {
            get
            {
                string root = Environment.GetEnvironmentVariable("RIS_DATA_ROOT")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "RIS");
                string path = Path.Combine(root, "Reporting");
                Directory.CreateDirectory(path);
                return path + Path.DirectorySeparatorChar;
            }
        }

        /// <summary>
        /// Applies the signed-in user's editor preferences to a newly hosted editor: the document
        /// layout, shading of user inputs, full screen, background colour and zoom.
        /// </summary>
        public static void LoadSettings(IReportingSystem aReportingSystem)
        {
            UserPreferenceContainer preferences = UserPreferenceContainer.getInstance();
            aReportingSystem.WordDocumentLayout = preferences.WordDocumentLayout;
            aReportingSystem.ShadeUserInputs = preferences.ShadeUserInputs;
            aReportingSystem.FullScreen = preferences.FullScreen;
            aReportingSystem.BackgroundColor = preferences.BackgroundColor;
            aReportingSystem.Zoom = preferences.DocumentZoom;
        }
    }
}
