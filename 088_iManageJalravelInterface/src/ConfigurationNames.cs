/*
 * Holds the configuration key name used for iManage authentication settings.
 */
namespace iManage.Jalravel.Interface
{
	public class ConfigurationNames
	{
		public const string iManageAuthConfiguration = "iManageAuthConfiguration";
	}
}
