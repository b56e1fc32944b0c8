/*
 * Builds the standard table of contents as an Aspose PDF table with one row per booklet item, an
 * optional introduction row first and an optional appendix row last. CreateTableOfContents renders
 * it into a fresh document saved as a temp file. CreateTableOfContentsPages can also insert it
 * into an existing booklet at tocStartPage with local hyperlinks. Page numbers come from the
 * bookmarks dictionary, shifted by the ToC length, the introduction page and config.PageStart. The
 * ref tocPageLength is read as that offset on entry, and CreateTableOfContents then overwrites it
 * with the laid-out page count.
 */
using Aspose.Pdf;
using Aspose.Pdf.Text;
using CMS.Business.Doc;
using CMS.Business.Doc.Booklet;
using CMS.Business.Util;
using System.Collections.Generic;
using System;
using System.Reflection;

namespace CMS.Business.Brief
{
    /// <summary>
    /// The standard table of contents format.
    /// </summary>
    public class TableOfContentsStandardFormat : TableOfContentsFormatBase, ITableOfContentsFormat
    {
        #region ITableOfContentsFormat Members

        public override string Style => "Standard";
        public override string CreateTableOfContents(BookletConfig config, List<IBookletContent> content, Dictionary<IBookletContent, string> headings, Dictionary<IBookletContent, int> bookmarks,
          string introductionText, string appendixText, string currentDocLocation, ref int tocPageLength, int totalPages)
        {
            Document toc = new Document();

            // No hyperlinks are added here, so the link list and start page arguments are passed
            // as null and zero.
            Page page = CreateTableOfContentsPages(toc, config, content, headings, bookmarks, introductionText, appendixText, currentDocLocation, ref tocPageLength, totalPages,
                false, null, 0, 0);

            string tocLocation = FileSystemLayer.GetTempFileName(".pdf");
            toc.Save(tocLocation);
            CMSLogger.Logger.Debug(MethodInfo.GetCurrentMethod().ReflectedType.Name + "." + MethodInfo.GetCurrentMethod().Name + " - Created temp file '" + tocLocation + "'");
            // Replaces the incoming length, which was only used as a page offset, with the real
            // page count after layout.
            tocPageLength = toc.Pages.Count;
            return tocLocation;
        }

