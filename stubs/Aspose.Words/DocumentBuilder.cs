// Stand-in for Aspose.Words (a paid library, not used here): the builder that writes into a
// document at a cursor, node import between documents, shapes and save options.
using System;
using System.IO;
using System.Linq;
using Aspose.Words.Drawing;
using Aspose.Words.Fields;
using Aspose.Words.Fields;
using Aspose.Words.Lists;
using Aspose.Words.Tables;

namespace Aspose.Words
{
    public enum BreakType { ParagraphBreak, PageBreak, ColumnBreak, SectionBreakContinuous, SectionBreakNewColumn, SectionBreakNewPage, SectionBreakEvenPage, SectionBreakOddPage, LineBreak }

    /// <summary>
    /// Writes at a cursor: the paragraph it stands in, before the node it stands at (or at the
    /// paragraph's end). New text takes the builder's Font and new paragraphs its ParagraphFormat.
    /// </summary>
    public class DocumentBuilder
    {
        private Document document;
        private Paragraph paragraph;
        private Node currentNode;
        private Table table;
        private Row row;

        public DocumentBuilder() : this(new Document()) { }

        public DocumentBuilder(Document doc) { Document = doc; }

        public Document Document
        {
            get { return document; }
            set
            {
                document = value;
                MoveToDocumentStart();
            }
        }

        public Font Font { get; } = new Font();

        public ParagraphFormat ParagraphFormat { get; } = new ParagraphFormat();

        public ListFormat ListFormat { get; } = new ListFormat();

        public CellFormat CellFormat { get; } = new CellFormat();

        public RowFormat RowFormat { get; } = new RowFormat();

        public Paragraph CurrentParagraph { get { return paragraph; } }

        public Node CurrentNode { get { return currentNode; } }

        public Section CurrentSection { get { return (Section)paragraph.GetAncestor(typeof(Section)) ?? document.LastSection; } }

        public PageSetup PageSetup { get { return CurrentSection.PageSetup; } }

        public bool IsAtStartOfParagraph { get { return currentNode == paragraph.FirstChild; } }

        public bool IsAtEndOfParagraph { get { return currentNode == null; } }

        private void Place(Paragraph target, Node before)
        {
            paragraph = target;
            currentNode = before;
            if (target.ParagraphFormat != null) target.ParagraphFormat.CopyTo(ParagraphFormat);
        }

        public void MoveToDocumentStart()
        {
            var section = document.FirstSection;
            section.EnsureMinimum();
            var first = section.Body.GetChildNodes(NodeType.Paragraph, true).OfType<Paragraph>().First();
            Place(first, first.FirstChild);
        }

        public void MoveToDocumentEnd()
        {
            var section = document.LastSection;
            section.EnsureMinimum();
            Place(section.Body.LastParagraph ?? section.Body.GetChildNodes(NodeType.Paragraph, true).OfType<Paragraph>().Last(), null);
        }

        public void MoveToSection(int sectionIndex)
        {
            var section = document.Sections[sectionIndex];
            section.EnsureMinimum();
            Place(section.Body.FirstParagraph, section.Body.FirstParagraph.FirstChild);
        }

        /// <summary>To a paragraph's end, or to an inline node (new content goes before it).</summary>
        public void MoveTo(Node node)
        {
            if (node is Paragraph target) Place(target, null);
            else if (node is Story story)
            {
                story.EnsureMinimum();
                Place(story.LastParagraph, null);
            }
            else if (node is CompositeNode composite)
            {
                var inner = composite.GetChildNodes(NodeType.Paragraph, true).OfType<Paragraph>().LastOrDefault();
                if (inner != null) Place(inner, null);
            }
            else
            {
                var parent = node.ParentNode as Paragraph ?? (Paragraph)node.GetAncestor(typeof(Paragraph));
                Place(parent, node.ParentNode == parent ? node : node.ParentNode);
            }
        }

