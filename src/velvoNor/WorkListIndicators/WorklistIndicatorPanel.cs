/*
 * Shows a row of worklist indicator icons for a user role and keeps them updated with live
 * worklist counts. The role key selects one indicator set from a cached lookup table. Each group
 * in that set is tied to a worklist spec and holds indicators with min/max ranges. After the
 * groups are built, one batched asynchronous count request goes to the shared data store, and each
 * pending request is kept in mTaskList until its response arrives. The completion handler matches
 * responses back to groups, updates their counts, and rebuilds the panel's child controls only
 * when some count changed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.Lib.util;
using Velneto.RISr2.velvoNor.Utils;
using Velneto.RISr2.r2Lib.util;

namespace Velneto.RISr2.velvoNor.WorkListIndicators
{
    /// <summary>
    /// A flow layout of indicator groups that re-raises their clicks as its own event.
    /// </summary>
    public class WorklistIndicatorPanel : FlowLayoutPanel, IDisposable
    {
        /// <summary>
        /// Cached lookup datasets fetched from the data store. They are refetched on every role
        /// update so the panel reflects the latest cached tables.
        /// </summary>
        private IndicatorSet dsIndicatorSet = null;
        private WorklistSpec dsWorklistSpec = null;
        private GuiScreenDetail dsGUIScreenDetail = null;

        /// <summary>
        /// Groups in SEQUENCE_ID order; the panel's child controls are rebuilt from this list.
        /// </summary>
        private List<WorklistIndicatorGroup> mWorklistIndicatorGroupsList;
        /// <summary>
        /// Stays -1 when no section code is supplied.
        /// </summary>
        private decimal mSectionCode = -1;
        public delegate void WorklistIndicatorGroupClickEventHandler(object sender, WorklistIndicatorEventArgs e);
        public event WorklistIndicatorGroupClickEventHandler WorklistIndicatorGroupClickedEvent;

        /// <summary>
        /// Count requests still waiting for a response, keyed to the group that gets the count. An
        /// entry is removed when its response is applied.
        /// </summary>
        Dictionary<WorklistCountRequest, WorklistIndicatorGroup> mTaskList = null;

        /// <summary>
        /// In the designer, nothing is loaded or subscribed, and mTaskList stays null.
        /// </summary>
        public WorklistIndicatorPanel(String aRoleKey,decimal? aSectionCode)
        {
            if (!Utils.DesignTime.Check)
            {
                DoubleBuffered = true;
                BackColor = Color.Transparent;
                dsIndicatorSet = new IndicatorSet();
                // The fresh instance only provides DataSetName; it is then replaced by the data
                // store's copy.
                dsIndicatorSet = (IndicatorSet)RISDataStore.getInstance().getLookupTable(dsIndicatorSet.DataSetName);

                dsWorklistSpec = new WorklistSpec();
                dsWorklistSpec = (WorklistSpec)RISDataStore.getInstance().getLookupTable(dsWorklistSpec.DataSetName);

                dsGUIScreenDetail = new GuiScreenDetail();
                dsGUIScreenDetail = (GuiScreenDetail)RISDataStore.getInstance().getLookupTable(dsGUIScreenDetail.DataSetName);

                mWorklistIndicatorGroupsList = new List<WorklistIndicatorGroup>();

                mTaskList = new Dictionary<WorklistCountRequest, WorklistIndicatorGroup>();
                
                //Added to support the possibility of sections 
                if (aSectionCode != null)
                    mSectionCode = aSectionCode.Value;

                // Builds the groups and sends the first count request before the completion
                // handler is attached.
                updateWorklistIndicatorPanel(aRoleKey, mSectionCode);

                

                // The data store is shared, so this handler also gets responses to requests other
                // callers sent; the request join and mTaskList lookup in the handler keep only this
                // panel's requests.
                RISDataStore.getInstance().getSiteWorklistsCountCompleted += new getSiteWorklistsCountCompletedEventHandler(WorklistIndicatorPanel_getSiteWorklistsCountCompletedEvent);
            }
            
        }

        /// <summary>
        /// Does nothing for a null or empty role key. This leaves the existing groups and controls
        /// in place.
        /// </summary>
        public void updateWorklistIndicatorPanel(String aRoleKey,decimal aSectionCode)
        {
            if (aRoleKey != null && !aRoleKey.Equals(""))
            {
                //first remove all current indicator groups from the panel
                this.Controls.Clear();
                dsIndicatorSet = (IndicatorSet)RISDataStore.getInstance().getLookupTable(dsIndicatorSet.DataSetName);
                dsWorklistSpec = (WorklistSpec)RISDataStore.getInstance().getLookupTable(dsWorklistSpec.DataSetName);
                dsGUIScreenDetail = (GuiScreenDetail)RISDataStore.getInstance().getLookupTable(dsGUIScreenDetail.DataSetName);

                // Disposes the previous groups before new ones are built, so repeated updates do
                // not pile up group controls.
                ReflectionHelper.ClearControlsWithDispose(mWorklistIndicatorGroupsList);
                //store sectionCode
                mSectionCode = aSectionCode;

                // Single quotes in the role key are doubled for the DataTable filter syntax, so
                // a'b becomes 'a''b'.
                IndicatorSet.INDICATOR_SETRow[] indicatorSetRows = (IndicatorSet.INDICATOR_SETRow[])dsIndicatorSet.INDICATOR_SET.Select(dsIndicatorSet.INDICATOR_SET.USER_GROUP_KEYColumn.ColumnName + "= '" + aRoleKey.Replace("'", "''") + "'");
                // Groups are built only when exactly one set row matches the role. With zero or
                // several matches, the panel stays empty.
                if (indicatorSetRows != null && indicatorSetRows.Length == 1)
                {
                    //if there is one row for indicator set, then there is a list of indicator groups for the given role.
                    buildWorklistIndicatorGroupList(indicatorSetRows[0].INDICATOR_SET_KEY);
                }
            }
            
        }

        /// <summary>
        /// Sends one batched count request for every group that has a worklist name, using the
        /// given section and empty filter values.
        /// </summary>
        public void refreshWorklistIndicatorPanel(decimal aSectionCode)
        {
            //store sectionCode
            mSectionCode = aSectionCode;
            var WLCountReqItems = mWorklistIndicatorGroupsList.Where(c=> c.WorklistName != null).Select(c => new KeyValuePair<WorklistCountRequest, WorklistIndicatorGroup>(
                                 new WorklistCountRequest() { WorkListName = c.WorklistName, section = mSectionCode,FilterColumnName = string.Empty,FilterColumnValue = string.Empty }, 
                                 c));
                        // The query is lazy. Count() enumerates it once, and the foreach below
                        // enumerates it again and creates new request objects. Because the array
                        // and mTaskList are filled in that same loop, they hold identical
                        // instances.
                        int counter = WLCountReqItems.Count();

                        if (counter > 0)
                        {
                            WorklistCountRequest[] WorklistCountReqRequests = new WorklistCountRequest[counter];

                            int i = 0;
                            foreach (var item in WLCountReqItems)
                            {
                                WorklistCountReqRequests[i] = item.Key;
                                mTaskList.Add(item.Key, item.Value);
                                i++;
                            }
                            // userState becomes a long timestamp only when logging is enabled. The
                            // handler uses the `is long` test to decide whether to log timing.
                            object userState = new object();
                            if (VSDebug.ShouldWriteLogs)
                            {
                                userState = System.Diagnostics.Stopwatch.GetTimestamp();
                            }
                            RISDataStore.getInstance().getSiteWorklistsCountAsync(WorklistCountReqRequests, userState);
                        }
        }

        /// <summary>
        /// This is the only place that adds child controls, one per group, using each group's
        /// currently selected indicator.
        /// </summary>
        private void refreshFlowLayoutPanel()
        {
            //first remove all current indicator groups from the panel
            this.Controls.Clear();

            //add the updated indicator groups
            foreach (WorklistIndicatorGroup indicatorGroup in mWorklistIndicatorGroupsList)
            {
                this.Controls.Add(indicatorGroup.getCurrentWorklistIndicator());
            }
        }

        private void buildWorklistIndicatorGroupList(decimal aSetKey)
        {

            

            //sort each group row to be returned by the sequence layout (i.e. worklist indicators that should appear first in the fliw layout)
            IndicatorSet.INDICATOR_GROUPRow[] groupRows = (IndicatorSet.INDICATOR_GROUPRow[])dsIndicatorSet.INDICATOR_GROUP.Select(dsIndicatorSet.INDICATOR_GROUP.INDICATOR_SET_KEYColumn.ColumnName + "=" + aSetKey.ToString(), dsIndicatorSet.INDICATOR_GROUP.SEQUENCE_IDColumn.ColumnName);

            

            

            

            if ( groupRows != null && groupRows.Length > 0)
            {
                foreach (IndicatorSet.INDICATOR_GROUPRow groupRow in groupRows)
                {
                    //build the worklist indicator group for group
                    buildWorklistIndicatorGroup(groupRow);
                }
                // The first count request is sent only when the set has at least one group row.
                refreshWorklistIndicatorPanel(mSectionCode);
            }
        }

        /// <summary>
        /// Creates one group for a group row and adds it to the list only if it has at least one
        /// indicator row.
        /// </summary>
        private void buildWorklistIndicatorGroup(IndicatorSet.INDICATOR_GROUPRow aGroupRow)
        {
            List<String> activeGUIActionAttributes = new List<String>();

            GuiScreenDetail.GUI_ACTIONRow groupGUIActionRow = dsGUIScreenDetail.GUI_ACTION.FindByGUI_ACTION_KEY(aGroupRow.GUI_ACTION_KEY);
            
            
            // When no GUI action row matches, the group gets an empty attribute list.
            if (groupGUIActionRow != null)
            {
                activeGUIActionAttributes.Add(groupGUIActionRow.SHELL_ACTION);
                // The action parameters and their override are passed as null when their columns
                // are null.
                activeGUIActionAttributes.Add(UtilMethods.mergeGUIActionsParams(!groupGUIActionRow.IsACTION_PARAMSNull() ? groupGUIActionRow.ACTION_PARAMS : null, !groupGUIActionRow.IsACTION_PARAMS_OVERRIDENull() ? groupGUIActionRow.ACTION_PARAMS_OVERRIDE : null, groupGUIActionRow.SYSTEM));
            }


            WorklistSpec.
                WORKLIST_SPECRow wspecRow = WorkListLib.GetWorklistSpecByKey(aGroupRow.WORKLIST_SPEC_KEY);

              String wlName = string.Empty;
                     // A count of -1 marks the group as not yet counted until a response arrives.
                     decimal wlcount = -1;
                
                       wlName = wspecRow.WORKLIST_NAME;
                       
                    
                   
            WorklistIndicatorGroup worklistIndicatorGroup = new WorklistIndicatorGroup(aGroupRow.WORKLIST_SPEC_KEY.ToString(), wlName,  
                activeGUIActionAttributes, aGroupRow.SEQUENCE_ID, string.Empty);
            
            //subscribe to the click event for the indicator group
            worklistIndicatorGroup.WorklistIndicatorGroupClickedEvent += new WorklistIndicatorGroup.WorklistIndicatorGroupClickEventHandler(worklistGroupMouse_Clicked);
            
            //get the indicators for the indicator group
            IndicatorSet.INDICATORRow[] groupIndicatorRows = (IndicatorSet.INDICATORRow[])dsIndicatorSet.INDICATOR.Select(dsIndicatorSet.INDICATOR.INDICATOR_GROUP_KEYColumn.ColumnName + "=" + aGroupRow.INDICATOR_GROUP_KEY.ToString());

            if (groupIndicatorRows != null && groupIndicatorRows.Length > 0)
            {
                // Each indicator shows "<worklist name>: Resolving..." until a real count is
                // applied.
                string resolvingText = wlName + ": Resolving...";
                foreach (IndicatorSet.INDICATORRow indicatorRow in groupIndicatorRows)
                {
                    decimal min = 0;
                    // A missing MIN_VALUE defaults to 0 and a missing MAX_VALUE defaults to
                    // 99999999, so an indicator with neither covers every non-negative count.
                    decimal max = 99999999;
                    if (!indicatorRow.IsMIN_VALUENull())
                    {
                        min = indicatorRow.MIN_VALUE;
                    }
                    if (!indicatorRow.IsMAX_VALUENull())
                    {
                        max = indicatorRow.MAX_VALUE;
                    }
                    WorkListIndicator workListIndicator = new WorkListIndicator(indicatorRow.INDICATOR_KEY.ToString(), indicatorRow.INDICATOR_GROUP_KEY.ToString(), min, max, indicatorRow.ICON, resolvingText);
                    worklistIndicatorGroup.addWorklistIndicatorToGroup(workListIndicator);
                }
                //set default indicator to the new
                worklistIndicatorGroup.setWorklistIndicatorByCount(wlcount, true);
                //add the indicator group to the list
                mWorklistIndicatorGroupsList.Add(worklistIndicatorGroup);
            }
        }

        /// <summary>
        /// Re-raises a group's click with this panel as the sender.
        /// </summary>
        void worklistGroupMouse_Clicked(object sender, WorklistIndicatorEventArgs e)
        {
            if (WorklistIndicatorGroupClickedEvent != null)
                WorklistIndicatorGroupClickedEvent(this, e);
        }

        protected override void Dispose(bool disposing)
        {
            // mTaskList is non-null only when the constructor ran outside the designer, which is
            // also when the handler was attached. Removing a new delegate works because delegates
            // with the same target and method compare equal.
            if (disposing && mTaskList != null)
            {
                RISDataStore.getInstance().getSiteWorklistsCountCompleted -= new getSiteWorklistsCountCompletedEventHandler(WorklistIndicatorPanel_getSiteWorklistsCountCompletedEvent);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Disposes the three lookup datasets, then calls base.Dispose(), which runs Dispose(true)
        /// and detaches the count handler.
        /// </summary>
        public void Dispose()
        {
            this.dsIndicatorSet.Dispose();
            this.dsWorklistSpec.Dispose();
            this.dsGUIScreenDetail.Dispose();
            base.Dispose();
        }

        private  void WorklistIndicatorPanel_getSiteWorklistsCountCompletedEvent(object sender, getSiteWorklistsCountCompletedEventArgs e)
        {
            try
            {
                if (VSDebug.ShouldWriteLogs)
                {
                    if (e.UserState is long)
                    {
                        WorklistCountResponse[] results = e.Result;
                        // Converts elapsed Stopwatch ticks to milliseconds. For example, with a
                        // Frequency of 10,000,000 and a tick difference of 2,500,000, the result
                        // is 2,500,000 × 1000 / 10,000,000 = 250 ms.
                        StringBuilder str = new StringBuilder(string.Format("WorklistsCount response took {0}ms for worklists:", (System.Diagnostics.Stopwatch.GetTimestamp() - (long)e.UserState) * 1000 / System.Diagnostics.Stopwatch.Frequency));
                        foreach (var item in results)
                        {
                            str.Append(item.WorklistCountRequestForCurrentCount.WorkListName);
                            str.Append(",");
                        }
                        // Drops the trailing comma after the last worklist name.
                        str.Remove(str.Length - 1, 1);
                        VSDebug.WriteLine(str.ToString());
                    }
                }


                // Responses are matched to pending requests by worklist name, section and filter, since each
                // response carries the request it answers.
                var taskResponse = from c in e.Result
                                   join t in mTaskList
                                     on new { c.WorklistCountRequestForCurrentCount.WorkListName, c.WorklistCountRequestForCurrentCount.section, c.WorklistCountRequestForCurrentCount.FilterColumnName, c.WorklistCountRequestForCurrentCount.FilterColumnValue }
                                     equals new { t.Key.WorkListName, t.Key.section, t.Key.FilterColumnName, t.Key.FilterColumnValue }
                                   select new { Task = t, TaskResponseCount = c.WorklistCount };
                // Tracks whether any count changed, so the controls are rebuilt at most once per
                // response batch.
                bool anyChange = false;
                foreach (var item in taskResponse)
                {
                    //Process only if there is no cancellation,exception and remove the worklist from the mTask list. The remaining will be ignored for now. Need to iron out
                    //of race condition and issue with worklist count not updating for worklist indicator panel.
                    if (!e.Cancelled && e.Error == null)
                    {
                        // If the response lists the same request twice, the join yields it twice.
                        // The first match removes the entry, so this check skips the second.
                        if (mTaskList.ContainsKey(item.Task.Key))
                        {
                            WorklistIndicatorGroup worklistIndictorGroup = mTaskList[item.Task.Key];
                            mTaskList.Remove(item.Task.Key);
                            // Groups whose count is unchanged keep their current indicator and do
                            // not trigger a rebuild.
                            if (!worklistIndictorGroup.WorklistCount.Equals(item.TaskResponseCount))
                            {
                                worklistIndictorGroup.setWorklistIndicatorByCount(item.TaskResponseCount);
                                anyChange = true;
                            }
                        }
                    }
                }

                if (anyChange)
                {
                    // Rebuilds the child controls from every group's current indicator, not just
                    // the changed ones.
                    refreshFlowLayoutPanel();
                }
                
            }
            catch
            {
                //Do not show it for for customer.
            }
        }
    }
}
