// Stand-in for DevExpress (DevExpress.XtraPrinting.Control): the preview control. It shows the pages of its
// printing system one below the other, each as a white sheet with its lines of text.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;

namespace DevExpress.XtraPrinting.Control
{
    public class PrintControl : ScrollableControl
    {
        const int PageWidth = 595, PageHeight = 842, Gap = 10;
        readonly UserLookAndFeel lookAndFeel;
        PrintingSystemBase printingSystem;
        float zoom = 1f;

        public PrintControl()
        {
            lookAndFeel = new UserLookAndFeel(this);
            AutoScroll = true;
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
        /// <summary>
        /// AutoZoom, IsMetric and TooltipFont are stored but never read here, while DevExpress fits
        /// pages to the control when AutoZoom is on.
        /// </summary>
        public bool AutoZoom { get; set; }
        public bool IsMetric { get; set; }
        public Font TooltipFont { get; set; }

        public PrintingSystemBase PrintingSystem
        {
            get { return printingSystem; }
            set
            {
                if (printingSystem != null) printingSystem.DocumentChanged -= OnDocumentChanged;
                printingSystem = value;
                if (printingSystem != null) printingSystem.DocumentChanged += OnDocumentChanged;
                OnDocumentChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>Runs a preview command; zooming to the page width fits a page across the control.</summary>
        public void ExecCommand(PrintingSystemCommand command)
        {
            // Only ZoomToPageWidth has an effect in this stub, while DevExpress carries out any
            // printing-system command, such as printing or exporting.
            if (command == PrintingSystemCommand.ZoomToPageWidth && ClientSize.Width > 2 * Gap)
                zoom = (ClientSize.Width - 2 * Gap) / (float)PageWidth;
            OnDocumentChanged(this, EventArgs.Empty);
        }

        void OnDocumentChanged(object sender, EventArgs e)
        {
            int count = printingSystem == null ? 0 : printingSystem.Pages.Count;
            AutoScrollMinSize = new Size((int)(PageWidth * zoom) + 2 * Gap, (int)((PageHeight * zoom + Gap) * count) + Gap);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(SystemColors.AppWorkspace);
            if (printingSystem == null) return;
            e.Graphics.TranslateTransform(AutoScrollPosition.X + Gap, AutoScrollPosition.Y + Gap);
            e.Graphics.ScaleTransform(zoom, zoom);
            foreach (var page in printingSystem.Pages)
            {
                var sheet = new Rectangle(0, 0, PageWidth, PageHeight);
                e.Graphics.FillRectangle(Brushes.White, sheet);
                e.Graphics.DrawRectangle(Pens.Gray, sheet);
                sheet.Inflate(-36, -36);
                PrintingSystemBase.DrawPage(e.Graphics, page, sheet);
                e.Graphics.TranslateTransform(0, PageHeight + Gap / zoom);
            }
        }
    }
}
