using System.Data;

// The proxy places the workstation's web-service list table in a namespace of its own.
namespace Velneto.RISr2.Datastore.WebReference.Workstation
{
    public class WEBSERVICEDataTable : DataTable
    {
        public WEBSERVICEDataTable() : base("WEBSERVICE")
        {
            Columns.Add("NAME", typeof(string));
            Columns.Add("URL", typeof(string));
        }
    }
}
