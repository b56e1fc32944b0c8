// Stand-in for DevExpress: bar, ribbon and docking namespaces that the program's code imports but uses nothing from.
// Each holds one internal marker, so that the imports resolve.
namespace DevExpress.XtraBars.Ribbon.ViewInfo { internal static class NamespaceMarker { } }
namespace DevExpress.XtraBars.ToolbarForm { internal static class NamespaceMarker { } }
namespace DevExpress.XtraBars.Localization { internal static class NamespaceMarker { } }
namespace DevExpress.XtraBars.Docking2010.Dialogs { internal static class NamespaceMarker { } }
namespace DevExpress.XtraBars.Docking2010.Dialogs.Buttons { internal static class NamespaceMarker { } }
namespace DevExpress.XtraBars.Docking2010.Views.Tabbed { internal static class NamespaceMarker { } }
