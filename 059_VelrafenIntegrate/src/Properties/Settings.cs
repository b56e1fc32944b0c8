using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Velrafen.Integrate.Properties
{
	[GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0"), CompilerGenerated]
	public sealed class Settings : ApplicationSettingsBase
	{
		private static Settings defaultInstance = (Settings)SettingsBase.Synchronized(new Settings());
		public static Settings Default
		{
			get
			{
				return Settings.defaultInstance;
			}
		}
		[ApplicationScopedSetting, DefaultSettingValue("QUABEMEX32"), DebuggerNonUserCode]
		public string QUABEMEXAppName
		{
			get
			{
				return (string)this["QUABEMEXAppName"];
			}
		}
		[ApplicationScopedSetting, DefaultSettingValue("FormXInet"), DebuggerNonUserCode]
		public string FormXAppName
		{
			get
			{
				return (string)this["FormXAppName"];
			}
		}
		[UserScopedSetting, DefaultSettingValue("(local)"), DebuggerNonUserCode]
		public string SQLServerName
		{
			get
			{
				return (string)this["SQLServerName"];
			}
			set
			{
				this["SQLServerName"] = value;
			}
		}
	}
}
