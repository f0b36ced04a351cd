/*
 * Applies permission-driven enabling and hiding to WinForms and Infragistics UI objects and
 * remembers what their state would otherwise be. GetAuthItemString reads and caches each object's
 * security name; SavePrevState snapshots enabled and visible for objects that have one and hooks
 * their change events so later changes are recorded too. Enable and Visible then change the
 * object, and with keep set they attach handlers that undo any later re-enable or re-show.
 * RestorePrevState or ResetAccessiblity detach those handlers and reapply saved or default state.
 * Refusing a Form shows a message and closes it on a short timer, and disposal clears cached
 * entries.
 */
using System;
using System.Collections.Generic;
using Velneto.RISr2.velvoNor.Controls;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.Misc;
using Velneto.RISr2.velvoNor.Utils;

namespace Velneto.RISr2.velvoNor.Login
{
    public class CmHelper
    {
        #region Private members

        /// <summary>
        /// Cached security name per UI object; only non-blank names are stored.
        /// </summary>
        static WeakHash prevAccessibleDesc = new WeakHash();
        /// <summary>
        /// PrevState snapshot per UI object, holding the state the application wants when no
        /// restriction applies.
        /// </summary>
        static WeakHash prevState = new WeakHash();
        /// <summary>
        /// Cleared while Enable or Visible run, so obj_StateChange does not record their own
        /// changes as the wanted state.
        /// </summary>
        private static bool mBlnTrackChange = true;
        #endregion

        /// <summary>
        /// Snapshot of the enabled and visible values that RestorePrevState reapplies.
        /// </summary>
        private class PrevState
        {
            public bool Enabled = false;
            public bool Visible = false;
        }

        #region Internal methods

        /// <summary>
        /// Drops the cached name so it is read again at the end. For a tracked object it removes
        /// the keep handlers, shows and enables it now, then replaces the saved snapshot with the
        /// given defaults, which apply only on a later restore.
        /// </summary>
        internal static void ResetAccessiblity(object ctr, bool defaultStateEnabled, bool defaultStateVisable)
        {

            if (prevAccessibleDesc.Contains(ctr))
            {
                prevAccessibleDesc.Remove(ctr);
            }

            if (prevState.Contains(ctr))
            {
                RemoveListners(ctr);
                Enable(ctr, true, false);
                Visible(ctr, true, false);
                ((PrevState)prevState[ctr]).Visible = defaultStateVisable;
                ((PrevState)prevState[ctr]).Enabled = defaultStateEnabled;

            }

            GetAuthItemString(ctr);
        }


        /// <summary>
        /// Returns "" without caching when the name is null or blank, so the name is read again on
        /// every call until one appears. The Disposed hook is added only the first time a name is
        /// cached, which keeps one hook per cached object.
        /// </summary>
        public static string GetAuthItemString(object ctr)
        {
            if (!prevAccessibleDesc.Contains(ctr))
            {
                string AuthDescriptionItem = GetSecurityItemString(ctr);
                if (AuthDescriptionItem == null || AuthDescriptionItem.Trim().Length == 0)
                {
                    return "";
                }
                prevAccessibleDesc[ctr] = AuthDescriptionItem;
                if (ctr is Component)
                {
                    ((Component)ctr).Disposed += new EventHandler(ctr_DisposedRemoveFromPrevAccessibleDescHash);
                }
            }
            return (string)prevAccessibleDesc[ctr];
        }


        /// <summary>
        /// The order of the checks matters. Explorer-bar groups use their accessibility object's
        /// name, while explorer-bar items and ribbon tabs use Settings.Tag, which gives null unless
        /// the Tag is a string. Any other type is read through reflection from a property named
        /// AccessibleName, and the result is "" if there is none.
        /// </summary>
        public static string GetSecurityItemString(object ctr)
        {
            string AuthName = "";
            if (ctr is UltraExplorerBarGroup)
            {
                AuthName = ((UltraExplorerBarGroup)ctr).AccessibilityObject.Name;
            }
            else if (ctr is UltraExplorerBarItem)
            {
                AuthName = ((UltraExplorerBarItem)ctr).Settings.Tag as string;
            }
            else if (ctr is Control)
            {
                AuthName = ((Control)ctr).AccessibleName;
            }
            else if (ctr is ToolBase)
            {
                AuthName = ((ToolBase)ctr).SharedProps.AccessibleName;
            }
            else if (ctr is PopupToolBase)
            {
                AuthName = ((PopupToolBase)ctr).SharedProps.AccessibleName;
            }
            else if (ctr is RibbonTab)
            {
                AuthName = ((RibbonTab)ctr).Settings.Tag as string;
            }
            else
            {
                Type t = ctr.GetType();
                PropertyInfo pi = t.GetProperty("AccessibleName");
                if (pi != null)
                {
                    AuthName = (string)pi.GetValue(ctr, null);
                }
            }
            return AuthName;

        }

