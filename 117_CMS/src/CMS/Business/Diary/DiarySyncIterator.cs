/*
 * Serializable iterator over diary sync records, all behaviour coming from IteratorBase.
 */
using System;
using System.Collections;
using CMS.Business.Util;

namespace CMS.Business.Diary
{
	[Serializable]
	public class DiarySyncIterator : IteratorBase
	{
		public DiarySyncIterator( ArrayList objects ) : base( objects )
		{}
	}
}
