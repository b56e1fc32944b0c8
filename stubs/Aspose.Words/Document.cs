// Stand-in for Aspose.Words (a paid library, not used here): a document, read from and written to
// .docx by NPOI (paragraphs, runs with their character formatting, tables, page breaks, headers
// and footers, pictures, custom document properties), and from plain text and HTML text.
// Converting to other formats (PDF, .doc, MHTML, images) and laying out pages are engines that are
// not rebuilt: .doc is written as .docx content, HTML and MHTML as the text in paragraphs, PDF as
// blank pages, one a page break. Reading a binary Word file's body is one too: a .doc is read with
// an empty body, and its custom properties (its OLE2 property set) are read and written back into
// the file through NPOI.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Aspose.Words.Drawing;
using Aspose.Words.Lists;
using Aspose.Words.Saving;
using Aspose.Words.Tables;
using NPOI.HPSF;
using NPOI.POIFS.FileSystem;
using NPOI.XWPF.UserModel;
using XAlignment = NPOI.XWPF.UserModel.ParagraphAlignment;
using XBreak = NPOI.XWPF.UserModel.BreakType;
using XHeaderFooter = NPOI.WP.UserModel.HeaderFooterType;

namespace Aspose.Words
{
    public enum SaveFormat { Unknown, Doc, Dot, Docx, Docm, Dotx, Rtf, Text, Html, Mhtml, Pdf, Xps, Tiff, Png, Jpeg, Emf }

    public enum LoadFormat { Auto, Doc, Docx, Rtf, Html, Mhtml, Text }

    public enum ImportFormatMode { UseDestinationStyles, KeepSourceFormatting, KeepDifferentStyles }

    public class LoadOptions
    {
        public LoadOptions() { }
        public LoadOptions(LoadFormat loadFormat, string password, string baseUri) { LoadFormat = loadFormat; Password = password; BaseUri = baseUri; }
        public LoadFormat LoadFormat { get; set; }
        public string Password { get; set; }
        public string BaseUri { get; set; }
    }

    public class UnsupportedFileFormatException : Exception
    {
        public UnsupportedFileFormatException(string message) : base(message) { }
    }

    public class FileCorruptedException : Exception
    {
        public FileCorruptedException(string message, Exception inner) : base(message, inner) { }
    }

    public abstract class DocumentBase : CompositeNode
    {
        protected DocumentBase() : base(null) { }

        public StyleCollection Styles { get; private set; } = new StyleCollection();

        public ListCollection Lists { get; private set; } = new ListCollection();

        public Node ImportNode(Node srcNode, bool isImportChildren) { return ImportNode(srcNode, isImportChildren, ImportFormatMode.UseDestinationStyles); }

        /// <summary>
        /// The importFormatMode argument is not used here, so every mode copies the nodes the same
        /// way; Aspose.Words uses it to choose how the source's styles and lists are mapped into
        /// the destination.
        /// </summary>
        public Node ImportNode(Node srcNode, bool isImportChildren, ImportFormatMode importFormatMode)
        {
            var copy = srcNode.Clone(isImportChildren);
            foreach (var node in copy.SelfAndDescendants()) node.Document = this;
            return copy;
        }

        internal void CopyStyles(DocumentBase template) { Styles.Merge(template.Styles); }
    }

    public partial class Document : DocumentBase
    {
        public Document()
        {
            Document = this;
            var section = new Section(this);
            AppendChild(section);
            section.EnsureMinimum();
        }

        public Document(string fileName) : this(fileName, new LoadOptions()) { }

        public Document(string fileName, LoadOptions loadOptions)
        {
            Document = this;
            OriginalFileName = fileName;
            using (var stream = File.OpenRead(fileName))
                Load(stream, loadOptions.LoadFormat == LoadFormat.Auto ? FormatOf(fileName, stream) : loadOptions.LoadFormat);
        }

        public Document(Stream stream) : this(stream, new LoadOptions()) { }

        public Document(Stream stream, LoadOptions loadOptions)
        {
            Document = this;
            Load(stream, loadOptions.LoadFormat == LoadFormat.Auto ? FormatOf(null, stream) : loadOptions.LoadFormat);
        }