        /// <summary>
        /// Forgets both the cached name and the snapshot for the object; missing entries are
        /// ignored.
        /// </summary>
        public static void RemoveFromPrevAccessibleDescHash(object obj)
        {
            if (prevAccessibleDesc.Contains(obj))
            {
                prevAccessibleDesc.Remove(obj);
            }
            if (prevState.Contains(obj))
            {
                prevState.Remove(obj);
            }
        }


        /// <summary>
        /// For an UltraExplorerBar it also clears each group and item through this same method, so
        /// cleanup starts once per call: a bar with 2 groups of 3 items gives 1 + 2 + 6 = 9
        /// cleanups.
        /// </summary>
        internal static void ctr_DisposedRemoveFromPrevAccessibleDescHash(object sender, EventArgs e)
        {
            if (sender is UltraExplorerBar)
            {
                foreach (UltraExplorerBarGroup grp in ((UltraExplorerBar)sender).Groups)
                {
                    ctr_DisposedRemoveFromPrevAccessibleDescHash(grp, null);
                    foreach (UltraExplorerBarItem itm in grp.Items)
                    {
                        ctr_DisposedRemoveFromPrevAccessibleDescHash(itm, null);
                    }

                }
            }
  
            if (prevAccessibleDesc.Contains(sender))
            {
                prevAccessibleDesc.Remove(sender);
            }
            if (prevState.Contains(sender))
            {
                prevState.Remove(sender);
            }
            GCTracker.StartMemoryCleanup();
        }

        /// <summary>
        /// Detaches the keep-disabled and keep-hidden handlers. Removing a handler that was never
        /// attached has no effect, so this is fine to call on any object.
        /// </summary>
        private static void RemoveListners(object obj)
        {
            Control ctr = obj as Control;
            ToolStripItem tsi = obj as ToolStripItem;
            ToolStripMenuItem tsmi = obj as ToolStripMenuItem;
            if (ctr != null)
            {
                ctr.EnabledChanged -= new EventHandler(ctr_KeepDisabled);
                ctr.VisibleChanged -= new EventHandler(ctr_KeepHiden);
            }
            else if (tsi != null)
            {
                tsi.EnabledChanged -= new EventHandler(ctr_KeepDisabled);
                tsi.VisibleChanged -= new EventHandler(ctr_KeepHiden);
            }
            else if (tsmi != null)
            {
                tsmi.EnabledChanged -= new EventHandler(ctr_KeepDisabled);
                tsmi.VisibleChanged -= new EventHandler(ctr_KeepHiden);
            }
        }

        /// <summary>
        /// Only objects with a non-blank security name get a snapshot and change tracking, and an
        /// existing snapshot is replaced. Child controls are visited even when the parent has no
        /// name, but a child already tracked is skipped so its snapshot is kept.
        /// </summary>
        internal static void SavePrevState(object ctr)
        {
            if (GetAuthItemString(ctr).Length > 0)
            {
                PrevState ps = new PrevState();
                // For a Control, Visible reads false while any parent is hidden, so a snapshot
                // taken under a hidden form records the object as hidden.
                ps.Enabled = CmHelper.IsEnabled(ctr);
                ps.Visible = CmHelper.IsVisible(ctr);
                if (prevState.Contains(ctr))
                {
                    prevState.Remove(ctr);
                }
                prevState[ctr] = ps;

                KeepTrackOfStateChanges(ctr);
            }

            if (ctr is Control)
            {
                foreach (Control child in ((Control)ctr).Controls)
                {
                    if (!prevState.Contains(child))
                    {
                        SavePrevState(child);
                    }
                }
            }
        }

        /// <summary>
        /// Acts only on tracked Controls. It removes the keep handlers and marks the snapshot as
        /// enabled and visible without touching the control now; the change shows on the next
        /// RestorePrevState.
        /// </summary>
        internal static void resetControl(object ct)
        {
            if (ct is Control && prevState.Contains(ct))
            {
                RemoveListners(ct);
                PrevState ps = (PrevState)prevState[ct];
                ps.Enabled = true;
                ps.Visible = true;
            }

        }

