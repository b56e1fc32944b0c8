/*
 * Tracks one entity refresh run. The constructor stamps a new Guid, the creating user, a UTC start
 * time, status InProgress and a zero complete count; callers then assign ProcessingIds and change
 * CompleteCount and Status.
 */
using System;
using System.Collections.Generic;

namespace CMS.Business.DataDriven
{
    [Serializable]
    public class RefreshEntityProgress
    {
        public Guid Id { get; }

        public RefreshEntityProgress(String user, string typeID)
        {
            Id = Guid.NewGuid();
            this.CreatedBy = user;
            this.StartTime = DateTime.UtcNow;
            this.Status = RefreshEntityProgressStatus.InProgress;
            this.CompleteCount = 0;
            this.TypeID = typeID;
        }

        public string CreatedBy { get; }
        /// <summary>
        /// Reads ProcessingIds.Count, and the constructor leaves ProcessingIds null, so
        /// ProcessingIds must be assigned before TotalCount is read.
        /// </summary>
        public int TotalCount => this.ProcessingIds.Count;
        public int CompleteCount { get; set; }
        public DateTime StartTime { get; }
        public Dictionary<int, string> ProcessingIds { get; set; }
        public RefreshEntityProgressStatus Status { get; set; }
        public string TypeID { get; }
    }
}
