/*
 * Declares storage for user-to-client relation records. Unlike the user-to-case version, Create
 * takes the relation by ref, so the caller's variable may be replaced.
 * FindClientDescriptorsForUserID returns a typed descriptor list instead of an ArrayList.
 */
using System.Collections;
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business.Relations;

namespace CMS.Data.Relations
{
	public interface IUserClientDataSession
	{
		void Create(ref UserClientRelationInfo relation);
		void Delete(UserClientRelationInfo relation);
		void DeleteByUserID(int userID);
		void DeleteByClientID(int clientID);
		bool Contains(UserClientRelationInfo relation);
		ArrayList FindByUserID(int userID);
		ArrayList FindByClientID(int clientID);
		List<IClientInfoDescriptor> FindClientDescriptorsForUserID(int userID);
	}//End of IUserClientDataSession
}//End of namespace
