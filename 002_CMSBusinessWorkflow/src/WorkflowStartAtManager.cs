/*
 * Process-wide record of the activity names at which each workflow instance, keyed by Guid, is
 * still to start. Add registers a list, StartAt checks an activity name against it, and StartedAt
 * or CancelStartAt strike a name off, dropping the instance once its list is empty. Every method
 * takes one ReaderWriterLock and some call each other while holding it, which relies on that lock
 * being reentrant for the owning thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace CMS.Business.Workflow
{
    public enum StartAtResult : int { NA = 0, Yes, No, Children };
    public class WorkflowStartAtManager
    {
        private static readonly WorkflowStartAtManager instance = new WorkflowStartAtManager();
        public static WorkflowStartAtManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Maps an instance Guid to the very list passed to Add. Get hands out that same list, so
        /// changes made through it, by callers or by StartedAt, are seen by every holder.
        /// </summary>
        private Dictionary<Guid, List<string>> cache = new Dictionary<Guid, List<string>>();
        private ReaderWriterLock rwLock = new ReaderWriterLock();

        private WorkflowStartAtManager()
        {
        }

        public void Add(Guid instance, List<string> startAt)
        {
            try
            {
                rwLock.AcquireWriterLock(Timeout.Infinite);
                // An empty Guid, a null list or an empty list is ignored rather than stored, and a
                // second Add for the same instance replaces the earlier list.
                if ((instance != Guid.Empty) && (startAt != null) && (startAt.Count > 0))
                {
                    cache[instance] = startAt;
                }
            }
            finally
            {
                rwLock.ReleaseWriterLock();
            }
        }

        public void Remove(Guid instance)
        {
            try
            {
                rwLock.AcquireWriterLock(Timeout.Infinite);
                cache.Remove(instance);
                // Purge takes the writer lock again on the same thread, and also removes other
                // entries whose lists were emptied from outside.
                Purge();
            }
            finally
            {
                rwLock.ReleaseWriterLock();
            }
        }

        public void Purge()
        {
            try
            {
                rwLock.AcquireWriterLock(Timeout.Infinite);

                List<Guid> purgeList = new List<Guid>();
                foreach (Guid i in cache.Keys)
                {
                    if ((cache[i] == null) || (cache[i].Count == 0))
                    {
                        purgeList.Add(i);
                    }
                }
                foreach (Guid i in purgeList)
                {
                    cache.Remove(i);
                }
            }
            finally
            {
                rwLock.ReleaseWriterLock();
            }
        }

        public bool Contains(Guid instance)
        {
            try
            {
                rwLock.AcquireReaderLock(Timeout.Infinite);
                return cache.ContainsKey(instance);
            }
            finally
            {
                rwLock.ReleaseReaderLock();
            }
        }

        public List<string> Get(Guid instance)
        {
            try
            {
                rwLock.AcquireReaderLock(Timeout.Infinite);
                // An unknown instance gets a new empty list that is not stored, so adding to it
                // does not change the cache.
                return (cache.ContainsKey(instance)) ? cache[instance] : new List<string>();
            }
            finally
            {
                rwLock.ReleaseReaderLock();
            }
        }

        public StartAtResult StartAt(Guid instance, string activityName)
        {
            try
            {
                rwLock.AcquireReaderLock(Timeout.Infinite);
                List<string> activities = Get(instance);

                if ((activities == null) || (activities.Count == 0))
                {
                    return StartAtResult.NA;
                }

                foreach (string activity in activities)
                {
                    // The match is exact and case-sensitive: after Add(g, ["A", "B"]), StartAt(g,
                    // "a") gives No and StartAt(g, "A") gives Yes.
                    if (string.Compare(activity, activityName, false) == 0)
                    {
                        return StartAtResult.Yes;
                    }
                }

                return StartAtResult.No;
            }
            finally
            {
                rwLock.ReleaseReaderLock();
            }
        }

        public void CancelStartAt(Guid instance, string activityName)
        {
            StartedAt(instance, activityName);
        }

        /// <summary>
        /// Returns true only when the name was present, and removes only its first occurrence.
        /// After Add(g, ["A", "B"]), StartedAt(g, "A") leaves ["B"]; StartedAt(g, "B") then empties
        /// the list and removes g, and StartAt(g, "B") gives NA.
        /// </summary>
        public bool StartedAt(Guid instance, string activityName)
        {
            try
            {
                rwLock.AcquireWriterLock(Timeout.Infinite);
                List<string> activities = Get(instance);
                if (activities != null && activities.Contains(activityName))
                {
                    activities.Remove(activityName);
                    if (activities.Count == 0)
                    {
                        Remove(instance);
                    }
                    return true;
                }
                return false;
            }
            finally
            {
                rwLock.ReleaseWriterLock();
            }
        }
    }
}
