// Stand-in for DevExpress (DevExpress.XtraPrintingLinks): prints a printable component (a grid) with a
// report header area that the code draws. The document holds the header's lines; the component's own
// content is a rendering that is not rebuilt.
using System.Drawing.Printing;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Control;

namespace DevExpress.XtraPrintingLinks
{
    public class PrintableComponentLink
    {
        public PrintingSystemBase PrintingSystemBase { get; set; }
        public IPrintable Component { get; set; }
        public bool Landscape { get; set; }
        public Margins Margins { get; set; }

        /// <summary>Raised while the document is created, to draw the report header.</summary>
        public event CreateAreaEventHandler CreateReportHeaderArea;

        /// <summary>Builds the document into the printing system (a new one where none is set).</summary>
        public void CreateDocument()
        {
            if (PrintingSystemBase == null) PrintingSystemBase = new PrintingSystem();
            var graph = new BrickGraphics();
            CreateReportHeaderArea?.Invoke(this, new CreateAreaEventArgs(graph));
            PrintingSystemBase.Landscape = Landscape;
            PrintingSystemBase.Pages.Clear();
            PrintingSystemBase.Pages.Add(new Page(graph.Lines));
        }

        public void ShowRibbonPreviewDialog(UserLookAndFeel lookAndFeel)
        {
            CreateDocument();
            using (var form = new XtraForm { Text = "Preview", Width = 800, Height = 600 })
            {
                form.Controls.Add(new PrintControl { Dock = System.Windows.Forms.DockStyle.Fill, PrintingSystem = PrintingSystemBase });
                form.ShowDialog();
            }
        }

        public void ExportToPdf(string path)
        {
            CreateDocument();
            PrintingSystemBase.ExportToPdf(path);
        }
    }
}
