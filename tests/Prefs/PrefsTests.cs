/*
 * Drives the user preferences view in shown forms, edits its private controls through reflection,
 * and checks what reaches the cached preferences and what reaches the stored user row. Each test
 * starts from the data PrefsData builds, with ANN logged in. Saves go through Dialogs.Answer, and
 * results are read back with Stored and UserPreferenceContainer.getInstance. Views opened with a
 * user ID or a user row edit another user's settings; those tests call
 * getModalityScheduleGroupInfo with BOB's key 8 to load BOB's groups.
 */
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using RIS.Tests.Login;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.Lib;
using Velneto.RISr2.velvoNor.User_Preferences;
using Velneto.RISr2.velvoNor.Utils;
using Xunit;
using static RIS.Tests.Login.LoginData;

namespace RIS.Tests.Prefs
{
    /// <summary>
    /// Shares a collection with the other tests that set RIS_DATA_FOLDER, so xUnit does not run
    /// them in parallel.
    /// </summary>
    [Collection("RIS data folder")]
    public class PrefsTests : PrefsData
    {
        private static T Ctl<T>(UserPreferencesView v, string name)
        {
            // Reads a field by name whatever its access; a wrong name gives a null FieldInfo and
            // then a NullReferenceException.
            return (T)typeof(UserPreferencesView).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(v);
        }

        private static UserPreferencesView Host(UserPreferencesView v)
        {
            // The view is shown so it and its controls get handles and real visibility; the form
            // is closed later in Dispose.
            Form f = new Form { Width = 760, Height = 640 };
            v.Dock = DockStyle.Fill;
            f.Controls.Add(v);
            f.Show();
            return v;
        }

        /// <summary>Whether the control shows with its tab on top.</summary>
        private static bool Shown(Control c)
        {
            Control page = c;
            while (!(page is TabPage)) page = page.Parent;
            ((TabControl)page.Parent).SelectedTab = (TabPage)page;
            // Visible is false while any parent is hidden, so only after its tab is selected does
            // it reflect the control's own state.
            return c.Visible;
        }

        /// <summary>Clicks the button with its tab on top.</summary>
        private static void Click(Button b)
        {
            // PerformClick does nothing on a control that cannot be selected, and a control on a
            // hidden tab cannot be.
            Shown(b);
            b.PerformClick();
        }

        /// <summary>Edits one setting on each of the five tabs.</summary>
        private static void Edit(UserPreferencesView v)
        {
            Ctl<CheckBox>(v, "chk_MenuBarVisible").Checked = false;
            Ctl<CheckBox>(v, "chkHideUnavailableModalites").Checked = true;
            Ctl<NumericUpDown>(v, "scrl_WindingSpeed").Value = 7;
            Ctl<CheckBox>(v, "chkUsePrintRules").Checked = true;
            // Index 1 is the Normal layout that AssertEdited expects.
            Ctl<ComboBox>(v, "cbxWordDocumentLayout").SelectedIndex = 1;
            Ctl<CheckBox>(v, "chkDisplayAlwaysOnTop").Checked = true;
            // Language key 1 is the second LANGUAGE row stored by PrefsData.
            Ctl<ComboBox>(v, "cmbLanguage").SelectedValue = 1m;
        }

        private static void AssertEdited(UserPreferenceContainer p)
        {
            Assert.False(p.MenuBarVisible);
            Assert.True(p.HideUnavailableModalites && p.PrintRules && p.DisplayScanDocsAlwaysOnTop);
            Assert.Equal(7, p.GetRecorderSettings.WindingSpeed);
            Assert.Equal(1m, p.LocalizationLanguageKey);
            Assert.Equal(WordDocumentLayoutTypes.Normal, p.WordDocumentLayout);
        }

