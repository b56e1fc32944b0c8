using System.Collections;
using CMS.Business.Util;

namespace CMS.Business.User
{
	/// <summary>
	/// Iterates over a collection of user roles
	/// </summary>
	public class UserRoleIterator : IteratorBase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="objects"></param>
		public UserRoleIterator (ArrayList objects) : base (objects) {}   
	}
}
