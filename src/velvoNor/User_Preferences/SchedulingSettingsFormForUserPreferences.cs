using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;

namespace Velneto.RISr2.velvoNor.User_Preferences
{
    /// <summary>
    /// The user's scheduling settings: the default modality scheduling group (one of the user's groups), the
    /// study filters of that group (organisation structures, kept as their keys separated by commas) and the
    /// default organisation structure for protocoling. The properties read and set the dialog's controls.
    /// </summary>
    public class SchedulingSettingsFormForUserPreferences : Form
    {
        /// <summary>
        /// A key with its display text; ToString supplies the text the lists show.
        /// </summary>
        private class Item
        {
            public decimal Key; public string Text;
            public override string ToString() { return Text; }
        }

        private readonly ComboBox cmbGroup = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(12, 28), Width = 300 };
        private readonly CheckedListBox clbStudyFilters = new CheckedListBox { Location = new Point(12, 80), Size = new Size(300, 130), CheckOnClick = true };
        private readonly ComboBox cmbProtocolingOrg = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(12, 236), Width = 300 };

        public SchedulingSettingsFormForUserPreferences(ApplicationUser.USER_X_MOD_SCHED_GROUPDataTable userGroups)
        {
            Text = "Scheduling Settings";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(326, 305);

            ModalityScheduleGroup groups = (ModalityScheduleGroup)RISDataStore.getInstance().getLookupTable(new ModalityScheduleGroup().DataSetName);
            OrganizationStructure orgs = (OrganizationStructure)RISDataStore.getInstance().getLookupTable(new OrganizationStructure().DataSetName);
            // Index 0 is the "none" entry, key -1. The key setters fall back to it, and the key
            // getters need some entry selected.
            cmbGroup.Items.Add(new Item { Key = -1, Text = "" });
            foreach (ApplicationUser.USER_X_MOD_SCHED_GROUPRow r in userGroups.Rows)
            {
                // Deleted or detached rows are skipped; a deleted row's fields cannot be read.
                if (r.RowState == DataRowState.Deleted || r.RowState == DataRowState.Detached) continue;
                var g = groups.MODALITY_SCHEDULE_GROUP.FindByMODALITY_SCHEDULE_GROUP_KEY(r.MODALITY_SCHEDULE_GROUP_KEY);
                // A group missing from the lookup, or without a name, is shown by its key.
                cmbGroup.Items.Add(new Item { Key = r.MODALITY_SCHEDULE_GROUP_KEY, Text = g == null || g.IsNAMENull() ? r.MODALITY_SCHEDULE_GROUP_KEY.ToString() : g.NAME });
            }
            cmbProtocolingOrg.Items.Add(new Item { Key = -1, Text = "" });
            // Sorted by code, with a missing code sorting as "" and so first.
            foreach (OrganizationStructure.ORG_STRUCTURERow o in orgs.ORG_STRUCTURE.OrderBy(o => o.IsCODENull() ? "" : o.CODE))
            {
                // The same Item is added to both lists, shown as "code - description", e.g. "AB -
                // Main site".
                Item item = new Item { Key = o.ORG_STRUCTURE_KEY, Text = (o.IsCODENull() ? "" : o.CODE) + " - " + (o.IsDESCRIPTIONNull() ? "" : o.DESCRIPTION) };
                clbStudyFilters.Items.Add(item);
                cmbProtocolingOrg.Items.Add(item);
            }
            // Study filters can be ticked only while a default group is chosen.
            cmbGroup.SelectedIndexChanged += delegate { clbStudyFilters.Enabled = DefaultModalitySchedulingGroup != -1; };

            Button btnOK = new Button { Text = "OK", Location = new Point(156, 272), DialogResult = DialogResult.OK };
            Button btnCancel = new Button { Text = "Cancel", Location = new Point(237, 272), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] {
                new Label { Text = "Default scheduling group", Location = new Point(12, 10), AutoSize = true }, cmbGroup,
                new Label { Text = "Study filters of the default group", Location = new Point(12, 62), AutoSize = true }, clbStudyFilters,
                new Label { Text = "Default organization for protocoling", Location = new Point(12, 218), AutoSize = true }, cmbProtocolingOrg,
                btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            // Selecting index 0 here raises the handler above, so the filter list starts disabled.
            cmbGroup.SelectedIndex = 0;
            cmbProtocolingOrg.SelectedIndex = 0;
        }

        /// <summary>True when the group has study filters or a default protocoling organisation is set.</summary>
        public static bool FiltersExist(string studyFilters, decimal protocolingDefaultOrgStructure)
        {
            // Any key of -1 or below counts as no protocoling organisation, e.g. -1 or
            // decimal.MinValue.
            return !string.IsNullOrEmpty(studyFilters) || protocolingDefaultOrgStructure > -1;
        }

        public bool FiltersExistForCurrentState
        {
            get { return FiltersExist(DefaultOrgStructureFilters, ProtocolingDefaultOrgStructure); }
        }

        /// <summary>The default group's key; -1 for none (also when the key is not one of the user's groups).</summary>
        public decimal DefaultModalitySchedulingGroup
        {
            get { return ((Item)cmbGroup.SelectedItem).Key; }
            // An unknown key, e.g. a group not among the user's, selects the none entry.
            set { cmbGroup.SelectedItem = cmbGroup.Items.Cast<Item>().FirstOrDefault(i => i.Key == value) ?? cmbGroup.Items[0]; }
        }

        public string DefaultModalityScheduleGroupName
        {
            // The text of the selected group's Item, i.e. its name or its key.
            get { return DefaultModalitySchedulingGroup == -1 ? string.Empty : cmbGroup.Text; }
        }

        /// <summary>The checked organisation structures' keys, separated by commas; empty when none or no default group.</summary>
        public string DefaultOrgStructureFilters
        {
            get
            {
                // Empty without a default group, even when items are still ticked.
                if (DefaultModalitySchedulingGroup == -1) return string.Empty;
                // Keys in list order, e.g. ticked keys 12 and 40 give "12,40".
                return string.Join(",", clbStudyFilters.CheckedItems.Cast<Item>().Select(i => i.Key.ToString()));
            }
            set
            {
                // Empty parts are dropped and spaces trimmed, e.g. " 12, ,40" gives "12" and "40".
                // Keys match by text, so "012" does not tick key 12.
                string[] keys = (value ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(k => k.Trim()).ToArray();
                for (int i = 0; i < clbStudyFilters.Items.Count; i++)
                    clbStudyFilters.SetItemChecked(i, keys.Contains(((Item)clbStudyFilters.Items[i]).Key.ToString()));
            }
        }

        /// <summary>The default protocoling organisation structure's key; -1 for none.</summary>
        public decimal ProtocolingDefaultOrgStructure
        {
            get { return ((Item)cmbProtocolingOrg.SelectedItem).Key; }
            set { cmbProtocolingOrg.SelectedItem = cmbProtocolingOrg.Items.Cast<Item>().FirstOrDefault(i => i.Key == value) ?? cmbProtocolingOrg.Items[0]; }
        }

        /// <summary>The text shown for the protocoling organisation ("code - description"; empty for none).</summary>
        public string ProtocolingDefaultOrgStructureDescription
        {
            get { return ProtocolingDefaultOrgStructure == -1 ? string.Empty : cmbProtocolingOrg.Text; }
            // The setter ignores the value; the description always follows the selected
            // organisation.
            set { }
        }
    }
}