        public override NodeType NodeType { get { return NodeType.Document; } }

        public string OriginalFileName { get; }

        public SectionCollection Sections { get { return new SectionCollection(this); } }

        public Section FirstSection { get { return Children.OfType<Section>().FirstOrDefault(); } }

        public Section LastSection { get { return Children.OfType<Section>().LastOrDefault(); } }

        public Properties.BuiltInDocumentProperties BuiltInDocumentProperties { get; } = new Properties.BuiltInDocumentProperties();

        /// <summary>Pages as far as they can be told without a layout engine: one, and one more at each page or section break.</summary>
        public int PageCount
        {
            get
            {
                int pages = 1;
                foreach (var section in Sections.OfType<Section>().Skip(1))
                    if (section.PageSetup.SectionStart != SectionStart.Continuous) pages++;
                foreach (var node in SelfAndDescendants())
                {
                    if (node is Run run && run.Text != null) pages += run.Text.Count(c => c == '\f');
                    if (node is Paragraph paragraph && paragraph.ParagraphFormat.PageBreakBefore) pages++;
                }
                return pages;
            }
        }

        /// <summary>Layout is rendering, which is not rebuilt; PageCount is counted on demand.</summary>
        public void UpdatePageLayout() { }

        /// <summary>Field results stay as they were read or written.</summary>
        public void UpdateFields() { }

        public void CopyStylesFromTemplate(Document template) { CopyStyles(template); }

        public void CopyStylesFromTemplate(string template) { CopyStyles(new Document(template)); }

        public void AppendDocument(Document srcDoc, ImportFormatMode importFormatMode)
        {
            foreach (Section section in srcDoc.Sections)
                AppendChild(ImportNode(section, true, importFormatMode));
        }

        /// <summary>
        /// Does nothing in this stub; Aspose.Words removes all macros from the document.
        /// </summary>
        public void RemoveMacros() { }

        /// <summary>
        /// Does nothing in this stub; Aspose.Words accepts every tracked revision, leaving the
        /// document with none.
        /// </summary>
        public void AcceptAllRevisions() { }

        /// <summary>Marking another document's differences as revisions is an engine that is not rebuilt: this document keeps its content, with no revisions.</summary>
        public void Compare(Document document, string author, DateTime dateTime) { }

        public new Document Clone() { return (Document)Clone(true); }

        internal override void CloneParts(Node source, bool isCloneChildren)
        {
            base.CloneParts(source, isCloneChildren);
            Document = this;
            foreach (var node in SelfAndDescendants()) node.Document = this;
        }

        public override VisitorAction Accept(DocumentVisitor visitor)
        {
            return Visit(visitor, visitor.VisitDocumentStart(this), () => visitor.VisitDocumentEnd(this));
        }

        private static LoadFormat FormatOf(string fileName, Stream stream)
        {
            var header = new byte[8];
            int read = stream.Read(header, 0, header.Length);
            stream.Position = 0;
            if (read >= 2 && header[0] == 'P' && header[1] == 'K') return LoadFormat.Docx;
            if (read >= 4 && header[0] == 0xD0 && header[1] == 0xCF && header[2] == 0x11 && header[3] == 0xE0) return LoadFormat.Doc;
            if (read >= 5 && Encoding.ASCII.GetString(header, 0, 5) == "{\\rtf") return LoadFormat.Rtf;
            var ext = fileName == null ? string.Empty : Path.GetExtension(fileName).ToLowerInvariant();
            if (ext == ".htm" || ext == ".html") return LoadFormat.Html;
            if (ext == ".mht" || ext == ".mhtml") return LoadFormat.Mhtml;
            return LoadFormat.Text;
        }

