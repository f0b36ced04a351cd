using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;
using System.Data;
using System.Linq;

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
            os = (OrganizationStructure)RISDataStore.getInstance().getLookupTable(os.DataSetName);

            // The parent's key; a root (or unknown) key is returned as it is.
            OrganizationStructure.ORG_STRUCTURERow row = os.ORG_STRUCTURE.FindByORG_STRUCTURE_KEY(wOrgKey);
            return row == null || row.IsPARENT_ORG_STRUCTURE_KEYNull() ? wOrgKey : row.PARENT_ORG_STRUCTURE_KEY;
        }

        /// <summary>
        /// Returns the org structure rows at depth p; the root is level 1.
        /// </summary>
        public static DataRow[] GetRowsAtLevel(int p)
        {
            OrganizationStructure os = new OrganizationStructure();
            os = (OrganizationStructure)RISDataStore.getInstance().getLookupTable(os.DataSetName);
            return os.ORG_STRUCTURE.Select().Where(row => Level((OrganizationStructure.ORG_STRUCTURERow)row, os) == p).ToArray();
        }

        private static int Level(OrganizationStructure.ORG_STRUCTURERow row, OrganizationStructure os)
        {
            return row.IsPARENT_ORG_STRUCTURE_KEYNull() ? 1 : 1 + Level(os.ORG_STRUCTURE.FindByORG_STRUCTURE_KEY(row.PARENT_ORG_STRUCTURE_KEY), os);
        }
    }
}
