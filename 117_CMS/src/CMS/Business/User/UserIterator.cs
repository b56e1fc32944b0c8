using System.Collections;
using CMS.Business.Util;

namespace CMS.Business.User
{
	/// <summary>
	/// Iterates over a collection of users
	/// </summary>
	public class UserIterator : IteratorBase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="objects"></param>
		public UserIterator (ArrayList objects) : base (objects) {}
	}
}
