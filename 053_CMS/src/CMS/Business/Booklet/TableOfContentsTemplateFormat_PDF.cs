using System;
using System.Text;
using System.Collections.Generic;
using CMS.Business;
using CMS.Business.Doc;
using CMS.Business.Archive;
using CMS.Business.DataDriven;
using CMS.Config;

using Aspose.Words;
using Aspose.Words.Tables;

using Aspose.Pdf;
using Aspose.Pdf.Facades;
using Aspose.Pdf.Text;
using Aspose.Words.Replacing;
using System.Text.RegularExpressions;
using CMS.Business.Util;

namespace CMS.Business.Booklet
{
    /**
		<summary>
		The template format for the table of contents with template support for PDF files.
		This format is the most flexible since it allows you to customize the table of contents with any custom layouts.
		</summary>
	*/
    public class TableOfContentsTemplateFormat : TableOfContentsFormatBase, ITableOfContentsFormatWithTags
    {
        // The name of this format
        public static string TITLE = "Template";

        // The list of tags to replace substitutes in the TOC template file
        public Dictionary<string, string> Replacements
        {
            get { return replacements; }
            set { replacements = value; }
        }
  
        // The name of the ToC style
        public override string Style
        {
            get
            {
               return TITLE;                
            }
        }

        public override bool SupportsFormat(BookletFormat format)
        {
            return format == BookletFormat.PDF;
        }

        // This function creates the template based table of contents
        public override string CreateTableOfContents(BookletConfig config, List<IBookletContent> content, Dictionary<IBookletContent, string> headings, Dictionary<IBookletContent, int> bookmarks, string introductionText,  string appendixText, string currentDocLocation, ref int tocPageLength, int totalPages)
        {
            return _CreateTableOfContents(config, content, headings, bookmarks, introductionText, appendixText, ref tocPageLength, totalPages, true);
        }

