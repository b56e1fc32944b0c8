// Stand-in for DevExpress (DevExpress.XtraPrinting.Control): the bar manager of a print preview. It gives the
// preview its main menu bar; the preview commands themselves are the print control's.
using DevExpress.XtraBars;

namespace DevExpress.XtraPrinting.Control
{
    public class PrintBarManager : BarManager
    {
        public BarAndDockingController Controller { get; set; }
        public bool AllowCustomization { get; set; }

        public void Initialize(PrintControl printControl)
        {
            MainMenu = new Bar { BarName = "Main Menu", Text = "Main Menu", DockStyle = BarDockStyle.Top };
            Bars.Add(MainMenu);
        }
    }
}