        public void MoveToParagraph(int paragraphIndex, int characterIndex)
        {
            var paragraphs = CurrentSection.Body.GetChildNodes(NodeType.Paragraph, true).OfType<Paragraph>().ToList();
            var target = paragraphs[paragraphIndex < 0 ? paragraphs.Count + paragraphIndex : paragraphIndex];
            // Any characterIndex other than 0 puts the cursor at the paragraph's end here;
            // Aspose.Words places it before that character of the paragraph.
            Place(target, characterIndex == 0 ? target.FirstChild : null);
        }

        public void MoveToHeaderFooter(HeaderFooterType headerFooterType)
        {
            var section = CurrentSection;
            var story = section.HeadersFooters[headerFooterType];
            if (story == null)
            {
                story = new HeaderFooter(document, headerFooterType);
                section.AppendChild(story);
            }
            story.EnsureMinimum();
            Place(story.FirstParagraph, story.FirstParagraph.FirstChild);
        }

        /// <summary>To a merge field of the tree (those read from text are plain text), before or after it, deleting it if asked.</summary>
        public bool MoveToMergeField(string fieldName, bool isAfter, bool isDeleteField)
        {
            var field = MailMerge.MergeFields(document).FirstOrDefault(f => string.Equals(f.Name, fieldName, StringComparison.OrdinalIgnoreCase));
            if (field == null) return false;
            var parent = field.Start.ParentParagraph;
            Place(parent, isAfter ? field.End.NextSibling : field.Start);
            if (isDeleteField)
            {
                var anchor = field.End.NextSibling;
                foreach (var node in field.Nodes()) node.Remove();
                Place(parent, anchor);
            }
            return true;
        }

        public bool MoveToMergeField(string fieldName) { return MoveToMergeField(fieldName, true, true); }

        public bool MoveToBookmark(string bookmarkName)
        {
            var start = document.GetChildNodes(NodeType.BookmarkStart, true).OfType<BookmarkStart>().FirstOrDefault(b => b.Name == bookmarkName);
            if (start == null) return false;
            MoveTo(start);
            return true;
        }

        private T Insert<T>(T node) where T : Node
        {
            paragraph.InsertBefore(node, currentNode);
            return node;
        }

        public Node InsertNode(Node node)
        {
            if (node is Inline || node is BookmarkStart || node is BookmarkEnd || node is Markup.SmartTag) return Insert(node);
            // A block (paragraph or table) goes after the current paragraph, which is split at the cursor.
            var container = paragraph.ParentNode;
            if (currentNode != null && currentNode != paragraph.FirstChild) InsertParagraph();
            if (currentNode == paragraph.FirstChild && paragraph.HasChildNodes) container.InsertBefore(node, paragraph);
            else container.InsertAfter(node, paragraph);
            return node;
        }

        public void Write(string text)
        {
            var run = new Run(document, text);
            Font.CopyTo(run.Font);
            Insert(run);
        }

        public void Writeln(string text)
        {
            Write(text);
            InsertParagraph();
        }

        public void Writeln() { InsertParagraph(); }

        /// <summary>Ends the current paragraph at the cursor; the cursor moves to the start of the new one after it.</summary>
        public Paragraph InsertParagraph()
        {
            var done = paragraph;
            var next = new Paragraph(document);
            ParagraphFormat.CopyTo(next.ParagraphFormat);
            ParagraphFormat.CopyTo(done.ParagraphFormat);
            done.ParentNode.InsertAfter(next, done);
            if (currentNode != null)
            {
                var moving = done.Children.Skip(done.Children.IndexOf(currentNode)).ToList();
                foreach (var node in moving) next.AppendChild(node);
            }
            paragraph = next;
            currentNode = next.FirstChild;
            return done;
        }

