// Stand-in for Aspose.Pdf (a paid library, not used here): text pieces, their look, and the
// facades the parts call. Page counting, joining and encryption hand on to PDFsharp through
// Aspose.Pdf.Document; conversion to images or TIFF, text extraction and rendering are engines
// that are not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Aspose.Pdf.Annotations;

namespace Aspose.Pdf.Text
{
    [Flags]
    public enum FontStyles { Regular = 0, Bold = 1, Italic = 2 }

    public class Font
    {
        internal Font(string fontName) { FontName = fontName; }
        public string FontName { get; }
    }

    public static class FontRepository
    {
        public static Font FindFont(string fontName) { return new Font(fontName); }
    }

    public class TextState
    {
        public Font Font { get; set; } = FontRepository.FindFont("Arial");
        public float FontSize { get; set; } = 12;
        public FontStyles FontStyle { get; set; }
        public Color ForegroundColor { get; set; } = Color.Black;
        public Color BackgroundColor { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public bool Underline { get; set; }

        /// <summary>Takes the look of another text state.</summary>
        public void ApplyChangesFrom(TextState textState)
        {
            Font = textState.Font;
            FontSize = textState.FontSize;
            FontStyle = textState.FontStyle;
            ForegroundColor = textState.ForegroundColor;
            BackgroundColor = textState.BackgroundColor;
            HorizontalAlignment = textState.HorizontalAlignment;
            Underline = textState.Underline;
        }

        /// <summary>The width of the text in points, measured with the named font and size.</summary>
        public double MeasureString(string text)
        {
            using (var bitmap = new System.Drawing.Bitmap(1, 1))
            using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
            using (var font = new System.Drawing.Font(Font?.FontName ?? "Arial", FontSize,
                (FontStyle & FontStyles.Bold) != 0 ? System.Drawing.FontStyle.Bold : System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point))
            {
                graphics.PageUnit = System.Drawing.GraphicsUnit.Point;
                return graphics.MeasureString(text ?? string.Empty, font, int.MaxValue, System.Drawing.StringFormat.GenericTypographic).Width;
            }
        }
    }

    public class TextSegment
    {
        public TextSegment() { }
        public TextSegment(string text) { Text = text; }
        public string Text { get; set; }
        public TextState TextState { get; set; } = new TextState();
    }

    public abstract class Hyperlink { }

    public class LocalHyperlink : Hyperlink
    {
        public int TargetPageNumber { get; set; }
    }

    public class TextFragment : BaseParagraph
    {
        private readonly List<TextSegment> segments = new List<TextSegment>();

        public TextFragment() { }

        public TextFragment(string text) { Text = text; }

        public string Text
        {
            get { return string.Concat(segments.Select(s => s.Text)); }
            set
            {
                segments.Clear();
                segments.Add(new TextSegment(value) { TextState = TextState });
            }
        }

        public TextState TextState { get; set; } = new TextState();

        public List<TextSegment> Segments { get { return segments; } }

        public Hyperlink Hyperlink { get; set; }

        /// <summary>The page the fragment was found on, for fragments an absorber found.</summary>
        public Page Page { get; internal set; }
    }

    public class TextFragmentCollection : IEnumerable<TextFragment>
    {
        private readonly List<TextFragment> items = new List<TextFragment>();

        internal void Add(TextFragment fragment) { items.Add(fragment); }

        public int Count { get { return items.Count; } }

        /// <summary>Fragments are numbered from 1.</summary>
        public TextFragment this[int index] { get { return items[index - 1]; } }

        public IEnumerator<TextFragment> GetEnumerator() { return items.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }

    /// <summary>
    /// Finds the text fragments that hold a phrase among the text the code put on a page; reading
    /// text out of an existing page's content is an engine that is not rebuilt.
    /// </summary>
    public class TextFragmentAbsorber
    {
        public TextFragmentAbsorber(string phrase) { Phrase = phrase; }

        public string Phrase { get; }

        public TextFragmentCollection TextFragments { get; } = new TextFragmentCollection();

        internal void Visit(Page page)
        {
            foreach (var fragment in Fragments(page.Paragraphs))
                if (fragment.Text != null && fragment.Text.Contains(Phrase))
                {
                    fragment.Page = page;
                    TextFragments.Add(fragment);
                }
        }

