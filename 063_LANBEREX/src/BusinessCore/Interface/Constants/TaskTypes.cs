using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.BusinessCore.Interface.Constants
{
	/// <summary>
	/// Constants used for natural keys for tasks.
	/// </summary>
	public enum TaskTypes
	{
		/// <summary>
		/// The numeric values act as natural keys, so existing numbers must not change.
		/// </summary>
		[EnumInfo("Task")]
		Task = 0,
		[EnumInfo("Appointment")]
		Appointment = 1,
	}
}