        /// <summary>
        /// Stamps a page number and sets a page label on every page from startPage on that belongs
        /// to a document. Pages that belong to no document, such as the TOC pages or placeholders,
        /// are left unstamped. The numbers restart at 1 on startPage, and PageStart is applied only
        /// in the formatted text.
        /// </summary>
        public override void AddPageNumbers(Aspose.Pdf.Document brief, BookletConfig config,  Dictionary<IBookletContent, int> bookmarks, int startPage, int totalPages, int pageNumberLocation)
        {
            // update the labels for prefix support
            Dictionary<IBookletContent, int> length = new Dictionary<IBookletContent, int>();
            // Pages per document are taken from the gap to the next bookmark, so the bookmarks
            // must be in page order. The last entry runs to totalPages. For example, bookmarks 3
            // and 8 with totalPages 12 give 5 and 4 pages.
            List<IBookletContent> keys = new List<IBookletContent>(bookmarks.Keys);
            for (int i = 0; i < keys.Count; i++)
            {
                // the top index
                if (keys[i].DocId == -1) { continue; }
                int end = 0;
                if (i < keys.Count - 1)
                {
                    end = bookmarks[keys[i + 1]];
                    // A next bookmark past the end is clamped to totalPages, so the last real
                    // document cannot claim pages that do not exist.
                    end = end > totalPages ? totalPages : end;
                    end = end - bookmarks[keys[i]];
                }
                else
                {
                    end = totalPages - bookmarks[keys[i]];
                }
                length[keys[i]] = end;
            }

            // The maps below are keyed by the physical PDF page, starting at startPage. Every page
            // of a document also gets the start and end of the first page of that document.
            int newIndex = 1;
            int pageRun = startPage;
            Dictionary<int, int> newSequenceNumbers = new Dictionary<int, int>();
            Dictionary<int, int> newSectionNumbers = new Dictionary<int, int>();
            Dictionary<int, string> newSectionNames = new Dictionary<int, string>();
            Dictionary<int, string> newSectionLetters = new Dictionary<int, string>();
            Dictionary<int, int> newSectionPageStarts = new Dictionary<int, int>();
            Dictionary<int, int> newSectionPageEnd = new Dictionary<int, int>();

            int currentSection = 0;
            IBookletContent currentSectionContent = null;

            for (int i = 0; i < keys.Count; i++)
            {
                IBookletContent kk = keys[i];
                // The section count rises on every level 1 entry before placeholders are skipped,
                // so section numbers and letters follow the headings and not the documents.
                if (kk.Level == 1)
                {
                    currentSection++;
                    currentSectionContent = kk;
                }
                // no need to check the placeholder pages, as they currently cannot make a top level
                if (kk.DocId == -1) { continue; }
                int count = length.ContainsKey(kk) ? length[kk] : 0;
                
                newSequenceNumbers[pageRun] = newIndex;
                newSectionNumbers[pageRun] = currentSection;
                // This needs a level 1 entry before the first document, otherwise
                // currentSectionContent is still null here.
                newSectionNames[pageRun] = currentSectionContent.Name;
                newSectionLetters[pageRun] = BriefTOCTemplate.ToLetter(currentSection);
                newSectionPageStarts[pageRun] = newIndex;
                // A document with no pages gets an end one below its start. For example, newIndex
                // 5 with count 0 gives an end of 4.
                newSectionPageEnd[pageRun] = (newIndex + count) - 1;
                int start = newSectionPageStarts[pageRun];
                int end = newSectionPageEnd[pageRun];
                pageRun++;
                newIndex++;

                // The first page is already mapped above, so only the remaining count - 1 pages
                // are added. All of them share the same start and end.
                for (int j = 1; j < count; j++)
                {
                    newSectionPageStarts[pageRun] = start;
                    newSectionPageEnd[pageRun] = end;
                    newSequenceNumbers[pageRun++] = newIndex++;
                }
            }

            // if the startPage is given to create a new TOC over existing pages, then we
            // start from the section stored for that page
            if (newSectionNumbers.ContainsKey(startPage))
            {
                currentSection = newSectionNumbers[startPage];
            }

            bool firstSection = true;
            int previousSection = -1;
            // now add the page numbers
            float fontSize = (float)CMS.Config.CMSConfigurationSettings.GetConfigDouble("cms.brief.pdf.pagenumber.font.size", 8.0);
            PdfFileInfo pdfFileInfo = new PdfFileInfo(brief);

            // The page secquence number where page indexing starts (after the TOC)
            int pageSequenceNumber = (brief.Pages.Count - (startPage - 1)) + (config.PageStart - 1);

            int currentSectionNumber = 0;
            string currSectionName = string.Empty;
            string currSectionLetter = string.Empty;

            // This value is computed but not used in the loop below.
            int lastOnMarker = (newSequenceNumbers.ContainsKey(startPage) ? (startPage - newSequenceNumbers[startPage]) : 0);


            for (int pageRunPDF = startPage; pageRunPDF <= brief.Pages.Count; pageRunPDF++)
            {
                // ignore any pages that are not designated, page before the first page in, and after the last page in
                if (!newSequenceNumbers.ContainsKey(pageRunPDF)) { continue; }

                // On every mapped page the section values are refreshed, so pages keep the section
                // of their own document.
                if (newSectionNumbers.ContainsKey(pageRunPDF))
                {
                    if (previousSection == -1) { previousSection = newSectionNumbers[pageRunPDF]; }
                    currentSectionNumber = newSectionNumbers[pageRunPDF];
                    currSectionName = newSectionNames[pageRunPDF];
                    currSectionLetter = newSectionLetters[pageRunPDF];
                    // Only pages in the first section seen get the PageStart offset on their
                    // section start and end. Later sections count from 1.
                    firstSection = (currentSectionNumber == previousSection);

                }

                int currentSequenceNumber = newSequenceNumbers[pageRunPDF];
                int sectionPageStart = newSectionPageStarts[pageRunPDF] + (firstSection ? config.PageStart - 1 : 0);
                int sectionPageEnd = newSectionPageEnd[pageRunPDF] + (firstSection ? config.PageStart - 1 : 0);


                string pn = Convert.ToString(currentSequenceNumber);

                double pageWidth = pdfFileInfo.GetPageWidth(pageRunPDF);
                // A zero width from PdfFileInfo is replaced by 1 before it is passed to
                // CreateStamp.
                if (pageWidth == 0)
                {
                    pageWidth = 1;
                }

                // first test if there is a page number format set in the config, otherwise
                // simply use the default sequence number
                if (!string.IsNullOrEmpty(config.PageNumberFormat))
                {
                    pn = config.PageNumberFormat;
                    pn = pn.Replace("<HeadingNumber>", Convert.ToString(currentSectionNumber));

                    pn = pn.Replace("<HeadingName>", currSectionName);
                    pn = pn.Replace("<HeadingLetter>", currSectionLetter);
                    // The heading letter is used as a prefix. For example, section 2 on page 7
                    // with PageStart 1 gives "B7".
                    pn = pn.Replace("<DocumentHeadingPage>", string.Format("{0}{1}", currSectionLetter, currentSequenceNumber + (config.PageStart - 1)));
                    pn = pn.Replace("<DocumentHeadingPageStart>", string.Format("{0}{1}", currSectionLetter, sectionPageStart));
                    pn = pn.Replace("<DocumentHeadingPageEnd>", string.Format("{0}{1}", currSectionLetter, sectionPageEnd));

                    pn = pn.Replace("<#>", System.Convert.ToString(currentSequenceNumber + (config.PageStart - 1)));
                    // <#> is replaced before the bare #, otherwise the # inside it would be
                    // replaced first and leave the angle brackets around the number.
                    pn = pn.Replace("#", System.Convert.ToString(currentSequenceNumber + (config.PageStart - 1)));
                    pn = pn.Replace("<TotalPages>", pageSequenceNumber.ToString());
                    pn = pn.Replace("<total>", pageSequenceNumber.ToString());

                }
                // add the page number as a stamp in the last line across
                brief.Pages[pageRunPDF].AddStamp(CreateStamp(pn, config.TableOfContentsFont, pageWidth, brief.Pages[pageRunPDF].Rect.Width, brief.Pages[pageRunPDF].CropBox.LLX, brief.Pages[pageRunPDF].CropBox.LLY, pageRunPDF, pageNumberLocation, config.PageNumberFontSize));

                // create the stamp label as the prefix and the newsequenceNumber
                PageLabel label = new PageLabel();
                label.Prefix = currSectionLetter;
                // NumberingStyle None means the viewer shows only the prefix letter, and
                // StartingValue holds the sequence number without the PageStart offset.
                label.NumberingStyle = NumberingStyle.None;
                label.StartingValue = currentSequenceNumber;
                brief.PageLabels.UpdateLabel(pageRunPDF, label);
            }
        }

