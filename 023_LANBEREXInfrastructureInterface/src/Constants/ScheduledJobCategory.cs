namespace LANBEREX.Infrastructure.Interface.Constants
{
	/// <summary>
	/// Groups scheduled jobs by their origin.
	/// </summary>
	public enum ScheduledJobCategory
	{
		Infrastructure,
		User,
		AutoBillingSchedule,
		// 107's purchase screen schedules its purchases and credit notes so
		Accounting
	}
}
