/*
 * Tests the pluggable report editor in three ways. A small host program is compiled from source
 * and run under mono, which shows that the editor factory loads the editor from the program's own
 * folder, or gives null when the editor is not there. The factory's list of schema element names
 * is read from a lookup written into the data folder. The viewer container hosts an editor for a
 * signed-in user. Each test instance gets its own data folder through RIS_DATA_FOLDER and captures
 * the signed-in user when it is built, so Dispose can put that user back after SignIn replaced it
 * and then delete the folder.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.r2Transcription;
using Velneto.RISr2.velvoNor.Utils;
using WordProxyInf;
using Xunit;

namespace RIS.Tests.Dictation
{
    [Collection("RIS data folder")]
    public class ReportEditorTests : IDisposable
    {
        /// <summary>
        /// A fresh folder for each test instance; the GUID keeps runs apart, and Dispose deletes
        /// the folder with its contents.
        /// </summary>
        readonly string Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ris-data-" + Guid.NewGuid().ToString("N"))).FullName;

        /// <summary>
        /// Read before any test calls SignIn, so Dispose can restore whoever was signed in
        /// beforehand.
        /// </summary>
        readonly ApplicationUser SignedIn = UserContext.getInstance().userDetail;

        public ReportEditorTests() => Environment.SetEnvironmentVariable("RIS_DATA_FOLDER", Folder);

        public void Dispose()
        {
            UserContext.getInstance().userDetail = SignedIn;
            Directory.Delete(Folder, true);
        }

        /// <summary>
        /// The folder that holds the test assembly and the assemblies beside it, such as
        /// velvoNor.dll and r2WordProxy.dll; CodeBase is read as a URI and turned into a local
        /// path.
        /// </summary>
        static readonly string TestDir = Path.GetDirectoryName(new Uri(typeof(ReportEditorTests).Assembly.CodeBase).LocalPath);

        // WordProxyFactory reads r2WordProxy.dll from the program's folder, so it runs in a small host
        // program started from a chosen folder; its assemblies come from the test folder.
        const string Host = @"using System; using System.Windows.Forms;
class Host { [STAThread] static void Main(string[] a) {
  var editor = WordProxyInf.WordProxyFactory.CreateInstance();
  if (editor == null) { Console.Write(""null""); return; }
  editor.Open(a[0]);
  ((TextBoxBase)editor.ProvideEditorControl()).AppendText("" - signed"");
  editor.Save();
  Console.Write(editor.GetType().FullName + ""|"" + editor.Saved);
} }";

        /// <summary>
        /// Compiles Host into EditorHost.exe inside dir, unless one is already there, then runs it
        /// under mono with the report file as its argument. It returns what the host printed:
        /// "null", or the editor type name and its Saved flag joined by '|'. Where the exe is
        /// placed decides which folder the factory searches.
        /// </summary>
        static string RunHost(string dir, string file)
        {
            string exe = Path.Combine(dir, "EditorHost.exe");
            if (!File.Exists(exe))
            {
                var p = new CompilerParameters(new[] { "System.dll", "System.Windows.Forms.dll", Path.Combine(TestDir, "velvoNor.dll") }, exe) { GenerateExecutable = true };
                // Fails the test on any compile error, which would otherwise show only as empty
                // output.
                Assert.Empty(new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(p, Host).Errors);
            }
            var psi = new ProcessStartInfo("mono", $"\"{exe}\" \"{file}\"") { RedirectStandardOutput = true, UseShellExecute = false };
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            // Lets the host resolve velvoNor.dll and its dependencies from the test folder,
            // although the exe sits elsewhere.
            psi.EnvironmentVariables["MONO_PATH"] = TestDir;
            using (var proc = Process.Start(psi))
            {
                // The output is read to the end before waiting, so a host that fills the pipe
                // cannot block on a parent that is not reading.
                string output = proc.StandardOutput.ReadToEnd();
                proc.WaitForExit();
                return output;
            }
        }

        [Fact]
        public void FactoryLoadsTheEditorFromTheProgramFolder_WhichOpensEditsAndSaves()
        {
            string file = Path.Combine(Path.GetTempPath(), "report-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(file, "Findings: normal");
            // Run from the test folder, where r2WordProxy.dll lies, the host gets the real editor,
            // which appended " - signed" and saved.
            Assert.Equal("r2WordProxy.WordProxy|True", RunHost(TestDir, file));
            Assert.Equal("Findings: normal - signed", File.ReadAllText(file));
        }

        [Fact]
        public void FactoryGivesNullWithoutTheEditorAssembly()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "noeditor-" + Guid.NewGuid().ToString("N"))).FullName;
            // The host is compiled into an empty folder, so the factory finds no editor and the
            // file argument is never opened.
            Assert.Equal("null", RunHost(dir, "unused"));
        }

        [Fact]
        public void GlobalSchemaNodesAreTheServerReportSchemaElementNames()
        {
            var rse = new ReportSchemaElement();
            rse.REPORT_SCHEMA_ELEMENT.AddREPORT_SCHEMA_ELEMENTRow(2, "Impression");
            rse.REPORT_SCHEMA_ELEMENT.AddREPORT_SCHEMA_ELEMENTRow(1, "Findings");
            rse.WriteXml(Path.Combine(Folder, rse.DataSetName + ".xml"), System.Data.XmlWriteMode.WriteSchema);
            // The names come back in the order the rows were written (key 2 before key 1), not
            // sorted by key.
            Assert.Equal(new[] { "Impression", "Findings" }, WordProxyFactory.GetAllGlobalSchemaNodes());
        }

        /// <summary>
        /// Replaces the context's user with a single row whose PREFERENCES wraps the given XML in a
        /// GUI element; Dispose puts the original user back.
        /// </summary>
        static void SignIn(string userId, string preferences)
        {
            var user = new ApplicationUser();
            var u = user.APPLICATION_USER.NewAPPLICATION_USERRow();
            u.PERSON_KEY = 91; u.APPLICATION_USER_KEY = 910; u.USERID = userId; u.PASSWORD = "x"; u.FILE_SCHEMA = 1;
            u.PREFERENCES = "<UserPreferencesDS><GUI>" + preferences + "</GUI></UserPreferencesDS>";
            user.APPLICATION_USER.AddAPPLICATION_USERRow(u);
            UserContext.getInstance().userDetail = user;
        }

        [Fact]
        public void ContainerHostsTheEditorWithTheUsersSettingsWhileSignedIn()
        {
            string file = Path.Combine(Path.GetTempPath(), "report-" + Guid.NewGuid().ToString("N") + ".rtf");
            File.WriteAllText(file, @"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\f0\fs22\b Impression:\b0  no change\par}");
            // The editor type is loaded directly by reflection, without the factory, so the test
            // works on one known type.
            Type editorType = System.Reflection.Assembly.LoadFrom(Path.Combine(TestDir, "r2WordProxy.dll")).GetType("r2WordProxy.WordProxy");
            var editor = (IReportingSystem)Activator.CreateInstance(editorType);
            editor.Open(file);
            SignIn("DICT", "<DocumentZoom>150</DocumentZoom>");
            using (var form = new Form())
            {
                var container = new ReportingSystemViewerContainer();
                form.Controls.Add(container);
                form.Show();
                container.ReportingSystem = editor;
                container.PerformLayout();
                Control hosted = container.Controls.Cast<Control>().Single();
                Assert.Same(editor.ProvideEditorControl(), hosted);
                // The hosted control fills the container and shows the plain text of the RTF.
                Assert.Equal((DockStyle.Fill, "Impression: no change"), (hosted.Dock, hosted.Text.TrimEnd()));
                // 150 comes from the DocumentZoom preference passed to SignIn.
                Assert.Equal(150, container.DocumentZoom);
                editor.Save();                    // the hosted report keeps its formatting
                Assert.Contains(@"\fs22\b Impression:\b0  no change", File.ReadAllText(file));

                container.ReportingSystem = null;
                // Clearing the editor disposes its control and resets the zoom to the default of
                // 100.
                Assert.True(hosted.IsDisposed);
                Assert.Equal(100, container.DocumentZoom);

                SignIn("R2CONFIG", "");           // the configuration account is not a signed-in user
                container.ReportingSystem = (IReportingSystem)Activator.CreateInstance(editorType);
                // The setter refuses an editor for this account, and the property stays null.
                Assert.Null(container.ReportingSystem);
            }
        }
    }
}
