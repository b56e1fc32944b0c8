/*
 * Processing states of an accounting event, numbered implicitly 0 to 3 in declaration order, so
 * reordering the members changes their values.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
	public enum AccountingEventStatus
	{
		[EnumInfo("Pending", "Event is waiting to be processed.")]
		Pending,
		[EnumInfo("Processing", "Event is currently being processed.")]
		Processing,
		[EnumInfo("Processed", "Event has been processed.")]
		Processed,
		[EnumInfo("Cancelled", "Event has been cancelled.")]
		Cancelled
	}
}
