// Stand-in for DevExpress: reporting, printing, charting, scheduling and spell-checking namespaces that the
// program's code imports but uses nothing from. Each holds one internal marker, so that the imports resolve.
namespace DevExpress.Printing.BarCode { internal static class NamespaceMarker { } }
namespace DevExpress.XtraPrinting.BarCode.Native { internal static class NamespaceMarker { } }
namespace DevExpress.XtraPrinting.Design { internal static class NamespaceMarker { } }
namespace DevExpress.XtraPrinting.Preview { internal static class NamespaceMarker { } }
namespace DevExpress.XtraReports.Parameters { internal static class NamespaceMarker { } }
namespace DevExpress.XtraReports.UserDesigner { internal static class NamespaceMarker { } }
namespace DevExpress.XtraCharts.Native { internal static class NamespaceMarker { } }
namespace DevExpress.XtraScheduler.Native { internal static class NamespaceMarker { } }
namespace DevExpress.XtraScheduler.Drawing { internal static class NamespaceMarker { } }
namespace DevExpress.XtraScheduler.Commands { internal static class NamespaceMarker { } }
namespace DevExpress.XtraScheduler.Outlook { internal static class NamespaceMarker { } }
namespace DevExpress.XtraSpellChecker.AutoCorrection { internal static class NamespaceMarker { } }
namespace DevExpress.XtraRichEdit.Commands { internal static class NamespaceMarker { } }
namespace DevExpress.Xpo { internal static class NamespaceMarker { } }
