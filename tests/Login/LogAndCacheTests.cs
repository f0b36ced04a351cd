/*
 * Checks a performance record logged through log4net, and the lookup caches kept on the client.
 * The first test catches log events in a memory appender added to the root of the logging
 * assembly's repository, and removes the appender afterwards. The second compares cached objects
 * by reference before and after a lookup changes in the server folder.
 */
using System;
using System.Linq;
using log4net.Appender;
using Hierarchy = log4net.Repository.Hierarchy.Hierarchy;
using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.velvoNor.Logging;
using Velneto.RISr2.velvoNor.Login;
using Velneto.RISr2.velvoNor.Utils.DataSet;
using Xunit;

namespace RIS.Tests.Login
{
    [Collection("RIS data folder")]
    public class LogAndCacheTests : LoginData
    {
        [Fact]
        public void PerformanceRecordGoesToThePerformanceDataLog()
        {
            Store(Table(new Status(), "STATUS", "STATUS_KEY,DESCRIPTION", 4m, "Completed"));
            LogIn("ann", "Secret1");
            Hierarchy repo = (Hierarchy)log4net.LogManager.GetRepository(typeof(RisDataLog.DataLog<int>).Assembly);
            MemoryAppender memory = new MemoryAppender();
            repo.Root.AddAppender(memory);
            // Marks the repository as configured so that it passes events to the added appender.
            repo.Configured = true;
            try
            {
                DateTime start = new DateTime(2026, 1, 5, 9, 0, 0);
                // The end is 15002000 ticks, or 1500.2 ms, after the start; the record is expected
                // to show Duration=1501, so the part millisecond counts as a whole one. Status key
                // 4 is looked up as Completed.
                RISPerformanceLogManager.Log("Open order", 12, start, start.AddTicks(15002000), 4m);
                string record = memory.GetEvents().Single(e => e.LoggerName == "PerformanceDataLogger").RenderedMessage;
                Assert.Contains("ActionDescription=Open order", record);
                Assert.Contains("StatusName=Completed", record);
                Assert.Contains("Duration=1501;", record);
                // 7 is the person key of the logged-in user set up by LoginData.
                Assert.Contains("PerformedByPersonKey=7", record);
            }
            finally
            {
                // Removed in finally, so a failing assertion leaves no appender on the root
                // logger.
                repo.Root.RemoveAppender(memory);
            }
        }

        [Fact]
        public void LookupCachesReloadOnlyWhenTheLookupChanges()
        {
            Store(Table(new UserGroup(), "USER_GROUP", "USER_GROUP_KEY,NAME", 1m, "Radiologists", 2m, "Clerks"));
            var lookups = CacheTrigger.GetCachedLookups();
            UserGroup ug = (UserGroup)lookups.Single(d => d is UserGroup);
            var clerks = LookupTableSelectHelper.Select(ug.USER_GROUP, "USER_GROUP_KEY = 2", "", 60000);
            // While nothing has changed, the lookup list and the selection both come back as the
            // very same objects.
            Assert.Same(lookups, CacheTrigger.GetCachedLookups());
            Assert.Same(clerks, LookupTableSelectHelper.Select(ug.USER_GROUP, "USER_GROUP_KEY = 2", "", 60000));

            System.Threading.Thread.Sleep(1100);   // the control's signature holds its stamps to the second
            ug.USER_GROUP.FindByUSER_GROUP_KEY(2).NAME = "Front desk";
            // Writes the change back, which makes the next calls reload.
            RISDataStore.getInstance().updateLookupTable(ug);

            Assert.NotSame(lookups, CacheTrigger.GetCachedLookups());
            Assert.Equal("Front desk", (string)LookupTableSelectHelper.Select(ug.USER_GROUP, "USER_GROUP_KEY = 2", "", 60000).Single()["NAME"]);
        }
    }
}