        public Dictionary<string, string> replacements = null;

        // To create the template based table of contents
        // The template will define the layout of the table of contents.
        // This method has several stages
        // (1) the contents are organised into headings and attached documents.
        // (2) these headings and documents are inserted into a list by column (e.g. { heading | doc number | doc letter | doc title | doc date | doc page } )
        // (3) the table markers are isolated to create a single row that will be copied down the table for each heading and document insertion (defined in (2))
        // (4) a new Word document is created based on the TOC Template (which contains the table)
        // (5) the substitutions and contents are inserted into the table row and page indexes are marked
        // (6) the Word document is saved to PDF and read by ASPOSE
        // (7) the marked texts are located in the PDF using the ASPOSE tool - PdfContentEditor
        // (8) the page indexes are added as hyperlinks to the marked text (allowing the user to click on it and jump to the document
        private string _CreateTableOfContents(BookletConfig config, List<IBookletContent> content, Dictionary<IBookletContent, string> headings, Dictionary<IBookletContent, int> bookmarks, string introductionText, string appendixText, ref int tocPageLength, int totalPages, bool asPdf = true)
        {
            // The rootHeadings represent the top level headings, and the documents represent the actual documents added into the mix
            Dictionary<Heading, List<BriefDocument>> rootHeadings = new Dictionary<Heading, List<BriefDocument>>();
            // The documentHeadings represents all the headings where documents are places i.e. no documents are placeholder pages and not included
            Dictionary<Heading, List<BriefDocument>> documentHeadings = new Dictionary<Heading, List<BriefDocument>>();
            Dictionary<Heading, List<Heading>> subHeadings = new Dictionary<Heading, List<Heading>>();
           
            // the page count is adjusted to take into account the TOC pages plus the index of the page must be adjusted
            // if the page starts at an index greater than 1
            int tocLength = tocPageLength;
            // Document bookmarks do not count the TOC pages, so totalPages is raised by the TOC
            // length. The introduction and appendix pages are added in the same way below.
            totalPages += tocPageLength;

            if (config.Introduction)
            {
                totalPages++;
                // The introduction page sits in front of the documents, so it also shifts every
                // document start through tocLength.
                tocLength++;
                // The introduction always takes heading number 1 and letter A. It is added before
                // the loop, and topLevelOffset then starts at 1, so the first real heading
                // gets number 2.
                rootHeadings[new Heading(introductionText, "1", BriefTOCTemplate.ToLetter(1), 1)] = new List<BriefDocument>();
            }
            if (config.Appendix)
            {
                totalPages++;
            }
            // the keys for the headings and documents are used to iterate through adding sections headings and documents
            // as you will see, subsequent heading levels are added as long as they are next level down.
            List<IBookletContent> keys = new List<IBookletContent>(bookmarks.Keys);
            Dictionary<IBookletContent, int> length = new Dictionary<IBookletContent, int>(); // count of pages per document
            
            // the stack for the headings is used to maintain the current context
            // when headings are defined, they are added to stack, if they dont set context they are added to the parents
            Stack<Heading> hierarchyStack = new Stack<Heading>();
            // first is true only right after a Section entry. A heading that directly follows
            // another, deeper heading becomes its child rather than a new top level heading.
            bool first = false;
            int topLevelOffset = config.Introduction ? 1 : 0;
            int documentCount = 0;
            int nextLevelBookmark = 0;
            var tagHyperlinks = new List<Tuple<int, int>>();
            tagHyperlinks.AddRange(config.TocHyperlinks);
            for (int i = 0; i < keys.Count; i++)
            {
                if (keys[i].Type == BookletContentType.Section)
                {
                    // if first, then there is no need to look at the headings, if its the beginning or a heading at the same level, we need to clear the stack
                    // we want to clear all the headings above this level, so we use this logic
                    // - we are not on a heading directly after another heading
                    // - or the heading is at the same or a higher level than the current context
                    if (first == false || (hierarchyStack.Count != 0 && keys[i].Level <= hierarchyStack.Peek().headingLevel))
                    {
                        // is it really a top level heading?
                        topLevelOffset += 1;

                        if (first)
                        {
                            while (hierarchyStack.Count != 0 && keys[i].Level <= hierarchyStack.Pop().headingLevel) ;
                        }
                        Heading heading = new Heading(keys[i].Name, topLevelOffset.ToString(), BriefTOCTemplate.ToLetter(topLevelOffset), keys[i].Level);

                        // The top level heading
                        rootHeadings[heading] = new List<BriefDocument>();
                        subHeadings[heading] = new List<Heading>();
                        documentHeadings[heading] = new List<BriefDocument>();

                        // add the top of the context queue - any new headings at the top level will be assumed to be child headings to this
                        hierarchyStack.Push(heading);
                        // nextLevelBookmark is the page of the entry after the heading, normally
                        // its first document. Document pages are counted relative to it.
                        nextLevelBookmark = i < keys.Count - 1 ? bookmarks[keys[i + 1]] : totalPages;
                    }
                    else
                    {
                        // use the top level heading of the stack, it will be the last logical context
                        Heading topHeading = hierarchyStack.Peek();
                        // Child headings are numbered after their parent, using the count of
                        // siblings so far. For example, the third child of heading 2 becomes "2.3"
                        // and "B.3".
                        string headingNumber = string.Format("{0}.{1}", topHeading.headingNumber, subHeadings[topHeading].Count + 1);
                        string headingLetter = string.Format("{0}.{1}", topHeading.headingLetter, subHeadings[topHeading].Count + 1);

                        Heading sectionHeading = new Heading(keys[i].Name, headingNumber, headingLetter, keys[i].Level);
                        
                        // Add the new heading to the parent subheadings
                        subHeadings[topHeading].Add(sectionHeading);
                        subHeadings[sectionHeading] = new List<Heading>();
                        documentHeadings[sectionHeading] = new List<BriefDocument>();


                        // add the heading as the new context - again it could be any heading of any level greater than
                        // the one we encountered as part of the above check on the previous iteration
                        hierarchyStack.Push(sectionHeading);
                        nextLevelBookmark = i < keys.Count - 1 ? bookmarks[keys[i + 1]] : totalPages;

                    }

                    // Track the case that it is the first iteration
                    first = true;
                }
                else
                {
                    first = false;

                    // This assumes the stack holds at least one heading, so the booklet must not
                    // start with a document. The search stops at the heading exactly one level
                    // above the document, or at the bottom of the stack. The heading found is
                    // pushed back so it stays the current context.
                    Heading topHeading = hierarchyStack.Pop();
                    while (topHeading.headingLevel + 1 != keys[i].Level && hierarchyStack.Count != 0)
                    {
                        topHeading = hierarchyStack.Pop();
                    }
                    // Pop either throws or returns a heading, so this branch is never reached.
                    if (topHeading == null)
                    {
                        topLevelOffset++;
                        topHeading = new Heading("Documents", topLevelOffset.ToString(), BriefTOCTemplate.ToLetter(topLevelOffset), keys[i].Level - 1);
                        rootHeadings[topHeading] = new List<BriefDocument>();
                    }
                    hierarchyStack.Push(topHeading);
                    // count is the 1-based position of this document under its heading, counting
                    // the documents and subheadings already placed there.
                    int count = documentHeadings.ContainsKey(topHeading) ? documentHeadings[topHeading].Count : 0;
                    count += subHeadings.ContainsKey(topHeading) ? subHeadings[topHeading].Count : 0;
                    
                    count++;
                    documentCount++;
                    // Document starts are shifted by the TOC and introduction pages. For example,
                    // bookmark 3, tocLength 2 and PageStart 1 give page 5.
                    int pageStart = bookmarks[keys[i]] + tocLength;
                    pageStart = pageStart > totalPages ? totalPages : pageStart;
                    pageStart += (config.PageStart - 1);

                    // The end comes from the next bookmark minus 1, with the same tocLength shift
                    // used for the start. The last document runs to totalPages.
                    int pageEnd = (i == keys.Count - 1 ? totalPages : bookmarks[keys[i + 1]] - 1 + tocLength);
                    pageEnd += (config.PageStart - 1);

                    string letter = BriefTOCTemplate.ToLetter(documentCount);
                    // This gives the page within the heading, counting from the heading's first
                    // entry as page 1. For example, with no TOC pages and PageStart 1, pageStart 12
                    // with nextLevelBookmark 10 gives 3.
                    int sectionPageStart = pageStart - (nextLevelBookmark + tocLength + (config.PageStart - 1) - 1);
                    int sectionPageEnd = pageEnd - (nextLevelBookmark + tocLength + (config.PageStart - 1) - 1);
                    string documentDate;
                    BriefDocument briefDocument;

                    // content is indexed by the same i as the bookmark keys, so both lists must
                    // hold the same entries in the same order.
                    DateTime docOpenDate = content[i].DocumentDate;
                    docOpenDate = docOpenDate.ToLocalTime();
                    // The date is converted to local time and shown in the short date pattern of
                    // the current culture.
                    documentDate = docOpenDate.ToString("d");
                    // When TOC hyperlinks are off, the link page is -1, and Insert then adds no
                    // marker.
                    briefDocument = new BriefDocument(keys[i].Name, content[i].DocId, documentCount.ToString(), letter, pageStart, pageEnd, documentDate, topHeading.headingNumber, topHeading.headingLetter, topHeading.headingName, count, sectionPageStart, sectionPageEnd, (!config.HyperlinksInTOC ? -1 : GetPageReference(tagHyperlinks, content[i].DocId)));

                    // Only documents directly under a level 1 heading are listed in rootHeadings.
                    // Every document is listed in documentHeadings, which is what Insert renders.
                    if (topHeading.headingLevel == 1)
                    {
                        rootHeadings[topHeading].Add(briefDocument);
                    }
                    documentHeadings[topHeading].Add(briefDocument);
                }
            }

            // add the appendix
            if (config.Appendix)
            {
                // The appendix is numbered after all the headings, plus one more when there is an
                // introduction.
                int tocIndex = headings.Count + 1;
                if (config.Introduction)
                {
                    tocIndex++;
                }

                rootHeadings[new Heading(appendixText, Convert.ToString(tocIndex), BriefTOCTemplate.ToLetter(tocIndex), 1)] = new List<BriefDocument>();
            }

            Aspose.Words.Document briefTOC = new Aspose.Words.Document();

            if (config.TableOfContentsTemplate != null)
            {
                // The template is copied to a temporary file, which is deleted once it has been loaded
                string url = FileSystemLayer.GetTempFileName(FileSystemLayer.GetExtension(config.TableOfContentsTemplate.Name));
                // The template is downloaded to a temporary file so its tags can be replaced in
                // place before Aspose.Words loads it.
                FileSystemLayer.FileCopy(AssembledDocumentFactory.DownloadDocument(config.TableOfContentsTemplate), url);

                var handler = default(IDocumentAssemblyFileTypeHandlerDirect);
                var documentType = DocumentHelper.GetDocumentType(config.TableOfContentsTemplate.Name);

                if (documentType == DocumentType.WORD)
                {
                    handler = new DocumentAssemblyAsposeWordsFileTypeHandler();
                }
                else if (documentType == DocumentType.PDF)
                {
                    handler = new DocumentAssemblyAsposePdfFileTypeHandler();
                }
                if (handler != null)
                {
                    // A template that is neither Word nor PDF is loaded without tag substitution.
                    handler.DoTextSubstitution(ref url, config.TableOfContentsTemplate, config.Tags);
                }
                briefTOC = new Aspose.Words.Document(url);
                // The temporary file is deleted as soon as it has been loaded, because the
                // document is held in memory from then on.
                FileSystemLayer.TryDeleteIfExists(url);
            }

            // look for the first table in the TOC template that contains any of the template fields
            Aspose.Words.Tables.Table briefTOCtable = null;
            // Only the first table in the first section that contains any known field is used.
            // Other tables stay as they are.
            foreach (Aspose.Words.Tables.Table table in briefTOC.FirstSection.Body.GetChildNodes(NodeType.Table, true))
            {
                foreach (string field in BriefTOCTemplate.Fields)
                {
                    if (table.Range.Text.Contains(field))
                    {
                        briefTOCtable = table;
                        break;
                    }
                }
                if (briefTOCtable != null)
                {
                    break;
                }
            }

            foreach (Aspose.Words.HeaderFooter headerFooter in briefTOC.FirstSection.HeadersFooters)
            {
                // Clear the first footer with any text in the table of contents
                if (!string.IsNullOrWhiteSpace(headerFooter.GetText()))
                {
                    // Only the first footer that has text is cleared. Headers and any further
                    // footers are kept.
                    if (headerFooter.HeaderFooterType == HeaderFooterType.FooterEven ||
                       headerFooter.HeaderFooterType == HeaderFooterType.FooterFirst ||
                       headerFooter.HeaderFooterType == HeaderFooterType.FooterPrimary)
                    {
                        // This nullifies the footer
                        headerFooter.Range.Replace(new System.Text.RegularExpressions.Regex(".*"), string.Empty, new Aspose.Words.Replacing.FindReplaceOptions(FindReplaceDirection.Forward));
                        break;
                    }
                }
            }

            // we are done here if we never found the table
            if ((briefTOCtable == null) || (briefTOCtable.Rows.Count == 0))
            {
                return null;
            }

            // we need to insert the results with headings for each root one by one
            Node headingRow = briefTOCtable.Rows.Count > 1 ? briefTOCtable.FirstRow.Clone(true) : null;
            Node documentRow = briefTOCtable.Rows.Count > 1 ? briefTOCtable.LastRow : briefTOCtable.FirstRow;
            // The template rows are removed. From here on, rows are only added as clones of these
            // two rows.
            briefTOCtable.Rows.Clear();

            // we want to build a list of the markers that we insert, each with the page
            // it should link to
            Dictionary<string, int> pageReferenceMarkers = new Dictionary<string, int>();
            // Each root heading brings its subheadings and documents with it through recursion, in
            // the order the headings were added to the dictionary.
            foreach (Heading root in rootHeadings.Keys)
            {
                if (headingRow != null || documentRow != null)
                {
                    Insert(ref briefTOCtable, ref headingRow, ref documentRow, root, subHeadings, documentHeadings, ref pageReferenceMarkers);
                }
            }  

            // ASPOSE
            // when the Text contains placemarks we need to hyperlink these contents to the
            // 0. Save the word doc as PDF
            // 1. Open it in ASPOSE
            // 2. Search the placemark text 
            // 3. Replace it with a hyperlink to the page

            string tocWordDoc = FileSystemLayer.GetTempFileName(".pdf");
            briefTOC.Save(tocWordDoc);
            // The layout is updated after saving, so PageCount is current for the Word path when
            // asPdf is false.
            briefTOC.UpdatePageLayout();

            // Now open the doc in ASPOSE so we find the location of any page reference markers we inserted into the document
            // and replace those markers with any hyperlinks
            if (config.TocHyperlinks != null && config.TocHyperlinks.Count > 0)
            {

                using (PdfContentEditor tocPdf = new PdfContentEditor())
                {
                    // open the word doc pdf
                    tocPdf.BindPdf(tocWordDoc);

                    // now look for the keys we inserted and replace them with hyperlinks to the page
                    foreach (string marker in pageReferenceMarkers.Keys)
                    {
                        TextFragmentAbsorber absorber = new TextFragmentAbsorber(marker);
                        foreach (Page page in tocPdf.Document.Pages)
                        {
                            page.Accept(absorber);
                            foreach (TextFragment fragment in absorber.TextFragments)
                            {
                                LocalHyperlink link = new LocalHyperlink();
                                // The marker text itself holds the target page. Each match gets a
                                // link to that page, and then its text is cleared so the marker
                                // does not show.
                                link.TargetPageNumber = pageReferenceMarkers[marker];
                                fragment.Hyperlink = link;
                                fragment.Text = string.Empty;
                            }
                        }
                    }
                    // save it
                    tocPdf.Document.Save(tocWordDoc);
                }

            }

            // The returned length is the page count of the PDF as saved, including any hyperlink
            // edits.
            tocPageLength = asPdf ? (new Aspose.Pdf.Document(tocWordDoc)).Pages.Count : briefTOC.PageCount;

            return tocWordDoc;

        }

