/*
 * Lays out the standard table of contents as one title followed by a table of rows: an optional
 * introduction row, one row per content entry and an optional appendix row. CreateTableOfContents
 * builds into a fresh document without links and saves it to a temporary PDF.
 * CreateTableOfContentsPages can also insert the page into an existing document and link rows to
 * their target pages. Each row's strings go into a TocRowData, which the base CreateTableRow turns
 * into cells.
 */
using System;
using System.Collections.Generic;
using Aspose.Pdf;
using Aspose.Pdf.Text;
using CMS.Business.Doc;
using CMS.Business.Util;
using log4net;

namespace CMS.Business.Booklet
{
    /// <summary>
    /// Cell text for one row; Number and Date are dropped when the format hides those columns.
    /// </summary>
    public class TocRowData
    {
        public TocRowData(string number, string title, string date, string pageNumber)
        {
            Number = number;
            Title = title;
            Date = date;
            PageNumber = pageNumber;
        }

        public string Number { get; set; }
        public string Title { get; set; }
        public string Date { get; set; }
        public string PageNumber { get; set; }
    }

    public class TableOfContentsStandardFormat : TableOfContentsFormatBase, ITableOfContentsFormat
    {
        public override string Style
        {
            get { return "Standard"; }
        }

        /// <summary>
        /// Returns the temp PDF path. tocPageLength is first used as the page-count offset, then
        /// overwritten with the laid-out page count, which includes any overflow pages.
        /// </summary>
        public override string CreateTableOfContents(BookletConfig config, List<IBookletContent> content, Dictionary<IBookletContent, string> headings, Dictionary<IBookletContent, int> bookmarks, string introductionText, string appendixText, string currentDocLocation, ref int tocPageLength, int totalPages)
        {
            Document brief = new Document();
            Page tocPage = CreateTableOfContentsPages(brief, config, content, headings, bookmarks, introductionText, appendixText, currentDocLocation, ref tocPageLength, totalPages, false, null, 0, 0);

            // Save the TOC file
            string filename = FileSystemLayer.GetTempFileName(".pdf");
            brief.Save(filename);
            CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + filename + "'");
            tocPageLength = brief.Pages.Count;
            return filename;
        }

        public override Page CreateTableOfContentsPages(Document doc, BookletConfig config, List<IBookletContent> content, Dictionary<IBookletContent, string> headings, Dictionary<IBookletContent, int> bookmarks, string introductionText, string appendixText, string currentDocLocation, ref int tocPageLength, int totalPages, bool addHyperlinks, List<Tuple<int, int>> tocHyperlinks, int tocStartPage, int introductionPages)
        {
            // An empty document gets a new page; otherwise the page is inserted at tocStartPage,
            // ahead of the content already there.
            Page tocPage = doc.Pages.Count == 0 ? doc.Pages.Add() : doc.Pages.Insert(tocStartPage);
            TextFragment title = GetHeadingTextFragment(config.TableOfContentsFont);
            tocPage.Paragraphs.Add(title);

            float leftMargin = 0;
            float padding = 10;
            // MarginInfo takes left, bottom, right and top, so cells get 10 points of right
            // padding; leftMargin + padding is also the space PadWithEllipsis reserves when
            // counting dots.
            Table table = GetTable(new MarginInfo(leftMargin, 5, padding, 5));

            // fill out table
            totalPages += tocPageLength;//add count for toc
            
            TextState headingText = GetHeadingTextState(config.BoldHeadingsInTOC, config.TableOfContentsFont);
            TextState docText = GetDocumentTextState(config.BoldDocumentsInTOC, config.TableOfContentsFont);

            int extra = tocPageLength;

            if (config.Introduction)
            {
                totalPages++;                
                extra++;
                // int.MinValue is the key the hyperlink list uses for the introduction's target
                // page.
                int linkPage = addHyperlinks ? GetPageReference(tocHyperlinks, int.MinValue) : -1;
                table.Rows.Add(CreateTableRow(new TocRowData("1", introductionText, string.Empty, string.Empty), headingText, addHyperlinks, linkPage));
            }

            // fix level 1 sections
            List<IBookletContent> bookmarkKeys = new List<IBookletContent>(bookmarks.Keys);
            Dictionary<IBookletContent, List<int>> sectionsDocuments = new Dictionary<IBookletContent, List<int>>();
            List<int> currentSection = null;
            for (int i = 0; i < bookmarkKeys.Count; i++)
            {
                if (bookmarkKeys[i].Level == 1)
                {
                    currentSection = new List<int>();
                }
                if (bookmarkKeys[i].DocId == -1)
                {
                    sectionsDocuments[bookmarkKeys[i]] = currentSection;
                    continue;
                }
                if (null != currentSection)
                {
                    currentSection.Add(bookmarkKeys[i].DocId);
                }
            }
            

            // From here on, extra only shifts bookmark pages past the introduction's page.
            extra = config.Introduction ? 1 : 0;
            for (int i = 0; i < content.Count; i++)
            {
                IBookletContent element = content[i];
                // Example: bookmark page 4 with an introduction gives 5; the value is capped at
                // totalPages, then PageStart 3 shifts it to 7.
                int pageNumber = bookmarks[element] + extra;
                    pageNumber = pageNumber > totalPages ? totalPages : pageNumber;
                pageNumber = pageNumber + (config.PageStart - 1);
                // Document entries are left out when the booklet hides documents in bookmarks;
                // section rows stay.
                if (element.Type == BookletContentType.Document && !config.ShowDocumentsInBookMark)
                {
                    continue;
                }

                TocRowData rowData = null;
                TextState textState = null;
                int linkPage = -1;
                // Entries with a non-empty heading number become section rows, with the number in
                // the first column, no page number and no link. All other entries become document
                // rows with a page number and a link to the document's next recorded page.
                if (headings.ContainsKey(element) && !string.IsNullOrEmpty(headings[element]))
                {
                    rowData = new TocRowData(headings[element], PadWithEllipsis(element.Name.Trim(), config, headingText, leftMargin + padding, TextColumnWidth, true), string.Empty, string.Empty);
                    textState = headingText;
                }
                else
                {
                    rowData = new TocRowData(string.Empty, PadWithEllipsis(element.Name.Trim(), config, docText, leftMargin + padding, TextColumnWidth, false), string.Empty, Convert.ToString(pageNumber));
                    textState = docText;
                    linkPage = addHyperlinks ? GetPageReference(tocHyperlinks, element.DocId) : -1;
                }
                // A link is attached only when a target page was found.
                table.Rows.Add(CreateTableRow(rowData, textState, (linkPage > -1 ? addHyperlinks : false), linkPage));
            }

            if (config.Appendix)
            {
                totalPages++;  //for appendix
                // The appendix number follows headings.Count and the introduction's "1": with 3
                // headings and an introduction it is 5.
                int appendixPageNo = headings.Count + 1;
                if (config.Introduction)
                {
                    appendixPageNo++;
                }

                // int.MaxValue is the key for the appendix's link target.
                int linkPage = addHyperlinks ? GetPageReference(tocHyperlinks, int.MaxValue) : -1;
                table.Rows.Add(CreateTableRow(new TocRowData(Convert.ToString(appendixPageNo), appendixText, string.Empty, string.Empty), headingText, addHyperlinks, linkPage));
            }
            tocPage.Paragraphs.Add(table);
            tocPage.PageInfo.Margin.Right = 45;
            // Lays out the paragraphs now, so the table's overflow pages exist before the page
            // count is read or the page is returned.
            doc.ProcessParagraphs();
            return tocPage;
        }
    }
}
