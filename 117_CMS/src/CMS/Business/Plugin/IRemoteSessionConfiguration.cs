/*
 * Remoting settings: an object URI, a session name and a WellKnownObjectMode.
 */
using System.Runtime.Remoting;

namespace CMS.Business.Plugin
{
	public interface IRemoteSessionConfiguration
	{
		string ObjectUri { get; }

		string SessionName { get; }

		WellKnownObjectMode ActivationType { get; }
	}
}