        /// <summary>
        /// Handlers are removed before the tracking check, so even an untracked object loses its
        /// keep handlers. It returns false when there is no snapshot; otherwise it reapplies the
        /// snapshot without keep.
        /// </summary>
        internal static bool RestorePrevState(object cm)
        {
            RemoveListners(cm);
            if (!prevState.Contains(cm))
                return false;
            PrevState ps = (PrevState)prevState[cm];
            Enable(cm, ps.Enabled, false);
            Visible(cm, ps.Visible, false);
            return true;

        }

        /// <summary>
        /// True when the control sits in an UltraGroupBox whose Tag points back at it; Visible then
        /// shows or hides that box along with the control.
        /// </summary>
        internal static bool IsBorderOptimizedDWControl(Control ctr)
        {
            return ctr.Parent is UltraGroupBox && ctr.Parent.Tag == ctr;
        }


        /// <summary>
        /// Runs when something else changes the visibility of a kept-hidden object. It first
        /// records that change as the wanted state, so a later restore honours it, and then hides
        /// the object again.
        /// </summary>
        private static void ctr_KeepHiden(object sender, EventArgs e)
        {
            SavePrevState(sender);
            Visible(sender, false, true);
        }

        /// <summary>
        /// Same pattern for enabling: records the attempted change, then disables the object again.
        /// </summary>
        private static void ctr_KeepDisabled(object sender, EventArgs e)
        {
            SavePrevState(sender);
            Enable(sender, false, true);
        }

        /// <summary>
        /// Detaching before attaching keeps at most one obj_StateChange handler per event however
        /// often SavePrevState runs on the same object.
        /// </summary>
        private static void KeepTrackOfStateChanges(object cm)
        {

            if (cm is Control)
            {
                Control ctr = (Control)cm;
                ctr.VisibleChanged -= new EventHandler(obj_StateChange);
                ctr.EnabledChanged -= new EventHandler(obj_StateChange);
                ctr.VisibleChanged += new EventHandler(obj_StateChange);
                ctr.EnabledChanged += new EventHandler(obj_StateChange);
            }
            else if (cm is ToolStripItem)
            {
                ToolStripItem ctr = (ToolStripItem)cm;
                ctr.VisibleChanged -= new EventHandler(obj_StateChange);
                ctr.EnabledChanged -= new EventHandler(obj_StateChange);
                ctr.VisibleChanged += new EventHandler(obj_StateChange);
                ctr.EnabledChanged += new EventHandler(obj_StateChange);
            }
            else if (cm is ToolStripMenuItem)
            {
                ToolStripMenuItem ctr = (ToolStripMenuItem)cm;
                ctr.VisibleChanged -= new EventHandler(obj_StateChange);
                ctr.EnabledChanged -= new EventHandler(obj_StateChange);
                ctr.VisibleChanged += new EventHandler(obj_StateChange);
                ctr.EnabledChanged += new EventHandler(obj_StateChange);
            }
        }

        /// <summary>
        /// Records state changes made outside Enable and Visible as the new wanted state.
        /// </summary>
        private static void obj_StateChange(object sender, EventArgs e)
        {
            if (mBlnTrackChange)
            {
                SavePrevState(sender);
            }
        }

        #endregion

        #region Private methods



        /// <summary>
        /// Types with no branch here count as visible.
        /// </summary>
        internal static bool IsVisible(object cm)
        {
            if (cm is Control)
            {
                Control ctr = (Control)cm;
                return ctr.Visible;
            }
            else if (cm is ToolStripItem)
            {
                ToolStripItem ctr = (ToolStripItem)cm;
                return ctr.Visible;
            }
            else if (cm is ToolStripMenuItem)
            {
                ToolStripMenuItem ctr = (ToolStripMenuItem)cm;
                return ctr.Visible;
            }
            else if (cm is UltraExplorerBarGroup)
            {
                UltraExplorerBarGroup ctr = (UltraExplorerBarGroup)cm;
                return ctr.Visible;
            }
            else if (cm is UltraExplorerBarItem)
            {
                UltraExplorerBarItem ctr = (UltraExplorerBarItem)cm;
                return ctr.Visible;
            }
            else if (cm is ToolBase)
            {
                ToolBase ctr = cm as ToolBase;
                return ctr.SharedProps.Visible;
            }
            return true;
        }