        [Fact]
        public void OwnPreferencesAreSavedAndShownOnReopening()
        {
            UserPreferencesView v = Host(new UserPreferencesView());
            // Before any edit, the menu bar box starts checked.
            Assert.True(Ctl<CheckBox>(v, "chk_MenuBarVisible").Checked);
            // The LFH3300 (listed with trailing spaces) has no F4 button to map.
            ComboBox model = Ctl<ComboBox>(v, "cmbSpeechMikeModel");
            // Matched after trimming because the list entries carry padding.
            model.SelectedItem = model.Items.Cast<string>().Single(m => m.Trim() == "PHILIPS_LFH3300");
            Assert.False(Shown(Ctl<ComboBox>(v, "cmbSpeechMikeF4")));
            Edit(v);
            // Saving through Dialogs.Answer answers any dialog the save shows.
            Dialogs.Answer(v.saveValues);

            // Built from the server's row rather than the cache, so this proves the edits were
            // stored.
            UserPreferenceContainer stored = UserPreferenceContainer.getInstance(Stored("ANN"));
            AssertEdited(stored);
            UserPreferencesView again = Host(new UserPreferencesView());
            Assert.False(Ctl<CheckBox>(again, "chk_MenuBarVisible").Checked);
            Assert.Equal(7m, Ctl<NumericUpDown>(again, "scrl_WindingSpeed").Value);
            Assert.Equal(1m, Ctl<ComboBox>(again, "cmbLanguage").SelectedValue);
            Assert.Equal("Normal", Ctl<ComboBox>(again, "cbxWordDocumentLayout").SelectedItem);

            // getValues changes the cache only
            Ctl<CheckBox>(again, "chkUsePrintRules").Checked = false;
            // getValues copies the controls into the cached preferences without writing the user
            // row, so the cache and the server now differ.
            again.getValues();
            Assert.False(UserPreferenceContainer.getInstance().PrintRules);
            Assert.True(UserPreferenceContainer.getInstance(Stored("ANN")).PrintRules);
        }

        [Fact]
        public void AnAdministratorEditsAnotherUsersPreferences()
        {
            UserPreferencesView byId = Host(new UserPreferencesView("BOB"));
            // BOB's groups are loaded by hand for user key 8; modSchedGroupPerUser supplies the
            // group keys passed in.
            byId.getModalityScheduleGroupInfo(null, byId.modSchedGroupPerUser(8), 8);
            // The stylist button is not offered when editing another user.
            Assert.False(Shown(Ctl<Button>(byId, "btnAppStylist")));
            // Clicking online sync leaves Speech Magic on; a theme group or quick-search value no
            // longer listed leaves its box empty, and the rest still saves.
            Ctl<CheckBox>(byId, "chkSmEnabled").Checked = true;
            // Raises the online sync box's click through the protected OnClick, as a user click
            // would.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Ctl<CheckBox>(byId, "chkSmOnlineSync"), new object[] { System.EventArgs.Empty });
            Assert.True(Ctl<CheckBox>(byId, "chkSmEnabled").Checked);
            // Index -1 leaves the box with no selection, standing for a value the list no longer
            // holds.
            Ctl<ComboBox>(byId, "cbxOverrideThemeAndStyle").SelectedIndex = -1;
            Ctl<ComboBox>(byId, "cbxStudyQuickSearchOption").SelectedIndex = -1;
            Edit(byId);
            Dialogs.Answer(byId.saveValues);
            AssertEdited(UserPreferenceContainer.getInstance(Stored("BOB")));
            // The save for BOB leaves ANN's own row untouched.
            Assert.True(UserPreferenceContainer.getInstance(Stored("ANN")).MenuBarVisible);
            Assert.Contains("<PrintRules>true</PrintRules>", byId.getUserPreferences());

            ApplicationUser bob = Stored("BOB");
            // The second way in: the view is given BOB's row itself.
            UserPreferencesView byUser = Host(new UserPreferencesView(bob));
            byUser.getModalityScheduleGroupInfo(null, byUser.modSchedGroupPerUser(8), 8);
            Assert.False(Shown(Ctl<Button>(byUser, "btnAppStylist")));
            Assert.False(Ctl<CheckBox>(byUser, "chk_MenuBarVisible").Checked);
            // No sort order is stored, so the modality type sort is shown.
            Assert.Equal((int)AppointmentCalendarSortType.SortByModalityType, Ctl<ComboBox>(byUser, "cbxAppointmentCalendarSortOrder").SelectedValue);
            Ctl<CheckBox>(byUser, "chk_MenuBarVisible").Checked = true;
            // Class 12 is the one linked to BOB's group 3.
            Ctl<ComboBox>(byUser, "cmbDefaultPatientClass").SelectedValue = "12";
            byUser.getValues();
            // getValues writes into the given row's PREFERENCES, so the caller's data set changes
            // before any save.
            Assert.Contains("<MenuBarVisible>true</MenuBarVisible>", bob.APPLICATION_USER[0].PREFERENCES);
            Assert.Contains("<DefaultPatientClass>12</DefaultPatientClass>", byUser.getUserPreferences());
            Dialogs.Answer(byUser.saveValues);
            Assert.True(UserPreferenceContainer.getInstance(Stored("BOB")).MenuBarVisible);
        }

