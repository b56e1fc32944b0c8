/*
 * Links users to clients. Relations can be added or removed one at a time, or cleared in bulk per
 * client or per user. They are listed from either side, and can be resolved to client descriptors
 * for a user id.
 */
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Business.Util;

namespace CMS.Business.Relations
{
	public interface IUserClientMgmtSession
	{
		bool Contains(UserClientRelationInfo relation);

		/// <summary>
		/// The ref parameter allows Create to hand back a different relation instance to the
		/// caller.
		/// </summary>
		bool Create(ref UserClientRelationInfo relation, IUserInfo userInfo);

		bool Delete(UserClientRelationInfo relation, IUserInfo userInfo);

		/// <summary>
		/// Takes a bare client id, whereas the user-side bulk delete takes a full IUserInfo.
		/// </summary>
		bool DeleteAllForClient(int clientId);

		bool DeleteAllForUser(IUserInfo user);

		UserClientRelationIterator GetAllForClient(int clientId);

		UserClientRelationIterator GetAllForUser(IUserInfo user);

		List<IClientInfoDescriptor> GetClientDescriptorsForUser(int userId);

		List<IClientInfoDescriptor> GetClientsForUser(int userId);
	}
}
