/*
 * Builds a row of worklist-count icons for one user and keeps them current from asynchronous count
 * replies. On construction and on updateUserWorklistIndicatorPanel it finds the user's single
 * indicator set in cached lookup tables. It turns each indicator group row, in sequence order,
 * into a WorklistIndicatorGroup holding WorkListIndicator icons, then calls
 * refreshUserWorklistIndicatorPanel to send one batched count request. Pending requests wait in
 * mTaskList, each mapped to its group. The handler for the data store's shared completion event
 * matches replies to those groups, applies changed counts and redraws the icons, and clicks on an
 * icon bubble up from the group as UserWorklistIndicatorGroupClickedEvent.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.velvoNor.ControlIntercept;
using Velneto.RISr2.velvoNor.Utils;
using Velneto.RISr2.r2Lib.util;
using Velneto.RISr2.Lib.util;

namespace Velneto.RISr2.velvoNor.WorkListIndicators
{
    public class UserWorklistIndicatorPanel : FlowLayoutPanel, System.IDisposable
    {
        #region Private Fields

        /// <summary>
        /// Groups in the order they were built, which is SEQUENCE_ID order; refreshFlowLayoutPanel
        /// shows one icon per entry.
        /// </summary>
        private List<WorklistIndicatorGroup> mWorklistIndicatorGroupsList;
        private IndicatorSet dsIndicatorSet = null;
        private WorklistSpec dsWorklistSpec = null;
        private GuiScreenDetail dsGUIScreenDetail = null;
        /// <summary>
        /// decimal.MinusOne stands for no section given to the constructor, and that -1 is still
        /// sent as the section of each count request.
        /// </summary>
        private decimal mSectionCode = decimal.MinusOne;
        /// <summary>
        /// Requests sent but not yet answered, each mapped to the group its count belongs to; the
        /// completion handler removes an entry once it applies the reply.
        /// </summary>
        private Dictionary<WorklistCountRequest, WorklistIndicatorGroup> mTaskList = null;
        private decimal mUserKey = decimal.MinusOne;

        #endregion

        #region Public Member Variables

        public bool bHasUserWorklistIndicators = false;
        #endregion

        #region Constructors

        public UserWorklistIndicatorPanel(decimal aUserKey
                                            , decimal? aSectionCode)
        {
            // When DesignTime.Check is true the constructor stops here, leaving the data sets,
            // lists and event subscription unset; Dispose(bool) relies on mTaskList being null in
            // that case.
            if (DesignTime.Check)
                return;

            this.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Control);

            // The empty data set is created only to read its DataSetName, which names the cached
            // lookup table that then replaces it; the same pattern follows for the other two sets.
            dsIndicatorSet = new IndicatorSet();
            dsIndicatorSet = (IndicatorSet)RISDataStore.getInstance().getLookupTable(dsIndicatorSet.DataSetName);
            
            dsWorklistSpec = new WorklistSpec();
            dsWorklistSpec = (WorklistSpec)RISDataStore.getInstance().getLookupTable(dsWorklistSpec.DataSetName);
            
            dsGUIScreenDetail = new GuiScreenDetail();
            dsGUIScreenDetail = (GuiScreenDetail)RISDataStore.getInstance().getLookupTable(dsGUIScreenDetail.DataSetName);

            mWorklistIndicatorGroupsList = new List<WorklistIndicatorGroup>();
            mTaskList = new Dictionary<WorklistCountRequest, WorklistIndicatorGroup>();
            if (aSectionCode != null)
                mSectionCode = aSectionCode.Value;
            
            mUserKey = aUserKey;
            // Builds the groups, which also sends the first count request through
            // refreshUserWorklistIndicatorPanel.
            this.updateUserWorklistIndicatorPanel(aUserKey, mSectionCode);

            // The event belongs to the shared data store, so this panel sees replies to every
            // caller's count requests; the join in the handler keeps only those matching entries
            // in mTaskList.
            RISDataStore.getInstance().getSiteWorklistsCountCompleted += new getSiteWorklistsCountCompletedEventHandler(UserWorklistIndicatorPanel_getSiteWorklistsCountCompletedEvent);
        }
        #endregion

        /// <summary>
        /// Rebuilds everything for a user and section: reloads the three lookup tables, drops the
        /// old groups and builds new ones only if the user has exactly one indicator set.
        /// </summary>
        public void updateUserWorklistIndicatorPanel(decimal aUserKey, decimal aSectionCode)
        {
            if (!aUserKey.Equals(""))
            {
                Controls.Clear();
                
                // Reloaded on each call so the new groups reflect the current cached lookup
                // tables.
                dsIndicatorSet = (IndicatorSet)RISDataStore.getInstance().getLookupTable(dsIndicatorSet.DataSetName);
                
                dsWorklistSpec = (WorklistSpec)RISDataStore.getInstance().getLookupTable(dsWorklistSpec.DataSetName);
                
                dsGUIScreenDetail = (GuiScreenDetail)RISDataStore.getInstance().getLookupTable(dsGUIScreenDetail.DataSetName);
                
                ReflectionHelper.ClearControlsWithDispose(mWorklistIndicatorGroupsList);
                mSectionCode = aSectionCode;
                mUserKey = aUserKey;
                
                IndicatorSet.INDICATOR_SETRow[] foundRIndSetRows;
                // Finds the indicator set owned by the user; the key is quoted as a string inside
                // the DataTable filter expression.
                foundRIndSetRows = (IndicatorSet.INDICATOR_SETRow[])dsIndicatorSet.INDICATOR_SET.Select(dsIndicatorSet.INDICATOR_SET.PERSON_KEYColumn.ColumnName + "= '" + aUserKey.ToString() + "'");

                // Zero or several matching sets build nothing, leaving the panel empty after
                // Controls.Clear.
                if (foundRIndSetRows != null && foundRIndSetRows.Length == 1)
                {
                    HasUserWorklistIndicators = true;
                    this.buildWorklistIndicatorGroupList(foundRIndSetRows[0].INDICATOR_SET_KEY);
                }
            }
        }

        /// <summary>
        /// Sends one batched count request covering every group with a worklist name, filtered to
        /// this panel's user through each group's user-specific column, and records each request in
        /// mTaskList; the counts come back later through the completion handler.
        /// </summary>
        public void refreshUserWorklistIndicatorPanel(decimal aSectionCode)
        {          
            mSectionCode = aSectionCode;

            // The query is lazy: Count() and the foreach below each run it, so the request objects
            // stored as keys in mTaskList are the ones made by the foreach.
            var taskList = mWorklistIndicatorGroupsList
                .Where(c => c.WorklistName != null)
                .Select(c => new KeyValuePair<WorklistCountRequest, WorklistIndicatorGroup>(new WorklistCountRequest
                {
                    WorkListName = c.WorklistName,
                    section = mSectionCode,
                    FilterColumnName = c.UserSpecificColumn,
                    FilterColumnValue = mUserKey
                }, c));

            int taskCount = taskList.Count();
            if (taskCount > 0)
            {
                WorklistCountRequest[] tasks = new WorklistCountRequest[taskCount];
                int i = 0;
                foreach (var t in taskList)
                {
                    tasks[i] = t.Key;
                    mTaskList.Add(t.Key, t.Value);
                    i++;
                }

                // When logging is on, the async state carries the send time as a Stopwatch
                // timestamp (a long), which the handler uses to report how long the reply took;
                // otherwise a plain object is passed and no timing is logged.
                object asyncState = new object();
                if (VSDebug.ShouldWriteLogs)
                {
                    asyncState = System.Diagnostics.Stopwatch.GetTimestamp();
                }
                RISDataStore.getInstance().getSiteWorklistsCountAsync(tasks, asyncState);
            }
        }

        #region Private Worklist Indicator Methods

        /// <summary>
        /// Replaces the shown controls with each group's current indicator in list order, so each
        /// group shows at most one icon at a time.
        /// </summary>
        private void refreshFlowLayoutPanel()
        {
            Controls.Clear();
            foreach (WorklistIndicatorGroup currWorklist in mWorklistIndicatorGroupsList)
            {
                this.Controls.Add(currWorklist.getCurrentWorklistIndicator());
            }
        }

        /// <summary>
        /// Builds a group for every INDICATOR_GROUP row of the set, sorted by SEQUENCE_ID, then
        /// requests their counts; with no group rows it returns before any request is sent.
        /// </summary>
        private void buildWorklistIndicatorGroupList(decimal aSetKey)
        {
            IndicatorSet.INDICATOR_GROUPRow[] foundIndGroupRows;
            foundIndGroupRows = (IndicatorSet.INDICATOR_GROUPRow[])dsIndicatorSet.INDICATOR_GROUP.Select(
                            dsIndicatorSet.INDICATOR_GROUP.INDICATOR_SET_KEYColumn.ColumnName + "=" + aSetKey.ToString(),
                            dsIndicatorSet.INDICATOR_GROUP.SEQUENCE_IDColumn.ColumnName);

            if (foundIndGroupRows == null || foundIndGroupRows.Length == 0)
                return;
            
            foreach (IndicatorSet.INDICATOR_GROUPRow indGroupRow in foundIndGroupRows)
            {
                this.buildWorklistIndicatorGroup(indGroupRow);
            }
            
            refreshUserWorklistIndicatorPanel(mSectionCode);
        } //buildWorklistIndicatorGroupList

        /// <summary>
        /// Turns one group row into a WorklistIndicatorGroup: resolves its click action and
        /// worklist name, creates one WorkListIndicator per INDICATOR row, and adds the group to
        /// the list only if it has at least one indicator.
        /// </summary>
        private void buildWorklistIndicatorGroup(IndicatorSet.INDICATOR_GROUPRow aGroupRow)
        {

            // Holds the shell action followed by its merged parameters, or stays empty when the
            // GUI action key has no row; the list travels unchanged to click handlers.
            List<string> risAction = new List<string>();
            

            GuiScreenDetail.GUI_ACTIONRow rowGUIAction = dsGUIScreenDetail.GUI_ACTION.FindByGUI_ACTION_KEY(aGroupRow.GUI_ACTION_KEY);
            if (rowGUIAction != null)
            {
                risAction.Add(rowGUIAction.SHELL_ACTION);

                risAction.Add(UtilMethods.mergeGUIActionsParams(rowGUIAction.IsACTION_PARAMSNull() ? null : rowGUIAction.ACTION_PARAMS,
                                                               rowGUIAction.IsACTION_PARAMS_OVERRIDENull() ? null : rowGUIAction.ACTION_PARAMS_OVERRIDE,
                                                               rowGUIAction.SYSTEM));
            }
            WorklistSpec.WORKLIST_SPECRow groupWorklistSpecRow = WorkListLib.GetWorklistSpecByKey(aGroupRow.WORKLIST_SPEC_KEY);
            
            //default to something; if no group row, then we can't do much
            string worklistName = string.Empty;
            decimal worklistCount = decimal.MinusOne;
            string worklistUserColumn = string.Empty;

            // With a user-specific column, its name becomes the request's FilterColumnName, paired
            // with the user key as the filter value; without one the name stays empty.
            if (!aGroupRow.IsUSER_SPECIFIC_COLUMN_KEYNull())
            {
                WorklistSpec.WORKLIST_COLUMNRow lRowWSC = dsWorklistSpec.WORKLIST_COLUMN.FindByWORKLIST_COLUMN_KEY(aGroupRow.USER_SPECIFIC_COLUMN_KEY);
                worklistUserColumn = lRowWSC.WORKLIST_COLUMN_NAME.ToString();
            }
            if (groupWorklistSpecRow != null)
            {
                worklistName = groupWorklistSpecRow.WORKLIST_NAME;
            }

            WorklistIndicatorGroup newWIGroup = new WorklistIndicatorGroup(aGroupRow.WORKLIST_SPEC_KEY.ToString(),
                                                                           worklistName,
                                                                           risAction,
                                                                           aGroupRow.SEQUENCE_ID,
                                                                           worklistUserColumn);
            newWIGroup.WorklistIndicatorGroupClickedEvent += new WorklistIndicatorGroup.WorklistIndicatorGroupClickEventHandler(UserWorklistGroupMouse_Clicked);

            IndicatorSet.INDICATORRow[] foundIndRows;
            foundIndRows = (IndicatorSet.INDICATORRow[])dsIndicatorSet.INDICATOR.Select(
                            dsIndicatorSet.INDICATOR.INDICATOR_GROUP_KEYColumn.ColumnName + "=" + aGroupRow.INDICATOR_GROUP_KEY.ToString());

            // A group with no indicators returns here and is never added to the list, so it gets
            // no count request and no icon.
            if (foundIndRows == null || foundIndRows.Length == 0)
                return;

            string tempToolTip = GUIIntercept.ApplyTranslation("{0} for {1}: {2} rows");
            // Built with the placeholder count of -1; setWorklistIndicatorByCount below rewrites
            // every indicator's tooltip anyway.
            string toolTip = string.Format(tempToolTip, worklistName, UserContext.getInstance().userID, worklistCount.ToString());

            foreach (IndicatorSet.INDICATORRow indRow in foundIndRows)
            {
                // Missing bounds default to 0 and 99999999, so an indicator with neither bound
                // matches every count from 0 to 99999999.
                decimal minValue = 0;
                decimal maxValue = 99999999;

                if (!indRow.IsMIN_VALUENull())
                {
                    minValue = indRow.MIN_VALUE;
                }
                if (!indRow.IsMAX_VALUENull())
                {
                    maxValue = indRow.MAX_VALUE;
                }

                WorkListIndicator newWorklistIndicator = new WorkListIndicator(indRow.INDICATOR_KEY.ToString(),
                                                                               indRow.INDICATOR_GROUP_KEY.ToString(),
                                                                               minValue,
                                                                               maxValue,
                                                                               indRow.ICON,
                                                                               toolTip
                                                                               );
                newWIGroup.addWorklistIndicatorToGroup(newWorklistIndicator);
            }
            // IsInitCount true forces the tooltips and current indicator to be set for the -1
            // placeholder; unless some indicator's MIN_VALUE is -1 or lower, the group starts with
            // no current indicator.
            newWIGroup.setWorklistIndicatorByCount(worklistCount, true);
            mWorklistIndicatorGroupsList.Add(newWIGroup);

        } //buildWorklistIndicatorGroup
        #endregion

        #region Worklist Group Mouse Event Handler

        /// <summary>
        /// Re-raises a group's click with this panel as sender, passing on the same event args that
        /// carry the group's action list.
        /// </summary>
        private void UserWorklistGroupMouse_Clicked(object sender, WorklistIndicatorEventArgs e)
        {
            if (UserWorklistIndicatorGroupClickedEvent != null)
                UserWorklistIndicatorGroupClickedEvent(this, e);
        }
        

        public delegate void UserWorklistIndicatorGroupClickEventHandler(object sender, WorklistIndicatorEventArgs e);
        public event UserWorklistIndicatorGroupClickEventHandler UserWorklistIndicatorGroupClickedEvent;
        #endregion

        #region Public Properties

        public bool HasUserWorklistIndicators
        {
            get { return bHasUserWorklistIndicators; }
            set { bHasUserWorklistIndicators = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Declared with new, so it runs only when called through a UserWorklistIndicatorPanel
        /// reference; it disposes the three data sets and then the base, which in turn calls
        /// Dispose(bool).
        /// </summary>
        public new void Dispose()
        {
            this.dsIndicatorSet.Dispose();
            this.dsWorklistSpec.Dispose();
            this.dsGUIScreenDetail.Dispose();
            base.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            // mTaskList is null only when the constructor stopped at design time, the one case
            // where the handler was never subscribed. Removing a new delegate for the same method
            // and instance unsubscribes the original, since delegates compare by target and
            // method.
            if (disposing && mTaskList != null)
            {
                RISDataStore.getInstance().getSiteWorklistsCountCompleted -= new getSiteWorklistsCountCompletedEventHandler(UserWorklistIndicatorPanel_getSiteWorklistsCountCompletedEvent);
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Runs for every completion of the shared data store event: optionally logs timing,
        /// matches replies to this panel's pending requests, applies changed counts and redraws
        /// once if any changed. Any exception is swallowed by the catch below.
        /// </summary>
        void UserWorklistIndicatorPanel_getSiteWorklistsCountCompletedEvent(object sender, getSiteWorklistsCountCompletedEventArgs e)
        {
            try
            {
                if (VSDebug.ShouldWriteLogs)
                {
                    if (e.UserState is long)
                    {
                        WorklistCountResponse[] tempResult = e.Result;
                        // Elapsed ms = timestamp difference × 1000 / Frequency; for example, a
                        // difference of 2,500,000 ticks at a frequency of 10,000,000 gives 250 ms.
                        System.Text.StringBuilder message = new System.Text.StringBuilder(string.Format("WorklistsCount response took {0}ms for worklists:", (System.Diagnostics.Stopwatch.GetTimestamp() - (long)e.UserState) * 1000 / System.Diagnostics.Stopwatch.Frequency));
                        foreach (WorklistCountResponse t in tempResult)
                        {
                            message.Append(t.WorklistCountRequestForCurrentCount.WorkListName);
                            message.Append(",");
                        }
                        // Drops the trailing comma; with no responses it drops the colon that ends
                        // the header instead.
                        message.Remove(message.Length - 1, 1);
                        VSDebug.WriteLine(message.ToString());
                    }
                }

                // Responses are matched to pending requests by worklist name, section and filter,
                // since each response carries the request it answers; the ContainsKey check below
                // keeps a request from being applied twice.
                var completedTasks = e.Result.Join(mTaskList
                                    , c => new { c.WorklistCountRequestForCurrentCount.WorkListName, c.WorklistCountRequestForCurrentCount.section, c.WorklistCountRequestForCurrentCount.FilterColumnName, c.WorklistCountRequestForCurrentCount.FilterColumnValue }
                                    , t => new { t.Key.WorkListName, t.Key.section, t.Key.FilterColumnName, t.Key.FilterColumnValue }
                                    , (c, t) => new { Task = t, TaskResponseCount = c.WorklistCount });

                bool _somethingNew = false;
                foreach (var item in completedTasks)
                {
                    // A cancelled or failed call applies nothing, and its requests stay in
                    // mTaskList.
                    if (!e.Cancelled && e.Error == null)
                    {
                        if (mTaskList.ContainsKey(item.Task.Key))
                        {
                            WorklistIndicatorGroup wIndGroup = this.mTaskList[item.Task.Key];
                            // The entry is removed whether or not the count changed, so a later
                            // reply matching the same request is ignored.
                            mTaskList.Remove(item.Task.Key);
                            // Only a changed count updates the group and marks the panel for
                            // redraw.
                            if (!wIndGroup.WorklistCount.Equals(item.TaskResponseCount))
                            {
                                wIndGroup.setWorklistIndicatorByCount(item.TaskResponseCount, false);
                                _somethingNew = true;
                            }
                        }
                    }
                }

                // The panel is rebuilt once, after all replies are applied, rather than once per
                // group.
                if (_somethingNew)
                {
                    this.refreshFlowLayoutPanel();
                }
            }
            catch
            {
                //no console or messagebox output because this is working from an async event
            }
        }
    }
}