        // Inserts the root heading and all sub headings as a context. During recursion of each heading context, the child documents will be inserted.
        private void Insert(ref Aspose.Words.Tables.Table table, ref Node headingRow, ref Node documentRow, Heading heading, Dictionary<Heading, List<Heading>> headings, Dictionary<Heading, List<BriefDocument>> documents, ref Dictionary<string, int> markers)
        {

            string highlightMarker = "^";

            // Each row is a deep clone, so the template rows stay unchanged for the next insert.
            Node row = headingRow != null ? table.AppendChild(headingRow.Clone(true)) : null;
            if (row != null)
            {
                foreach (string field in heading.Substitutes.Keys)
                {
                    row.Range.Replace(field, heading.Substitutes[field], new FindReplaceOptions(FindReplaceDirection.Forward));
                }
            }

            // Secondary headings
            if (headings.ContainsKey(heading) && (headings[heading].Count != 0))
            {
                foreach (Heading child in headings[heading])
                {
                    Insert(ref table, ref headingRow, ref documentRow, child, headings, documents, ref markers);
                }
            }

            // documents
            if (documents.ContainsKey(heading) && (documents[heading].Count != 0))
            {
                foreach (BriefDocument document in documents[heading])
                {
                    // The document fields are looked up by id. A null result still gives the
                    // built-in fields, with an empty <DocumentName>.
                    Dictionary<string, string> documentSubstitute = document.Substitutes(EntityUtil.Instance.FindByPrimaryKey(KnownDataDrivenEntities.DOCUMENT, document.DocumentId, null));

                    row = table.AppendChild(documentRow.Clone(true));
                    foreach (string field in documentSubstitute.Keys)
                    {
                        row.Range.Replace(field, documentSubstitute[field], new FindReplaceOptions(FindReplaceDirection.Forward));
                    }

                    if (document.HyperlinkPage != -1)
                    {
                        // This is the hyperlink page reference in the first cell
                        var cell = ((Aspose.Words.Tables.Row)row).Cells[0];
                        Aspose.Words.Paragraph p = cell.FirstParagraph;
                        Run r = new Run(table.Document);
                        // The marker looks like "^12^". Documents that link to the same page share
                        // one key, which the hyperlink pass handles once for all matches.
                        r.Text = string.Format("{0}{1}{2}", highlightMarker, document.HyperlinkPage, highlightMarker);
                        markers[r.Text] = document.HyperlinkPage;
                        p.AppendChild(r);
                    }
                }
            }
           
        }
    }