        private static IEnumerable<TextFragment> Fragments(IEnumerable<BaseParagraph> paragraphs)
        {
            foreach (var paragraph in paragraphs)
            {
                if (paragraph is TextFragment fragment) yield return fragment;
                if (paragraph is Table table)
                    foreach (var row in table.Rows)
                        foreach (var cell in row.Cells)
                            foreach (var inner in Fragments(cell.Paragraphs))
                                yield return inner;
            }
        }
    }
}

namespace Aspose.Pdf.Facades
{
    public enum KeySize { x40, x128, x256 }

    public enum Algorithm { RC4, AES }

    public class DocumentPrivilege
    {
        public static DocumentPrivilege ForbidAll { get { return new DocumentPrivilege(); } }

        public static DocumentPrivilege AllowAll
        {
            get
            {
                return new DocumentPrivilege
                {
                    AllowPrint = true, AllowCopy = true, AllowModifyContents = true, AllowModifyAnnotations = true,
                    AllowFillIn = true, AllowScreenReaders = true, AllowAssembly = true, PrintAllowLevel = 2,
                    ChangeAllowLevel = 4, CopyAllowLevel = 3
                };
            }
        }

        public bool AllowAssembly { get; set; }
        public bool AllowCopy { get; set; }
        public bool AllowModifyContents { get; set; }
        public bool AllowScreenReaders { get; set; }
        public bool AllowPrint { get; set; }
        public bool AllowModifyAnnotations { get; set; }
        public bool AllowFillIn { get; set; }
        public bool AllowDegradedPrinting { get; set; }
        public int ChangeAllowLevel { get; set; }
        public int CopyAllowLevel { get; set; }
        public int PrintAllowLevel { get; set; }
    }

    /// <summary>Encrypts a document with passwords and permissions; PDFsharp writes the encryption.</summary>
    public class PdfFileSecurity
    {
        private readonly Document document;

        public PdfFileSecurity(Document document) { this.document = document; }

        public bool EncryptFile(string userPassword, string ownerPassword, DocumentPrivilege privilege, KeySize keySize, Algorithm cipher)
        {
            document.UserPassword = userPassword ?? string.Empty;
            document.OwnerPassword = ownerPassword ?? string.Empty;
            document.Privilege = privilege;
            return true;
        }

        public void Save(string outputFile) { document.Save(outputFile); }
    }

    /// <summary>Facades bind a document by file name or by object.</summary>
    public abstract class Facade : IDisposable
    {
        protected Document Bound { get; private set; }

        public Document Document { get { return Bound; } }

        public void BindPdf(string srcFile) { Bound = new Document(srcFile); }

        public void BindPdf(Document srcDoc) { Bound = srcDoc; }

        public void BindPdf(Stream srcStream) { Bound = new Document(srcStream); }

        public void Close() { }

        public void Dispose() { Close(); }
    }

    public class PdfFileInfo : Facade
    {
        public PdfFileInfo() { }
        public PdfFileInfo(string inputFile) { BindPdf(inputFile); }
        public PdfFileInfo(Document document) { BindPdf(document); }

        public int NumberOfPages { get { return Bound.Pages.Count; } }

        public double GetPageWidth(int pageNum) { return Bound.Pages[pageNum].PageInfo.Width; }

        public double GetPageHeight(int pageNum) { return Bound.Pages[pageNum].PageInfo.Height; }
    }

    public class PdfContentEditor : Facade { }

    public enum FieldType { Text, ComboBox, ListBox, Radio, CheckBox, PushButton, MultiLineText, Barcode, InvalidNameOrType, Signature, Image, Numeric, DateTime }

    /// <summary>The AcroForm fields of a PDF: their names and kinds, filled and saved through PDFsharp.</summary>
    public class Form : IDisposable
    {
        private readonly PdfSharp.Pdf.PdfDocument document;

        public Form(string srcFile)
        {
            document = PdfSharp.Pdf.IO.PdfReader.Open(srcFile, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Modify);
        }

        private IEnumerable<PdfSharp.Pdf.AcroForms.PdfAcroField> Fields()
        {
            var form = document.AcroForm;
            if (form == null) yield break;
            for (int i = 0; i < form.Fields.Count; i++) yield return form.Fields[i];
        }

        private PdfSharp.Pdf.AcroForms.PdfAcroField Field(string fieldName)
        {
            var field = Fields().FirstOrDefault(f => f.Name == fieldName);
            if (field == null) throw new ArgumentException("No field named " + fieldName);
            return field;
        }

        public string[] FieldNames { get { return Fields().Select(f => f.Name).ToArray(); } }

