// Stand-in for DevExpress (DevExpress.XtraPrinting): the printing system, which is a rendering engine and
// is not rebuilt. A document is a list of pages of text lines (what a report's bands and cells print);
// it is shown by the PrintControl, printed through a WinForms PrintDocument and exported as a plain PDF
// of those lines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;

namespace DevExpress.XtraPrinting
{
    [Flags]
    public enum BorderSide { None = 0, Left = 1, Top = 2, Right = 4, Bottom = 8, All = 15 }

    public enum BorderDashStyle { Solid, Double }

    public enum TextAlignment
    {
        TopLeft = 1, TopCenter = 2, TopRight = 4, MiddleLeft = 16, MiddleCenter = 32, MiddleRight = 64,
        BottomLeft = 256, BottomCenter = 512, BottomRight = 1024, TopJustify = 2048
    }

    /// <summary>What a page-info control prints.</summary>
    public enum PageInfo { None, Number, NumberOfTotal, DateTime }

    public enum CommandVisibility { None, All }

    public enum PrintingSystemCommand
    {
        DocumentMap, Find, Scale, ViewWholePage, Watermark, PageSetup, MultiplePages, ZoomOut, ZoomIn, ZoomToPageWidth
    }

    public struct PaddingInfo
    {
        public PaddingInfo(int left, int right, int top, int bottom, float dpi) : this()
        {
            Left = left; Right = right; Top = top; Bottom = bottom; Dpi = dpi;
        }

        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
        public float Dpi { get; set; }
    }

    /// <summary>Implemented by the components (grids) that a link prints.</summary>
    public interface IPrintable { }

    /// <summary>One page of a document: the lines of text printed on it.</summary>
    public class Page
    {
        readonly List<string> lines = new List<string>();

        internal Page() { }
        internal Page(IEnumerable<string> lines) { this.lines.AddRange(lines); }

        /// <summary>The text printed on the page, one entry a line.</summary>
        public IList<string> Lines { get { return lines; } }
    }

    public class PageList : IEnumerable<Page>
    {
        readonly List<Page> pages = new List<Page>();
        internal event EventHandler Changed;

        public int Count { get { return pages.Count; } }
        public Page this[int index] { get { return pages[index]; } }

        public void Add(Page page) { pages.Add(page); OnChanged(); }
        /// <summary>Appends the pages of another document (copies, so the other document keeps its own).</summary>
        public void AddRange(IEnumerable<Page> range)
        {
            foreach (var page in new List<Page>(range)) pages.Add(new Page(page.Lines));
            OnChanged();
        }
        public void Clear() { pages.Clear(); OnChanged(); }
        public IEnumerator<Page> GetEnumerator() { return pages.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }
    }

    public class Document
    {
        /// <summary>How many pages fit across the preview's width (kept).</summary>
        public int AutoFitToPagesWidth { get; set; }
    }

    public class PrintDocumentEventArgs : EventArgs
    {
        public PrintDocumentEventArgs(PrintDocument printDocument) { PrintDocument = printDocument; }
        public PrintDocument PrintDocument { get; private set; }
    }

    public delegate void PrintDocumentEventHandler(object sender, PrintDocumentEventArgs e);

    public class PrintingSystemBase : Component
    {
        readonly PageList pages = new PageList();
        readonly Document document;
        readonly Dictionary<PrintingSystemCommand, CommandVisibility> visibility = new Dictionary<PrintingSystemCommand, CommandVisibility>();

        /// <summary>Raised with the PrintDocument before it prints, so its printer settings can be set.</summary>
        public event PrintDocumentEventHandler StartPrint;
        internal event EventHandler DocumentChanged;

        public PrintingSystemBase()
        {
            document = new Document();
            pages.Changed += (s, e) => DocumentChanged?.Invoke(this, EventArgs.Empty);
        }

        public PageList Pages { get { return pages; } }
        public Document Document { get { return document; } }
        public bool ContinuousPageNumbering { get; set; }
        public bool Landscape { get; set; }

        public void BeginInit() { }
        public void EndInit() { }

        public void SetCommandVisibility(PrintingSystemCommand command, CommandVisibility visibility) { this.visibility[command] = visibility; }
        public CommandVisibility GetCommandVisibility(PrintingSystemCommand command)
        {
            CommandVisibility value;
            return visibility.TryGetValue(command, out value) ? value : CommandVisibility.All;
        }

        public void ExportToPdf(string path) { using (var stream = File.Create(path)) ExportToPdf(stream); }
        public void ExportToPdf(Stream stream) { PlainPdf.Write(stream, pages, Landscape); }

        /// <summary>Prints the pages' lines on the named printer (the default one when empty).</summary>
        internal void Print(string printerName)
        {
            using (var printDocument = new PrintDocument())
            {
                if (!string.IsNullOrEmpty(printerName)) printDocument.PrinterSettings.PrinterName = printerName;
                printDocument.DefaultPageSettings.Landscape = Landscape;
                int index = 0;
                printDocument.BeginPrint += (s, e) => index = 0;
                printDocument.PrintPage += (s, e) =>
                {
                    if (index < pages.Count) DrawPage(e.Graphics, pages[index++], e.MarginBounds);
                    e.HasMorePages = index < pages.Count;
                };
                StartPrint?.Invoke(this, new PrintDocumentEventArgs(printDocument));
                printDocument.Print();
            }
        }

        internal static void DrawPage(Graphics graphics, Page page, Rectangle bounds)
        {
            using (var font = new Font(FontFamily.GenericSansSerif, 8f))
            {
                float y = bounds.Top;
                foreach (var line in page.Lines)
                {
                    graphics.DrawString(line, font, Brushes.Black, bounds.Left, y);
                    y += font.GetHeight(graphics) + 2;
                }
            }
        }
    }

    public class PrintingSystem : PrintingSystemBase { }

    public class ExportOptions
    {
        public EmailOptions Email { get; } = new EmailOptions();
    }

    public class EmailOptions
    {
        public string RecipientAddress { get; set; }
    }

    public class PdfExportOptions
    {
        public bool Compressed { get; set; }
    }

    public class BrickStringFormat
    {
        public BrickStringFormat(StringAlignment alignment) { Alignment = alignment; }
        public StringAlignment Alignment { get; private set; }
    }

    /// <summary>Collects what a link's area handlers draw, as lines of text.</summary>
    public class BrickGraphics
    {
        internal readonly List<string> Lines = new List<string>();

        public BrickStringFormat StringFormat { get; set; }
        public Font Font { get; set; }
        public SizeF ClientPageSize { get; internal set; } = new SizeF(700, 1000);

        public void DrawString(string text, Color foreColor, RectangleF rect, BorderSide sides)
        {
            Lines.AddRange((text ?? string.Empty).Replace("\r", string.Empty).Split('\n'));
        }
    }

    public class CreateAreaEventArgs : EventArgs
    {
        internal CreateAreaEventArgs(BrickGraphics graph) { Graph = graph; }
        public BrickGraphics Graph { get; private set; }
    }

    public delegate void CreateAreaEventHandler(object sender, CreateAreaEventArgs e);
}