    public class BriefTOCTemplate
    {

        /// <summary>
        /// This maps a 1-based index to letters by repeating one letter. With a 26-letter alphabet,
        /// 1 gives "A", 26 gives "Z", 27 gives "AA" and 28 gives "BB". The index must be at least
        /// 1.
        /// </summary>
        public static string ToLetter(int index)
        {
            index--;
            int remainder = index % TableOfContentsAlphabeticalFormat.ALPHABET.Length;
            int quotient = index / TableOfContentsAlphabeticalFormat.ALPHABET.Length;

            StringBuilder sb = new StringBuilder();

            for (int i = 0; i <= quotient; i++)
            {
                sb.Append(Char.ToUpper(TableOfContentsAlphabeticalFormat.ALPHABET[remainder]));
            }
            return sb.ToString();

        }

        /// <summary>
        /// These are the fields that mark a table as the TOC table.
        /// </summary>
        public static List<string> Fields = new List<string> { "<HeadingName>", "<HeadingNumber>", "<HeadingLetter>", "<DocumentDate>", "<DocumentTitle>", "<DocumentID>", "<DocumentNumber>", "<DocumentLetter>", "<DocumentPage>", "<DocumentPageStart>", "<DocumentPageEnd>", "<DocumentPageCount>", "<DocumentHeadingNumber>", "<DocumentHeadingPage>", "<DocumentHeadingPageStart>", "<DocumentHeadingPageEnd>", "<DocumentPageStartEnd>", "<DocumentHeadingPageStartEnd>" ,"<DocumentName>" };
        public static List<string> AllFields = new List<string>(Fields) { "HeadingTitle", "SecNumber", "SecTitle", "total", "TotalPages" };

    }