        public void InsertBreak(BreakType breakType)
        {
            switch (breakType)
            {
                case BreakType.ParagraphBreak:
                    InsertParagraph();
                    break;
                case BreakType.LineBreak:
                    Write(ControlChar.LineBreak);
                    break;
                case BreakType.PageBreak:
                // A column break is written as the page break character here; Aspose.Words inserts
                // the column break character.
                case BreakType.ColumnBreak:
                    Write(ControlChar.PageBreak);
                    break;
                default:
                    var section = CurrentSection;
                    InsertParagraph();
                    var newSection = (Section)section.Clone(false);
                    // Even-page, odd-page and new-column breaks all start a new page here;
                    // Aspose.Words gives the new section the start kind that matches the break.
                    newSection.PageSetup.SectionStart = breakType == BreakType.SectionBreakContinuous ? SectionStart.Continuous : SectionStart.NewPage;
                    var body = new Body(document);
                    newSection.AppendChild(body);
                    foreach (var story in section.HeadersFooters) newSection.AppendChild(story.Clone(true));
                    section.ParentNode.InsertAfter(newSection, section);
                    var following = section.Body.Children.Skip(section.Body.Children.IndexOf(paragraph)).ToList();
                    foreach (var node in following) body.AppendChild(node);
                    section.Body.EnsureMinimum();
                    body.EnsureMinimum();
                    Place(body.FirstParagraph, body.FirstParagraph.FirstChild);
                    break;
            }
        }

        public BookmarkStart StartBookmark(string bookmarkName) { return Insert(new BookmarkStart(document, bookmarkName)); }

        public BookmarkEnd EndBookmark(string bookmarkName) { return Insert(new BookmarkEnd(document, bookmarkName)); }

        /// <summary>Writes the link's text; the address is kept on the field start.</summary>
        public Field InsertHyperlink(string displayText, string urlOrBookmark, bool isBookmark)
        {
            return InsertFieldNodes(FieldType.FieldHyperlink, (isBookmark ? "HYPERLINK \\l \"" : "HYPERLINK \"") + urlOrBookmark + "\"", displayText);
        }

        public Field InsertField(string fieldCode) { return InsertField(fieldCode, string.Empty); }

        public Field InsertField(string fieldCode, string fieldValue)
        {
            var name = fieldCode.Trim().Split(' ').FirstOrDefault() ?? string.Empty;
            var type = name.Equals("MERGEFIELD", StringComparison.OrdinalIgnoreCase) ? FieldType.FieldMergeField
                : name.Equals("REF", StringComparison.OrdinalIgnoreCase) ? FieldType.FieldRef
                : name.Equals("HYPERLINK", StringComparison.OrdinalIgnoreCase) ? FieldType.FieldHyperlink
                : name.Equals("TOC", StringComparison.OrdinalIgnoreCase) ? FieldType.FieldTOC : FieldType.FieldNone;
            return InsertFieldNodes(type, fieldCode, fieldValue);
        }

        /// <summary>The table of contents field; building its entries is layout, which is not rebuilt.</summary>
        public Field InsertTableOfContents(string switches) { return InsertFieldNodes(FieldType.FieldTOC, "TOC " + switches, string.Empty); }

        private Field InsertFieldNodes(FieldType type, string code, string result)
        {
            var start = Insert(new FieldStart(document, type));
            // The code run stays empty, so the field code lives only on the returned Field and not
            // in the tree; Aspose.Words writes the code as the text of the run between the field
            // start and the separator.
            var codeRun = Insert(new Run(document, string.Empty));
            codeRun.Font.Hidden = true;
            Insert(new FieldSeparator(document, type));
            Write(result ?? string.Empty);
            var end = Insert(new FieldEnd(document, type));
            return new Field(start, end, code);
        }

        public FormField InsertCheckBox(string name, bool checkedValue, int size)
        {
            // The size argument is not used here; Aspose.Words sets the check box size in points
            // from it.
            return Insert(new FormField(document, FieldType.FieldFormCheckBox) { Name = name, Checked = checkedValue });
        }

        /// <summary>
        /// The default value is dropped here and only the checked state is kept; Aspose.Words
        /// stores both.
        /// </summary>
        public FormField InsertCheckBox(string name, bool defaultValue, bool checkedValue, int size) { return InsertCheckBox(name, checkedValue, size); }

        public FormField InsertTextInput(string name, TextFormFieldType type, string format, string fieldValue, int maxLength)
        {
            return Insert(new FormField(document, FieldType.FieldFormTextInput) { Name = name, TextInputType = type, TextInputFormat = format, Result = fieldValue ?? string.Empty, MaxLength = maxLength });
        }

