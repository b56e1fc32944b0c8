/*
 * Declares a public class WorkItemEntryService with no members.
 */
namespace LANBEREX.SmartClient.Accounting.Services
{
	public class WorkItemEntryService
	{
	}
}
