/*
 * Checks that Logger.Log turns a trace event key into a log4net event. The logger name is the
 * event's package name, the level comes from the event, and the message joins the key, the event
 * text and the detail. A TraceEvent lookup file is written to a temp folder named by
 * RIS_DATA_FOLDER and loaded through the RISDataStore singleton before logging. A MemoryAppender
 * on the root logger captures the output, and it is removed in finally along with the folder and
 * the variable.
 */
using System;
using System.IO;
using System.Linq;
using log4net.Appender;
using Hierarchy = log4net.Repository.Hierarchy.Hierarchy;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.Logging;
using Xunit;

namespace RIS.Tests.Core
{
    /// <summary>
    /// The shared xUnit collection keeps this class from running in parallel with others that
    /// change the process-wide RIS_DATA_FOLDER.
    /// </summary>
    [Collection("RIS data folder")]
    public class LoggerTests
    {
        [Fact]
        public void EventIsWrittenWithItsTraceEventMessageLevelAndPackage()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ris-log-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            TraceEvent te = new TraceEvent();
            // Event 102027 belongs to package 5, named Preferences. The test expects its level
            // value 2 to come out as log4net Error.
            te.TRACE_EVENT.AddTRACE_EVENTRow(102027m, "User preferences saved", 5m, 2m);
            te.TRACE_PACKAGE.AddTRACE_PACKAGERow(5m, "Preferences");
            te.WriteXml(Path.Combine(folder, te.DataSetName + ".xml"), System.Data.XmlWriteMode.WriteSchema);
            Environment.SetEnvironmentVariable("RIS_DATA_FOLDER", folder);
            // Called before logging, so the store picks up the trace event data from the new
            // folder.
            Velneto.RISr2.Datastore.RISDataStore.getInstance().getLookupTableControl();

            Hierarchy repo = (Hierarchy)log4net.LogManager.GetRepository(typeof(Logger).Assembly);
            MemoryAppender memory = new MemoryAppender();
            repo.Root.AddAppender(memory);
            // Marking the repository configured lets log4net deliver events to the added appender.
            repo.Configured = true;
            try
            {
                Logger.Log(102027m, "for ANN");
                // Filtering by the key prefix tolerates other events the appender may have
                // recorded.
                var ev = memory.GetEvents().Single(e => e.RenderedMessage.StartsWith("102027"));
                Assert.Equal("Preferences", ev.LoggerName);
                Assert.Equal(log4net.Core.Level.Error, ev.Level);
                Assert.Equal("102027: User preferences saved - for ANN", ev.RenderedMessage);
            }
            finally
            {
                repo.Root.RemoveAppender(memory);
                Environment.SetEnvironmentVariable("RIS_DATA_FOLDER", null);
                Directory.Delete(folder, true);
            }
        }
    }
}
