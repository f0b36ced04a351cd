/*
 * Tracks objects through weak references so that ones which are disposed but not yet garbage
 * collected can be found, listed and cleared. MemMon records each object with a text description,
 * and the two static lists stay index-aligned. getGuiObjectsNoGCed prunes collected entries and
 * filters survivors by a reflected IsDisposed or Disposed flag. GCTrackerDetails lists the
 * disposed survivors and, on double-click, runs a reflective field walk to show what still refers
 * to one. StartMemoryCleanupAboutBox hooks Application.Idle, where disposed objects are cleared in
 * batches until a pass over the list finishes and the hook removes itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using Velneto.RISr2.Lib.util;
using Velneto.RISr2.r2Lib.util;
using System.Windows.Forms.Design;



namespace Velneto.RISr2.velvoNor.Login
{
    /// <summary>
    //  Used for seeing what objects are not GCed when objects do not have a dispose/ete calling removeHandler
    //  Make sure that have code, such as ControlOverride.ctrOverriden_Disposed, in projects control base
    //  To see all objects that are not GCed and what parent objects refer to them
    //  AuthorizationManager.Register hands each control to MemMon to track .net memory leaks
    /// </summary>
    public class GCTracker
    {
        /// <summary>
        /// Parallel to weakRefsAltData: description i belongs to weak reference i, so every add or
        /// removal must touch both lists at the same index.
        /// </summary>
        static List<WeakReference> weekRefs = new List<WeakReference>();
        /// <summary>
        /// Application_Idle appends "!" to an entry once its object has been cleaned, and that
        /// trailing character is the only record that it was handled.
        /// </summary>
        static List<string> weakRefsAltData = new List<string>();
        /// <summary>
        /// True while Application_Idle is subscribed, which keeps StartMemoryCleanupAboutBox from
        /// subscribing the handler twice.
        /// </summary>
        static bool blnAppIdleRegistered = false;
        /// <summary>
        /// Position in the parallel lists where Application_Idle resumes on the next idle event; it
        /// is set back to 0 only after a full pass.
        /// </summary>
        static int intIndex = 0;

        /// <summary>
        /// Called by Security Mgr when set monitor mgr
        /// </summary>
        /// <param name="cm"></param>
        public static void MemMon(object cm)
        {
            // The weak reference leaves the object collectible, while its description is captured
            // now, because the name and parent chain may no longer be readable later.
            weekRefs.Add(new WeakReference(cm));
            weakRefsAltData.Add(GetControlString(cm));
        }

        private static string GetControlString(object cm)
        {
            // Non-controls get an empty name and path, so their description carries only the time
            // and type.
            var ctr = cm as Control;
            var curTime = DateTime.Now.ToShortTimeString();
            // The type name is padded to 40 characters so that descriptions line up in columns,
            // and {0} and {1} are filled with the control name and parent path below.
            var ret = curTime + ", typ:" + cm.GetType().ToString().PadRight(40, ' ') + "\t -- ctrname: {0}, pathToObj: {1}";
            if (ctr != null)
            {
                return string.Format(ret, ctr.Name, GetControlStack(ctr));
            }
            return string.Format(ret, "", "");
        }

        /// <summary>
        /// Climbs the Parent chain, taking each parent's Name or its type name when the Name is
        /// blank, then reverses the list so the outermost parent comes first and each part is
        /// followed by a dot. Example: a button in panel1 on a form named MainForm gives
        /// "MainForm.panel1.", and a control with no parent gives "".
        /// </summary>
        private static string GetControlStack(Control ctr)
        {
            var colStrs = new List<string>();
            var par = ctr.Parent;
            while (par != null)
            {
                string ctrTyp = par.Name;
                if (ctrTyp.Trim().Length == 0)
                {
                    var strs = par.GetType().Name.Split('.');
                    ctrTyp = strs[strs.Length - 1];
                }
                colStrs.Add(ctrTyp);
                par = par.Parent;
            }
            colStrs.Reverse();
            string retVal = "";
            foreach (var str in colStrs)
            {
                retVal += str + ".";
            }
            return retVal;
        }

        /// <summary>
        /// Returns a Hashtable mapping each live weak reference whose disposed flag equals
        /// IsDisposed to its description, and as a side effect removes collected entries from both
        /// lists. Objects that have neither property are left out whichever argument is passed.
        /// </summary>
        public static Hashtable getGuiObjectsNoGCed(bool IsDisposed)
        {
            List<WeakReference> objToRemove = new List<WeakReference>();
            List<WeakReference> objToCheck = new List<WeakReference>();
            foreach (WeakReference weakRef in weekRefs)
            {
                // see if gone if desired to remove
                if (weakRef.IsAlive)
                {

                    object weakRefObj = weakRef.Target;
                    Type weakRefObjTyp = weakRefObj.GetType();
                    // Lookup order is public IsDisposed, then non-public IsDisposed, then the same
                    // two for Disposed, and the first property found is used.
                    PropertyInfo pi = weakRefObjTyp.GetProperty("IsDisposed");
                    if (pi == null)
                    {
                        pi = weakRefObjTyp.GetProperty("IsDisposed", BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
                    }
                    if (pi == null)
                    {
                        pi = weakRefObjTyp.GetProperty("Disposed");
                    }
                    if (pi == null)
                    {
                        pi = weakRefObjTyp.GetProperty("Disposed", BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
                    }

                    if (pi != null)
                    {
                        bool blnIsDisposed = (bool)pi.GetValue(weakRefObj, null);
                        if (blnIsDisposed == IsDisposed)
                        {
                            objToCheck.Add(weakRef);
                        }
                    }
                }
                else
                {
                    // Removal is deferred to the next loop because changing weekRefs while foreach
                    // enumerates it would throw InvalidOperationException.
                    objToRemove.Add(weakRef);
                }
            }
            foreach (WeakReference weakRef in objToRemove)
            {

                // The index is read before Remove so that the description at the same position can
                // be removed, which keeps the two lists aligned.
                int idx = weekRefs.IndexOf(weakRef);
                weekRefs.Remove(weakRef);
                weakRefsAltData.RemoveAt(idx);
            }

            Hashtable hs = new Hashtable();
            foreach (var weakRef in objToCheck)
            {
                // The lookup runs after pruning, so the indexes match the shortened lists.
                hs[weakRef] = weakRefsAltData[weekRefs.IndexOf(weakRef)];
            }

            // The logged count covers every remaining tracked entry, not only the ones returned.
            VSDebug.WriteLine("not GCed: " + weakRefsAltData.Count);
            return hs;

        }

        /// <summary>
        /// A form with two list boxes: the left one lists disposed objects that were still alive at
        /// construction, and the right one shows what refers to the object double-clicked on the
        /// left.
        /// </summary>
        public class GCTrackerDetails : Form
        {

            ListBox lb = new ListBox();
            /// <summary>
            /// keys[i] is the weak reference for lb item i, because entries are added to both
            /// together and only when alive.
            /// </summary>
            List<WeakReference> keys = new List<WeakReference>();
            ListBox referencedBy = new ListBox();
            /// <summary>
            /// Caches each search result per weak reference for the form's lifetime, so a second
            /// double-click on the same item does not repeat the field walk.
            /// </summary>
            Dictionary<WeakReference, System.Collections.Hashtable> prevResultsThisForm = new Dictionary<WeakReference, System.Collections.Hashtable>();
            public GCTrackerDetails()
            {
                this.Size = new Size(600, 400);

                this.Controls.Add(lb);
                // The left list is not anchored on the right, so it keeps its width while the
                // right list stretches when the form is resized.
                lb.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
                referencedBy.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                lb.Size = new Size(277, 340);
                lb.Location = new System.Drawing.Point(10, 10);
                referencedBy.Size = new Size(277, 340);
                referencedBy.Location = new System.Drawing.Point(300, 10);

                List<string> strVer = new List<string>();
                int intIdx = 0;
                foreach (WeakReference wr in GCTracker.getGuiObjectsNoGCed(true).Keys)
                {
                    if (wr.IsAlive)
                    {
                        keys.Add(wr);
                        string str = wr.Target.GetType().ToString();
                        // Substring from the last dot keeps the dot. Example:
                        // System.Windows.Forms.Button at position 0 becomes "0..Button".
                        strVer.Add(intIdx + "." + str.Substring(str.LastIndexOf('.')));
                        intIdx++;
                    }
                }
                lb.DataSource = strVer;
                lb.DoubleClick += new EventHandler(lb_DoubleClick);
                lb.ScrollAlwaysVisible = true;
                referencedBy.ScrollAlwaysVisible = true;
                referencedBy.HorizontalScrollbar = true;
                this.Controls.Add(referencedBy);
                this.Width += 100;
                this.Height -= 50;
                this.Text = "Disposed Object, Which Have Not Been GCed";
            }

            void lb_DoubleClick(object sender, EventArgs e)
            {
                // Returns when nothing is selected (index -1) or the index falls outside keys.
                if (lb.SelectedIndex < 0 || lb.SelectedIndex >= keys.Count)
                {
                    return;
                }
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    Hashtable hs = null;
                    if (prevResultsThisForm.ContainsKey(keys[lb.SelectedIndex]))
                    {
                        hs = prevResultsThisForm[keys[lb.SelectedIndex]];
                    }
                    else
                    {
                        // The first request for an item runs the reflective walk, which is why the
                        // wait cursor is shown.
                        hs = FindAllInstancesof(keys[lb.SelectedIndex]);
                        prevResultsThisForm[keys[lb.SelectedIndex]] = hs;
                    }

                    referencedBy.Items.Clear();
                    foreach (var objWhichRefB in hs.Keys)
                    {
                        List<string> referedByPath = (List<string>)hs[objWhichRefB];
                        foreach (string pa in referedByPath)
                        {
                            // Adds one line per recorded path, so a referrer found through two
                            // fields appears twice.
                            referencedBy.Items.Add("Refer's type: " + objWhichRefB.ToString() + ", " + pa);
                        }
                    }
                }
                finally
                {
                    // Restores the cursor even if the search or the listing throws.
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        public static void StartMemoryCleanup()
        {
            if (!blnAppIdleRegistered)
            {
            }
        }

        /// <summary>
        /// start memory cleanup when app is idle
        /// </summary>
        public static void StartMemoryCleanupAboutBox()
        {
            // Only the first call while unsubscribed adds the handler.
            if (!blnAppIdleRegistered)
            {


                Application.Idle += new EventHandler(Application_Idle);
                blnAppIdleRegistered = true;
            }
        }

        public static void StopMemoryCleanup()
        {
            blnAppIdleRegistered = false;
            // Removing a newly built delegate works because delegates for the same static method
            // compare equal.
            Application.Idle -= new EventHandler(Application_Idle);
        }

        /// <summary>
        /// Runs on idle events and resumes at intIndex, cleaning disposed but uncollected objects
        /// through ClearOutMemoryForObject, EventHelper.UnRegisterAllEvents and NullFields, then
        /// marking their entries.
        /// </summary>
        private static void Application_Idle(object sender, EventArgs e)
        {

            // ------------------------------------------------
            // check to see if we can go further
            // ------------------------------------------------
            int cntPerLoop = 10;
            for (int intOuterBreak = 0; intOuterBreak < cntPerLoop; intOuterBreak++)
            {

                // There is no initializer, so the scan continues from the position saved by an
                // earlier idle event.
                for (; intIndex < weakRefsAltData.Count; intIndex++)
                {
                    string strAltData = weakRefsAltData[intIndex];

                    // ------------------------------
                    // remove dead references 
                    // ------------------------------
                    if (!weekRefs[intIndex].IsAlive)
                    {
                        weekRefs.RemoveAt(intIndex);
                        weakRefsAltData.RemoveAt(intIndex);
                        // The decrement offsets the loop's increment, so the element shifted into
                        // this slot is examined next.
                        intIndex--;
                        continue;
                    }

                    // ------------------------------
                    // skip obj already handled
                    // ------------------------------
                    if (strAltData[strAltData.Length - 1] == '!')
                        continue;


                    object weakRefObj = weekRefs[intIndex].Target;
                    PropertyInfo pi = weakRefObj.GetType().GetProperty("IsDisposed");
                    if (pi == null)
                    {
                        pi = weakRefObj.GetType().GetProperty("IsDisposed", BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
                    }
                    if (pi == null)
                    {
                        pi = weakRefObj.GetType().GetProperty("Disposed");
                    }
                    if (pi == null)
                    {
                        pi = weakRefObj.GetType().GetProperty("Disposed", BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
                    }

                    if (pi != null)
                    {
                        // Only objects whose disposed flag is true are cleaned; live, undisposed
                        // objects are passed over.
                        bool blnIsDisposed = (bool)pi.GetValue(weakRefObj, null);
                        if (blnIsDisposed)
                        {
                            // handle items
                            AuthorizationManager.ClearOutMemoryForObject(weakRefObj);
                            EventHelper.UnRegisterAllEvents(weakRefObj);
                            NullFields(weakRefObj);

                            // The "!" mark is written before the batch check, so an object handled
                            // just before a return is skipped when scanning resumes.
                            weakRefsAltData[intIndex] = weakRefsAltData[intIndex] + "!";
                            // The post-increment compare counts handled objects. Starting at 0 in
                            // one call, the eleventh handled object sees 10 >= 10 and returns,
                            // leaving intIndex on it for the next idle event.
                            if (intOuterBreak++ >= cntPerLoop)
                                return;
                            continue;
                        }

                    }

                }
            }
            // Reached once the inner loop hits the end of the list, after which later outer
            // iterations do nothing. intIndex is reset and the handler unsubscribes, so each start
            // gives one full pass.
            intIndex = 0;
            StopMemoryCleanup();
        }

        /// <summary>
        /// Collects the instance fields of every class from the runtime type up to object. For each
        /// non-primitive field with a value, it walks the invocation list of EventHandler and the
        /// other handler type, then sets the field to null. Any exception for a field is ignored so
        /// that the remaining fields are still processed.
        /// </summary>
        private static void NullFields(object t)
        {
            List<FieldInfo> flInfo = new List<FieldInfo>();
            for (Type tmpT = t.GetType(); tmpT != typeof(object); tmpT = tmpT.BaseType)
            {
                flInfo.AddRange(tmpT.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic));
            }
            foreach (FieldInfo fi in flInfo)
            {
                try
                {
                    if (!fi.IsStatic && !fi.FieldType.IsPrimitive)
                    {
                        object obj = fi.GetValue(t);
                        if (obj != null)
                        {
                            if (obj is Delegate)
                            {
                                Delegate del = (Delegate)obj;
                                if (del is EventHandler)
                                {
                                    EventHandler ev = (EventHandler)del;
                                    foreach (var evHandler in ev.GetInvocationList())
                                    {
                                        ev -= (EventHandler)evHandler;
                                    }
                                }
                                else if (del is Infragistics.Shared.SubObjectPropChangeEventHandler)
                                {
                                    Infragistics.Shared.SubObjectPropChangeEventHandler ev = (Infragistics.Shared.SubObjectPropChangeEventHandler)del;
                                    foreach (var evHandler in ev.GetInvocationList())
                                    {
                                        ev -= (Infragistics.Shared.SubObjectPropChangeEventHandler)evHandler;
                                    }
                                }
                            }
                            else if (obj is EventHandler)
                            {

                            }
                            fi.SetValue(t, null);
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Drops all tracking by replacing both lists with empty ones.
        /// </summary>
        internal static void ResetMemoryWatch()
        {
            weekRefs = new List<WeakReference>();
            weakRefsAltData = new List<string>();
        }

        /// <summary>
        /// Searches the tracked objects from newest to oldest for fields or delegate targets that
        /// hold obj.Target. It stops after the first root that yields any referrer, and returns a
        /// Hashtable from each referrer to a list of path strings.
        /// </summary>
        internal static Hashtable FindAllInstancesof(WeakReference obj)
        {
            Hashtable referencedbyThese = new Hashtable();
            Hashtable alreadyVisittedOnce = new Hashtable();

            // Maximum recursion depth from each root; SearchForObject may lower it to 4 during the
            // walk.
            int startLvs = 15;
            for (int i = weekRefs.Count - 1; i >= 0; i--)
            {

                WeakReference rootObj = weekRefs[i];

                if (rootObj.IsAlive)
                {
                    // The root's type name seeds the path string, and the shared visited table
                    // means an object expanded under one root is not expanded again under another.
                    SearchForObject(rootObj.Target.GetType().Name, obj.Target, rootObj.Target, startLvs, alreadyVisittedOnce, referencedbyThese);
                    if (referencedbyThese.Count > 0)
                    {
                        break;
                    }
                }


            }

            return referencedbyThese;
        }

        static void SearchForObject(string prevCallStack, object objToFind,object rootObjToSearch, int stopWhenThisIsZero, Hashtable objsAlreadyVisisted, Hashtable objsWhichRefIt)
        {
            try
            {
                // Contains relies on the object's own hashing and equality, and an object whose
                // methods throw is skipped.
                if (rootObjToSearch == null || objsAlreadyVisisted.Contains(rootObjToSearch))
                {
                    return ;
                }
            }
            catch
            {
                return;//object out of context
            }
            // The object is marked as visited before its fields are read, so reference cycles end
            // the recursion.
            objsAlreadyVisisted.Add(rootObjToSearch, bool.TrueString);
            Hashtable allFieldVals = GetAllFieldValuesForObj(rootObjToSearch);
            foreach (object objNam in allFieldVals.Keys)
            {
                // Once two or more referrers are recorded, remaining depth is capped at 4 to bound
                // the rest of the walk.
                if (objsWhichRefIt.Count > 1)
                {
                    //has enough refs
                    if (stopWhenThisIsZero > 4)
                    {
                        stopWhenThisIsZero = 4;//hack to try and get it to search more if more likely source of problem
                    }
                }
    
                try
                {
                    // Comparing values typed object uses reference identity. Example: MainForm,
                    // then field panel1, holding the target in field btn, records "field: btn
                    // pathToField: MainForm.panel1".
                    if (allFieldVals[objNam] == objToFind)
                    {
                        if (!objsWhichRefIt.Contains(rootObjToSearch))
                        {
                            objsWhichRefIt[rootObjToSearch] = new List<string>();
                        }
                        List<string> alPaths = (List<string>)objsWhichRefIt[rootObjToSearch];
                        alPaths.Add("field: " + objNam.ToString() + " pathToField: " + prevCallStack);
                        // Returning here stops scanning this object's remaining fields, so each
                        // object records at most one path per visit.
                        return;
                    }
                    else if (allFieldVals[objNam] is Delegate)
                    {
                        Delegate del = (Delegate)allFieldVals[objNam];
                        foreach (var evHandler in del.GetInvocationList())
                        {
                            try
                            {
                                // A handler whose Target is the searched object means the delegate
                                // keeps that object reachable.
                                if (evHandler.Target == objToFind)
                                {
                                    if (!objsWhichRefIt.Contains(rootObjToSearch))
                                    {
                                        objsWhichRefIt[rootObjToSearch] = new List<string>();
                                    }
                                    List<string> alPaths = (List<string>)objsWhichRefIt[rootObjToSearch];
                                    alPaths.Add("event: " + objNam.ToString() + " pathToEvent: " + prevCallStack);
                                    return;
                                }
                            }
                            catch
                            {

                            }
                        }
                    }
                    else
                    {
                        // Recursion needs remaining depth and skips DataSet values; null values
                        // end at once in the callee.
                        if (stopWhenThisIsZero > 0 &&  !(allFieldVals[objNam]  is DataSet))

                            try
                            {
                                // Fields of a DataTable are not followed, which keeps table
                                // internals out of the walk.
                                if (!(rootObjToSearch is DataTable))
                                {
                                    SearchForObject(
                                    prevCallStack + "." + objNam.ToString(),
                                    objToFind, allFieldVals[objNam], stopWhenThisIsZero-1,
                                    objsAlreadyVisisted, objsWhichRefIt);
                                  
                                }
                            }
                            catch
                            {
                            }
                    }
                }
                catch
                {
                }

            }
        }

        /// <summary>
        /// Maps each runtime type to the FieldInfos of its whole class chain, so reflection runs
        /// once per type for every search.
        /// </summary>
        static Dictionary<Type, List<FieldInfo>> cacheOfAllFieldInfos = new Dictionary<Type, List<FieldInfo>>();
        /// <summary>
        /// Returns a Hashtable from field name to current value for every instance and static field
        /// up to object, leaving out primitive, pointer and DataSet fields. Exceptions while
        /// reading a field are ignored.
        /// </summary>
        private static Hashtable GetAllFieldValuesForObj(object rootObjToSearch)
        {
            Hashtable allFieldVals = new Hashtable();
            List<FieldInfo> flInfo = new List<FieldInfo>();
            Type rootSearchObjTyp = rootObjToSearch.GetType();

            Type tmpT = rootSearchObjTyp;

            // got it in cache?
            if (!cacheOfAllFieldInfos.ContainsKey(rootSearchObjTyp))
            {
                cacheOfAllFieldInfos.Add(tmpT, new List<FieldInfo>());
                for (; rootSearchObjTyp != typeof(object); rootSearchObjTyp = rootSearchObjTyp.BaseType)
                {
                    //get All the FieldInfos for type
                    cacheOfAllFieldInfos[tmpT].AddRange(rootSearchObjTyp.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic));
                    // Static fields are included, so objects held by statics are reached through
                    // any instance of the declaring type.
                    cacheOfAllFieldInfos[tmpT].AddRange(rootSearchObjTyp.GetFields(BindingFlags.Static |  BindingFlags.Public | BindingFlags.NonPublic));
                }
            }
            //get from cache
            flInfo = cacheOfAllFieldInfos[tmpT];

            foreach (FieldInfo fi in flInfo)
            {
                try
                {
                    if (fi.FieldType == typeof(DataSet))
                    {
                        // DataSet fields are skipped outright, as the comment says, to avoid
                        // walking a large object graph.
                        continue;//too much overhead
                    }
                    if (fi.FieldType.IsArray)
                    {
                        Array arrayValue = (Array)fi.GetValue(rootObjToSearch);
                        if (arrayValue != null)
                            for (int intItem = 0; intItem < arrayValue.Length; intItem++)
                            {
                                // Each array element is keyed by field name plus index. Example: a
                                // field items of length 2 yields "items0" and "items1".
                                allFieldVals[fi.Name + intItem.ToString()] = (arrayValue.GetValue(intItem));
                            }
                    }
                    else if (!fi.FieldType.IsPrimitive && !fi.FieldType.IsPointer)   // reading a pointer field (void*) crashes Mono
                    {
                        // A struct field's value comes back boxed, so it can still be walked like
                        // any other object.
                        object val = fi.GetValue(rootObjToSearch);
                        allFieldVals[fi.Name] = val;
                    }
                }
                catch
                {
                }
            }
            return allFieldVals;
        }
    }
}
