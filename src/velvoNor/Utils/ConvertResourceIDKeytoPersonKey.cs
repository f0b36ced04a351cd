/*
 * Maps a resource key to its person key through the PersonResource lookup table. It returns -1 for
 * a DBNull input and DBNull when no row matches.
 */
using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;
using System;

namespace Velneto.RISr2.velvoNor.Utils
{
    public class ConvertResourceIDKeytoPersonKey
    {
        public ConvertResourceIDKeytoPersonKey()
        {
        }
        public object Convert(Object resourceIDKey)
        {
            if (resourceIDKey == System.DBNull.Value)
            {
                return decimal.MinusOne;
            }
            PersonResource dsPersonResource = new PersonResource();
            // The new dataset only supplies DataSetName for the lookup and is replaced by the
            // table that getLookupTable returns.
            dsPersonResource = (PersonResource)RISDataStore.getInstance().getLookupTable(dsPersonResource.DataSetName);
            PersonResource.RESOURCE_IDRow aRow = dsPersonResource.RESOURCE_ID.FindByRESOURCE_ID_KEY((decimal)resourceIDKey);
            if (aRow == null)
            {
                return System.DBNull.Value;
            }
            return aRow.PERSON_KEY;
        }
    }
}