        private void Load(Stream stream, LoadFormat format)
        {
            switch (format)
            {
                case LoadFormat.Docx:
                    XWPFDocument source;
                    try { source = new XWPFDocument(stream); }
                    catch (Exception e) { throw new FileCorruptedException("The document appears to be corrupted and cannot be loaded.", e); }
                    DocxReader.Read(source, this);
                    break;
                case LoadFormat.Html:
                case LoadFormat.Mhtml:
                case LoadFormat.Text:
                    var text = new StreamReader(stream, Encoding.UTF8, true).ReadToEnd();
                    var section = new Section(this);
                    AppendChild(section);
                    section.AppendChild(new Body(this));
                    foreach (var line in format == LoadFormat.Text ? text.Replace("\r\n", "\n").Split('\n') : HtmlText.Paragraphs(text))
                        section.Body.AppendParagraph(line);
                    section.EnsureMinimum();
                    break;
                case LoadFormat.Doc:
                    // Reading the binary Word body is an engine that is not rebuilt: the file is kept as it
                    // is and only its custom properties, the OLE2 property set that NPOI reads, are read.
                    var binary = new MemoryStream();
                    stream.CopyTo(binary);
                    binaryWord = binary.ToArray();
                    var custom = new HPSFPropertiesOnlyDocument(new POIFSFileSystem(new MemoryStream(binaryWord))).DocumentSummaryInformation?.CustomProperties;
                    if (custom != null)
                        foreach (string name in custom.NameSet())
                            CustomDocumentProperties.Add(name, custom[name]);
                    var empty = new Section(this);
                    AppendChild(empty);
                    empty.EnsureMinimum();
                    break;
                default:
                    // Reading the RTF format is an engine that is not rebuilt.
                    throw new UnsupportedFileFormatException("Unsupported file format: " + format);
            }
        }

        /// <summary>The binary Word file as it was read: saved again as .doc or .dot with its custom properties.</summary>
        private byte[] binaryWord;

        private void SaveBinaryWord(Stream stream)
        {
            var file = new HPSFPropertiesOnlyDocument(new POIFSFileSystem(new MemoryStream(binaryWord)));
            var summary = file.DocumentSummaryInformation ?? PropertySetFactory.CreateDocumentSummaryInformation();
            var custom = new NPOI.HPSF.CustomProperties();
            foreach (var property in CustomDocumentProperties.All)
            {
                if (property.Value is bool) custom.Put(property.Key, (bool)property.Value);
                else if (property.Value is int) custom.Put(property.Key, (int)property.Value);
                else if (property.Value is DateTime) custom.Put(property.Key, (DateTime)property.Value);
                else custom.Put(property.Key, Convert.ToString(property.Value, System.Globalization.CultureInfo.InvariantCulture));
            }
            summary.CustomProperties = custom;
            file.DocumentSummaryInformation = summary;
            file.Write(stream);
        }

        public void Save(string fileName) { Save(fileName, SaveFormatOf(fileName)); }

        public void Save(string fileName, SaveFormat saveFormat)
        {
            using (var stream = File.Create(fileName))
                Save(stream, saveFormat);
        }

        public void Save(string fileName, SaveOptions saveOptions)
        {
            using (var stream = File.Create(fileName))
                Save(stream, saveOptions);
        }

        public void Save(Stream stream, SaveFormat saveFormat) { Save(stream, SaveOptions.CreateSaveOptions(saveFormat)); }

