// The smart-client library's settings (the application server's address, its service identity, the WCF
// timeouts); not shipped, written from their callers. The server address points at this machine.
namespace LANBEREX.SmartClient.Infrastructure.Library.Properties {

    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.7.0.0")]
    public sealed class Settings : global::System.Configuration.ApplicationSettingsBase {

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("net.tcp://localhost:8001/")]
        public string ServiceEndPoint {
            get {
                return ((string)(this["ServiceEndPoint"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("host/localhost")]
        public string ServiceSpnName {
            get {
                return ((string)(this["ServiceSpnName"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3")]
        public int EndpointNotFoundRetries {
            get {
                return ((int)(this["EndpointNotFoundRetries"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("00:01:00")]
        public global::System.TimeSpan OperationTimeout {
            get {
                return ((global::System.TimeSpan)(this["OperationTimeout"]));
            }
        }
    }
}
