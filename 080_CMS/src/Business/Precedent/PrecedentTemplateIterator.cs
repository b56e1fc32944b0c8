/*
 * Wraps a list of precedent templates in the shared IteratorBase iteration.
 */
using System.Collections;
using CMS.Business.Util;

namespace CMS.Business.Precedent
{
	public class PrecedentTemplateIterator : IteratorBase
	{
		public PrecedentTemplateIterator(ArrayList precedentTemplates) : base(precedentTemplates)
		{
		}
	}

}