        public override Page CreateTableOfContentsPages(Document doc, BookletConfig config, List<IBookletContent> content, Dictionary<IBookletContent, string> headings, Dictionary<IBookletContent, int> bookmarks,
            string introductionText, string appendixText, string currentDocLocation, ref int tocPageLength, int totalPages, bool addHyperlinks, List<Tuple<int, int>> tocHyperlinks, int tocStartPage,
            int introductionPages)
        {
            Page page;
            // With hyperlinks the ToC goes inside the booklet itself at tocStartPage. Otherwise it
            // is appended to the empty standalone document.
            if (addHyperlinks) { page = doc.Pages.Insert(tocStartPage); } else { page = doc.Pages.Add(); }

            #region Add Headers

            TextFragment frag = GetHeadingTextFragment(config.TableOfContentsFont);
            
            page.Paragraphs.Add(frag);

            #endregion

            #region Adding ToC

            float leftMargin = 0;
            float columnWidth = 10;
            // leftMargin plus columnWidth (10 points) is reused below as the margin allowance when
            // padding titles with dots.
            Aspose.Pdf.Table contents = GetTable(new MarginInfo(leftMargin, 5, columnWidth, 5));

            // totalPages is the upper bound that printed page numbers are clamped to, so it must
            // include the ToC pages.
            totalPages += tocPageLength;

            #region Text States

            Aspose.Pdf.Text.TextState headingState = GetHeadingTextState(config.BoldHeadingsInTOC, config.TableOfContentsFont);
            Aspose.Pdf.Text.TextState documentState = GetDocumentTextState(config.BoldDocumentsInTOC, config.TableOfContentsFont);

            #endregion
            int startPage = tocPageLength;
            Aspose.Pdf.Text.TextState rowState;

            // Add the introduction, if defined.
            if (config.Introduction)
            {
                // Add a new page to adjust the pdf offset.
                totalPages++;

                startPage++;

                // int.MinValue is the doc id key for the introduction link, and GetPageReference
                // removes the entry it returns.
                int introLinkPage = addHyperlinks ? GetPageReference(tocHyperlinks, int.MinValue) : -1;

                contents.Rows.Add(
                    CreateTableRow(
                        new TocRowData("1",
                            introductionText,
                            string.Empty,
                            string.Empty),
                        headingState, addHyperlinks, introLinkPage));
            }

            List<IBookletContent> contentItemsWithHeadingList = new List<IBookletContent>(bookmarks.Keys);
            Dictionary<IBookletContent, List<int>> contentItemsWithHeading = new Dictionary<IBookletContent, List<int>>();

            List<int> headings1Docs = null;

            for (int i = 0; i < contentItemsWithHeadingList.Count; i++)
            {
                if (contentItemsWithHeadingList[i].Level == 1)
                    headings1Docs = new List<int>();

                if (contentItemsWithHeadingList[i].DocId == -1)
                {
                    contentItemsWithHeading[contentItemsWithHeadingList[i]] = headings1Docs;
                }
                else
                {
                    if (headings1Docs != null)
                        headings1Docs.Add(contentItemsWithHeadingList[i].DocId);
                }
            }

            // Loop through content
            // Match user order
            if (addHyperlinks)
            {
                // When linking inside the booklet, the ToC length is not added as an offset. Only
                // the introduction's single page is.
                if (config.Introduction)
                    startPage = 1;
                else
                    startPage = 0;
            }

            for (int i = 0; i < content.Count; i++)
            {
                IBookletContent element = content[i];

                // Every content item must be a key in bookmarks or this throws. Example: bookmark
                // 3, a two-page ToC and an introduction give startPage 3 and page 6. That value is
                // clamped to totalPages, and a PageStart of 5 then makes it 10.
                int pageNumber = bookmarks[element] + startPage;

                pageNumber = pageNumber > totalPages ? totalPages : pageNumber;

                pageNumber += config.PageStart - 1;

                // Attachments are left out of the ToC unless ShowDocumentsInBookMark is set.
                if (element.Type == BookletContentType.ItemAttachment && !config.ShowDocumentsInBookMark)
                    continue;

                TocRowData rowData = null;
                int linkPage = -1;
                // A non-empty heading makes this a heading row. The heading text fills the number
                // column, and the row shows no page number and has no link.
                if (headings.ContainsKey(element) && !string.IsNullOrEmpty(headings[element]))
                {
                    // Extra characters - padding to adjust columnWidth size as much as we can.
                    rowData = new TocRowData(
                        headings[element],
                        PadWithEllipsis(element.Name.Trim(), config, headingState, leftMargin + columnWidth, 13.13f),
                        string.Empty,
                        string.Empty);
                    rowState = headingState;
                }
                else
                {
                    // 13.13 is the title column width in centimetres. PadWithEllipsis fills the
                    // remaining gap with dots when ShowEllipsesInTableOfContents is on.
                    rowData = new TocRowData(
                        string.Empty,
                        PadWithEllipsis(element.Name.Trim(), config, documentState, leftMargin + columnWidth, 13.13f),
                        string.Empty,
                        System.Convert.ToString(pageNumber));
                    rowState = documentState;
                    // Each call consumes the lowest remaining link for this doc id, so a document
                    // listed twice gets successive targets.
                    linkPage = addHyperlinks ? GetPageReference(tocHyperlinks, element.DocId) : -1;
                }
                // A row whose link was not found (-1) is written as plain text even when
                // hyperlinks are requested.
                contents.Rows.Add(CreateTableRow(rowData, rowState, linkPage > -1 ? addHyperlinks : false, linkPage));
            }

            // Add the appendix, if defined.
            if (config.Appendix)
            {
                // Add a new page to adjust the pdf offset.
                totalPages++;

                // Example: two headings plus an introduction number the appendix 4.
                int appendixNumber = headings.Count + 1;

                // Increment appendix number by one if introduction exists.
                if (config.Introduction) appendixNumber++;

                // int.MaxValue keys the appendix link, mirroring int.MinValue for the
                // introduction.
                int appendixLinkPage = addHyperlinks ? GetPageReference(tocHyperlinks, int.MaxValue) : -1;
                
                contents.Rows.Add(
                    CreateTableRow(new TocRowData(Convert.ToString(appendixNumber),
                            appendixText,
                            string.Empty,
                            string.Empty),
                        headingState, addHyperlinks, appendixLinkPage));
            }

            page.Paragraphs.Add(contents);

            #endregion

            page.PageInfo.Margin.Right = 45;
            
            // Lays out the added paragraphs so that a table spilling past one page appears in
            // doc.Pages before the caller reads the count.
            doc.ProcessParagraphs();

            // Only the first ToC page is returned. Any overflow pages exist only in doc.
            return page;
        }

        #endregion
    }
}
