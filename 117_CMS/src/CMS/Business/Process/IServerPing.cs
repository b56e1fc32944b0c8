/*
 * Ping that also returns the server's ServerStatus.
 */
namespace CMS.Business.Process
	{
	public interface IServerPing : IPing
		{
		ServerStatus PingServerStatus();
		}
	}