        public void Save(Stream stream, SaveOptions saveOptions)
        {
            switch (saveOptions.SaveFormat)
            {
                case SaveFormat.Text:
                    var writer = new StreamWriter(stream, new UTF8Encoding(false));
                    writer.Write(GetText().Replace("\r", "\r\n").Replace("\a", "\t").Replace("\f", string.Empty));
                    writer.Flush();
                    break;
                case SaveFormat.Html:
                case SaveFormat.Mhtml:
                    var html = new StreamWriter(stream, new UTF8Encoding(false));
                    html.Write(HtmlText.FromDocument(this));
                    html.Flush();
                    break;
                case SaveFormat.Pdf:
                case SaveFormat.Xps:
                    BlankPdf(stream, saveOptions as PdfSaveOptions);
                    break;
                case SaveFormat.Tiff:
                case SaveFormat.Png:
                case SaveFormat.Jpeg:
                case SaveFormat.Emf:
                    // Image formats give one blank white page of 794 by 1123 pixels, whatever the
                    // ImageSaveOptions ask, and TIFF and EMF are written as PNG data; Aspose.Words
                    // renders the document's pages in the format asked for.
                    using (var bitmap = new System.Drawing.Bitmap(794, 1123))
                    using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
                    {
                        graphics.Clear(System.Drawing.Color.White);
                        bitmap.Save(stream, saveOptions.SaveFormat == SaveFormat.Jpeg ? System.Drawing.Imaging.ImageFormat.Jpeg : System.Drawing.Imaging.ImageFormat.Png);
                    }
                    break;
                case SaveFormat.Doc:
                case SaveFormat.Dot:
                    // Once a .doc has been read, saving as .doc or .dot writes back that file's
                    // own bytes with only the custom properties replaced, so content added to the
                    // tree is not saved; Aspose.Words writes the current tree in the binary
                    // format.
                    if (binaryWord != null) SaveBinaryWord(stream);
                    else DocxWriter.Write(this).Write(stream);
                    break;
                default:
                    // Every format not handled above, RTF, Docm and Dotx among them, is written as
                    // the same plain .docx package; Aspose.Words writes RTF as RTF and keeps the
                    // macro-enabled and template kinds.
                    DocxWriter.Write(this).Write(stream);
                    break;
            }
        }

        /// <summary>Rendering is not rebuilt: a PDF of blank pages of the first section's size, one for each page counted.</summary>
        private void BlankPdf(Stream stream, PdfSaveOptions options)
        {
            var pdf = new PdfSharp.Pdf.PdfDocument();
            int first = options?.PageIndex ?? 0;
            int count = Math.Max(1, Math.Min(options?.PageCount > 0 ? options.PageCount : int.MaxValue, PageCount - first));
            var setup = FirstSection?.PageSetup ?? new PageSetup();
            for (int i = 0; i < count; i++)
            {
                var page = pdf.AddPage();
                page.Width = PdfSharp.Drawing.XUnit.FromPoint(setup.PageWidth);
                page.Height = PdfSharp.Drawing.XUnit.FromPoint(setup.PageHeight);
            }
            pdf.Save(stream, false);
        }

        private static SaveFormat SaveFormatOf(string fileName)
        {
            switch (Path.GetExtension(fileName).ToLowerInvariant())
            {
                case ".doc": return SaveFormat.Doc;
                case ".dot": return SaveFormat.Dot;
                case ".txt": return SaveFormat.Text;
                case ".htm":
                case ".html": return SaveFormat.Html;
                case ".mht":
                case ".mhtml": return SaveFormat.Mhtml;
                case ".pdf": return SaveFormat.Pdf;
                case ".rtf": return SaveFormat.Rtf;
                case ".tif":
                case ".tiff": return SaveFormat.Tiff;
                case ".png": return SaveFormat.Png;
                // Extensions not listed, such as .docm, .dotx, .jpg, .jpeg and .xps, fall back to
                // Docx here; Aspose.Words picks the matching format for them.
                default: return SaveFormat.Docx;
            }
        }
    }

    /// <summary>Paragraph text of HTML, and HTML of a document's paragraphs.</summary>
    internal static class HtmlText
    {
        public static IEnumerable<string> Paragraphs(string html)
        {
            var body = Regex.Replace(html, "<(script|style|head)[^>]*>.*?</\\1>", string.Empty, RegexOptions.Singleline | RegexOptions.IgnoreCase);
            body = Regex.Replace(body, "\\s+", " ");
            body = Regex.Replace(body, "<(br|/p|/div|/tr|/h[1-6]|/li)[^>]*>", "\n", RegexOptions.IgnoreCase);
            body = Regex.Replace(body, "<[^>]*>", string.Empty);
            return WebUtility.HtmlDecode(body).Split('\n').Select(l => l.Trim());
        }