        [Fact]
        public void AtMostOneGroupIsTheDefaultAndNoneGivesMinusOne()
        {
            UserPreferencesView v = new UserPreferencesView();
            // Even without hosting, ANN's default group 1 and its filter "5" come from the rows
            // PrefsData adds.
            Assert.Equal(1m, v.DefaultModalityScheduleGroupKey);
            Assert.Equal("5", v.DefaultSchedulingGroupStudyFilters);
            v.DefaultModalityScheduleGroupKey = 2;
            // Choosing group 2 clears the flag on group 1, so at most one row holds "Y".
            Assert.Equal(new[] { "N", "Y" }, v.modalityScheduloingGroupsTable.Select(g => g.IS_DEFAULT).ToArray());
            // Group 2 has no stored filter, so the default group's filters read empty.
            Assert.Equal("", v.DefaultSchedulingGroupStudyFilters);
            v.DefaultModalityScheduleGroupKey = 99;
            // No row has key 99, so no row is flagged and the key reads -1.
            Assert.Equal(-1m, v.DefaultModalityScheduleGroupKey);
            v.DefaultSchedulingGroupStudyFilters = "6";
            // With no default group the filter has no row to go to and is not kept.
            Assert.Equal("", v.DefaultSchedulingGroupStudyFilters);
            // BOB has no flagged group, which also gives -1.
            Assert.Equal(-1m, new UserPreferencesView("BOB").DefaultModalityScheduleGroupKey);
        }

        [Fact]
        public void TheCogButtonSetsTheDefaultGroupAndItsStudyFilters()
        {
            UserPreferencesView v = Host(new UserPreferencesView());
            bool changed = false;
            string shown = null;
            v.OnSchedulingSettingsChanges += delegate { changed = true; };
            // Dialogs.Handle runs the click and hands the modal settings form to the callback,
            // which edits the form and accepts it.
            Dialogs.Handle(() => Click(Ctl<Button>(v, "btnSchedulingSettings")), f =>
            {
                var s = (SchedulingSettingsFormForUserPreferences)f;
                shown = s.DefaultModalitySchedulingGroup + ":" + s.DefaultOrgStructureFilters;
                s.DefaultModalitySchedulingGroup = 2;
                s.DefaultOrgStructureFilters = "5,6";
                ((Button)f.AcceptButton).PerformClick();
            });
            // The form opened with group 1 and filter "5", joined here as group:filters.
            Assert.Equal("1:5", shown);
            Assert.True(changed);
            Assert.Equal(2m, v.DefaultModalityScheduleGroupKey);
            // The label takes the name stored for key 2 in MODALITY_SCHEDULE_GROUP.
            Assert.Equal("MR", Ctl<Label>(v, "labelDefaultSchedulingGroupName").Text);
            Dialogs.Answer(v.saveValues);
            var groups = Stored("ANN").USER_X_MOD_SCHED_GROUP;
            // The saved default row for group 2 carries the new organisation filters.
            Assert.Equal("5,6", groups.Single(g => g.IS_DEFAULT == "Y" && g.MODALITY_SCHEDULE_GROUP_KEY == 2).DEFAULT_MOD_ORG_FILTER);

            // The empty entry: no default group, and no group row is added for it.
            Dialogs.Handle(() => Click(Ctl<Button>(v, "btnSchedulingSettings")), f =>
            {
                ((SchedulingSettingsFormForUserPreferences)f).DefaultModalitySchedulingGroup = -1;
                ((Button)f.AcceptButton).PerformClick();
            });
            // Saving with -1 leaves both of ANN's original groups unflagged and adds no other row.
            Dialogs.Answer(v.saveValues);
            groups = Stored("ANN").USER_X_MOD_SCHED_GROUP;
            Assert.Equal(new[] { "1:N", "2:N" }, groups.Select(g => g.MODALITY_SCHEDULE_GROUP_KEY + ":" + g.IS_DEFAULT).OrderBy(g => g));
        }