        /// <summary>
        /// An explorer-bar item counts as enabled only when Settings.Enabled is exactly True, so
        /// Default reads as disabled. Types with no branch count as enabled.
        /// </summary>
        internal static bool IsEnabled(object cm)
        {
            if (cm is Control)
            {
                Control ctr = (Control)cm;
                return ctr.Enabled;
            }
            else if (cm is ToolStripItem)
            {
                ToolStripItem ctr = (ToolStripItem)cm;
                return ctr.Enabled;
            }
            else if (cm is ToolStripMenuItem)
            {
                ToolStripMenuItem ctr = (ToolStripMenuItem)cm;
                return ctr.Enabled;
            }
            else if (cm is UltraExplorerBarGroup)
            {
                UltraExplorerBarGroup ctr = (UltraExplorerBarGroup)cm;
                return ctr.Enabled;
            }
            else if (cm is UltraExplorerBarItem)
            {
                UltraExplorerBarItem ctr = (UltraExplorerBarItem)cm;
                return ctr.Settings.Enabled == Infragistics.Win.DefaultableBoolean.True;
            }
            else if (cm is ToolBase)
            {
                ToolBase ctr = cm as ToolBase;
                return ctr.SharedProps.Enabled;
            }
            return true;
        }

        /// <summary>
        /// Hiding a Form refuses and closes it instead. Showing a Form takes the Control branch.
        /// The keep handler is detached before each change so the change does not trigger it, and
        /// is attached again only when hiding with keep. Infragistics types are set directly and
        /// get no keep handling.
        /// </summary>
        internal static void Visible(object cm, bool value, bool keep)
        {
            mBlnTrackChange = false;
            try
            {

                if (cm is System.Windows.Forms.Form && !value)
                {
                    PreventFormFromLoading((Form)cm);
                }
                else if (cm is Control)
                {
                    Control ctr = (Control)cm;
                    if (IsBorderOptimizedDWControl(ctr))
                    {
                        ctr.Parent.Visible = value;
                    }

                    ctr.VisibleChanged -= new EventHandler(ctr_KeepHiden);
                    if (value)
                    {
                        ctr.Visible = true;
                    }
                    else
                    {
                        ctr.Visible = false;
                        if (keep)
                        {
                            ctr.VisibleChanged += new EventHandler(ctr_KeepHiden);
                        }
                    }
                }
                else if (cm is ToolStripItem)
                {
                    ToolStripItem ctr = (ToolStripItem)cm;
                    ctr.VisibleChanged -= new EventHandler(ctr_KeepHiden);
                    if (value)
                    {
                        ctr.Visible = true;
                    }
                    else
                    {
                        ctr.Visible = false;
                        if (keep)
                        {
                            ctr.VisibleChanged += new EventHandler(ctr_KeepHiden);
                        }
                    }
                }
                else if (cm is ToolStripMenuItem)
                {
                    ToolStripMenuItem ctr = (ToolStripMenuItem)cm;
                    ctr.VisibleChanged -= new EventHandler(ctr_KeepHiden);
                    if (value)
                    {
                        ctr.Visible = true;
                    }
                    else
                    {
                        ctr.Visible = false;
                        if (keep)
                        {
                            ctr.VisibleChanged += new EventHandler(ctr_KeepHiden);
                        }
                    }
                }
                else if (cm is UltraExplorerBarGroup)
                {
                    UltraExplorerBarGroup ctr = (UltraExplorerBarGroup)cm;
                    ctr.Visible = value;
                }
                else if (cm is UltraExplorerBarItem)
                {
                    UltraExplorerBarItem ctr = (UltraExplorerBarItem)cm;
                    ctr.Visible = value;
                }
                else if (cm is ToolBase)
                {
                    ToolBase ctr = (ToolBase)cm;
                    ctr.SharedProps.Visible = value;
                }
                else if (cm is PopupToolBase)
                {
                    PopupToolBase ctr = (PopupToolBase)cm;
                    ctr.SharedProps.Visible = value;
                }
                else if (cm is RibbonTab)
                {
                    RibbonTab ctr = cm as RibbonTab;
                    ctr.Visible = value;
                }
            }
            finally
            {
                // Tracking is switched back on even if a setter throws.
                mBlnTrackChange = true;
            }

        }

