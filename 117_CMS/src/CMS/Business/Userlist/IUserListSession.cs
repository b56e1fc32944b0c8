/*
 * Gets the entries of one user list, chosen by a list type string.
 */
using System.Collections.Generic;

namespace CMS.Business.Userlist
{
    public interface IUserListSession
    {
		List<IUserListEntry> GetUserListEntries(string listType);
	}
}