        public static string FromDocument(Document document)
        {
            var html = new StringBuilder("<html><head><meta charset=\"utf-8\"></head><body>\n");
            foreach (var paragraph in document.GetChildNodes(NodeType.Paragraph, true).OfType<Paragraph>())
                if (!(paragraph.ParentNode is HeaderFooter))
                    html.Append("<p>").Append(WebUtility.HtmlEncode(paragraph.GetText().TrimEnd('\r', '\a', '\f'))).Append("</p>\n");
            return html.Append("</body></html>").ToString();
        }
    }

    /// <summary>Builds the tree from a .docx that NPOI has read.</summary>
    internal static class DocxReader
    {
        public static void Read(XWPFDocument source, Document target)
        {
            // All body elements go into this one section, which takes the page size of the
            // document's final section properties; Aspose.Words keeps each section of the .docx
            // with its own page setup and headers and footers.
            var section = new Section(target);
            target.AppendChild(section);
            var body = new Body(target);
            section.AppendChild(body);
            ReadElements(source.BodyElements, body, target);
            section.EnsureMinimum();
            var policy = source.GetHeaderFooterPolicy();
            if (policy != null)
            {
                AddStory(section, HeaderFooterType.HeaderPrimary, policy.GetDefaultHeader()?.BodyElements, target);
                AddStory(section, HeaderFooterType.HeaderFirst, policy.GetFirstPageHeader()?.BodyElements, target);
                AddStory(section, HeaderFooterType.HeaderEven, policy.GetEvenPageHeader()?.BodyElements, target);
                AddStory(section, HeaderFooterType.FooterPrimary, policy.GetDefaultFooter()?.BodyElements, target);
                AddStory(section, HeaderFooterType.FooterFirst, policy.GetFirstPageFooter()?.BodyElements, target);
                AddStory(section, HeaderFooterType.FooterEven, policy.GetEvenPageFooter()?.BodyElements, target);
                section.PageSetup.DifferentFirstPageHeaderFooter = policy.GetFirstPageHeader() != null || policy.GetFirstPageFooter() != null;
            }
            var custom = source.GetProperties().CustomProperties.GetUnderlyingProperties();
            if (custom != null)
                foreach (var property in custom.GetPropertyList())
                    target.CustomDocumentProperties.Add(property.name, property.Item);
            var pageSize = source.Document.body.sectPr?.pgSz;
            if (pageSize != null && pageSize.w > 0)
            {
                section.PageSetup.PageWidth = pageSize.w / 20.0;
                section.PageSetup.PageHeight = pageSize.h / 20.0;
            }
        }

        private static void AddStory(Section section, HeaderFooterType type, IList<IBodyElement> elements, Document target)
        {
            if (elements == null) return;
            var story = new HeaderFooter(target, type);
            ReadElements(elements, story, target);
            section.AppendChild(story);
        }

        private static void ReadElements(IEnumerable<IBodyElement> elements, CompositeNode container, Document target)
        {
            foreach (var element in elements)
            {
                if (element is XWPFParagraph paragraph) container.AppendChild(ReadParagraph(paragraph, target));
                else if (element is XWPFTable table)
                {
                    var newTable = new Table(target);
                    container.AppendChild(newTable);
                    foreach (var row in table.Rows)
                    {
                        var newRow = new Row(target);
                        newTable.AppendChild(newRow);
                        foreach (var cell in row.GetTableCells())
                        {
                            var newCell = new Cell(target);
                            newRow.AppendChild(newCell);
                            ReadElements(cell.BodyElements, newCell, target);
                            newCell.EnsureMinimum();
                        }
                    }
                }
            }
        }