        public FieldType GetFieldType(string fieldName)
        {
            var field = Field(fieldName);
            if (field is PdfSharp.Pdf.AcroForms.PdfCheckBoxField) return FieldType.CheckBox;
            if (field is PdfSharp.Pdf.AcroForms.PdfComboBoxField) return FieldType.ComboBox;
            if (field is PdfSharp.Pdf.AcroForms.PdfListBoxField) return FieldType.ListBox;
            if (field is PdfSharp.Pdf.AcroForms.PdfRadioButtonField) return FieldType.Radio;
            if (field is PdfSharp.Pdf.AcroForms.PdfPushButtonField) return FieldType.PushButton;
            if (field is PdfSharp.Pdf.AcroForms.PdfSignatureField) return FieldType.Signature;
            if (field is PdfSharp.Pdf.AcroForms.PdfTextField text) return text.MultiLine ? FieldType.MultiLineText : FieldType.Text;
            return FieldType.InvalidNameOrType;
        }

        public bool FillField(string fieldName, string fieldValue)
        {
            var field = Fields().FirstOrDefault(f => f.Name == fieldName);
            if (field == null) return false;
            if (field is PdfSharp.Pdf.AcroForms.PdfCheckBoxField box) box.Checked = string.Equals(fieldValue, bool.TrueString, StringComparison.OrdinalIgnoreCase);
            else field.Value = new PdfSharp.Pdf.PdfString(fieldValue ?? string.Empty);
            if (document.AcroForm.Elements.ContainsKey("/NeedAppearances") == false)
                document.AcroForm.Elements.Add("/NeedAppearances", new PdfSharp.Pdf.PdfBoolean(true));
            return true;
        }

        public bool FillField(string fieldName, bool beChecked)
        {
            var field = Fields().FirstOrDefault(f => f.Name == fieldName) as PdfSharp.Pdf.AcroForms.PdfCheckBoxField;
            if (field == null) return false;
            field.Checked = beChecked;
            return true;
        }

        public void Save(string destFile) { document.Save(destFile); }

        public void Close() { }

        public void Dispose() { }
    }

    public class Bookmark
    {
        public string Title { get; set; }
        public int PageNumber { get; set; }
        public int Level { get; set; }
        public Bookmarks ChildItems { get; } = new Bookmarks();
    }

    public class Bookmarks : List<Bookmark> { }

    public class PdfBookmarkEditor : Facade
    {
        public PdfBookmarkEditor() { }

        public PdfBookmarkEditor(Document document) { BindPdf(document); }

        /// <summary>Every outline entry of the bound document, depth first.</summary>
        public Bookmarks ExtractBookmarks()
        {
            var result = new Bookmarks();
            Collect(Bound.Outlines, 1, result);
            return result;
        }

        private void Collect(IEnumerable<OutlineItemCollection> items, int level, Bookmarks result)
        {
            foreach (var item in items)
            {
                var target = (item.Destination as GoToAction)?.Page ?? (item.Action as GoToAction)?.Page;
                var bookmark = new Bookmark
                {
                    Title = item.Title,
                    Level = level,
                    PageNumber = target != null ? target.Number : (item.Destination as XYZExplicitDestination)?.PageNumber ?? 0
                };
                result.Add(bookmark);
                Collect(item, level + 1, result);
            }
        }
    }

    /// <summary>Converting pages to images is an engine that is not rebuilt: the TIFF written holds blank pages.</summary>
    public class PdfConverter : Facade
    {
        public int StartPage { get; set; } = 1;
        public int EndPage { get; set; }
        public int PageCount { get { return Bound.Pages.Count; } }
        public Devices.Resolution Resolution { get; set; } = new Devices.Resolution(150);

        public void DoConvert() { }

        public void SaveAsTIFF(string outputFile)
        {
            int last = EndPage > 0 ? Math.Min(EndPage, PageCount) : PageCount;
            var page = Bound.Pages[Math.Max(1, StartPage)];
            using (var stream = new MemoryStream())
            {
                new Devices.JpegDevice(Resolution, 90).Process(page, stream);
                using (var image = System.Drawing.Image.FromStream(stream))
                    image.Save(outputFile, ImageFormat.Tiff);
            }
        }
    }

    /// <summary>Reading text and images out of page content is an engine that is not rebuilt: none is found.</summary>
    public class PdfExtractor : Facade
    {
        public int StartPage { get; set; } = 1;
        public int EndPage { get; set; }

        public void ExtractText() { }

        public void GetText(string outputFile) { File.WriteAllText(outputFile, string.Empty); }

        public void GetText(Stream output) { }

        public void ExtractImage() { }

        public bool HasNextImage() { return false; }

        public bool GetNextImage(string outputFile, ImageFormat format) { return false; }
    }
}
