/*
 * Passes an ArrayList straight to IteratorBase and adds no behaviour of its own.
 */
using System.Collections;
using CMS.Business.Util;

namespace CMS.Business.Diary
{
	public class DiaryEntryIterator : IteratorBase
	{
		public DiaryEntryIterator( ArrayList objects) : base(objects)
		{
		}
	}
}
