// Stand-in for DevExpress: namespaces of the grid, tree list, layout and pivot families that the
// program's code imports but uses nothing from. Each holds one internal marker, so that the imports resolve.
namespace DevExpress.XtraGrid.Blending { internal static class NamespaceMarker { } }
namespace DevExpress.XtraGrid.Columns.Serializing { internal static class NamespaceMarker { } }
namespace DevExpress.XtraGrid.Drawing { internal static class NamespaceMarker { } }
namespace DevExpress.XtraGrid.Editors { internal static class NamespaceMarker { } }
namespace DevExpress.XtraGrid.Print { internal static class NamespaceMarker { } }
namespace DevExpress.XtraGrid.Repository { internal static class NamespaceMarker { } }
namespace DevExpress.XtraGrid.Scrolling { internal static class NamespaceMarker { } }
namespace DevExpress.XtraGrid.Utils { internal static class NamespaceMarker { } }
namespace DevExpress.XtraGrid.Views.Grid.EditForm.Helpers { internal static class NamespaceMarker { } }
namespace DevExpress.XtraGrid.Views.Layout.ViewInfo { internal static class NamespaceMarker { } }
namespace DevExpress.XtraGrid.Views.Printing { internal static class NamespaceMarker { } }
namespace DevExpress.XtraTreeList.Nodes.Operations { internal static class NamespaceMarker { } }
namespace DevExpress.XtraTreeList.Change { internal static class NamespaceMarker { } }
namespace DevExpress.XtraLayout.Customization { internal static class NamespaceMarker { } }
namespace DevExpress.XtraDataLayout { internal static class NamespaceMarker { } }
namespace DevExpress.XtraPivotGrid { internal static class NamespaceMarker { } }