    public class Heading
    {

        /// <summary>
        /// This builds a new dictionary on every read, so callers may change the result.
        /// </summary>
        public Dictionary<string, string> Substitutes
        {
            get
            {
                Dictionary<string, string> substitutes = new Dictionary<string, string>();
                substitutes["<HeadingName>"] = headingName;
                substitutes["<HeadingNumber>"] = headingNumber;
                substitutes["<HeadingLetter>"] = headingLetter;
                return substitutes;
            }
        }

        public string headingName = string.Empty;
        public string headingNumber = string.Empty;
        public string headingLetter = string.Empty;
        public int headingLevel = -1;

        public Heading(string name, string number, string letter, int level)
        {
            this.headingName = name;
            this.headingNumber = number;
            this.headingLetter = letter;
            this.headingLevel = level;
        }

        public override string ToString()
        {
            return string.Format("{0}({1})", this.headingName, this.headingNumber);
        }
    }

    public class BriefBookmark
    {
        public BriefBookmark(int page)
        {
            Page = page;
            Name = string.Empty;
        }
        public BriefBookmark(int page, string name)
        {
            Page = page;
            Name = name;
        }
        public string Name
        {
            get;
            set;
        }
        public int Page
        {
            get;
            set;
        }
    }

    public class BriefDocument
    {
        private string documentTitle = string.Empty;
        private int documentId = -1;
        private string documentNumber = string.Empty;
        private string documentDate = string.Empty;
        private string documentLetter = string.Empty;
        private int documentPageStart = -1;
        private int documentPageEnd = -1;
        private string documentSection = string.Empty;
        private string documentSectionLetter = string.Empty;
        private string documentSectionName = string.Empty;
        private int documentSectionNumber = -1;
        private int documentSectionPageStart = -1;
        private int documentSectionPageEnd = -1;
        private int hyperlinkPage = -1;

