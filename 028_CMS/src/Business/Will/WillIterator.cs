/*
 * Passes an ArrayList of wills to IteratorBase so callers can walk it as a WillIterator.
 */
using System.Collections;
using CMS.Business.Util;

namespace CMS.Business.Will
{
	public class WillIterator : IteratorBase
	{
		public WillIterator(ArrayList objects) : base(objects)
		{
		} 
	}
}
