/*
 * Follow-up flag on an info object: user, due date, note, reminder, and a colour or state from
 * FollowUpType.
 */
using System;
using CMS.Business.User;
using CMS.Business.Util;

namespace CMS.Business.FollowUp
{
	/// <summary>
	/// The values are set explicitly from 0 to 7, so reordering the members does not change stored
	/// numbers.
	/// </summary>
	public enum FollowUpType
	{
		Red = 0,
		Blue = 1,
		Yellow = 2,
		Green = 3,
		Orange = 4,
		Purple = 5,
		Complete = 6,
		None = 7
	}

	public interface IFollowUpInfo : IInfo
	{

        int FollowUpInfoID { get; }
		int FollowUpUserID { get; set; }
		DateTime FollowUpDueDate { get; set; }
		string FollowUpNote { get; set; }
		FollowUpType FollowUp { get; set; }
		int FollowUpReminder { get; set; }

        /// <summary>
        /// Checks the follow-up against a user and a start and end date window.
        /// </summary>
        bool IsActive(IUserInfo userInfo, DateTime start, DateTime end);
	}
}
