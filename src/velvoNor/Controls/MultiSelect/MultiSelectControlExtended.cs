/*
 * Builds its layout in code as a three-column table: the available grid on the left, a narrow
 * column of > and < buttons in the middle, and the selected grid on the right, each grid taking
 * half of the spare width. The DataSource setter splits the items into two private tables, each
 * shown through a binding source. The buttons and a double-click on either grid call Move, which
 * transfers that grid's selected rows from one table to the other. SelectedItems hands out the
 * selected table itself.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using UltraGrid = Infragistics.Win.UltraWinGrid.UltraGrid;

namespace Velneto.RISr2.velvoNor.Controls.MultiSelect
{
    /// <summary>
    /// Two grids, available and selected items, with buttons that move the chosen rows between them.
    /// DataSource gives every item; SelectedItems holds the rows the user selected.
    /// </summary>
    public class MultiSelectControlExtended : MultiSelectControl
    {
        protected UltraGroupBox ugbAvailableItems;
        protected UltraGroupBox ugbSelectedItems;
        protected UltraGrid ugAvailableItems;
        protected UltraGrid ugSelectedItems;
        protected BindingSource bindingSourceAvailable;
        protected BindingSource bindingSourceSelected;
        /// <summary>
        /// This is the table given to DataSource, kept as passed; moves change only mAvailable and
        /// mSelected, never this table.
        /// </summary>
        protected DataTable dataSource;
        private DataTable mAvailable;
        private DataTable mSelected;

        public MultiSelectControlExtended()
        {
            ugbAvailableItems = new UltraGroupBox { Text = "Available", Dock = DockStyle.Fill };
            ugbSelectedItems = new UltraGroupBox { Text = "Selected", Dock = DockStyle.Fill };
            ugAvailableItems = new UltraGrid { Name = "ugAvailableItems", Dock = DockStyle.Fill };
            ugSelectedItems = new UltraGrid { Name = "ugSelectedItems", Dock = DockStyle.Fill };
            bindingSourceAvailable = new BindingSource();
            bindingSourceSelected = new BindingSource();
            ugbAvailableItems.Controls.Add(ugAvailableItems);
            ugbSelectedItems.Controls.Add(ugSelectedItems);

            Button btnAdd = new Button { Name = "btnAdd", Text = ">", Width = 40, Anchor = AnchorStyles.None };
            Button btnRemove = new Button { Name = "btnRemove", Text = "<", Width = 40, Anchor = AnchorStyles.None };
            // Both tables are read when the button is clicked, not now, so a DataSource set after
            // construction is used; before one is set they are null and Move returns at once.
            btnAdd.Click += delegate { Move(ugAvailableItems, mAvailable, mSelected); };
            btnRemove.Click += delegate { Move(ugSelectedItems, mSelected, mAvailable); };
            ugAvailableItems.DoubleClick += delegate { Move(ugAvailableItems, mAvailable, mSelected); };
            ugSelectedItems.DoubleClick += delegate { Move(ugSelectedItems, mSelected, mAvailable); };

            FlowLayoutPanel buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Anchor = AnchorStyles.None };
            buttons.Controls.Add(btnAdd);
            buttons.Controls.Add(btnRemove);

            TableLayoutPanel layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 1 };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            layout.Controls.Add(ugbAvailableItems, 0, 0);
            layout.Controls.Add(buttons, 1, 0);
            layout.Controls.Add(ugbSelectedItems, 2, 0);
            Controls.Add(layout);
            Size = new System.Drawing.Size(760, 400);
        }

        /// <summary>Every item; all start as available.</summary>
        public DataTable DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                // Copy takes the schema and all rows, so every item starts available; Clone takes
                // only the schema, so the selected table starts empty with the same columns.
                // Setting DataSource again resets any earlier selection.
                mAvailable = value.Copy();
                mSelected = value.Clone();
                bindingSourceAvailable.DataSource = mAvailable;
                bindingSourceSelected.DataSource = mSelected;
                ugAvailableItems.DataSource = bindingSourceAvailable;
                ugSelectedItems.DataSource = bindingSourceSelected;
            }
        }

        public DataTable SelectedItems
        {
            get { return mSelected; }
        }

        private static void Move(UltraGrid grid, DataTable from, DataTable to)
        {
            if (from == null)
                return;
            foreach (DataGridViewRow row in grid.SelectedRows)
            {
                DataRow item = ((DataRowView)row.DataBoundItem).Row;
                // ImportRow copies the row into the target table, since a DataRow belongs to one
                // table; the original is then removed from the source.
                to.ImportRow(item);
                from.Rows.Remove(item);
            }
        }
    }
}
