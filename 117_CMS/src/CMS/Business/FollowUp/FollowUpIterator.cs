/*
 * Wraps an ArrayList in the base iterator type, adding no members of its own.
 */
using System.Collections;
using System.Xml.XPath;
using CMS.Business.User;
using CMS.Business.Util;

namespace CMS.Business.FollowUp
{
	public class FollowUpIterator : IteratorBase
	{
        public FollowUpIterator(ArrayList objects) : base(objects)
		{
		}
	}
}