        public FormField InsertComboBox(string name, string[] items, int selectedIndex)
        {
            // Only the selected item's text is kept as the result, not the list of items;
            // Aspose.Words keeps all the items in the field's drop-down list.
            return Insert(new FormField(document, FieldType.FieldFormDropDown) { Name = name, Result = items.Length > selectedIndex && selectedIndex >= 0 ? items[selectedIndex] : string.Empty });
        }

        /// <summary>Writes the text of the HTML, a paragraph for each block.</summary>
        public void InsertHtml(string html)
        {
            // Only the text survives: character formatting, tables and images in the HTML are
            // dropped, whereas Aspose.Words imports them with their formatting.
            bool first = true;
            foreach (var line in HtmlText.Paragraphs(html))
            {
                if (!first) InsertParagraph();
                Write(line);
                first = false;
            }
        }

        public Shape InsertImage(System.Drawing.Image image)
        {
            using (var data = new MemoryStream())
            {
                image.Save(data, System.Drawing.Imaging.ImageFormat.Png);
                var shape = new Shape(document, ShapeType.Image) { ImageBytes = data.ToArray(), Width = image.Width * 72.0 / 96, Height = image.Height * 72.0 / 96 };
                return Insert(shape);
            }
        }

        public Shape InsertImage(string fileName)
        {
            using (var image = System.Drawing.Image.FromFile(fileName))
                return InsertImage(image);
        }

        public Shape InsertImage(Stream stream)
        {
            using (var image = System.Drawing.Image.FromStream(stream))
                return InsertImage(image);
        }

        public Table StartTable()
        {
            table = new Table(document);
            InsertNode(table);
            row = null;
            return table;
        }

        public Cell InsertCell()
        {
            if (row == null)
            {
                row = new Row(document);
                table.AppendChild(row);
            }
            var cell = new Cell(document);
            row.AppendChild(cell);
            var inner = new Paragraph(document);
            cell.AppendChild(inner);
            Place(inner, null);
            return cell;
        }

        public Row EndRow()
        {
            var done = row;
            row = null;
            return done;
        }

        public Table EndTable()
        {
            var done = table;
            var after = new Paragraph(document);
            done.ParentNode.InsertAfter(after, done);
            Place(after, null);
            table = null;
            return done;
        }
    }

    /// <summary>Copies nodes from one document into another.</summary>
    public class NodeImporter
    {
        private readonly DocumentBase destination;
        private readonly ImportFormatMode mode;

        /// <summary>
        /// The source document is not kept; Aspose.Words uses it to map the source's styles and
        /// lists into the destination.
        /// </summary>
        public NodeImporter(DocumentBase srcDoc, DocumentBase dstDoc, ImportFormatMode importFormatMode)
        {
            destination = dstDoc;
            mode = importFormatMode;
        }

        public Node ImportNode(Node srcNode, bool isImportChildren) { return destination.ImportNode(srcNode, isImportChildren, mode); }
    }



    public class Field
    {
        internal Field(FieldStart start, FieldEnd end, string code)
        {
            Start = start;
            End = end;
            Code = code;
        }

        public FieldStart Start { get; }
        public FieldEnd End { get; }
        public string Code { get; }
        public FieldType Type { get { return Start.FieldType; } }
        /// <summary>
        /// Does nothing in this stub, so the result stays as it was inserted; Aspose.Words
        /// recalculates the field's result.
        /// </summary>
        public void Update() { }
    }
}

namespace Aspose.Words.Drawing
{
    public enum ShapeType { Image, TextBox, Rectangle, Line }

    public enum WrapType { None, Inline, TopBottom, Square, Tight, Through }

    public enum WrapSide { Both, Left, Right, Largest }

    public enum RelativeHorizontalPosition { Margin, Page, Column, Character }

    public enum RelativeVerticalPosition { Margin, Page, Paragraph, Line }

    public enum HorizontalAlignment { None, Left, Center, Right, Inside, Outside }

