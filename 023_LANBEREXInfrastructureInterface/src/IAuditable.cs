/*
 * Contract for objects that produce their audit data as a string.
 */
namespace LANBEREX.Infrastructure.Interface
{
	public interface IAuditable
	{
		string GetAuditData();
	}
}