        private static Paragraph ReadParagraph(XWPFParagraph source, Document target)
        {
            var paragraph = new Paragraph(target);
            if (!string.IsNullOrEmpty(source.Style))
            {
                var style = target.Styles[source.Style] ?? target.Styles.FirstOrDefault(s => s.Name.Replace(" ", string.Empty) == source.Style);
                if (style != null) paragraph.ParagraphFormat.Style = style;
                else paragraph.ParagraphFormat.StyleName = source.Style;
            }
            switch (source.Alignment)
            {
                case XAlignment.CENTER: paragraph.ParagraphFormat.Alignment = Words.ParagraphAlignment.Center; break;
                case XAlignment.RIGHT: paragraph.ParagraphFormat.Alignment = Words.ParagraphAlignment.Right; break;
                case XAlignment.BOTH: paragraph.ParagraphFormat.Alignment = Words.ParagraphAlignment.Justify; break;
            }
            paragraph.ParagraphFormat.PageBreakBefore = source.IsPageBreak;
            foreach (var run in source.Runs)
            {
                var text = run.ToString();
                if (run.GetCTR().GetBrList().Any(b => b.type == NPOI.OpenXmlFormats.Wordprocessing.ST_BrType.page)) text = "\f" + text;
                var newRun = new Run(target, text);
                newRun.Font.Bold = run.IsBold;
                newRun.Font.Italic = run.IsItalic;
                newRun.Font.StrikeThrough = run.IsStrikeThrough;
                newRun.Font.SmallCaps = run.IsSmallCaps;
                // Every underline style other than none is read as Single here, and is written
                // back as single; Aspose.Words keeps the underline style it reads.
                newRun.Font.Underline = run.Underline == UnderlinePatterns.None ? Underline.None : Underline.Single;
                if (run.FontSize > 0) newRun.Font.Size = run.FontSize;
                newRun.Font.Name = run.FontFamily;
                if (!string.IsNullOrEmpty(run.GetColor()) && run.GetColor() != "auto")
                    newRun.Font.Color = System.Drawing.ColorTranslator.FromHtml("#" + run.GetColor());
                paragraph.AppendChild(newRun);
            }
            return paragraph;
        }
    }

    /// <summary>Writes the tree as a .docx through NPOI.</summary>
    internal static class DocxWriter
    {
        public static XWPFDocument Write(Document source)
        {
            var target = new XWPFDocument();
            bool firstSection = true;
            foreach (Section section in source.Sections)
            {
                if (!firstSection && section.PageSetup.SectionStart != SectionStart.Continuous)
                    target.CreateParagraph().IsPageBreak = true;
                firstSection = false;
                if (section.Body != null)
                    foreach (var node in section.Body.Children)
                        WriteNode(node, target.CreateParagraph, () => target.CreateTable());
            }
            var custom = target.GetProperties().CustomProperties;
            foreach (var property in source.CustomDocumentProperties.All)
            {
                if (property.Value is bool) custom.AddProperty(property.Key, (bool)property.Value);
                else if (property.Value is int) custom.AddProperty(property.Key, (int)property.Value);
                else custom.AddProperty(property.Key, Convert.ToString(property.Value, System.Globalization.CultureInfo.InvariantCulture));
            }
            // Only the first section's page size and headers and footers are written, and of those
            // stories only their paragraphs; Aspose.Words writes each section's own page setup and
            // header and footer stories.
            var first = source.FirstSection;
            if (first != null)
            {
                var setup = first.PageSetup;
                var sectPr = target.Document.body.sectPr ?? target.Document.body.AddNewSectPr();
                sectPr.pgSz = new NPOI.OpenXmlFormats.Wordprocessing.CT_PageSz { w = (ulong)(setup.PageWidth * 20), h = (ulong)(setup.PageHeight * 20) };
                foreach (HeaderFooter story in first.HeadersFooters)
                {
                    var kind = story.HeaderFooterType == HeaderFooterType.HeaderFirst || story.HeaderFooterType == HeaderFooterType.FooterFirst
                        ? XHeaderFooter.FIRST
                        : story.HeaderFooterType == HeaderFooterType.HeaderEven || story.HeaderFooterType == HeaderFooterType.FooterEven
                            ? XHeaderFooter.EVEN : XHeaderFooter.DEFAULT;
                    if (story.IsHeader)
                    {
                        var header = target.CreateHeader(kind);
                        foreach (var paragraph in story.Children.OfType<Paragraph>()) WriteParagraph(paragraph, header.CreateParagraph());
                    }
                    else
                    {
                        var footer = target.CreateFooter(kind);
                        foreach (var paragraph in story.Children.OfType<Paragraph>()) WriteParagraph(paragraph, footer.CreateParagraph());
                    }
                }
            }
            return target;
        }

