// Stand-in for DevExpress (DevExpress.XtraReports.Configuration): report settings the program sets at start
// (kept; layouts loaded here are plain XML, so no restriction applies to them).
namespace DevExpress.XtraReports.UI
{
    public enum RestrictionLevel { Disabled, ExtensionsAndReferences, All }
}

namespace DevExpress.XtraReports.Configuration
{
    public class Settings
    {
        static readonly Settings defaultSettings = new Settings();

        public static Settings Default { get { return defaultSettings; } }
        public UserDesignerOptions UserDesignerOptions { get; } = new UserDesignerOptions();
    }

    public class UserDesignerOptions
    {
        public UI.RestrictionLevel ReportLoadingRestrictionLevel { get; set; }
    }
}
