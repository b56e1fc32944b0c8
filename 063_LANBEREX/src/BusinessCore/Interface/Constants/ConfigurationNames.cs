namespace LANBEREX.BusinessCore.Interface.Constants
{
	/// <summary>
	/// Constants to define the names of the configuration files.
	/// </summary>
	public class ConfigurationNames
	{
		/// <summary>
		/// Configuration file for the BusinessCore component.
		/// </summary>
		public const string BusinessCoreConfig = "LANBEREX.BusinessCore.Interface.Constants.ConfigurationNames.BusinessCoreConfig";
		/// <summary>
		/// Each constant is a lookup name for a configuration file. Renaming a value breaks the
		/// lookup for any configuration already stored under the old name.
		/// </summary>
		public const string SafeCustodyCoreConfig = "LANBEREX.BusinessCore.Interface.Constants.ConfigurationNames.SafeCustodyConfig";
		public const string EmailTemplateConfig = "LANBEREX.BusinessCore.Interface.Constants.ConfigurationNames.EmailTemplateConfig";
	}
}
