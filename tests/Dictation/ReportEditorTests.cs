using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace RIS.Tests.Dictation
{
    [Collection("RIS data folder")]
    public class ReportEditorTests
    {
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

        static string RunHost(string dir, string file)
        {
            string exe = Path.Combine(dir, "EditorHost.exe");
            if (!File.Exists(exe))
            {
                var p = new CompilerParameters(new[] { "System.dll", "System.Windows.Forms.dll", Path.Combine(TestDir, "velvoNor.dll") }, exe) { GenerateExecutable = true };
                Assert.Empty(new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(p, Host).Errors);
            }
            var psi = new ProcessStartInfo("mono", $"\"{exe}\" \"{file}\"") { RedirectStandardOutput = true, UseShellExecute = false };
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            psi.EnvironmentVariables["MONO_PATH"] = TestDir;
            using (var proc = Process.Start(psi))
            {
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
            Assert.Equal("r2WordProxy.WordProxy|True", RunHost(TestDir, file));
            Assert.Equal("Findings: normal - signed", File.ReadAllText(file));
        }

        [Fact]
        public void FactoryGivesNullWithoutTheEditorAssembly()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "noeditor-" + Guid.NewGuid().ToString("N"))).FullName;
            Assert.Equal("null", RunHost(dir, "unused"));
        }

        [Fact]
        public void GlobalSchemaNodesAreTheServerReportSchemaElementNames()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ris-data-" + Guid.NewGuid().ToString("N"))).FullName;
            Environment.SetEnvironmentVariable("RIS_DATA_FOLDER", folder);
            var rse = new Velneto.RISr2.Datastore.WebReference.ReportSchemaElement();
            rse.REPORT_SCHEMA_ELEMENT.AddREPORT_SCHEMA_ELEMENTRow(2, "Impression");
            rse.REPORT_SCHEMA_ELEMENT.AddREPORT_SCHEMA_ELEMENTRow(1, "Findings");
            rse.WriteXml(Path.Combine(folder, rse.DataSetName + ".xml"), System.Data.XmlWriteMode.WriteSchema);
            Assert.Equal(new[] { "Impression", "Findings" }, WordProxyInf.WordProxyFactory.GetAllGlobalSchemaNodes());
            Directory.Delete(folder, true);
        }
    }
}