        public int DocumentId
        {
            get
            {
                return documentId;
            }
        }

        public int HyperlinkPage
        {
            get
            {
                return hyperlinkPage;

            }
        }

        /// <summary>
        /// This returns the built-in document fields plus one field for each data-driven attribute
        /// that has a value. Later keys overwrite earlier ones with the same name.
        /// </summary>
        public Dictionary<string, string> Substitutes(IDataDrivenInfo documentInfo)
        {
            Dictionary<string, string> substitutes = new Dictionary<string, string>();
            substitutes["<DocumentTitle>"] = documentTitle;
            substitutes["<DocumentID>"] = documentId.ToString();
            substitutes["<DocumentNumber>"] = documentNumber;
            substitutes["<DocumentLetter>"] = documentLetter;
            substitutes["<DocumentPage>"] = documentPageStart.ToString();
            substitutes["<DocumentPageStart>"] = documentPageStart.ToString();
            substitutes["<DocumentPageEnd>"] = documentPageEnd.ToString();
            // A document of a single page shows one number, otherwise it shows a range, for
            // example "5-7".
            substitutes["<DocumentPageStartEnd>"] = documentPageStart == documentPageEnd ? documentPageStart.ToString() : string.Format("{0}-{1}", documentPageStart, documentPageEnd); ;
            // This is the inclusive count. For example, pages 5 to 7 give 3.
            substitutes["<DocumentPageCount>"] = ((documentPageEnd - (documentPageStart - 1))).ToString();
            substitutes["<HeadingNumber>"] = documentSection;
            substitutes["<HeadingName>"] = documentSectionName;
            substitutes["<HeadingLetter>"] = documentSectionLetter;
            substitutes["<DocumentHeadingNumber>"] = documentSectionNumber.ToString();
            substitutes["<DocumentHeadingPage>"] = documentSectionPageStart.ToString();
            substitutes["<DocumentHeadingPageStart>"] = documentSectionPageStart.ToString();
            substitutes["<DocumentHeadingPageEnd>"] = documentSectionPageEnd.ToString();
            substitutes["<DocumentHeadingPageStartEnd>"] = documentSectionPageStart == documentSectionPageEnd ? documentSectionPageStart.ToString() : string.Format("{0}-{1}", documentSectionPageStart, documentSectionPageEnd); ;

            substitutes["<DocumentDate>"] = documentDate;
            substitutes["<DocumentName>"] = documentInfo != null ? documentInfo.Name : string.Empty;

            if (documentInfo != null)
            {
                foreach (IDataDrivenAttribute attribute in documentInfo.Attributes)
                {
                    if (attribute.Value == null) { continue; }
                                                          
                    bool replacementFound = false;
                    // Each non-empty replacement tag adds a field. Only when there is none does
                    // the model name become the tag.
                    foreach (IReplacementTag replacement in attribute.Model.Replacements.Values)
                    {
                        if (!string.IsNullOrWhiteSpace(replacement.Tag))
                        {
                            replacementFound = true;
                            AddSubstitute(ref substitutes, attribute, replacement.Tag);
                        }
                    }
                    if (!replacementFound)
                    {
                        AddSubstitute(ref substitutes, attribute, attribute.Model.Name);
                    }
                }

            }
            return substitutes;
        }

        

