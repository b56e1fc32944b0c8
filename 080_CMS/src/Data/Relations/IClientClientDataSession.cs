/*
 * Declares storage for parent-to-associate links between clients. Every write returns a bool, and
 * the two finders return ids from either side of the link.
 */
using System.Collections.Generic;

namespace CMS.Data.Relations
{
	public interface IClientClientDataSession
	{
		bool Create(int parentClientID, int clientID);
		bool Delete(int parentClientID, int clientID);
		bool DeleteWhereParent(int clientID);
		bool DeleteWhereAssociate(int clientID);
		List<int> FindAssociateIDsWhereParent(int clientID);
		List<int> FindParentIDsWhereAssociate(int clientID);
	}//End of IClientClientDataSession
}//End of namespace
