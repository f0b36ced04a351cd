/*
 * Resolves numeric trace event codes to their message, package description and trace level, using
 * the trace level and trace event lookup tables that RISDataStore supplies and that are held in
 * static fields. Each constructor call fetches both tables again and replaces those static
 * datasets, so the most recently constructed instance decides what every instance reads. Lookups
 * go through a per-instance cache of event rows, and logging itself is handed to BaseLogger
 * unchanged.
 */
namespace Velneto.RISr2.velvoNor.Logging
{
    using Datastore;
    using Datastore.WebReference;
    using Velneto.RISr2.Logging;
    using System;
    using System.Collections;
    using System.Data;

    public class GUILogger : BaseLogger
    {
        /// <summary>
        /// Runtime cache of the database contents.Keyed by the event code
        /// </summary>
        private Hashtable mTraceEventRowsByCode = null;

        private static TraceLevel dsTraceLevel = new TraceLevel();
        private static TraceEvent dsTraceEvent = new TraceEvent();

        //  Constructor.......................................................
        //
        //  On first use, read the contents of the database lookup tables into
        //  memory datasets.
        //
        //  These datasets can then be accessed quickly subsequently, and
        //  there's no constant back and forth to the database.
        //
        public GUILogger()
        {
            dsTraceLevel = (TraceLevel)RISDataStore.getInstance().getLookupTable(dsTraceLevel.DataSetName);
            dsTraceEvent = (TraceEvent)RISDataStore.getInstance().getLookupTable(dsTraceEvent.DataSetName);
        }

        private TraceEvent.TRACE_EVENTRow GetTraceEventRow(decimal eventCode)
        {
            TraceEvent.TRACE_EVENTRow curTraceEventRow = null;
            if (mTraceEventRowsByCode == null)
            {
                mTraceEventRowsByCode = new Hashtable();
            }
            if (mTraceEventRowsByCode[eventCode] == null)
            {
                // The filter is the event code column's name, " = " and the code; if several rows
                // match, only the first is used.
                DataRow[] traceRows = dsTraceEvent.TRACE_EVENT.Select(dsTraceEvent.TRACE_EVENT.EVENT_CODEColumn.ColumnName + " = " + eventCode);
                if (traceRows.Length == 0)
                {
                    // DBNull marks the miss so later calls take the cached branch instead of
                    // running Select again, and the "as" cast in that branch turns it back into
                    // null.
                    mTraceEventRowsByCode[eventCode] = DBNull.Value;
                    curTraceEventRow = null;
                    System.Console.WriteLine("Event code " + eventCode.ToString() + " has no associated log level");
                }
                else
                {
                    curTraceEventRow = (TraceEvent.TRACE_EVENTRow)traceRows[0];
                    mTraceEventRowsByCode[eventCode] = curTraceEventRow;
                }
            }
            else
            {
                curTraceEventRow = mTraceEventRowsByCode[eventCode] as TraceEvent.TRACE_EVENTRow;
            }
            return curTraceEventRow;
        }

        public override string getEventMessage(decimal aEventCode)
        {
            TraceEvent.TRACE_EVENTRow traceEventRow = GetTraceEventRow(aEventCode);
            if (traceEventRow == null)
                return null;
            return traceEventRow.MESSAGE;
        }

        public override string getEventCategory(decimal aEventCode)
        {
            TraceEvent.TRACE_EVENTRow traceEventRow = GetTraceEventRow(aEventCode);
            if (traceEventRow == null)
                return null;
            // The category is the description of the package row found by the event's
            // TRACE_PACKAGE_KEY; an unknown code or a missing package yields null.
            TraceEvent.TRACE_PACKAGERow packageRow = dsTraceEvent.TRACE_PACKAGE.FindByPACKAGE_KEY(traceEventRow.TRACE_PACKAGE_KEY);
            if (packageRow == null)
                return null;
            return packageRow.PACKAGE_DESCRIPTION;
        }

        public override decimal getEventLevel(decimal aEventCode)
        {
            TraceEvent.TRACE_EVENTRow traceEventRow = GetTraceEventRow(aEventCode);
            // An unknown code reports level 0 rather than throwing.
            if (traceEventRow == null)
                return 0;
            return traceEventRow.TRACE_LEVEL_KEY;
        }

        public override void Log(decimal aEventCode, object aDetails)
        {
            base.Log(aEventCode, aDetails);
        }
    }
}
