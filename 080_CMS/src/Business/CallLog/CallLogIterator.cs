using CMS.Business.Util;
using System.Collections;

namespace CMS.Business.CallLog
{
	/// <summary>
	/// An iterator that provides access to CallLogInfo objects.
	/// </summary>
	public class CallLogIterator : IteratorBase
	{
		/// <summary>
		///  Constructor.
		/// </summary>
		public CallLogIterator(ArrayList objects) : base(objects)
		{
		}
	}
}
