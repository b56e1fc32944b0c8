// Stand-in for DevExpress: namespaces that the program's code imports but uses nothing from. Each holds
// one internal marker, so that the imports resolve.
namespace DevExpress.Utils.Extensions { internal static class NamespaceMarker { } }
namespace DevExpress.Utils.Internal { internal static class NamespaceMarker { } }
namespace DevExpress.Utils.ViewInfo { internal static class NamespaceMarker { } }
namespace DevExpress.Utils.ToolTip { internal static class NamespaceMarker { } }
namespace DevExpress.Data.Async { internal static class NamespaceMarker { } }
namespace DevExpress.Data.Details { internal static class NamespaceMarker { } }
namespace DevExpress.XtraEditors.SpellChecker { internal static class NamespaceMarker { } }
namespace DevExpress.XtraEditors.Filtering.Templates { internal static class NamespaceMarker { } }
namespace DevExpress.XtraSplashScreen { internal static class NamespaceMarker { } }
