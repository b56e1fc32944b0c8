/*
 * Three processing outcomes with fixed integer values 0, 1 and 2.
 */
namespace LANBEREX.SmartClient.Accounting.Views
{
	public enum ProcessingStatus
	{
		Unprocessed = 0,
		Processed = 1,
		Failed = 2
	}
}