        private static void WriteNode(Node node, Func<XWPFParagraph> newParagraph, Func<XWPFTable> newTable)
        {
            if (node is Paragraph paragraph) WriteParagraph(paragraph, newParagraph());
            else if (node is Table table)
            {
                var rows = table.Children.OfType<Row>().ToList();
                if (rows.Count == 0) return;
                var target = newTable();
                for (int r = 0; r < rows.Count; r++)
                {
                    var row = r == 0 ? target.GetRow(0) : target.CreateRow();
                    var cells = rows[r].Children.OfType<Cell>().ToList();
                    for (int c = 0; c < cells.Count; c++)
                    {
                        var cell = row.GetCell(c) ?? row.AddNewTableCell();
                        bool firstParagraph = true;
                        foreach (var inner in cells[c].Children)
                        {
                            if (inner is Paragraph innerParagraph)
                            {
                                WriteParagraph(innerParagraph, firstParagraph ? cell.Paragraphs[0] : cell.AddParagraph());
                                firstParagraph = false;
                            }
                        }
                    }
                }
            }
        }

        private static void WriteParagraph(Paragraph source, XWPFParagraph target)
        {
            var format = source.ParagraphFormat;
            if (format.StyleName != null && format.StyleName != "Normal") target.Style = format.StyleName.Replace(" ", string.Empty);
            switch (format.Alignment)
            {
                case Words.ParagraphAlignment.Center: target.Alignment = XAlignment.CENTER; break;
                case Words.ParagraphAlignment.Right: target.Alignment = XAlignment.RIGHT; break;
                case Words.ParagraphAlignment.Justify: target.Alignment = XAlignment.BOTH; break;
            }
            if (format.PageBreakBefore) target.IsPageBreak = true;
            foreach (var node in source.SelfAndDescendants().Skip(1))
            {
                if (node is Run run) WriteRun(run, target);
                else if (node is Shape shape && shape.ImageBytes != null)
                {
                    var picture = target.CreateRun();
                    using (var data = new MemoryStream(shape.ImageBytes))
                        picture.AddPicture(data, (int)PictureType.PNG, "image.png", (int)(shape.Width * 12700), (int)(shape.Height * 12700));
                }
            }
        }

        private static void WriteRun(Run source, XWPFParagraph target)
        {
            var parts = (source.Text ?? string.Empty).Split('\f');
            for (int i = 0; i < parts.Length; i++)
            {
                var run = target.CreateRun();
                if (i > 0) run.AddBreak(XBreak.PAGE);
                var lines = parts[i].Split('\v');
                for (int l = 0; l < lines.Length; l++)
                {
                    if (l > 0) run.AddBreak(XBreak.TEXTWRAPPING);
                    run.AppendText(lines[l]);
                }
                var font = source.Font;
                if (font.Bold) run.IsBold = true;
                if (font.Italic) run.IsItalic = true;
                if (font.StrikeThrough) run.IsStrikeThrough = true;
                if (font.SmallCaps) run.IsSmallCaps = true;
                if (font.Underline != Underline.None) run.Underline = UnderlinePatterns.Single;
                if (font.Size > 0) run.FontSize = font.Size;
                if (!string.IsNullOrEmpty(font.Name)) run.FontFamily = font.Name;
                if (!font.Color.IsEmpty) run.SetColor(string.Format("{0:X2}{1:X2}{2:X2}", font.Color.R, font.Color.G, font.Color.B));
            }
        }
    }
}

namespace Aspose.Words.Properties
{
    /// <summary>
    /// These are plain stored values here, never filled by Load or written by Save; Aspose.Words
    /// reads them from the document it loads and saves them with it.
    /// </summary>
    public class BuiltInDocumentProperties
    {
        public string Title { get; set; }
        public string Author { get; set; }
        public string Subject { get; set; }
        public string Comments { get; set; }
        public int Pages { get; set; }
    }
}
