/*
 * Error severity levels, ordered from Normal (0) to Critical (3).
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface.Constants
{
	public enum ErrorType
	{
		Normal,
		Warning,
		Error,
		Critical
	}
}
