/*
 * Builds the world the scanning tests run in. UseFolder makes a new temporary folder that holds
 * four scan document types, an authorisation setup for the psych note right, and any server
 * datasets passed in under Server. It also writes two scanner page images, sets RIS_DATA_FOLDER
 * and RIS_SCAN_FOLDER, and signs in user SCAN of group 3. The user who was current before the
 * first UseFolder and the folder path are kept in static fields, so SignOut can restore that user
 * and delete the folder. The page helpers draw test images, and OpenShell gives the scanning code
 * a form to attach to.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.velvoNor.Utils;

namespace RIS.Tests.Scan
{
    /// <summary>
    /// The scanning tests' world: a server data folder with the scan document types, a scanner
    /// folder with two pages, r2Atalasoft.exe next to the host, and an open shell form.
    /// </summary>
    static class ScanData
    {
        /// <summary>
        /// Keys of the scan document types written by UseFolder. The tests use them both as
        /// SCAN_DOC_TYPE_KEY values and as the expected type keys.
        /// </summary>
        public const decimal Requisition = 1, Consent = 2, IdCard = 3, PsychNote = 4;
        /// <summary>
        /// The authorisation name put on the psych note type and on its auth item, which ties the
        /// two together.
        /// </summary>
        public const string PsychNoteRight = "UI.Misc.Scanning.PsychNote";

        public static string UseFolder(params DataSet[] server)
        {
            string dir = Path.Combine(Path.GetTempPath(), "ris-scan-" + Guid.NewGuid().ToString("N"));
            // Kept for SignOut, which deletes this folder.
            folder = dir;
            Directory.CreateDirectory(Path.Combine(dir, "Server"));
            Directory.CreateDirectory(Path.Combine(dir, "Scanner"));
            ScanDocTypeDetail types = new ScanDocTypeDetail();
            AddType(types, Requisition, "Requisition", 1, null);
            AddType(types, Consent, "Consent", 2, null);
            AddType(types, IdCard, "ID card", 1, null);
            AddType(types, PsychNote, "Psych note", 1, PsychNoteRight);
            // The type list goes in the folder root, named after its DataSetName, and not under
            // Server.
            types.WriteXml(Path.Combine(dir, types.DataSetName + ".xml"), XmlWriteMode.WriteSchema);
            // The psych note right is hidden from the user's group.
            AuthItem items = new AuthItem();
            items.AUTH_ITEM.AddAUTH_ITEMRow(1, PsychNoteRight, null, 0);
            AuthAssignment assigned = new AuthAssignment();
            assigned.AUTH_ASSIGNMENT.AddAUTH_ASSIGNMENTRow(1, 1, 3, 2);
            AuthLevel levels = new AuthLevel();
            levels.AUTH_LEVEL.AddAUTH_LEVELRow(2, "Hidden");
            foreach (DataSet ds in new DataSet[] { items, assigned, levels })
                ds.WriteXml(Path.Combine(dir, ds.DataSetName + ".xml"), XmlWriteMode.WriteSchema);
            // The caller's datasets go under Server, each file named after its DataSetName.
            foreach (DataSet ds in server)
                ds.WriteXml(Path.Combine(dir, "Server", ds.DataSetName + ".xml"), XmlWriteMode.WriteSchema);
            // One landscape page and one portrait page, so the scanner pages differ in
            // orientation.
            Page(300, 200).Save(Path.Combine(dir, "Scanner", "page1.png"), ImageFormat.Png);
            Page(200, 300).Save(Path.Combine(dir, "Scanner", "page2.png"), ImageFormat.Png);
            Environment.SetEnvironmentVariable("RIS_DATA_FOLDER", dir);
            Environment.SetEnvironmentVariable("RIS_SCAN_FOLDER", Path.Combine(dir, "Scanner"));
            // Called only once both folder variables point at the new folder.
            RISDataStore.getInstance().getLookupTableControl(false);
            ApplicationUser user = new ApplicationUser();
            var u = user.APPLICATION_USER.NewAPPLICATION_USERRow();
            // The user is in group 3, as the next line records, and uses file schema 1;
            // PREFERENCES is an XML document with an empty GUI element.
            u.PERSON_KEY = 501; u.APPLICATION_USER_KEY = 50; u.USERID = "SCAN"; u.FILE_SCHEMA = 1; u.PREFERENCES = "<UserPreferencesDS><GUI /></UserPreferencesDS>";
            user.APPLICATION_USER.AddAPPLICATION_USERRow(u);
            user.USER_X_USER_GROUP.AddUSER_X_USER_GROUPRow(501, 3);
            // The earlier user is saved only on the first sign-in. A second UseFolder before
            // SignOut would otherwise save the test user over the one to restore.
            if (!signedIn)
                previousUser = CurrentUserField.GetValue(null);
            signedIn = true;
            UserContext.getInstance().userDetail = user;
            // The code loads r2Atalasoft.exe from Application.StartupPath, which is the test host's
            // folder here; put it there as it sits next to the program.
            foreach (string f in new[] { "r2Atalasoft.exe", "r2Atalasoft.pdb" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, f), Path.Combine(Application.StartupPath, f), true);
            return dir;
        }

        /// <summary>
        /// UserContext keeps its user in a private static field; it is written directly by
        /// reflection to restore the earlier user.
        /// </summary>
        private static readonly System.Reflection.FieldInfo CurrentUserField = typeof(UserContext).GetField("mUserDetail", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
        private static object previousUser;
        private static bool signedIn;

        private static string folder;

        /// <summary>Gives the current user back to the tests that ran before and removes the data folder.</summary>
        public static void SignOut()
        {
            // Without a sign-in there is nothing to restore, which makes a second SignOut
            // harmless.
            if (signedIn)
                CurrentUserField.SetValue(null, previousUser);
            signedIn = false;
            if (folder != null)
                Directory.Delete(folder, true);
            folder = null;
        }

        private static void AddType(ScanDocTypeDetail ds, decimal key, string name, decimal palette, string right)
        {
            var r = ds.SCAN_DOC_TYPES.NewSCAN_DOC_TYPESRow();
            // Every type is a 8.5 by 11 page at 200 DPI and active ("Y"); only the key, name,
            // palette and right differ.
            r.SCAN_DOC_TYPE_KEY = key; r.SCAN_DOC_TYPE_NAME = name; r.DOC_WIDTH = 8.5m; r.DOC_HEIGHT = 11m;
            r.PALETTE = palette; r.DOC_LEVEL = 2; r.DPI = 200; r.ACTIVE = "Y";
            // AUTHORIZATION is left unset for types that need no right.
            if (right != null) r.AUTHORIZATION = right;
            ds.SCAN_DOC_TYPES.AddSCAN_DOC_TYPESRow(r);
        }

        /// <summary>A white page with a dark block, w x h pixels.</summary>
        public static Bitmap Page(int w, int h)
        {
            Bitmap b = new Bitmap(w, h);
            using (Graphics g = Graphics.FromImage(b))
            {
                g.Clear(Color.White);
                // The block is half the width and half the height and sits in the centre: a 300 ×
                // 200 page gets a 150 × 100 block at (75, 50).
                g.FillRectangle(Brushes.DarkBlue, w / 4, h / 4, w / 2, h / 2);
            }
            return b;
        }

        /// <summary>
        /// The same page encoded as PNG bytes, used as document contents; each size gives different
        /// bytes.
        /// </summary>
        public static byte[] Png(int w, int h)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                Page(w, h).Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        /// <summary>The form GlobalEventHandler.GetGUIShell() hands to the scanning code.</summary>
        public static Form OpenShell()
        {
            // The form is named RISShellView and kept out of the taskbar.
            Form shell = new Form { Name = "RISShellView", ShowInTaskbar = false };
            shell.Show();
            return shell;
        }
    }
}
