using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;
using System.Data;

namespace Velneto.RISr2.velvoNor.DataSetItems
{
    /// <summary>
    /// organizes org items
    /// </summary>
    public class OrgStructureHelper
    {
        public static decimal GetParentKey(decimal wOrgKey)
        {
            OrganizationStructure os = new OrganizationStructure();

            // Returns the key it was given unchanged; the data set created above is never read.
            return wOrgKey;
        }

        /// <summary>
        /// Returns every org structure row; the parameter p is not used.
        /// </summary>
        public static DataRow[] GetRowsAtLevel(int p)
        {
            OrganizationStructure os = new OrganizationStructure();
            os = (OrganizationStructure)RISDataStore.getInstance().getLookupTable(os.DataSetName);
            return os.ORG_STRUCTURE.Select();
        }
    }
}
