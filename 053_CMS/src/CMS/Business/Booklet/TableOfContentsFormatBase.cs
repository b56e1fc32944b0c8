/*
 * Supplies the shared machinery for booklet table-of-contents formats: column layout, table rows
 * with optional in-document links, dot leaders that fill a title's column, and page-number stamps.
 * Derived formats override Style and the two builders, then call GetTable, the text-state helpers
 * and CreateTableRow to assemble rows. The column flags IncludeNumberColumn and
 * IncludeDocumentDate decide both the widths string and which cells each row gets, so the two stay
 * in step. AddPageNumbers works separately on a finished document, stamping each page from
 * startPage onward with a number counted from the booklet's configured first page number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Aspose.Pdf;
using Aspose.Pdf.Facades;
using Aspose.Pdf.Text;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Config;
using log4net;

namespace CMS.Business.Booklet
{
    public abstract class TableOfContentsFormatBase : ITableOfContentsFormat
    {
        /// <summary>
        /// Read once per instance from configuration (default false); when off, PadWithEllipsis
        /// leaves section heading rows without dot leaders even if the booklet shows them for
        /// documents.
        /// </summary>
        protected bool headerEllipses = CMSConfigurationSettings.GetConfigBoolean("cms.bundle.header.ellipses", false);

        #region ITableOfContentsFormat Members

        /// <summary>
        /// Display name of the format, also returned by ToString; empty in the base so derived
        /// formats supply their own.
        /// </summary>
        public virtual string Style
        {
            get { return string.Empty; }
        }

        public virtual bool IncludeDocumentDate
        {
            get { return false; }
        }

        public virtual bool IncludeNumberColumn
        {
            get { return true; }
        }

        /// <summary>
        /// Space-separated cm widths that the table reads by position, in the cell order
        /// CreateTableRow uses: number, title, date, page number. Each variant sums to 16.41 cm,
        /// with the title column taking up the width freed when the number or date column is
        /// dropped.
        /// </summary>
        public virtual string ColumnWidths
        {
            get
            {
                if (IncludeNumberColumn)
                {
                    return IncludeDocumentDate ? "1.31cm 10.18cm 2.46cm 2.46cm" : "1.31cm 12.64cm 2.46cm";
                }

                return IncludeDocumentDate ? "11.49cm 2.46cm 2.46cm" : "13.95cm 2.46cm";
            }
        }

        /// <summary>
        /// Title column width in cm, used to size dot leaders; GetNoOfEllipsis converts it to
        /// points.
        /// </summary>
        public virtual float TextColumnWidth
        {
            get { return IncludeNumberColumn ? (IncludeDocumentDate ? 10.16f : 12.64f) : (IncludeDocumentDate ? 11.48f : 13.96f); }
        }

        public List<KeyValuePair<int, string>> TocDocumentPageRanges { get; set; }

        /// <summary>
        /// Base defaults return an empty path and a null page; formats that produce a table of
        /// contents override both.
        /// </summary>
        public virtual string CreateTableOfContents(BookletConfig config, List<IBookletContent> content, Dictionary<IBookletContent, string> headings, Dictionary<IBookletContent, int> bookmarks, string introductionText, string appendixText, string currentDocLocation, ref int tocPageLength, int totalPages)
        {
            return string.Empty;
        }

        public virtual Page CreateTableOfContentsPages(Document doc, BookletConfig config, List<IBookletContent> content, Dictionary<IBookletContent, string> headings, Dictionary<IBookletContent, int> bookmarks, string introductionText, string appendixText, string currentDocLocation, ref int tocPageLength, int totalPages, bool addHyperlinks, List<Tuple<int, int>> tocHyperlinks, int tocStartPage, int introductionPages)
        {
            return null;
        }

        /// <summary>
        /// Stamps a page number on every page from startPage to the end and sets its page label.
        /// Numbering restarts at config.PageStart on startPage, so pages before it, such as the
        /// table of contents, are not counted.
        /// </summary>
        public virtual void AddPageNumbers(Document brief, BookletConfig config, Dictionary<IBookletContent, int> bookmarks, int startPage, int totalPages, int pageNumberLocation)
        {
            PdfFileInfo pdfFileInfo = new PdfFileInfo(brief);
            // Example: 20 pages, startPage 3 and PageStart 1 give (20 - 2) + 0 = 18 numbered
            // pages; with PageStart 5 the total shown becomes 22.
            int fullTotalPages = (brief.Pages.Count - (startPage - 1)) + (config.PageStart - 1);
            for (int i = startPage; i <= brief.Pages.Count; i++)
            {
                double briefSize = pdfFileInfo.GetPageWidth(i);
                // In that example page 3 becomes 1, or 5 with PageStart 5, so the label and the
                // stamped number agree with fullTotalPages.
                int pageNumber = (i - (startPage - 1)) + (config.PageStart - 1);
                // Fills the configured format, so "Page # of <total>" becomes "Page 1 of 18" on
                // the first numbered page.
                string text = config.PageNumberFormat.Replace("<total>", fullTotalPages.ToString()).Replace("#", Convert.ToString(pageNumber));
                // The scale comes from the page diagonal, so stamps grow with page size: an A4
                // page of 595 x 842 points has a diagonal near 1031, which gives about 589 after
                // dividing by 1.75.
                double scaleFactor = Math.Sqrt(Math.Pow(brief.Pages[i].Rect.Width, 2) + Math.Pow(brief.Pages[i].Rect.Height, 2));
                scaleFactor = scaleFactor / 1.75;
                brief.Pages[i].AddStamp(CreateStamp(text, config.TableOfContentsFont, briefSize, scaleFactor, brief.Pages[i].CropBox.LLX, brief.Pages[i].CropBox.LLY, i, pageNumberLocation, config.PageNumberFontSize));
                // Set the attributes of page label
                PageLabel lbl = new PageLabel();
                // Set the style for numbering
                lbl.NumberingStyle = NumberingStyle.None;
                // Set the starting number
                lbl.StartingValue = pageNumber;
                // Update the page labels for section
                brief.PageLabels.UpdateLabel(i - 1, lbl);
            }
        }

        /// <summary>
        /// Creates the stamp.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="fontName">Name of the font.</param>
        /// <param name="briefSize">Size of the brief.</param>
        /// <param name="scaleFactor">The scale factor.</param>
        /// <param name="cropX">The crop X.</param>
        /// <param name="cropY">The crop Y.</param>
        /// <param name="page">The page.</param>
        /// <param name="location">The location.</param>
        /// <param name="fontSize">Size of the font.</param>
        /// <returns></returns>
        public TextStamp CreateStamp(string text, string fontName, double briefSize, double scaleFactor, double cropX, double cropY, int page, int location, float? fontSize = null)
        {
            // These guards keep the ratio scaleFactor / briefSize used below from dividing by zero
            // or collapsing to zero.
            if (scaleFactor == 0)
            {
                scaleFactor = 1;
            }

            if (briefSize == 0)
            {
                briefSize = 1;
            }

            // Base sizes in points from configuration; each is multiplied by scaleFactor /
            // briefSize. For the A4 example that ratio is about 589 / 595 = 0.99, so the default 8
            // pt font comes out near 7.9 pt and the 5 pt margin near 4.95 pt.
            float pagenumberFontSize = (float)CMSConfigurationSettings.GetConfigDouble("cms.brief.pdf.pagenumber.font.size", 8);
            float pagenumberMarginSize = (float)CMSConfigurationSettings.GetConfigDouble("cms.brief.pdf.pagenumber.margin.size", 5);
            float pagenumberPaddingXSize = (float)CMSConfigurationSettings.GetConfigDouble("cms.brief.pdf.pagenumber.paddingx.size", 30);
            float pagenumberPaddingYSize = (float)CMSConfigurationSettings.GetConfigDouble("cms.brief.pdf.pagenumber.paddingy.size", 10);

            TextStamp ts = new TextStamp(text);
            ts.TextState.BackgroundColor = Aspose.Pdf.Color.White;

            float margin = (float)(scaleFactor / briefSize * pagenumberMarginSize);
            float padding = (float)(scaleFactor / briefSize * pagenumberPaddingXSize);
            float paddingY = (float)(scaleFactor / briefSize * pagenumberPaddingYSize);

            // Location codes: 0 and 4 go left, 2 and 6 go right, 3 and 7 alternate by page, and
            // anything else is centred. Crop box offsets are added to left margins and subtracted
            // from right margins so the stamp sits inside the visible area.
            switch (location)
            {
                case 0: //lh
                case 4: //luh
                    ts.HorizontalAlignment = HorizontalAlignment.Left;
                    ts.LeftMargin = margin + padding + cropX;
                    break;
                case 2: //rh
                case 6: //ruh
                    ts.HorizontalAlignment = HorizontalAlignment.Right;
                    ts.RightMargin = margin + padding - cropX;
                    break;
                case 3: //oeh
                case 7: //ouh
                    // Even pages take the left side and odd pages the right, mirroring the number
                    // across facing pages.
                    if (page % 2 == 0)
                    {
                        ts.HorizontalAlignment = HorizontalAlignment.Left;
                        ts.LeftMargin = margin + padding + cropX;
                    }
                    else
                    {
                        ts.HorizontalAlignment = HorizontalAlignment.Right;
                        ts.RightMargin = margin + padding - cropX;
                    }
                    break;
                default:
                    ts.HorizontalAlignment = HorizontalAlignment.Center;
                    ts.LeftMargin = margin + (cropX * 2);
                    break;
            }

            ts.Background = false;
            // Codes 4 and above measure from the top edge and the rest from the bottom; the offset
            // is three margins plus the Y padding plus the crop box's lower-left Y.
            if (location >= 4)
            {
                ts.VerticalAlignment = VerticalAlignment.Top;
                ts.TopMargin = ((margin * 3) + paddingY) + cropY;
            }
            else
            {
                ts.VerticalAlignment = VerticalAlignment.Bottom;
                ts.BottomMargin = ((margin * 3) + paddingY) + cropY;
            }
            ts.TextState.Font = FontRepository.FindFont(fontName);
            // An explicit fontSize wins; only when it is null does the size scale from the
            // configured base.
            ts.TextState.FontSize = fontSize ?? (float)(scaleFactor / briefSize * pagenumberFontSize);

            return ts;
        }

        public virtual bool SupportsFormat(BookletFormat format)
        {
            return true;
        }

        public override string ToString()
        {
            return Style;
        }

        /// <summary>
        /// Counts how many dots fit after elementName in a column given in cm, converted to points
        /// as cm / 2.54 * 72. It works like the float overload below, but in double precision.
        /// </summary>
        protected int GetNoOfEllipsis(Document pdf, string elementName, TextState textState, double margin, double columnWidth)
        {
            double size = textState.MeasureString(".");
            double width = (columnWidth / 2.54f) * 72;
            double requiredSpace = textState.MeasureString(elementName);
            double remainingSpcae = (width - requiredSpace) - margin;

            // Text that overflows one line will wrap, so the dots must follow the last wrapped
            // line. Words are re-added one at a time, and whenever a line reaches the usable width
            // the builder restarts with the overflowing word, leaving only the final line to
            // measure.
            if (remainingSpcae < 0)
            {
                StringBuilder sb = new StringBuilder();
                foreach (string s in elementName.Split(' '))
                {
                    sb.Append(s + " ");
                    double strWidth = textState.MeasureString(sb.ToString().TrimEnd());
                    if (strWidth >= width - margin)
                    {
                        sb = new StringBuilder();
                        sb.Append(s + " ");
                    }
                }

                double reqSpace = textState.MeasureString(sb.ToString().Trim());
                remainingSpcae = (width - reqSpace) - margin;
            }

            double noOfEllipsis = remainingSpcae / size;
            double rem = remainingSpcae % size;

            if (rem < size)
            {
                noOfEllipsis = noOfEllipsis - 1;
            }
            return (int)noOfEllipsis;
        }

        /// <summary>
        /// Appends dot leaders so a title runs to the column's right edge. The text comes back
        /// unchanged when the booklet turns ellipses off, when a section row is padded while header
        /// ellipses are off, or when not even one dot fits.
        /// </summary>
        protected string PadWithEllipsis(string text, BookletConfig config, TextState textState, float margin, float columnWidth, bool isSection)
        {
            if (!config.ShowEllipsesInTableOfContents || (isSection && !headerEllipses))
            {
                return text;
            }
            int noOfEllipsis = GetNoOfEllipsis(text, textState, margin, columnWidth);

            if (noOfEllipsis < 1)
            {
                return text;
            }

            return string.Format("{0}{1}", text, new string('.', noOfEllipsis));
        }

        /// <summary>
        /// Example: a 12.64 cm column is 12.64 / 2.54 * 72, about 358.3 points. With text 100
        /// points wide and a margin of 10, 248.3 points remain, which is 82.77 dots of 3 points
        /// each.
        /// </summary>
        protected int GetNoOfEllipsis(string elementName, TextState textState, float margin, float columnWidth)
        {
            float size = (float)textState.MeasureString(".");
            float width = (columnWidth / 2.54f) * 72;
            float requiredSpace = (float)textState.MeasureString(elementName);
            float remainingSpcae = (width - requiredSpace) - margin;

            // This uses the same last-wrapped-line measurement as the double overload. A single
            // word wider than the column still leaves remainingSpcae negative, which yields no
            // dots.
            if (remainingSpcae < 0)
            {
                StringBuilder sb = new StringBuilder();
                foreach (string s in elementName.Split(' '))
                {
                    sb.Append(s + " ");
                    float strWidth = (float)textState.MeasureString(sb.ToString().TrimEnd());
                    if (strWidth >= width - margin)
                    {
                        sb = new StringBuilder();
                        sb.Append(s + " ");
                    }
                }

                float reqSpace = (float)textState.MeasureString(sb.ToString().Trim());
                remainingSpcae = (width - reqSpace) - margin;
            }

            float noOfEllipsis = remainingSpcae / size;
            float rem = remainingSpcae % size;

            // A remainder is always smaller than its divisor, so one dot is taken off here. In the
            // example 82.77 - 1 = 81.77, which truncates to 81 dots and keeps the last dot short
            // of the edge.
            if (rem < size)
            {
                noOfEllipsis = noOfEllipsis - 1;
            }
            return (int)noOfEllipsis;
        }

        #endregion

        /// <summary>
        /// Builds the centred 18 pt bold "Table of Contents" title with 30 points above and below;
        /// the two trailing newlines add further space before the table.
        /// </summary>
        internal TextFragment GetHeadingTextFragment(string font)
        {
            TextFragment textFragment = new TextFragment("Table of Contents\n\n");
            textFragment = new TextFragment("Table of Contents\n\n");
            textFragment.TextState.FontSize = 18;
            textFragment.TextState.Font = FontRepository.FindFont(font);
            textFragment.TextState.FontStyle = FontStyles.Bold;
            textFragment.TextState.BackgroundColor = Aspose.Pdf.Color.White;
            textFragment.TextState.ForegroundColor = Color.Black;
            textFragment.TextState.HorizontalAlignment = HorizontalAlignment.Center;
            textFragment.Margin.Top = 30;
            textFragment.Margin.Bottom = 30;
            return textFragment;
        }

        /// <summary>
        /// Creates the table with the current ColumnWidths; the same MarginInfo serves as the table
        /// margin and as every cell's default padding.
        /// </summary>
        internal Table GetTable(MarginInfo marginInfo)
        {
            Table table = new Aspose.Pdf.Table()
            {
                ColumnWidths = ColumnWidths,
            };
            table.Margin = marginInfo;
            table.DefaultCellPadding = marginInfo;
            return table;
        }

        /// <summary>
        /// The heading and document text states share 11 pt, black on white and left alignment;
        /// only the bold flag and the font differ by caller.
        /// </summary>
        internal TextState GetHeadingTextState(bool bold, string font)
        {
            TextState textState = new TextState();
            textState.FontSize = 11;
            textState.FontStyle = bold ? FontStyles.Bold : FontStyles.Regular;
            textState.Font = FontRepository.FindFont(font);
            textState.BackgroundColor = Color.White;
            textState.ForegroundColor = Color.Black;
            textState.HorizontalAlignment = HorizontalAlignment.Left;
            return textState;
        }

        internal TextState GetDocumentTextState(bool bold, string font)
        {
            TextState textState = new Aspose.Pdf.Text.TextState();
            textState.FontSize = 11;
            textState.FontStyle = bold ? FontStyles.Bold : FontStyles.Regular;
            textState.Font = FontRepository.FindFont(font);
            textState.BackgroundColor = Color.White;
            textState.ForegroundColor = Color.Black;
            textState.HorizontalAlignment = HorizontalAlignment.Left;
            return textState;
        }

        /// <summary>
        /// Adds cells in the same order as ColumnWidths and skips the number and date cells when
        /// those columns are off, so a row has exactly one cell per width. When hyperlinks are on,
        /// every cell links to the same page.
        /// </summary>
        internal Row CreateTableRow(TocRowData rowData, TextState textState, bool addHyperlinks, int linkPage)
        {
            Row row = new Aspose.Pdf.Row();
            row.DefaultCellTextState = textState;

            if (IncludeNumberColumn)
            {
                Cell cell1 = row.Cells.Add();
                cell1.VerticalAlignment = VerticalAlignment.Bottom;
                cell1.Paragraphs.Add(AddHyperlink(rowData.Number, addHyperlinks, linkPage));
            }

            Cell cell2 = row.Cells.Add();
            cell2.VerticalAlignment = VerticalAlignment.Bottom;
            cell2.Paragraphs.Add(AddHyperlink(rowData.Title, addHyperlinks, linkPage));

            if (IncludeDocumentDate)
            {
                Cell cell3 = row.Cells.Add();
                cell3.VerticalAlignment = VerticalAlignment.Bottom;
                cell3.Paragraphs.Add(AddHyperlink(rowData.Date, addHyperlinks, linkPage));
            }

            Cell cell4 = row.Cells.Add();
            cell4.VerticalAlignment = VerticalAlignment.Bottom;
            cell4.Paragraphs.Add(AddHyperlink(rowData.PageNumber, addHyperlinks, linkPage));
            cell4.IsWordWrapped = true;
            return row;
        }
        
        /// <summary>
        /// Wraps the text in a fragment; with hyperlinks on, the fragment jumps to linkPage within
        /// the same PDF.
        /// </summary>
        private TextFragment AddHyperlink(string text, bool addHyperlinks, int linkPage)
        {
            TextFragment textFragment = new TextFragment(text);
            if (!addHyperlinks)
                return textFragment;

            var link = new LocalHyperlink();
            link.TargetPageNumber = linkPage;
            textFragment.Hyperlink = link;
            return textFragment;
        }

        /// <summary>
        /// Looks up the link target for docId and removes it, so a document listed twice links
        /// first to its lowest page and then to the next. Tuples compare by Item1 and then Item2,
        /// and all matches share Item1, so Min picks the smallest page. With no match, Min over
        /// reference types returns null and the method returns -1.
        /// </summary>
        internal int GetPageReference(List<Tuple<int, int>> tocHyperlinks, int docId)
        {
            var reference = tocHyperlinks.Where(a => a.Item1 == docId).Min();
            if (null != reference)
            {
                tocHyperlinks.Remove(reference);
                return reference.Item2;
            }
            return -1;
        }

        /// <summary>
        /// Fetches only the document's oe.doc.date attribute, converts it to local time and formats
        /// it as day.month.two-digit year without leading zeros. Returns an empty string when the
        /// document or attribute is missing, when the value is not a DateTime, or when it is not
        /// later than DateTimeUtil.MIN_VALUE.
        /// </summary>
        internal string GetDocumentDateForRow(IBookletContent element)
        {
            IDataDrivenInfo doc = EntityUtil.Instance.FindByPrimaryKey(KnownDataDrivenEntities.DOCUMENT, element.DocId, new List<string>() { "oe.doc.date" });
            if (doc != null)
            {
                IDataDrivenAttribute docDate = EntityUtil.GetAttribute("oe.doc.date", doc);
                if (docDate != null && docDate.Value is DateTime && (DateTime)docDate.Value > DateTimeUtil.MIN_VALUE)
                {
                    DateTime date = (DateTime)docDate.Value;
                    date = date.ToLocalTime();
                    return date.ToString("d.M.yy");
                }
            }
            return string.Empty;
        }
    }
}
