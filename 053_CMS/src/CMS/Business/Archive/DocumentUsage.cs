/*
 * Records one use of a document by a user at a given time, as a serialisable data holder with
 * settable properties. The parameterless constructor keeps the defaults: -1 for each identifier
 * and DateTimeUtil.MIN_VALUE for the timestamp.
 */
using System;
using CMS.Business.Util;

namespace CMS.Business.Archive
{
    [Serializable]
    public class DocumentUsage
    {
        private int id = -1;
        private int documentId = -1;
        private int userId = -1;
        private DateTime timestamp = DateTimeUtil.MIN_VALUE;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public int DocumentId
        {
            get { return documentId; }
            set { documentId = value; }
        }

        public int UserId
        {
            get { return userId; }
            set { userId = value; }
        }

        public DateTime Timestamp
        {
            get { return timestamp; }
            set { timestamp = value; }
        }

        public DocumentUsage() { }

        public DocumentUsage(int id, int documentId, int userId, DateTime timestamp)
        {
            this.id = id;
            this.documentId = documentId;
            this.userId = userId;
            this.timestamp = timestamp;
        }
    }
}
