using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.Lib.util;
using Velneto.RISr2.velvoNor.Login;
using Velneto.RISr2.velvoNor.Utils;

namespace RIS.Tests.Login
{
    /// <summary>
    /// A server data folder with users (ANN, CAROL and DAVE, whose password expired, in group 3, BOB in
    /// none; the password of each is "Secret1") and the password rules.
    /// </summary>
    public class LoginData : IDisposable
    {
        internal const string Url = "http://127.0.0.1:1/RIS/WS/Service.asmx";
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "ris-login-" + Guid.NewGuid().ToString("N"));

        public LoginData()
        {
            DesignTime.setRuntime();
            Directory.CreateDirectory(Folder);
            Environment.SetEnvironmentVariable("RIS_DATA_FOLDER", Folder);
            ApplicationUser au = new ApplicationUser();
            AddUser(au, 7, "ANN", "Ann", true, DateTime.Today);
            AddUser(au, 8, "BOB", "Bob", false, DateTime.Today);
            AddUser(au, 9, "CAROL", "Carol", true, DateTime.Today);
            AddUser(au, 10, "DAVE", "Dave", true, DateTime.Today.AddDays(-100));
            Store(au);
            Store(Table(new Configuration(), "CONFIGURATION", "NAME,VALUE", "PasswordMinLength", "6", "PasswordCapsRequired", "Y", "PasswordNumRequired", "Y", "PasswordDaysToExpiry", "90"));
            RISDataStore.getInstance().Configure(Url);
            UserContext.getInstance().userDetail = null; // nobody logged in
        }

        public virtual void Dispose()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                f.Dispose();
            Directory.Delete(Folder, true);
            // the event logger, the configuration and the data store's lookups came from this folder: the next test reads its own
            typeof(Velneto.RISr2.Logging.Logger).GetField("mLogger", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            typeof(GUIConfiguration).GetField("prevRISDataStore", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            ((System.Collections.IDictionary)typeof(RISDataStore).GetField("mCache", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(RISDataStore.getInstance())).Clear();
        }

        private static void AddUser(ApplicationUser au, decimal key, string id, string name, bool inGroup, DateTime changed)
        {
            var u = au.APPLICATION_USER.NewAPPLICATION_USERRow();
            u.PERSON_KEY = key; u.APPLICATION_USER_KEY = key * 10; u.USERID = id; u.FILE_SCHEMA = 1;
            u.PASSWORD = PasswordGenerator.GeneratePassword(id, "Secret1");
            u.LAST_PASSWORD_CHANGE_DATE = changed;
            var prefs = new Velneto.RISr2.Lib.UserPreferencesDS();
            prefs.GUI.AddGUIRow(prefs.GUI.NewGUIRow());
            u.PREFERENCES = prefs.GetXml();
            au.APPLICATION_USER.AddAPPLICATION_USERRow(u);
            au.PERSON.AddPERSONRow(key, name, null, "Lee", null);
            if (inGroup)
                au.USER_X_USER_GROUP.AddUSER_X_USER_GROUPRow(key, 3);
        }

        /// <summary>Fills the table with rows of the named columns, values given row after row.</summary>
        internal static T Table<T>(T ds, string table, string columns, params object[] values) where T : DataSet
        {
            string[] cols = columns.Split(',');
            for (int i = 0; i < values.Length; i += cols.Length)
            {
                DataRow r = ds.Tables[table].NewRow();
                for (int c = 0; c < cols.Length; c++)
                    r[cols[c]] = values[i + c] ?? DBNull.Value;
                ds.Tables[table].Rows.Add(r);
            }
            return ds;
        }

        /// <summary>Writes the lookup into the server folder; the client drops its copy (a new folder is no change event).</summary>
        internal static void Store(DataSet ds)
        {
            ds.WriteXml(Path.Combine(Environment.GetEnvironmentVariable("RIS_DATA_FOLDER"), ds.DataSetName + ".xml"), XmlWriteMode.WriteSchema);
            RISDataStore.getInstance().getLookupTableControl(false);
        }

        /// <summary>Logs in through the login window's button, as the user would.</summary>
        internal static LoginView LogIn(string user, string password, params string[] answers)
        {
            LoginView view = new LoginView();
            view.Show();
            view.txtUserID.Text = user;
            view.txtPassword.Text = password;
            view.txtWebServer.Text = Url;
            Seen = Dialogs.Answer(() => view.btn_Login.PerformClick(), answers);
            return view;
        }

        /// <summary>Logs in as the host does: the login window shown with ShowDialog, its button pressed once it is up.</summary>
        internal static LoginView LogInModal(string user, string password, params string[] answers)
        {
            LoginView view = new LoginView();
            view.Shown += (s, e) => view.BeginInvoke((Action)(() =>
            {
                view.txtUserID.Text = user;
                view.txtPassword.Text = password;
                view.txtWebServer.Text = Url;
                Seen = Dialogs.Answer(() => view.btn_Login.PerformClick(), answers);
                view.Close();   // a failed login leaves the window up
            }));
            view.ShowDialog();
            return view;
        }

        protected static List<string> Seen = new List<string>();
    }

    /// <summary>Answers the modal boxes an action shows and records what they said.</summary>
    internal static class Dialogs
    {
        /// <summary>Each box that comes up gets the next button (by name or text) of answers, or is closed.</summary>
        public static List<string> Answer(Action action, params string[] answers)
        {
            int next = 0;
            return Handle(action, f =>
            {
                string answer = next < answers.Length ? answers[next++] : null;
                Button b = f.Controls.Find(answer ?? "-", true).OfType<Button>().FirstOrDefault()
                    ?? AllControls(f).OfType<Button>().FirstOrDefault(x => x.Text.Replace("&", "") == answer);
                if (b != null) b.PerformClick(); else f.Close();
            });
        }

        /// <summary>Runs the action; every modal form that comes up meanwhile is recorded and handed to onModal.</summary>
        public static List<string> Handle(Action action, Action<Form> onModal)
        {
            List<string> seen = new List<string>();
            HashSet<Form> handled = new HashSet<Form>();
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Modal && x.Visible && !handled.Contains(x) && !(x is LoginView));
                if (f == null) return;
                handled.Add(f);
                seen.Add(Describe(f));
                onModal(f);
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            return seen;
        }

        private static IEnumerable<Control> AllControls(Control c)
        {
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (Control x in AllControls(child)) yield return x;
            }
        }

        /// <summary>The box's caption, its controls' texts and its own string fields (a message box draws its text).</summary>
        private static string Describe(Form f)
        {
            var texts = new List<string> { f.Text };
            texts.AddRange(AllControls(f).Select(c => c.Text));
            for (Type t = f.GetType(); t != typeof(Form); t = t.BaseType)
                texts.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly)
                    .Where(fi => fi.FieldType == typeof(string)).Select(fi => (string)fi.GetValue(f)));
            return string.Join(" | ", texts.Where(x => !string.IsNullOrEmpty(x)));
        }
    }
}
