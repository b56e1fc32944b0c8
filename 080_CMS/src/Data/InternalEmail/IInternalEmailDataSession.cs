/*
 * Declares storage for internal email messages. Create, update and delete take the message by ref.
 * Lookups are scoped to a user id, folder listings are split into messages sent to a user and sent
 * by a user, and follow-ups can be searched within a date range. Read state is tracked per
 * message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CMS.Business.User;
using CMS.Business.InternalEmail;

namespace CMS.Data.InternalEmail
{
	public interface IInternalEmailDataSession
	{
		void Create( ref InternalEmailInfo info );
		void Delete( ref InternalEmailInfo info );
		void Update( ref InternalEmailInfo info );
		ArrayList FindAllUserEmails(IUserInfo userInfo);
		ArrayList FindByDocumentID(int documentID, int userId);
		ArrayList FindAll(int userId);
		ArrayList FindInternalEmailFollowUps(IUserInfo userInfo, DateTime start, DateTime end);
		/// <summary>
		/// The unreadOnly flag exists only on this received side; FindFolderContentsSentByUser has
		/// no such filter.
		/// </summary>
		ArrayList FindFolderContentsSentToUser(string folder, IUserInfo user, bool unreadOnly);
		ArrayList FindFolderContentsSentByUser(string folder, IUserInfo user);
		InternalEmailInfo FindByInternalEmailId(int internalEmailId, int userId);
		ArrayList FindAllForInfoId(int infoId, List<InternalMailFolder> folders, int userId);
		/// <summary>
		/// Takes only the message id, while GetUnreadCount below works per user.
		/// </summary>
		void MarkAsRead(int internalMailId);
		int GetUnreadCount(int userId);
	}//End of IInternalEmailDataSession
}//End of namespace
