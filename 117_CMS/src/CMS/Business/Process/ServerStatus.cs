/*
 * Server lifecycle state, with explicit values from Starting at 0 to Shutdown at 2.
 */
namespace CMS.Business.Process
	{
	public enum ServerStatus
		{
		Starting	= 0,
		Normal		= 1,
		Shutdown	= 2
		}
	}
