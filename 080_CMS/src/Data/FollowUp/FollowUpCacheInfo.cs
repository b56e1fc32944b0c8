/*
 * Follow up record built from a database row while the cache is loaded; the constructor fills the
 * base class fields directly and passes the id with an empty string to the base.
 */
using System;
using CMS.Business.FollowUp;

namespace CMS.Data.FollowUp
{
    [Serializable]
    public class FollowUpCacheInfo : FollowUpInfoBase
    {
        public FollowUpCacheInfo(int followUpInfoID, int followUpUserID, DateTime followUpDueDate, string followUpNote, FollowUpType followUpType, int followUpReminder)
            : base(followUpInfoID, string.Empty)
        {
            this.followUpUserID = followUpUserID;
            this.followUpDueDate = followUpDueDate;
            this.followUpNote = followUpNote;
            this.followUpType = followUpType;
            this.followUpReminder = followUpReminder;
        }
    }
}
