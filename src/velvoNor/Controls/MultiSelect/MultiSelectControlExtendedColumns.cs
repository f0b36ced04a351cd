/*
 * Extends the multi-select control so that its available and selected grids show extra,
 * caller-chosen columns and render the protocol's organisation-structure column as a read-only
 * dropdown. Both grids run the same InitializeLayout logic: they unhide the columns named in
 * ColumnsToDisplay, autofit every column, and bind the organisation-structure column to the lookup
 * table from the datastore singleton. ColumnsToDisplay is read only when a grid raises
 * InitializeLayout, so it should be filled before the grids are bound.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;

namespace Velneto.RISr2.velvoNor.Controls.MultiSelect
{
    public partial class MultiSelectControlExtendedColumns : MultiSelectControlExtended
    {
        /// <summary>
        /// Column keys to unhide in both grids. An empty list leaves every column as the layout
        /// already has it.
        /// </summary>
        private List<string> mlstColumnsToDisplay = new List<string>();
        /// <summary>
        /// Sets/gets columns to display
        /// </summary>
        public List<string> ColumnsToDisplay
        {
            get { return mlstColumnsToDisplay; }
            // Replaces the whole list. Grids that have already been laid out keep their columns
            // until their next InitializeLayout.
            set { mlstColumnsToDisplay = value; }
        }

        /// <summary>
        /// Gets the available UltraGrid Object
        /// </summary>
        public UltraGrid GetAvailableUltraGrid
        {
            get
            {
                // Exposes the grid instance itself, so callers can change its layout or appearance
                // directly.
                return this.ugAvailableItems;
            }
        }

        /// <summary>
        /// Gets the selected UltraGrid Object
        /// </summary>
        public UltraGrid GetAssignedUltraGrid
        {
            get
            {
                return this.ugSelectedItems;
            }
        }

        /// <summary>
        /// The grids' appearance and InitializeLayout hooks are wired inside InitializeComponent.
        /// </summary>
        public MultiSelectControlExtendedColumns()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Displays all of the columns passed in if they exist! Otherwise, the column will not
        /// be displayed!
        /// </summary>
        /// <param name="cols"></param>
        private void DisplayColumns(ColumnsCollection cols)
        {
            // Only unhides columns and never hides any, so columns that are already visible stay
            // visible whatever the list holds.
            foreach (string lcol in ColumnsToDisplay)
            {
                // Names not present in the band are skipped silently instead of throwing on the
                // indexer.
                if (!cols.Exists(lcol))
                    continue;

                cols[lcol].Hidden = false;
            }
        }

        private void ugAvailableItems_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            // display columns
            DisplayColumns(e.Layout.Bands[0].Columns);

            // make all columns autofit
            e.Layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;

            // create protocol object
            Protocol lproc = new Protocol();
            // This instance only supplies DataSetName as the lookup key and is then replaced by
            // the datastore's cached table.
            OrganizationStructure lorg_structure = new OrganizationStructure();

            // cast it
            lorg_structure = (OrganizationStructure)RISDataStore.getInstance().getLookupTable(lorg_structure.DataSetName);

            // setup bindable value list (dropdown)
            Infragistics.Win.BindableValueList lvlAnatomyOrgStructureList = new Infragistics.Win.BindableValueList();
            // An empty filter keeps all current rows, excluding deleted ones, sorted by
            // description so the dropdown lists entries alphabetically.
            DataView ldv = new DataView(lorg_structure.ORG_STRUCTURE, "", lorg_structure.ORG_STRUCTURE.DESCRIPTIONColumn.ColumnName, DataViewRowState.CurrentRows);
            lvlAnatomyOrgStructureList.DataSource = ldv;
            lvlAnatomyOrgStructureList.DisplayMember = lorg_structure.ORG_STRUCTURE.DESCRIPTIONColumn.ColumnName;
            // Uses the control's BindingContext so the value list binds within the same context as
            // the grid.
            lvlAnatomyOrgStructureList.BindingContext = this.BindingContext;

            // stuff it
            e.Layout.Bands[0].Columns[dataSource.Columns[lproc.PROTOCOL.ORG_STRUCTUREColumn.ColumnName].ColumnName].ValueList = lvlAnatomyOrgStructureList;
            // Disabled cells still show the dropdown's display text but cannot be edited or
            // dropped down by the user.
            e.Layout.Bands[0].Columns[dataSource.Columns[lproc.PROTOCOL.ORG_STRUCTUREColumn.ColumnName].ColumnName].CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
        }

        /// <summary>
        /// Mirrors ugAvailableItems_InitializeLayout step for step, so a change to one handler must
        /// be repeated here to keep both grids consistent.
        /// </summary>
        private void ugSelectedItems_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            // display columns
            DisplayColumns(e.Layout.Bands[0].Columns);

            // make all columns autofit
            e.Layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;

            // create protocol object
            Protocol lproc = new Protocol();
            OrganizationStructure lorg_structure = new OrganizationStructure();

            // cast it
            lorg_structure = (OrganizationStructure)RISDataStore.getInstance().getLookupTable(lorg_structure.DataSetName);

            // setup bindable value list (dropdown)
            Infragistics.Win.BindableValueList lvlAnatomyOrgStructureList = new Infragistics.Win.BindableValueList();
            DataView ldv = new DataView(lorg_structure.ORG_STRUCTURE, "", lorg_structure.ORG_STRUCTURE.DESCRIPTIONColumn.ColumnName, DataViewRowState.CurrentRows);
            lvlAnatomyOrgStructureList.DataSource = ldv;
            lvlAnatomyOrgStructureList.DisplayMember = lorg_structure.ORG_STRUCTURE.DESCRIPTIONColumn.ColumnName;
            lvlAnatomyOrgStructureList.BindingContext = this.BindingContext;

            // stuff it
            e.Layout.Bands[0].Columns[dataSource.Columns[lproc.PROTOCOL.ORG_STRUCTUREColumn.ColumnName].ColumnName].ValueList = lvlAnatomyOrgStructureList;
            e.Layout.Bands[0].Columns[dataSource.Columns[lproc.PROTOCOL.ORG_STRUCTUREColumn.ColumnName].ColumnName].CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
        }
    }
}