        public BriefDocument(string title, int id, string number, string letter, int pageStart, int pageEnd, string documentDate, string section, string sectionLetter, string sectionName, int documentSectionNumber, int sectionPageStart, int sectionPageEnd, int hyperlinkPage)
        {
            documentTitle = title;
            documentId = id;
            documentNumber = number;
            documentLetter = letter;
            documentPageStart = pageStart;
            documentPageEnd = pageEnd;
            this.documentDate = documentDate;
            documentSection = section;
            documentSectionLetter = sectionLetter;
            documentSectionName = sectionName;
            this.documentSectionNumber = documentSectionNumber;
            documentSectionPageStart = sectionPageStart;
            documentSectionPageEnd = sectionPageEnd;
            this.hyperlinkPage = hyperlinkPage;
        }


        /// <summary>
        /// Tags are prefixed with "Document" unless they already start with it. For example, both
        /// "Meeting" and "DocumentMeeting" give "&lt;DocumentMeeting&gt;".
        /// </summary>
        private void AddSubstitute(ref Dictionary<string, string> substitutes, IDataDrivenAttribute attribute, string tag)
        {
            // Dates
            if (attribute.Value is DateTime)
            {
                DateTime value = (DateTime)attribute.Value;
                // For DateTime values, the date parts are added as separate fields as well as the
                // display value below.
                substitutes[$"<{(tag.StartsWith("Document") ? string.Empty : "Document")}{tag}DayOfWeek>"] = Convert.ToString((int)value.DayOfWeek);
                substitutes[$"<{(tag.StartsWith("Document") ? string.Empty : "Document")}{tag}MonthOfYear>"] = Convert.ToString(value.Month);
                substitutes[$"<{(tag.StartsWith("Document") ? string.Empty : "Document")}{tag}Time>"] = value.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ShortTimePattern));
                substitutes[$"<{(tag.StartsWith("Document") ? string.Empty : "Document")}{tag}Day>"] = value.ToString("dddd");
                substitutes[$"<{(tag.StartsWith("Document") ? string.Empty : "Document")}{tag}DayDD>"] = value.ToString("dd");
                substitutes[$"<{(tag.StartsWith("Document") ? string.Empty : "Document")}{tag}Month>"] = value.ToString("MMMM");
                substitutes[$"<{(tag.StartsWith("Document") ? string.Empty : "Document")}{tag}MonthMM>"] = value.ToString("MM");
                substitutes[$"<{(tag.StartsWith("Document") ? string.Empty : "Document")}{tag}Year>"] = value.ToString("yyyy");
                substitutes[$"<{(tag.StartsWith("Document") ? string.Empty : "Document")}{tag}YearYY>"] = value.ToString("yy");
            }

            substitutes[$"<{(tag.StartsWith("Document") ? string.Empty : "Document")}{tag}>"] = EntityUtil.ToDisplayValue(attribute);

        }
        public override string ToString()
        {
            return string.Format("{0}({1})", this.documentTitle, this.documentSectionNumber);
        }

    }
}
