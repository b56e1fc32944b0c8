using CMS.Business.Util;
using System.Collections;

namespace CMS.Business.Case
{
	/// <summary>
	/// An iterator that provides access to CaseHistoryInfo objects.
	/// </summary>
	public class CaseHistoryIterator : IteratorBase
	{
		/// <summary>
		/// Returns an iterator that iterates over Case History objects.
		/// </summary>
		/// <param name="objects">Objects to manage.</param>
		public CaseHistoryIterator(ArrayList objects) : base(objects)
		{
		}
	}
}
