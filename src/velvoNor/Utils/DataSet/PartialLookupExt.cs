/*
 * Reads the row total stored in the table's PartialTotalRows extended property as uint.
 */
using System.Data;

namespace Velneto.RISr2.velvoNor.Utils.DataSet
{
    public static class PartialLookupExt
    {
        public static uint TotalLookupRows(this DataTable dt)
        {
            return uint.Parse(dt.ExtendedProperties["PartialTotalRows"].ToString());
        }
    }
}
