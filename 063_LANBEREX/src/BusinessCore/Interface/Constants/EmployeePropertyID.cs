namespace LANBEREX.BusinessCore.Interface.Constants
{
	/// <summary>
	/// PK's for employee properties
	/// </summary>
	public class EmployeePropertyID : PropertyID
	{
		/// <summary>
		/// Job Title property
		/// </summary>
		public const long JobTitle = 4000;
		/// <summary>
		/// This one is static rather than const, so callers read it at run time.
		/// </summary>
		public static long Department = 4001;
	}
}
