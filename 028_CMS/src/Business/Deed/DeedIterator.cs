/*
 * Wraps a list of deed objects in the shared IteratorBase traversal.
 */
#region Using directives

using System.Collections;

using CMS.Business.Util;

#endregion

namespace CMS.Business.Deed
{
	public class DeedIterator : IteratorBase
	{

		public DeedIterator( ArrayList objects ) : base( objects )
		{
		}
	}
}
