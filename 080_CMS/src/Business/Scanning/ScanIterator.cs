/*
 * Passes an ArrayList of scans to IteratorBase and adds no behaviour.
 */
using System.Collections;

using CMS.Business.Util;

namespace CMS.Business.Scanning
{
	public class ScanIterator : IteratorBase
	{
		public ScanIterator(ArrayList objects) : base(objects)
		{
		}
	}
}
