using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;

namespace Velneto.RISr2.velvoNor.Utils
{
    /// <summary>
    /// Worklist look-ups shared by the worklist indicator panels.
    /// </summary>
    public static class WorkListLib
    {
        /// <summary>
        /// The WORKLIST_SPEC row with the given key from the data store's WorklistSpec lookup, or
        /// null when there is none.
        /// </summary>
        public static WorklistSpec.WORKLIST_SPECRow GetWorklistSpecByKey(decimal aWorklistSpecKey)
        {
            WorklistSpec dsWorklistSpec = new WorklistSpec();
            dsWorklistSpec = (WorklistSpec)RISDataStore.getInstance().getLookupTable(dsWorklistSpec.DataSetName);
            return dsWorklistSpec.WORKLIST_SPEC.FindByWORKLIST_SPEC_KEY(aWorklistSpecKey);
        }
    }
}
