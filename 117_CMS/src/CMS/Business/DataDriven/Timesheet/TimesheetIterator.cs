/*
 * Iterator over timesheet objects; it inherits all its behaviour from IteratorBase.
 */
using System.Collections;
using CMS.Business.Util;

namespace CMS.Business.DataDriven.Timesheet
{
	public class TimesheetIterator : IteratorBase
	{
		public TimesheetIterator( ArrayList objects ) : base( objects ) {}
	}
}