        [Fact]
        public void StoredOrDefaultPatientClassAndSortOrderAreShownAndKeptOnSave()
        {
            UserPreferencesView v = Host(new UserPreferencesView());
            // With no stored class, the view picks class 10, which is marked default for ANN's
            // default group 1.
            Assert.Equal("10", Ctl<ComboBox>(v, "cmbDefaultPatientClass").SelectedValue);   // the default group's default class
            Assert.Equal((int)AppointmentCalendarSortType.SortByModalityType, Ctl<ComboBox>(v, "cbxAppointmentCalendarSortOrder").SelectedValue);

            UserPreferenceContainer.getInstance().DefaultPatientClass = 11;
            // Writes the cached preference to the server so the next view reads it.
            UserPreferenceContainer.getInstance().saveUserPreferences(true);
            v = Host(new UserPreferencesView());
            Assert.Equal("11", Ctl<ComboBox>(v, "cmbDefaultPatientClass").SelectedValue);
            Dialogs.Answer(v.saveValues);
            // The save keeps the stored 11 rather than replacing it with the group default.
            Assert.Equal(11m, UserPreferenceContainer.getInstance(Stored("ANN")).DefaultPatientClass);
        }

        [Fact]
        public void MovingAUserToExternalReportingIsCheckedWithTheServerAndSaved()
        {
            // CONFIGURATION is rewritten before the view is created, so the view opens with these
            // reporting settings.
            Store(Table(new Configuration(), "CONFIGURATION", "NAME,VALUE", "PasswordMinLength", "6", "UseExternalReporting", "P", "AllowSideBySideReporting", "Y"));
            UserPreferencesView v = Host(new UserPreferencesView("BOB"));
            v.getModalityScheduleGroupInfo(null, v.modSchedGroupPerUser(8), 8);
            // Checking the box shows a confirmation that is answered Yes; Answer returns the texts
            // of the dialogs it saw.
            var seen = Dialogs.Answer(() => Ctl<CheckBox>(v, "chkExternalReporting").Checked = true, "Yes");
            Assert.Contains("Vue Reporting", seen.Single());
            // Turning on external reporting disables the Sm enabled box.
            Assert.False(Ctl<CheckBox>(v, "chkSmEnabled").Enabled);
            Dialogs.Answer(v.saveValues);
            Assert.True(UserPreferenceContainer.getInstance(Stored("BOB")).UseExternalReporting);
            // Side by side, the dictation tab goes, whichever way the user is opened.
            Assert.Null(Ctl<TabPage>(new UserPreferencesView("BOB"), "tabPage1").Parent);
        }

        [Fact]
        public void ReportHelperPanelsAreTakenOnlyWithOK()
        {
            UserPreferencesView v = Host(new UserPreferencesView());
            // Cancel runs first, so the flag is checked false before the OK pass sets it; in the
            // reverse order the Cancel pass could not show that nothing was taken.
            foreach (string answer in new[] { "Cancel", "OK" })
            {
                Dialogs.Handle(() => Click(Ctl<Button>(v, "btnCustomizeReportHelper")), f =>
                {
                    // The panel form's controls are found by their text.
                    f.Controls.OfType<CheckBox>().Single(c => c.Text == "Decision Tree").Checked = true;
                    f.Controls.OfType<Button>().Single(b => b.Text == answer).PerformClick();
                });
                Dialogs.Answer(v.saveValues);
                // Only the OK pass stores the decision tree panel.
                Assert.Equal(answer == "OK", UserPreferenceContainer.getInstance(Stored("ANN")).ShowDecisionTree);
            }
        }

        [Fact]
        public void PatientClassesOfferedAreTheActiveOnesOfTheUsersGroups()
        {
            UserPreferencesView v = new UserPreferencesView();
            ComboBox classes = Ctl<ComboBox>(v, "cmbDefaultPatientClass");
            // Sorted so that the check does not depend on the row order of the bound table.
            string Offered() => string.Join(",", ((DataTable)classes.DataSource).Rows.Cast<DataRow>().Select(r => r["DESCRIPTION"]).OrderBy(x => x));
            // ANN's groups 1 and 2 link classes 10, 11 and 13; class 13 is inactive and is left
            // out.
            Assert.Equal("Inpatient,Outpatient", Offered());
            v.getModalityScheduleGroupInfo(null, v.modSchedGroupPerUser(8), 8);
            // Loading BOB's group 3 rebinds the list to that group's one class.
            Assert.Equal("Emergency", Offered());
            v.getModalityScheduleGroupInfo(null, new decimal[0], 9);
            // With no groups at all, every active class is offered.
            Assert.Equal("Emergency,Inpatient,Outpatient", Offered());
        }
    }
}
