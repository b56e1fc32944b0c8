// Stand-in for Add-in Express (AddinExpress.MSO), the framework through which Office hosts an add-in. Office
// is a host that is not here, so this is plain: no module is loaded (CurrentInstance stays null until a host
// sets one), and the buttons only hold what the add-in sets on them.
using Microsoft.Office.Interop.Excel;

namespace AddinExpress.MSO
{
    /// <summary>The add-in module that Office loads; ExcelApp is the Excel that hosts it.</summary>
    public class AddinModule
    {
        public static AddinModule CurrentInstance { get; protected set; }

        public Application ExcelApp { get; protected set; }
    }

    /// <summary>A button on an Office command bar (Office 2003 menus).</summary>
    public class ADXCommandBarButton
    {
        public string Caption { get; set; }

        public bool Enabled { get; set; }

        public bool Visible { get; set; }
    }

    /// <summary>A button on an Office ribbon (Office 2007 and later).</summary>
    public class ADXRibbonButton
    {
        public string Caption { get; set; }

        public bool Enabled { get; set; }

        public bool Visible { get; set; }
    }
}
