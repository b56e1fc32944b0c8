/*
 * Sets and removes follow-ups for a user, and lists those that fall between two dates.
 */
using System;
using CMS.Business.User;
using CMS.Business.Util;

namespace CMS.Business.FollowUp
	{
	public interface IFollowUpMgmtSession
		{
		bool				SetFollowUp(IFollowUpInfo followUpInfo, IUserInfo userInfo);
		bool				RemoveFollowUp(IFollowUpInfo followUpInfo, IUserInfo userInfo);
		FollowUpIterator	GetFollowUps(IUserInfo userInfo, DateTime start, DateTime end);

		}
	}
