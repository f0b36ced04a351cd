/*
 * Defines a typed DataTable named REMINDER with one string column, ACTIVE, and its typed row
 * class, in the pattern of generated typed DataSets.
 */
using System.Data;

// The proxy places the reminder table's types in a namespace of their own; callers use only the row's ACTIVE flag.
namespace Velneto.RISr2.Datastore.WebReference.Reminder
{
    public class REMINDERDataTable : TypedTableBase<REMINDERRow>
    {
        public REMINDERDataTable()
        {
            TableName = "REMINDER";
            Columns.Add("ACTIVE", typeof(string));
        }

        public DataColumn ACTIVEColumn { get { return Columns["ACTIVE"]; } }
        public REMINDERRow this[int index] { get { return (REMINDERRow)Rows[index]; } }
        public REMINDERRow NewREMINDERRow() { return (REMINDERRow)NewRow(); }
        /// <summary>
        /// CreateInstance makes Clone and Copy produce a REMINDERDataTable instead of a plain
        /// DataTable.
        /// </summary>
        protected override DataTable CreateInstance() { return new REMINDERDataTable(); }
        /// <summary>
        /// Because of this override, NewRow and loaded rows are built as REMINDERRow, which keeps
        /// the casts in the indexer and NewREMINDERRow valid.
        /// </summary>
        protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new REMINDERRow(builder); }
        protected override System.Type GetRowType() { return typeof(REMINDERRow); }
    }

    public class REMINDERRow : DataRow
    {
        internal REMINDERRow(DataRowBuilder rb) : base(rb) { }
        /// <summary>
        /// The getter casts the raw value, so a DBNull throws InvalidCastException; check
        /// IsACTIVENull first.
        /// </summary>
        public string ACTIVE { get { return (string)this["ACTIVE"]; } set { this["ACTIVE"] = value; } }
        public bool IsACTIVENull() { return IsNull("ACTIVE"); }
    }
}
