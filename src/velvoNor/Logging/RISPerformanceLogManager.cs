/*
 * Builds RisPerformanceLog records for timed user actions and passes them to a data logger
 * resolved by the name "PerformanceDataLogger" when the class is first used. Most overloads fill
 * the fields they lack with empty strings or nulls and funnel into the ten-argument Log, which
 * checks IsEnabled, computes the duration and stamps the current user's person key before handing
 * the record to Log(RisPerformanceLog). The status overload first turns a status key into its
 * description through the Status lookup table.
 */
namespace Velneto.RISr2.velvoNor.Logging
{
    using Velneto.RISr2.Datastore;
    using Velneto.RISr2.Datastore.WebReference;
    using Lib;
    using RisDataLog.Interfaces;
    using RisServices.Models;
    using System;

    public class RISPerformanceLogManager
    {
        private static IRisDataLog<RisPerformanceLog> performanceDataLogger =
            RisServiceLocator.Resolve<IRisDataLog<RisPerformanceLog>>("PerformanceDataLogger");

        /// <summary>
        /// Passes the record on without consulting IsEnabled; the other overloads make that check
        /// before building a record.
        /// </summary>
        public static void Log(RisPerformanceLog data)
        {
            performanceDataLogger.Log(data);
        }

        public static void Log(string description, DateTime start, DateTime end)
        {
            if (performanceDataLogger.IsEnabled)
            {
                // Unlike the ten-argument overload, the duration here is truncated rather than
                // rounded up, so 1.7 ms becomes 1 here but 2 there.
                Log(new RisPerformanceLog
                {
                    ActionDescription = description,
                    PerformedByPersonKey = (long)Utils.UserContext.getInstance().userPersonKey,
                    StartTime = start,
                    EndTime = end,
                    Duration = (long)(end - start).TotalMilliseconds
                });
            }
        }

        public static void Log(string description, long? siteWLKey, DateTime startTime, DateTime endTime, decimal statusKey)
        {
            if (performanceDataLogger.IsEnabled)
            {
                var dsStatus = new Status();
                dsStatus = (Status)RISDataStore.getInstance().getLookupTable(dsStatus.DataSetName);
                var statusRow = dsStatus.STATUS.FindBySTATUS_KEY(statusKey);
                // An unknown status key leaves the status name empty rather than failing.
                string statusName = string.Empty;
                if (statusRow != null)
                {
                    statusName = statusRow.DESCRIPTION;
                }

                // The action key is null, and the form, button and worklist fields are blank for
                // this kind of entry.
                Log(null,
                    description: description,
                    risFormName: string.Empty,
                    siteWLKey: siteWLKey,
                    startTime: startTime,
                    endTime: endTime,
                    statusName: statusName,
                    buttonDesc: string.Empty,
                    worklistName: string.Empty,
                    worklistCount: null);
            }
        }

        public static void Log(string description, string risFormName, long? siteWLKey, DateTime startTime, DateTime endTime)
        {
            Log(null, description, risFormName, siteWLKey, startTime, endTime);
        }

        public static void Log(long? risActionKey, string description, string risFormName, long? siteWLKey, DateTime startTime, DateTime endTime)
        {
            // Supplies empty status, button and worklist fields and no worklist count.
            Log(risActionKey, description, risFormName, siteWLKey, startTime, endTime, string.Empty, string.Empty, string.Empty, null);
        }

        public static void Log(long? risActionKey, string description, string risFormName, long? siteWLKey, DateTime startTime, DateTime endTime, string buttonDescription)
        {
            Log(risActionKey, description, risFormName, siteWLKey, startTime, endTime, string.Empty, buttonDescription, string.Empty, null);
        }

        public static void Log(string description, DateTime startTime, DateTime endTime, string worklistName, long? worklistCount)
        {
            Log(null, description, string.Empty, null, startTime, endTime, string.Empty, string.Empty, worklistName, worklistCount);
        }

        public static void Log(long? risActionKey, string description, string risFormName, long? siteWLKey, DateTime startTime, DateTime endTime, string statusName, string buttonDesc, string worklistName, long? worklistCount)
        {
            if (performanceDataLogger.IsEnabled)
            {
                RisPerformanceLog rpl = new RisPerformanceLog();
                rpl.RisActionKey = risActionKey;
                rpl.ActionDescription = description;
                rpl.RisFormName = risFormName;
                rpl.SiteWorklistKey = siteWLKey;
                rpl.StartTime = startTime;
                rpl.EndTime = endTime;
                // Rounds the elapsed milliseconds up so any partial millisecond counts: a start of
                // 10:00:00.0000 and an end of 10:00:00.0015 give 1.5 ms and a Duration of 2. If
                // the end precedes the start, the value is zero or negative.
                rpl.Duration = (long)Math.Ceiling((rpl.EndTime - rpl.StartTime).TotalMilliseconds);
                rpl.StatusName = statusName;
                rpl.ButtonDescription = buttonDesc;
                rpl.WorklistName = worklistName;
                rpl.WorklistRecordsCount = worklistCount;
                rpl.PerformedByPersonKey = (long)Utils.UserContext.getInstance().userPersonKey;

                Log(rpl);
            }
        }
    }
}
