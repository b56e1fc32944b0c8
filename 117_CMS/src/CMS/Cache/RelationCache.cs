using System;
using System.Collections;
using System.Threading;
using CMS.Business.Util;

namespace CMS.Cache
{
    /// <summary>
    /// RelationCache maintains a list of relationships between parent entities and their associated child entities.
    /// This cache is a singleton instance
    /// </summary>
    public class RelationCache
    {
        /// <summary>
        /// Get the singleton instance of the RelationCache
        /// </summary>
        private static RelationCache instance = null;
        /// <summary>
        /// Lazy creation with no lock, so two threads racing here can each build an instance.
        /// </summary>
        public static RelationCache Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new RelationCache();
                }
                return instance;
            }
        }

        /// <summary>
        /// Private constructor.  Enforce singleton
        /// </summary>
        private RelationCache()
        {
            this.rwLock = new System.Threading.ReaderWriterLock();
        }

        private System.Threading.ReaderWriterLock rwLock = null;
        private Hashtable parentToChildCache = new Hashtable();

        /// <summary>
        /// Get/set the parent child relationships
        /// </summary>
        public Hashtable ParentChildRelations
        {
            get { return parentToChildCache; }
            // Replacing the table bypasses the lock, and the new table must hold ArrayList values
            // keyed by int.
            set { parentToChildCache = value; }
        }

        /// <summary>
        /// Add a child to a given parent
        /// </summary>
        /// <param name="parentId">parentId to add a child to the list for</param>
        /// <param name="childId">childId of the entity to add</param>
        public void AddParentRelationship(int parentId, int childId)
        {
            //grab the lock
            try
            {
                rwLock.AcquireWriterLock(Timeout.Infinite);

                //add the child to the parent.  Make a new array if one doesn't already exist
                if (!parentToChildCache.Contains(parentId))
                {
                    parentToChildCache.Add(parentId, new ArrayList());
                }
                ArrayList childList = parentToChildCache[parentId] as ArrayList;
                // Duplicates are ignored, so each child appears at most once per parent.
                if (!childList.Contains(childId))
                {
                    childList.Add(childId);
                }
            }
            finally
            {
                //release the lock
                rwLock.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Remove the specified child from the list of children associated with
        /// the given parent
        /// </summary>
        /// <param name="parentId"></param>
        /// <param name="childId"></param>
        public void RemoveParentRelationship(int parentId, int childId)
        {
            //grab the lock
            try
            {
                rwLock.AcquireWriterLock(Timeout.Infinite);

                //get the list of children for the specified parent, remove the child specified, done
                if (!parentToChildCache.Contains(parentId))
                {
                    // The finally block still runs, so the writer lock is released on this early
                    // return.
                    return;
                }
                ArrayList childList = parentToChildCache[parentId] as ArrayList;
                // An emptied parent entry is kept, so GetChildCount then returns 0 from the list.
                childList.Remove(childId);
            }
            finally
            {
                //release the lock
                rwLock.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Since the parent of the child is unknown, remove the child from ALL parent relationships
        /// that it is associated with
        /// </summary>
        /// <param name="childId"></param>
        public void RemoveParentRelationship(int childId)
        {
            //grab the lock
            try
            {
                rwLock.AcquireWriterLock(Timeout.Infinite);

                //iterate over all known parents
                foreach (int parentKey in parentToChildCache.Keys)
                {
                    //get the children for the current parent, see if it contains the child in question
                    ArrayList childList = parentToChildCache[parentKey] as ArrayList;
                    if (childList.Contains(childId))
                    {
                        //found it, remove it and get out
                        childList.Remove(childId);
                        // Stops at the first parent holding the child, so other parents that list
                        // it keep it.
                        return;
                    }
                }
            }
            finally
            {
                //release the lock
                rwLock.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Get the count of children for the given parent
        /// </summary>
        /// <param name="parentId"></param>
        /// <returns></returns>
        public int GetChildCount(int parentId)
        {
            try
            {
                rwLock.AcquireReaderLock(Timeout.Infinite);
                if (!parentToChildCache.Contains(parentId))
                {
                    return 0;
                }
                return (parentToChildCache[parentId] as ArrayList).Count;
            }
            finally
            {
                rwLock.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Get the array of childIds for the given parent
        /// </summary>
        /// <param name="parentId"></param>
        /// <returns></returns>
        public ArrayList GetChildIds(int parentId)
        {
            try
            {
                rwLock.AcquireReaderLock(Timeout.Infinite);
                if (!parentToChildCache.Contains(parentId))
                {
                    return new ArrayList();
                }
                // Returns the live internal list; callers that read or change it after the lock is
                // released are not protected by it.
                return parentToChildCache[parentId] as ArrayList;
            }
            finally
            {
                rwLock.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Get the parent id for the specified child.  Returns InfoBase.INVALID_ID if no parent exists
        /// </summary>
        /// <returns>The parent Id for the specified child.  Returns InfoBase.INVALID_ID if no parent exists</returns>
        public int GetParentId(int childId)
        {
            try
            {
                rwLock.AcquireReaderLock(Timeout.Infinite);
                //iterate over all known parents
                foreach (int parentKey in parentToChildCache.Keys)
                {
                    //get the children for the current parent, see if it contains the child in question
                    ArrayList childList = parentToChildCache[parentKey] as ArrayList;
                    // Linear scan across all parents; with several parents listing the child,
                    // which one is returned depends on Hashtable order.
                    if (childList.Contains(childId))
                    {
                        //found it, return the parent id
                        return parentKey;
                    }
                }
                // Returned when no parent lists this child.
                return InfoBase.INVALID_ID;
            }
            finally
            {
                rwLock.ReleaseReaderLock();
            }
        }
    }
}
