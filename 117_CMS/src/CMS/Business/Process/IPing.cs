/*
 * Liveness check that returns true or false.
 */
namespace CMS.Business.Process
	{
	public interface IPing
		{
		bool Ping();
		}
	}
