/*
 * Holds Items with a separately set Total; neither is checked against the other.
 */
using System;
using System.Collections.Generic;

namespace CMS.Business.Util
{
	[Serializable]
	public class BatchCollection<T>
	{
		public int Total { get; set; }
		public ICollection<T> Items { get; set; }
	}
}
