using Aspose.Pdf;
using Aspose.Pdf.Text;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Booklet;
using CMS.Business.Util;
using CMS.Config;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CMS.Business.Brief
{
    /// <summary>
    /// Base class for table of contents formatters.
    /// </summary>
    public abstract class TableOfContentsFormatBase : ITableOfContentsFormat
    {
        /// <summary>
        /// Location codes: values 4 and up put the number at the top, lower values at the bottom.
        /// Values 1 and 5 fall to the centred default.
        /// </summary>
        private const int PageNumberLeft = 0;
        private const int PageNumberRight = 2;
        private const int PageNumberOutside = 3;
        private const int PageNumberTopLeft = 4;
        private const int PageNumberTopRight = 6;
        private const int PageNumberTopOutside = 7;

        #region ITableOfContentsFormat Members

        public virtual string Style => string.Empty;

        public virtual bool IncludeDocumentDate => false;

        public virtual bool IncludeNumberColumn => true;

        public virtual string ColumnWidths => ("8% 62% 15% 15%");

        public List<KeyValuePair<int, string>> TocDocumentPageRanges { get; set; }

        /// <summary>
        /// Creates the ToC and returns a path to it's location.
        /// </summary>
        /// <param name="config">Booklet configuration settings.</param>
        /// <param name="content">Booklet content.</param>
        /// <param name="headings">Dictionary of headings and document Id's they're attached to.</param>
        /// <param name="bookmarks">Dictionary of document Id's and page numbers for the booklet.</param>
        /// <param name="introductionText">Text to appear in the introduction line of the ToC</param>
        /// <param name="appendixText">Text to appear in the appendix line of the ToC</param>
        /// <param name="currentDocLocation">The location of the current PDF document (since the ones in the content only have headings and bookmarks).</param>
        /// <param name="tocPageLength">Length of the ToC.</param>
        /// <param name="totalPages">Total number of pages in the booklet - the ToC needs to extrapolate this.</param>
        /// <returns>File path and name of the PDF newly created.</returns>
        public virtual string CreateTableOfContents(BookletConfig config, List<IBookletContent> content, Dictionary<IBookletContent, string> headings, Dictionary<IBookletContent, int> bookmarks,
            string introductionText, string appendixText, string currentDocLocation, ref int tocPageLength, int totalPages)
        {
            return string.Empty;
        }

        /// <summary>
        /// Creates the ToC and returns the pdf pages.
        /// </summary>
        /// <param name="config">Booklet config for a booklet.</param>
        /// <param name="content">The documents to appear in the booklet.</param>
        /// <param name="headings">Headings for certain documents.</param>
        /// <param name="bookmarks">The page numbers that relate to the bookmarks.</param>
        /// <param name="introductionText">Text to appear in the introduction line of the ToC</param>
        /// <param name="appendixText">Text to appear in the appendix line of the ToC</param>
        /// <param name="totalPages">Total number of pages in the booklet (since the ToC doesn't have this information).</param>
        /// <returns>Ttable of content pages.</returns>
        public virtual Page CreateTableOfContentsPages(Document doc, BookletConfig config, List<IBookletContent> content, Dictionary<IBookletContent, string> headings, Dictionary<IBookletContent, int> bookmarks,
            string introductionText, string appendixText, string currentDocLocation, ref int tocPageLength, int totalPages, bool addHyperlinks, List<Tuple<int, int>> tocHyperlinks, int tocStartPage,
            int introductionPages)
        {
            return null;
        }
       
        /// <summary>
        /// Adds page numbers to a PDF.
        /// </summary>
        /// <param name="brief">The PDF to add the page numbers to.</param>
        /// <param name="config">The booklet configuration.</param>
        /// <param name="bookmarks">The dictionary containg the bookmarked items and page numbers.</param>
        /// <param name="startPage">The page to start numbering on.</param>
        /// <param name="totalPages">The total number of pages in the booklet.</param>
        public virtual void AddPageNumbers(Document brief, BookletConfig config, Dictionary<IBookletContent, int> bookmarks, int startPage, int totalPages, int pageNumberLocation)
        {
            var pdfInfo = new Aspose.Pdf.Facades.PdfFileInfo(brief);
            // Pages before startPage are not numbered but still shift the total. Example: 20
            // pages, startPage 3, PageStart 1 gives 20 - 2 + 0 = 18.
            int totalPageNumbers = brief.Pages.Count - (startPage - 1) + (config.PageStart - 1);

            // Draw Page Numbers
            for (int i = startPage; i <= brief.Pages.Count; i++)
            {
                double pageWidth = pdfInfo.GetPageWidth(i);
                // Page startPage is shown as config.PageStart, so with startPage 3 and PageStart
                // 1, page 5 reads 3.
                int pageNumber = i - (startPage - 1) + (config.PageStart - 1);
                // "<total>" is replaced first, so a "#" that the total text might contain is never
                // touched by the second replace.
                string pageString = config.PageNumberFormat.Replace("<total>", totalPageNumbers.ToString()).Replace("#", Convert.ToString(pageNumber));

                // Half the page diagonal over 1.75. For a 612 x 792 page that is about 1001 /
                // 1.75, roughly 572, which CreateStamp then divides by the page width.
                double scaleFactor = Math.Sqrt((Math.Pow(brief.Pages[i].Rect.Width, 2)) + Math.Pow(brief.Pages[i].Rect.Height, 2)) / 1.75;

                brief.Pages[i].AddStamp(
                    CreateStamp(pageString, config.TableOfContentsFont, pageWidth, scaleFactor, brief.Pages[i].CropBox.LLX, brief.Pages[i].CropBox.LLY, i, pageNumberLocation, config.PageNumberFontSize));

                var pdfPageLabel = new Aspose.Pdf.PageLabel { NumberingStyle = Aspose.Pdf.NumberingStyle.DecimalNumbersArabicNumerals, StartingValue = pageNumber };
                // UpdateLabel takes a zero-based page index, while i counts pages from one.
                brief.PageLabels.UpdateLabel(i - 1, pdfPageLabel);
            }
        }

        /// <summary>
        /// Creates a text stamp from two pages for adding to a single/booklet PDF.
        /// </summary>
        /// <param name="text">The text for the stamp.</param>
        /// <param name="fontName">The font name.</param>
        /// <param name="briefSize">The size of the overall PDF brief - width points.</param>
        /// <param name="scaleFactor">The scale factor of the pages being added to - e.g. a page that's n % of the new PDF size.</param>
        /// <param name="cropX">X co-ordinate of the crop box.</param>
        /// <param name="cropY">Y co-ordinate of the crop box.</param>
        /// <param name="page">The page number of the visible PDF page of which this stamp is to be added to.</param>
        /// <param name="location">The location of the page outside its "content box".</param>
        /// <param name="fontSize">The size of the font to use(optional).</param>
        /// <returns>A TextStamp object that stamps the actual page to be printed.</returns>
        public TextStamp CreateStamp(string text, string fontName, double briefSize, double scaleFactor, double cropX, double cropY, int page, int location, float? fontSize = null)
        {
            // A zero would make every size below zero or divide by zero, so both are forced to 1.
            if (scaleFactor == 0)
                scaleFactor = 1;

            if (briefSize == 0)
                briefSize = 1;

            float fontSizeConstant = (float)CMSConfigurationSettings.GetConfigDouble("cms.brief.pdf.pagenumber.font.size", 8f);
            float marginSizeConstant = (float)CMSConfigurationSettings.GetConfigDouble("cms.brief.pdf.pagenumber.margin.size", 5f);
            float paddingX = (float)CMSConfigurationSettings.GetConfigDouble("cms.brief.pdf.pagenumber.paddingx.size", 30f);
            float paddingY = (float)CMSConfigurationSettings.GetConfigDouble("cms.brief.pdf.pagenumber.paddingy.size", 10f);

            TextStamp textStamp = new TextStamp(text);
            textStamp.TextState.BackgroundColor = Color.White;

            // scaleFactor / briefSize ties sizes to the page shape. On a 612 x 792 page the ratio
            // is about 0.93, so the default margin of 5 becomes about 4.7 pt.
            float margin = (float)(scaleFactor / briefSize * marginSizeConstant);
            float popup = (float)(scaleFactor / briefSize * paddingX);
            float popupY = (float)(scaleFactor / briefSize * paddingY);

            switch (location)
            {
                case PageNumberLeft:
                case PageNumberTopLeft:
                    textStamp.HorizontalAlignment = Aspose.Pdf.HorizontalAlignment.Left;
                    textStamp.LeftMargin = margin + popup + cropX;
                    break;
                case PageNumberRight:
                case PageNumberTopRight:
                    textStamp.HorizontalAlignment = Aspose.Pdf.HorizontalAlignment.Right;
                    // On the right side the crop box offset is taken away, where on the left it is
                    // added.
                    textStamp.RightMargin = margin + popup - cropX;
                    break;
                case PageNumberOutside:
                case PageNumberTopOutside:
                    // The outside position depends on the PDF page index, not the shown number:
                    // even pages get the number on the left, odd pages on the right.
                    if (page % 2 == 0)
                    {
                        textStamp.HorizontalAlignment = Aspose.Pdf.HorizontalAlignment.Left;
                        textStamp.LeftMargin = margin + popup + cropX;
                    }
                    else
                    {
                        textStamp.HorizontalAlignment = Aspose.Pdf.HorizontalAlignment.Right;
                        textStamp.RightMargin = margin + popup - cropX;
                    }
                    break;
                default:
                    textStamp.HorizontalAlignment = Aspose.Pdf.HorizontalAlignment.Center;
                    textStamp.LeftMargin = margin + (cropX * 2);   // No idea why multiplication by 2 works
                    break;
            }

            textStamp.Background = false;

            // This comparison relies on every top code being numerically above every bottom code.
            if (location >= PageNumberTopLeft)
            {
                textStamp.VerticalAlignment = Aspose.Pdf.VerticalAlignment.Top;
                textStamp.TopMargin = margin * 3 + popupY + cropY;
            }
            else
            {
                textStamp.VerticalAlignment = Aspose.Pdf.VerticalAlignment.Bottom;
                textStamp.BottomMargin = margin * 3 + popupY + cropY;
            }

            textStamp.TextState.Font = FontRepository.FindFont(fontName);

            // An explicit font size wins; otherwise the configured size is scaled the same way as
            // the margins.
            textStamp.TextState.FontSize = fontSize ?? (float)(scaleFactor / briefSize * fontSizeConstant);

            return textStamp;
        }

        /// <summary>
        /// Gets a boolean value indicating whether this ToC format object supports the given booklet format.
        /// </summary>
        /// <param name="format">Booklet format</param>
        public virtual bool SupportsFormat(BookletFormat format)
        {
            return true;
        }

        #endregion

        #region object overrides

        public override string ToString() => Style;

        #endregion

        #region Protected Functions

        // Calculates how many dots are needed to pad the text to the column width.
        protected string PadWithEllipsis(string text, BookletConfig config, Document pdf, Aspose.Pdf.Text.TextState textState, float margin, float columnWidth)
        {
            // Returns the text unchanged when dots are turned off or when there is no room for
            // even one dot.
            if (!config.ShowEllipsesInTableOfContents) { return text; }
            int noOfEllipsis = GetNoOfEllipsis(pdf, text, textState, margin, columnWidth);
            if (noOfEllipsis < 1) { return text; }
            return string.Format("{0}{1}", text, new string('.', noOfEllipsis));
        }

        protected int GetNoOfEllipsis(Document pdf, string elementName, Aspose.Pdf.Text.TextState textState, double margin, double columnWidth)
        {
            double ellipsisWidth = textState.MeasureString(".");
            // columnWidth is in centimetres and margin is in points. Example: 13.13 cm / 2.54 * 72
            // is about 372 pt.
            double tableWidthInPoints = (columnWidth / 2.54f) * 72;
            double textWidth = textState.MeasureString(elementName);
            double availableSpaces = tableWidthInPoints - textWidth - margin;
            // For text wider than the column only the last wrapped line is measured, because the
            // dots follow that line.
            if (availableSpaces < 0) // Line is too long - double column text or document name is long. Getting all the words to remove one by one that don't fit.
            {
                var columnText = new StringBuilder();
                foreach (var word in elementName.Split(' '))
                {
                    columnText.Append(word + " ");
                    // A word that does not fit starts a new line. A single word wider than the
                    // column still stays, so the result can be negative.
                    var columnTextWidth = textState.MeasureString(columnText.ToString().TrimEnd());
                    // When column text + current word is longer than column width, remove current word from column text.
                    if (columnTextWidth >= tableWidthInPoints - margin)
                    {
                        columnText = new StringBuilder();
                        columnText.Append(word + " ");
                    }
                }
                var width = textState.MeasureString(columnText.ToString().Trim());
                availableSpaces = tableWidthInPoints - width - margin;
            }
            var dots = availableSpaces / ellipsisWidth;
            var remainder = availableSpaces % ellipsisWidth;
            // The remainder is always smaller than ellipsisWidth, so one dot is always dropped.
            // Example: 100 pt free with 3 pt dots leaves 33.3, then 32.3, which truncates to 32.
            if (remainder < ellipsisWidth) { dots -= 1; } // Add 1px margin
            return (int)dots;
        }

        #region Single precision ellipsis padding

        // The following methods calculates the number of ellipsis to pad a text.

        protected string PadWithEllipsis(string text, BookletConfig config, Aspose.Pdf.Text.TextState textState, float margin, float columnWidth)
        {
            if (!config.ShowEllipsesInTableOfContents) { return text; }
            int noOfEllipsis = GetNoOfEllipsis(text, textState, margin, columnWidth);
            if (noOfEllipsis < 1) { return text; }
            return string.Format("{0}{1}", text, new string('.', noOfEllipsis));
        }

        protected int GetNoOfEllipsis(string elementName, Aspose.Pdf.Text.TextState textState, float margin, float columnWidth)
        {
            float ellipsisWidth = (float)textState.MeasureString(".");
            float tableWidthInPoints = (columnWidth / 2.54f) * 72; // columnWidth is in centimetres so converting to pts.
            float textWidth = (float)textState.MeasureString(elementName);
            float availableSpaces = tableWidthInPoints - textWidth - margin;
            if (availableSpaces < 0) // Line is too long - double column text or document name is long. Getting all the words to remove one by one that don't fit.
            {
                var columnText = new StringBuilder();
                foreach (var word in elementName.Split(' '))
                {
                    columnText.Append(word + " ");
                    var columnTextWidth = (float)textState.MeasureString(columnText.ToString().TrimEnd());
                    // When column text + current word is longer than column width, remove current word from column text.
                    if (columnTextWidth >= tableWidthInPoints - margin)
                    {
                        columnText = new StringBuilder();
                        columnText.Append(word + " ");
                    }
                }
                var width = (float)textState.MeasureString(columnText.ToString().Trim());
                availableSpaces = tableWidthInPoints - width - margin;
            }
            var dots = availableSpaces / ellipsisWidth;
            var remainder = availableSpaces % ellipsisWidth;
            if (remainder < ellipsisWidth) { dots -= 1; } // Add 1px margin
            return (int)dots;
        }
        #endregion

        internal TextFragment GetHeadingTextFragment(string font)
        {
            TextFragment frag = new TextFragment("Table of Contents\n\n");
            frag = new TextFragment("Table of Contents\n\n");

            frag.TextState.FontSize = 18f;
            frag.TextState.Font = FontRepository.FindFont(font);
            frag.TextState.FontStyle = FontStyles.Bold;
            frag.TextState.BackgroundColor = Color.White;
            frag.TextState.ForegroundColor = Color.Black;
            frag.TextState.HorizontalAlignment = Aspose.Pdf.HorizontalAlignment.Center;
            frag.Margin.Top = 30;
            frag.Margin.Bottom = 30;
            return frag;
        }

        internal Aspose.Pdf.Table GetTable(MarginInfo marginInfo)
        {
            // The table uses the format's ColumnWidths. The row cells added by CreateTableRow
            // should match that column count.
            Aspose.Pdf.Table table = new Aspose.Pdf.Table() { ColumnWidths = ColumnWidths };
            table.Margin = marginInfo;
            table.DefaultCellPadding = marginInfo;
            return table;
        }

        internal Aspose.Pdf.Text.TextState GetHeadingTextState(bool bold, string font)
        {
            Aspose.Pdf.Text.TextState state = new Aspose.Pdf.Text.TextState();
            state.FontSize = 11f;
            state.FontStyle = (bold) ? FontStyles.Bold : FontStyles.Regular;
            state.Font = FontRepository.FindFont(font);
            state.BackgroundColor = Color.White;
            state.ForegroundColor = Color.Black;
            state.HorizontalAlignment = Aspose.Pdf.HorizontalAlignment.Left;
            return state;
        }

        internal Aspose.Pdf.Text.TextState GetDocumentTextState(bool bold, string font)
        {
            Aspose.Pdf.Text.TextState state = new Aspose.Pdf.Text.TextState();
            state.FontSize = 11f;
            state.FontStyle = (bold) ? FontStyles.Bold : FontStyles.Regular;
            state.Font = FontRepository.FindFont(font);
            state.BackgroundColor = Color.White;
            state.ForegroundColor = Color.Black;
            state.HorizontalAlignment = Aspose.Pdf.HorizontalAlignment.Left;
            return state;
        }

        /// <summary>
        /// Cells are added in the order number, title, date, page, skipping the optional ones.
        /// Every cell links to the same page when links are on.
        /// </summary>
        internal Aspose.Pdf.Row CreateTableRow(TocRowData rowData, Aspose.Pdf.Text.TextState textState, bool addHyperlinks, int linkPage)
        {
            Aspose.Pdf.Row row = new Aspose.Pdf.Row();
            row.DefaultCellTextState = textState;
            if (IncludeNumberColumn)
            {
                Aspose.Pdf.Cell numberColumn = row.Cells.Add();
                numberColumn.VerticalAlignment = Aspose.Pdf.VerticalAlignment.Bottom;
                var fragment = AddHyperlink(rowData.Number, addHyperlinks, linkPage);
                numberColumn.Paragraphs.Add(fragment);
            }

            Aspose.Pdf.Cell titleColumn = row.Cells.Add();
            titleColumn.VerticalAlignment = Aspose.Pdf.VerticalAlignment.Bottom;
            titleColumn.Paragraphs.Add(AddHyperlink(rowData.Title, addHyperlinks, linkPage));

            if (IncludeDocumentDate)
            {
                Aspose.Pdf.Cell dateColumn = row.Cells.Add();
                dateColumn.VerticalAlignment = Aspose.Pdf.VerticalAlignment.Bottom;
                dateColumn.Paragraphs.Add(AddHyperlink(rowData.Date, addHyperlinks, linkPage));
            }
            
            Aspose.Pdf.Cell pageColumn = row.Cells.Add();
            pageColumn.VerticalAlignment = Aspose.Pdf.VerticalAlignment.Bottom;
            pageColumn.Paragraphs.Add(AddHyperlink(rowData.PageNumber, addHyperlinks, linkPage));
            pageColumn.IsWordWrapped = true;

            return row;
        }

        /// <summary>
        /// Adds a hyperlink to point to a document/ToC entry if requested.
        /// </summary>
        /// <param name="text">Text to write to the ToC document.</param>
        /// <param name="addHyperlinks">Indicates whether a hyperlink should be added.</param>
        /// <param name="linkPage">The page that is being linked to.</param>
        /// <returns>The text fragment with the local link hyperlink if requested.</returns>
        private TextFragment AddHyperlink(string text, bool addHyperlinks, int linkPage)
        {
            TextFragment fragment = new TextFragment(text);
            if (!addHyperlinks) { return fragment; }

            LocalHyperlink tocHyperlink = new LocalHyperlink();
            tocHyperlink.TargetPageNumber = linkPage;
            fragment.Hyperlink = tocHyperlink;
            return fragment;
        }

        /// <summary>
        /// Takes the lowest link entry for a document out of the list and returns its page.
        /// </summary>
        /// <param name="tocHyperlinks">Document Id's and the pages they link to.</param>
        /// <param name="docId">The document Id to look for.</param>
        /// <returns>-1 if no link found</returns>
        internal int GetPageReference(List<Tuple<int, int>> tocHyperlinks, int docId)
        {
            // Min returns null on an empty sequence of a reference type, which leads to the -1
            // result.
            Tuple<int, int> link = tocHyperlinks.Where(a => a.Item1 == docId).Min();
            if (link != null)
            {
                tocHyperlinks.Remove(link);
                return link.Item2;
            }
            return -1;
        }

        internal string GetDocumentDateForRow(IBookletContent element)
        {
            // An empty string is returned when the document, its date or a date later than
            // MIN_VALUE is missing.
            IDataDrivenInfo document = EntityUtil.Instance.FindByPrimaryKey(KnownDataDrivenEntities.DOCUMENT, element.DocId, new List<string> { "oe.doc.date" });
            if (document != null)
            {
                IDataDrivenAttribute dateAttr = EntityUtil.GetAttribute("oe.doc.date", document);
                if (dateAttr != null && dateAttr.Value is DateTime)
                {
                    DateTime documentDate = (DateTime)dateAttr.Value;
                    
                    if(documentDate > DateTimeUtil.MIN_VALUE)
                    {
                        // Convert to local time.
                        documentDate = documentDate.ToLocalTime();
                        // The date has no zero padding and a two-digit year, for example 5.3.24.
                        return documentDate.ToString("d.M.yy");
                    }
                }
            }
            return string.Empty;
        }

        #endregion
    }
}
