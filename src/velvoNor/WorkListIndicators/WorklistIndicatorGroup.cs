/*
 * Groups the indicators for one worklist and chooses which one is shown for its current count. The
 * panel creates a group with the worklist's name, click action and user-specific column, and adds
 * indicators through addWorklistIndicatorToGroup, which also wires their clicks. It then calls
 * setWorklistIndicatorByCount at build time and when new counts arrive. The chosen indicator is
 * what getCurrentWorklistIndicator returns for display, and a click on any indicator raises
 * WorklistIndicatorGroupClickedEvent carrying the group's action list.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Velneto.RISr2.velvoNor.ControlIntercept;
using Velneto.RISr2.velvoNor.Utils;

namespace Velneto.RISr2.velvoNor.WorkListIndicators
{
    public class WorklistIndicatorGroup : System.IDisposable
    {

        #region Private fields
        
        /// <summary>
        /// Indicators in the order added; when ranges overlap, the later one wins in
        /// setWorklistIndicatorByCount.
        /// </summary>
        private List<WorkListIndicator> mListOfIndicators;
        private List<string> mRISAction = null;
        private WorkListIndicator mCurrentIndicator = null;
        /// <summary>
        /// Starts at 0; the panel's first call passes -1 with IsInitCount true, so that first count
        /// is always applied.
        /// </summary>
        public decimal mWorklistCount;
        public string mWorklistName;
        public string mUserSpecificColumnKey;
        public string mUserSpecificColumn;
        public string mWorklistSpecKey;
        public decimal mSequenceId;

        #endregion

        #region Constructor
        public WorklistIndicatorGroup(string aWorklistSpecKey, string aWorklistName, List<string> aRisAction,decimal aSequenceId, string aUserSpecificColumn)
        {
            mListOfIndicators = new List<WorkListIndicator>();
            this.WorklistSpecKey = aWorklistSpecKey;
            this.RISAction = aRisAction;
            this.SequenceId = aSequenceId;
            this.WorklistName = aWorklistName;
            this.UserSpecificColumn = aUserSpecificColumn;
        }
        #endregion

        #region Class Properties

        public decimal WorklistCount
        {
            get { return mWorklistCount; }
            set { mWorklistCount = value; }
        }

        public string WorklistName
        {
            get { return mWorklistName; }
            set { mWorklistName = value; }
        }

        public string UserSpecificColumnKey
        {
            get { return mUserSpecificColumnKey; }
            set { mUserSpecificColumnKey = value; }
        }
        public string UserSpecificColumn
        {
            get { return mUserSpecificColumn; }
            set { mUserSpecificColumn = value; }
        }
        public string WorklistSpecKey
        {
            get { return mWorklistSpecKey; }
            set { mWorklistSpecKey = value; }
        }

        public decimal SequenceId
        {
            get { return mSequenceId; }
            set { mSequenceId = value; }
        }

        public List<string> RISAction
        {
            get { return mRISAction; }
            set { mRISAction = value; }
        }

        public WorkListIndicator CurrentIndicator
        {
            get { return mCurrentIndicator; }
            set { mCurrentIndicator = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Recomputes only when the count differs or IsInitCount is true; otherwise it returns the
        /// previous choice unchanged. Each indicator's tooltip gets the new count, and the current
        /// indicator is the last one whose inclusive MinValue–MaxValue range holds the count, or
        /// null if none does. For example, with ranges 0–10 and 11–99999999, a count of 25 selects
        /// the second.
        /// </summary>
        public WorkListIndicator setWorklistIndicatorByCount(decimal aWorklistCount, bool IsInitCount)
        {
            if (!WorklistCount.Equals(aWorklistCount) || IsInitCount)
            {
                mCurrentIndicator = null;
                WorklistCount = aWorklistCount;
                foreach (WorkListIndicator wli in mListOfIndicators)
                {
                    //show different tooltip text for user specific column
                    string tempToolTip = string.Empty;
                    // Without a user-specific column the tooltip shows only the name and count;
                    // with one it also names the logged-in user ID.
                    if (string.IsNullOrEmpty(UserSpecificColumn))
                    {
                        tempToolTip = GUIIntercept.ApplyTranslation("{0} : {1} rows");
                        wli.ToolTip = string.Format(tempToolTip, WorklistName, aWorklistCount.ToString());
                    }
                    else
                    {
                        tempToolTip = GUIIntercept.ApplyTranslation("{0} for {1}: {2} rows");
                        wli.ToolTip = string.Format(tempToolTip, WorklistName, UserContext.getInstance().userID, aWorklistCount.ToString());
                    }
                    if (aWorklistCount >= wli.MinValue && aWorklistCount <= wli.MaxValue)
                    {
                        mCurrentIndicator = wli;
                    }
                }
            }
            return mCurrentIndicator;

        }

        public WorkListIndicator setWorklistIndicatorByCount(decimal aWorklistCount)
        {
            return setWorklistIndicatorByCount(aWorklistCount, false);
        }
        
        public void addWorklistIndicatorToGroup(WorkListIndicator aNewWorkListIndicator)
        {
            // Each indicator's click is routed through this group, so the event args carry the
            // group's action rather than anything from the indicator.
            aNewWorkListIndicator.MouseClick += new MouseEventHandler(worklistIndicator_Clicked);
            mListOfIndicators.Add(aNewWorkListIndicator);
        }

        public WorkListIndicator getFirstWorklistIndicator()
        {
            if (mListOfIndicators.Count > 0)
                return mListOfIndicators[0];
            else
                return null;
        }

        public WorkListIndicator getCurrentWorklistIndicator()
        {
            return mCurrentIndicator;
        }

        /// <summary>
        /// Requires a current indicator; after a count that matched no range, mCurrentIndicator is
        /// null.
        /// </summary>
        public void updateCurrentIndicatorTooltip(string aToolTip)
        {
            this.mCurrentIndicator.ToolTip = aToolTip;
        }
        #endregion

        #region Clicked Events
        public delegate void WorklistIndicatorGroupClickEventHandler(object sender, WorklistIndicatorEventArgs e);
        public event WorklistIndicatorGroupClickEventHandler WorklistIndicatorGroupClickedEvent;

        /// <summary>
        /// The same action list object goes to every listener: the list built by the panel, holding
        /// the shell action and merged parameters, or nothing.
        /// </summary>
        private void worklistIndicator_Clicked(object sender, MouseEventArgs me)
        {
            WorklistIndicatorEventArgs wiea = new WorklistIndicatorEventArgs();
            wiea.RisAction = mRISAction;

            if (WorklistIndicatorGroupClickedEvent != null)
                WorklistIndicatorGroupClickedEvent(this, wiea);
        }
        #endregion

        #region Implement IDisposable

        public void Dispose()
        {
            ReflectionHelper.ClearControlsWithDispose(this.mListOfIndicators);
        }

        #endregion
    }

    public class WorklistIndicatorEventArgs : System.EventArgs
    {
        /// <summary>
        /// The click action list as passed on from the group; it is empty when the group's GUI
        /// action row was not found.
        /// </summary>
        public System.Collections.Generic.List<string> RisAction;
        public WorklistIndicatorEventArgs()
            : base()
        {
        }

    }
}
