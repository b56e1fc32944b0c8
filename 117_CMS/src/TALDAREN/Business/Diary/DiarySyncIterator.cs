using System;
using System.Collections;
using TALDAREN.Business.Util;

namespace TALDAREN.Business.Diary
{
	/// <summary>
	/// Adds no behaviour; it only gives a distinct iterator type.
	/// </summary>
	[Serializable]
	public class DiarySyncIterator : IteratorBase
	{
		public DiarySyncIterator( ArrayList objects ) : base( objects )
		{}
	}
}
