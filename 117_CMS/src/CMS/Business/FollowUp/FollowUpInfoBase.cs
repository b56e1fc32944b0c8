using System;

using CMS.Business.User;
using CMS.Business.Util;


namespace CMS.Business.FollowUp
{
	/// <summary>
	/// Base class for all client follow-up info objects.
	/// Follow-ups must have a user, due date and note.
	/// </summary>
    [Serializable]
    public class FollowUpInfoBase : InfoBase, IFollowUpInfo
	{
        /// <summary>
        /// Reminder sentinels: -1 means no reminder and 0 means an instant reminder. ClearFollowUp
        /// uses -1 directly.
        /// </summary>
        public static int NO_REMINDER = -1;
        public static int INSTANT_REMINDER = 0;
        #region Declarations

        protected int followUpInfoID = int.MinValue;
        protected int followUpUserID = UserInfo.EmptyUser.ID;
        protected DateTime followUpDueDate = DateTimeUtil.MIN_VALUE.Date.ToUniversalTime();
        protected string followUpNote = String.Empty;
        protected FollowUpType followUpType = FollowUpType.None;
        protected int followUpReminder = NO_REMINDER;

		#endregion


		#region Constructors

		public FollowUpInfoBase(int id, string name) : base(id, name)
		{
		}

		#endregion


		#region Properties

		public int FollowUpInfoID
		{
			// Returns base.ID, not the followUpInfoID field, so that field is never read here.
			get { return base.ID; }
		}

		public int FollowUpUserID
		{
			get { return followUpUserID; }
			set { followUpUserID = value; }
		}

		public DateTime FollowUpDueDate
		{
			get
			{
				return followUpDueDate;
			}
            set
            {
                // Due dates are always stored in UTC, so IsActive can compare ticks with UTC
                // bounds.
                followUpDueDate = DateTimeUtil.ToUtcDT(value);
            }
		}

		public string FollowUpNote
		{
			get { return followUpNote; }
			set { followUpNote = value; }
		}

		public FollowUpType FollowUp
		{
			get { return followUpType; }
			set { followUpType = value; }
		}

        public int FollowUpReminder
        {
            get { return followUpReminder; }
            set { followUpReminder = value; }
        }

		public override string ModelId
		{
			get { return String.Empty; /*not saved via object model */}
		}

		#endregion


		#region Methods

        /// <summary>
        /// Determines if this follow-up is not complete, "belongs" to the specified user and
        /// falls within the specified date range (inclusive). Dates must be in UTC format.
        /// A null UserInfo indicates all users.
        /// </summary>
        /// <param name="userInfo"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public bool IsActive(IUserInfo userInfo, DateTime start, DateTime end)
        {
            // The whole days from StartOfDay(start) to EndOfDay(end) are included. Completed
            // follow-ups never match, and a null user matches every user.
            return FollowUp != FollowUpType.Complete
                && (userInfo == null || FollowUpUserID == userInfo.ID)
                && FollowUpDueDate.Ticks >= DateTimeUtil.StartOfDay(start).Ticks
                && FollowUpDueDate.Ticks <= DateTimeUtil.EndOfDay(end).Ticks;
        }

		/// <summary>
		/// Copies the specified follow-up info into this one.
		/// </summary>
		/// <param name="followUpInfo"></param>
		public void CopyFollowUp(IFollowUpInfo followUpInfo)
		{
			if (followUpInfo != null)
			{
				this.FollowUp = followUpInfo.FollowUp;
				this.FollowUpDueDate = followUpInfo.FollowUpDueDate;
				this.FollowUpNote = followUpInfo.FollowUpNote;
				this.FollowUpUserID = followUpInfo.FollowUpUserID;
			    // The copied values pass through the same setters, so the due date is converted to
			    // UTC again.
			    FollowUpReminder = followUpInfo.FollowUpReminder;
			}
		}

		public void ClearFollowUp()
		{
			// Clearing marks the follow-up Complete rather than None, but leaves the due date
			// unchanged.
			this.FollowUp = FollowUpType.Complete;
			this.FollowUpNote = String.Empty;
			this.FollowUpUserID = -1;
            FollowUpReminder = -1;
		}

		#endregion
	}
}
