using System;
using System.Collections.Generic;

namespace Velneto.RISr2.velvoNor.Utils
{
    /// <summary>
    /// This class is an implementation of an untyped, dynamic dictionary of the <b>data referenced by</b> the target objects.  (Not
    /// a dictionary of the target objects themselves.)  The storage of the data referenced by the target objects is weak.
    /// This means that any data referenced only by an entry in this dictionary
    /// may be collected at any time.  You should not use this object for admin or anything that needs to preserve persistance across program starts.
    /// 
    /// The key is any object, and is not stored into memory.  The target object is used merely by its hashcode value.
    /// </summary>
    public class WeakHash
    {
        //Weak dictionary by weak reference
        private Dictionary<WeakReference, object> objectsByWeakReferences
            = new Dictionary<WeakReference, object>();

        //There are multiple instances of WeakReference containing a different target object with the same hash
        //index of target hashcode into those weakrefs (optimization)
        private Dictionary<int, List<WeakReference>> weakRefItemsIndexedByHash
            = new Dictionary<int, List<WeakReference>>(); // quickly find all objects to delete

        //let's not do this too often (post 20,000 finds-that's enough)
        private int mFindCount = 0;
        /// <summary>
        /// Every 20,000 lookups, including plain reads, a sweep of dead references runs.
        /// </summary>
        private int MAX_FINDS = 20000;

        public object this[object targetObj]
        {
            get 
            {
                //was the data there?
                if (FindWRByObject(targetObj,false)==null)
                    return null;
                // The lookup runs a second time with add enabled; it returns the same reference
                // found above.
                return objectsByWeakReferences[FindWRByObject(targetObj,true)]; 
            }
            set
            {
                //store the data for this target in a weakref
                objectsByWeakReferences[FindWRByObject(targetObj, true)] = value;
            }
        }

        private WeakReference FindWRByObject(object targetObj, bool blnAdd)
        {
            WeakReference retWeakRef = null;

            mFindCount++; // inc counter

            if (mFindCount > MAX_FINDS)
            {
                //every 20,000 inserts lets clean up dead references
                CleanUpRefs();
                mFindCount = 0;
            }

            //do we already have this in the cache-by identical object
            if (weakRefItemsIndexedByHash.ContainsKey(targetObj.GetHashCode()))
            {
                foreach (var existingWR in weakRefItemsIndexedByHash[targetObj.GetHashCode()])
                {
                    if (existingWR.Target == targetObj)
                    {
                        //found it
                        return existingWR;
                    }
                }
            }

            // On a read miss no reference is created and null is returned.
            if (blnAdd)
            {
                //didnt find the target in any weak ref
                //so create a new weakref for this key
                //and store it for quick retreival
                //and put it in the hash
                if (!weakRefItemsIndexedByHash.ContainsKey(targetObj.GetHashCode()))
                    weakRefItemsIndexedByHash[targetObj.GetHashCode()] = new List<WeakReference>();
                retWeakRef = new WeakReference(targetObj);
                weakRefItemsIndexedByHash[targetObj.GetHashCode()].Add(retWeakRef);
            }

            return retWeakRef;
        }

        private void CleanUpRefs()
        {
            //clean hashes to delete stale/dead references
            var indexesForDeletion = new List<int>();
            foreach (var hashkey in weakRefItemsIndexedByHash.Keys) //in the index
            {
                //parse the array in the index
                var listWeakRefs = weakRefItemsIndexedByHash[hashkey];
                // Iterates backwards so RemoveAt does not shift entries not yet visited.
                for (int i = listWeakRefs.Count - 1; i >= 0; i--) //backwards, to allow proper delete functionality
                {
                    var wr = listWeakRefs[i];
                    if (!wr.IsAlive)
                    {
                        //remove when we find a dead WeakRef
                        listWeakRefs.RemoveAt(i);
                        // Removes the dead key's data so values do not outlive their targets past
                        // the next sweep.
                        objectsByWeakReferences.Remove(wr);
                    }
                }

                //remove that index if we emptied its array fully
                if (listWeakRefs.Count == 0)
                {
                    //remove this from the index
                    indexesForDeletion.Add(hashkey);
                }
            }

            // Empty buckets are removed after the loop, because the key collection cannot change
            // during enumeration.
            foreach (var idx in indexesForDeletion)
            {
                weakRefItemsIndexedByHash.Remove(idx);
            }

        }

        internal bool Contains(object targetObj)
        {
            var wr = FindWRByObject(targetObj, false);
            if (wr != null)
            {
                if (objectsByWeakReferences.ContainsKey(wr))
                {
                    return true;                    
                }
            }
            return false;
        }

        internal void Remove(object targetObj)
        {
            var wr = FindWRByObject(targetObj, false);
            if (wr != null)
            {
                if (objectsByWeakReferences.ContainsKey(wr))
                {
                    objectsByWeakReferences.Remove(wr);
                }

                //remove from hash index
                if (weakRefItemsIndexedByHash.ContainsKey(targetObj.GetHashCode()))
                {
                    // Leaves an empty bucket behind; the next sweep removes it.
                    weakRefItemsIndexedByHash[targetObj.GetHashCode()].Remove(wr);
                }
            }
        }
    }
}
