namespace IxmeVex.Jalravel.Interface.Constants
{
	public class ConfigurationNames
	{
		public const string FilingConfig = "config://CMS.EvlaLin.UI.ConfigView/Filing";

		public const string IntegrationConfig = "IxmeVex.Jalravel.Server.IntegrationConfig";
	}
}