    public enum VerticalAlignment { None, Top, Center, Bottom, Inside, Outside, Inline }

    public class TextBox
    {
        public double InternalMarginLeft { get; set; }
        public double InternalMarginTop { get; set; }
        public double InternalMarginRight { get; set; }
        public double InternalMarginBottom { get; set; }
    }

    /// <summary>A picture or text box; its paragraphs, for a text box, are its children.</summary>
    public class Shape : CompositeNode
    {
        public Shape(DocumentBase doc, ShapeType shapeType) : base(doc) { ShapeType = shapeType; }

        public override NodeType NodeType { get { return NodeType.Shape; } }

        public ShapeType ShapeType { get; }
        public Font Font { get; } = new Font();
        public double Width { get; set; }
        public double Height { get; set; }
        public double Left { get; set; }
        public double Top { get; set; }
        public bool BehindText { get; set; }
        public WrapType WrapType { get; set; } = WrapType.Inline;
        public WrapSide WrapSide { get; set; }
        public RelativeHorizontalPosition RelativeHorizontalPosition { get; set; }
        public RelativeVerticalPosition RelativeVerticalPosition { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }
        public TextBox TextBox { get; } = new TextBox();
        public bool HasImage { get { return ImageBytes != null; } }
        internal byte[] ImageBytes;

        public Paragraph ParentParagraph { get { return (Paragraph)GetAncestor(typeof(Paragraph)); } }

        public override VisitorAction Accept(DocumentVisitor visitor)
        {
            return Visit(visitor, visitor.VisitShapeStart(this), () => visitor.VisitShapeEnd(this));
        }
    }
}

namespace Aspose.Words.Saving
{
    public enum ExportHeadersFootersMode { None, PerSection, FirstSectionHeaderLastSectionFooter, FirstPageHeaderFooterPerSection }

    public enum ShowInBalloons { None, Format, FormatAndDelete }

    public class SaveOptions
    {
        public SaveFormat SaveFormat { get; set; }

        public static SaveOptions CreateSaveOptions(SaveFormat saveFormat)
        {
            // Only PDF and HTML or MHTML get their own options class here, and image formats get a
            // plain SaveOptions; Aspose.Words returns an ImageSaveOptions for image formats and
            // its own options classes for the other formats.
            return saveFormat == SaveFormat.Pdf ? new PdfSaveOptions()
                : saveFormat == SaveFormat.Html || saveFormat == SaveFormat.Mhtml ? new HtmlSaveOptions(saveFormat)
                : new SaveOptions { SaveFormat = saveFormat };
        }
    }

    public class OutlineOptions
    {
        public int DefaultBookmarksOutlineLevel { get; set; }
        public int HeadingsOutlineLevels { get; set; }
    }

    /// <summary>PDF output is rendering, which is not rebuilt; the options are kept.</summary>
    public class PdfSaveOptions : SaveOptions
    {
        public PdfSaveOptions() { SaveFormat = SaveFormat.Pdf; }
        public OutlineOptions OutlineOptions { get; } = new OutlineOptions();
        public int PageIndex { get; set; }
        public int PageCount { get; set; } = int.MaxValue;
    }

    public class ImageSaveOptions : SaveOptions
    {
        public ImageSaveOptions(SaveFormat saveFormat) { SaveFormat = saveFormat; }
        public int PageIndex { get; set; }
        public int PageCount { get; set; } = 1;
        public float Resolution { get; set; } = 96;
    }

    public class HtmlSaveOptions : SaveOptions
    {
        public HtmlSaveOptions() : this(SaveFormat.Html) { }
        public HtmlSaveOptions(SaveFormat saveFormat) { SaveFormat = saveFormat; }
        public bool ExportImagesAsBase64 { get; set; }
        public ExportHeadersFootersMode ExportHeadersFootersMode { get; set; }
    }

    public class RevisionOptions
    {
        public bool ShowRevisionMarks { get; set; }
        public bool ShowRevisionBars { get; set; }
        public bool ShowOriginalRevision { get; set; }
        public ShowInBalloons ShowInBalloons { get; set; }
    }
}