        /// <summary>
        /// Attached by PreventFormFromLoading so any attempt to show the refused form hides it
        /// again.
        /// </summary>
        private static void CmHelper_VisibleChangedKeepHidden(object sender, EventArgs e)
        {
            ((Control)sender).Visible = false;
        }


        /// <summary>
        /// Enabling does not detach ctr_KeepDisabled, which is why RestorePrevState and
        /// ResetAccessiblity call RemoveListners before it. Disabling a Form refuses and closes it.
        /// Types without a branch here, such as UltraExplorerBarItem and RibbonTab, are left
        /// unchanged, and the Infragistics branches ignore keep.
        /// </summary>
        internal static void Enable(object cm, bool value, bool keep)
        {
            mBlnTrackChange = false;
            try
            {
                if (cm is System.Windows.Forms.Form && !value)
                {
                    PreventFormFromLoading((Form)cm);
                }
                else if (cm is Control)
                {
                    Control ctr = (Control)cm;
                    if (value)
                    {
                        ctr.Enabled = true;
                    }
                    else
                    {
                        ctr.EnabledChanged -= new EventHandler(ctr_KeepDisabled);
                        ctr.Enabled = false;
                        if (keep)
                        {
                            ctr.EnabledChanged += new EventHandler(ctr_KeepDisabled);
                        }
                    }
                }
                else if (cm is ToolStripItem)
                {
                    ToolStripItem ctr = (ToolStripItem)cm;
                    if (value)
                    {
                        ctr.Enabled = true;
                    }
                    else
                    {
                        ctr.EnabledChanged -= new EventHandler(ctr_KeepDisabled);
                        ctr.Enabled = false;
                        if (keep)
                        {
                            ctr.EnabledChanged += new EventHandler(ctr_KeepDisabled);
                        }
                    }
                }
                else if (cm is ToolBase)
                {
                    ToolBase ctr = cm as ToolBase;
                    if (value)
                    {
                        ctr.SharedProps.Enabled = true;
                    }
                    else
                    {
                        ctr.SharedProps.Enabled = false;
                    }

                }
                else if (cm is PopupToolBase)
                {
                    PopupToolBase ctr = cm as PopupToolBase;
                    if (value)
                    {
                        ctr.SharedProps.Enabled = true;
                    }
                    else
                    {
                        ctr.SharedProps.Enabled = false;
                    }

                }
                else if (cm is ToolStripMenuItem)
                {
                    ToolStripMenuItem ctr = (ToolStripMenuItem)cm;
                    if (value)
                    {
                        ctr.Enabled = true;
                    }
                    else
                    {
                        ctr.EnabledChanged -= new EventHandler(ctr_KeepDisabled);
                        ctr.Enabled = false;
                        if (keep)
                        {
                            ctr.EnabledChanged += new EventHandler(ctr_KeepDisabled);
                        }
                    }
                }
                else if (cm is UltraExplorerBarGroup)
                {
                    UltraExplorerBarGroup ctr = (UltraExplorerBarGroup)cm;
                    ctr.Enabled = value;
                }


            }
            finally
            {
                mBlnTrackChange = true;
            }
        }

        /// <summary>
        /// The form is hidden, pinned off-screen with a manual start position and kept hidden. The
        /// 10 ms WinForms timer ticks on the UI message loop, so closing happens after the current
        /// call returns rather than inside it.
        /// </summary>
        private static void PreventFormFromLoading(Form frm)
        {
            MessageBoxCS.Show("You do not have permissions to view this screen.", frm.Text, true);

            frm.Visible = false;
            frm.StartPosition = FormStartPosition.Manual;
            frm.Location = new Point(-20000, -20000);

            // Use the form's visible change event to maintain the visibility state
            frm.VisibleChanged += new EventHandler(CmHelper_VisibleChangedKeepHidden);
            
            Timer t = new Timer();
            t.Tag = frm;
            t.Enabled = true;
            t.Interval = 10;
            t.Tick += new EventHandler(tmrDisposeForm_Tick);
            t.Start();
        }

        /// <summary>
        /// The timer is stopped and disposed before the form is touched, so it fires only once per
        /// refused form.
        /// </summary>
        static void tmrDisposeForm_Tick(object sender, EventArgs e)
        {
            Timer t = (Timer)sender;
            Form frm = (Form)t.Tag;
            t.Stop();
            t.Dispose();
            frm.Close();
            frm.Dispose();
        }
        #endregion

    }
}
