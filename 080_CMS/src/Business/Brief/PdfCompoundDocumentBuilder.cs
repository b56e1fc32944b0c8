/*
 * Assembles one PDF brief from a cover template, an optional table of contents, optional one-page
 * introduction and appendix pages, and a run of sections and documents, then adds page numbers and
 * a bookmark tree before saving. Callers first register content through AddSection and the
 * AddDocument overloads. These convert each source file to a temporary PDF with MakeCompatible,
 * record the content's 1-based start page within the body in _bookmarkToPageDict, and advance the
 * shared _page counter. Save must run after all registration: it appends pages in the order cover,
 * contents, introduction, documents, appendix, and adds the count of pages in front of the body to
 * each recorded page to place labels, contents entries and bookmarks. Contents layouts come from
 * plugins chosen by the configured style name, with a Word-built table when no plugin matches.
 */
using Aspose.Pdf;
using Aspose.Words;
using CMS.Business.Doc;
using CMS.Business.Doc.Booklet;
using CMS.Business.Doc.Transfer;
using CMS.Business.Exceptions;
using CMS.Business.Plugin;
using CMS.Business.Util;
using CMS.Business.Word;
using CMS.Config;
using CMS.Ui.Util;
using CMS.Utility.Aspose;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Aspose.Pdf;
using Aspose.Pdf.Annotations;
using Aspose.Pdf.Facades;
using System.Diagnostics;
using System.Reflection;

namespace CMS.Business.Brief
{
    /// <summary>
    /// Registration state lives in instance fields that are only added to, never cleared, and Save
    /// also rewrites _coverDocument. Each call to Save therefore sees everything registered on this
    /// instance so far.
    /// </summary>
    public class PdfCompoundDocumentBuilder : ICompoundDocumentBuilder
    {
        /// <summary>
        /// Tag-to-value pairs that Save applies to a Word cover template; null or empty leaves the
        /// cover file untouched.
        /// </summary>
        Dictionary<string, string> replacements = null;
        /// <summary>
        /// Start page of each registered content item, counted from 1 over the body documents only,
        /// so cover, contents and introduction pages are not included. A section without its own
        /// file gets the current _page, which is the page where the next document will start.
        /// </summary>
        Dictionary<IBookletContent, int> _bookmarkToPageDict = new Dictionary<IBookletContent, int>();
        /// <summary>
        /// Next free body page, 1-based. For example, a first document of 3 pages is recorded at 1
        /// and moves this to 4; a following 5-page document is recorded at 4 and moves it to 9.
        /// </summary>
        int _page = 1;
        /// <summary>
        /// Content in registration order; this order drives the bookmark tree, the Word contents
        /// rows and the document ordinals used for plugin page ranges.
        /// </summary>
        List<IBookletContent> _content = new List<IBookletContent>();
        /// <summary>
        /// Path of the cover template set through Template; Save replaces it with a temporary Word
        /// file when tag replacements are applied.
        /// </summary>
        string _coverDocument = null;
        /// <summary>
        /// Section number text per content item, stored only when AddSection receives a non-empty
        /// number; used as a title prefix in bookmarks and contents rows.
        /// </summary>
        Dictionary<IBookletContent, string> _bcToHeadingDict = new Dictionary<IBookletContent, string>();
        BookletConfig _bookConfig = null;
        string _introText = "Introduction";
        string _appendixText = "Appendix";
        /// <summary>
        /// Last section number passed to AddSection, including empty ones.
        /// </summary>
        string _lastSectionNumber = string.Empty;
        /// <summary>
        /// Contents layout plugins keyed by their Style name, compared without regard to case.
        /// </summary>
        Dictionary<string, ITableOfContentsFormat> tocStyles = null;
        /// <summary>
        /// Zoom for every bookmark destination created here; it is refreshed from the config in
        /// AddBookMarks and AddDocumentBookmarks before ConfigureChildBookmark reads it.
        /// </summary>
        double defaultBookmarkZoom = 0.0D;
        /// <summary>
        /// Content ID mapped to the temporary PDF that Save appends. Dictionary.Add in
        /// AddContentDocument throws on a repeated ID, so each ID can be registered once.
        /// </summary>
        Dictionary<int, string> _documentWithContentList = new Dictionary<int,string>();
        /// <summary>
        /// Directory of the most recent temporary file name handed out by GetTempFilename.
        /// </summary>
        string _assemblyLocation = string.Empty;

        /// <summary>
        /// Loads every ITableOfContentsFormat plugin. When two plugins share a Style name,
        /// differing only in case or not at all, the later one replaces the earlier in the
        /// dictionary.
        /// </summary>
        public PdfCompoundDocumentBuilder()
        {
            PluginManager pluginManager = new PluginManager();
            pluginManager.InterfacePlugin = true;
            pluginManager.PluginType = typeof(ITableOfContentsFormat);

            tocStyles = new Dictionary<string, ITableOfContentsFormat>(StringComparer.OrdinalIgnoreCase);

            foreach (ITableOfContentsFormat style in pluginManager.GetPlugins())
            {
                tocStyles[style.Style] = style;
            }
        }

        public BookletConfig Config
        {
            get { return _bookConfig; }
            set { _bookConfig = value; }
        }

        public Dictionary<string, string> Replacements
        {
            get { return replacements; }
            set { replacements = value; }
        }

        /// <summary>
        /// Copies every page of one temporary PDF into completeBrief after stripping its link
        /// annotations, keeps the source outlines under documentId for fallback bookmarks, then
        /// deletes the source file. Save calls this on a worker task with a fresh document per
        /// part, so a timed-out part never touches the brief itself.
        /// </summary>
        private void AppendDocumentPages(string docToAppendLocation, Aspose.Pdf.Document completeBrief, int documentId, Dictionary<int, OutlineCollection> documentBookmarks)
        {
            Aspose.Pdf.Document docToAppend = new Aspose.Pdf.Document(docToAppendLocation);
            // Matching is by exact runtime type, so only annotations whose type is exactly
            // LinkAnnotation are removed; other annotation types are kept on the page.
            List<Type> acceptedTypes = new List<Type>() { typeof(Aspose.Pdf.Annotations.LinkAnnotation) };
            for (int i = 1; i <= docToAppend.Pages.Count; i++)
            {
                List<Aspose.Pdf.Annotations.Annotation> delAnnots = new List<Aspose.Pdf.Annotations.Annotation>();
                // Pages and annotations are indexed from 1 in Aspose.Pdf, hence the loops run to
                // Count inclusive.
                if (docToAppend.Pages[i].Annotations.Count > 0)
                {
                    for (int annotInd = 1; annotInd <= docToAppend.Pages[i].Annotations.Count; annotInd++)
                    {
                        try
                        {
                            Type annotType = docToAppend.Pages[i].Annotations[annotInd].GetType();
                            foreach (Type type in acceptedTypes)
                            {
                                if (annotType == type)
                                {
                                    delAnnots.Add(docToAppend.Pages[i].Annotations[annotInd]);
                                    break;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // When an annotation cannot be read, every annotation on that page is
                            // deleted rather than only the link ones.
                            CMSLogger.Logger.Error("Purging annotations as the collection is invalid");
                            docToAppend.Pages[i].Annotations.Delete();
                        }
                    }
                    // Removal happens after the scan because deleting inside the indexed loop
                    // would shift later indexes and skip annotations.
                    foreach (Aspose.Pdf.Annotations.Annotation annot in delAnnots)
                    {
                        docToAppend.Pages[i].Annotations.Delete(annot);
                    }
                }

                Aspose.Pdf.Page imported = completeBrief.Pages.Add(docToAppend.Pages[i]);
            }

            // These outlines are read back by AddDocumentBookmarks when the source PDF's own
            // bookmarks cannot be fetched.
            documentBookmarks[documentId] = docToAppend.Outlines;
            
            // The temporary file registered by AddContentDocument is consumed here; after this
            // call the path in _documentWithContentList no longer exists.
            FileSystemLayer.DeleteIfExists(docToAppendLocation);
        }
        /// <summary>
        /// Builds and writes the whole brief to location. additionalPages counts the pages placed
        /// before the body (cover plus contents) so that body page numbers can be shifted to
        /// physical pages. tocPagePairs collects marker and page pairs for contents hyperlinks:
        /// int.MinValue for the introduction, the document's DocId for each document, and
        /// int.MaxValue for the appendix.
        /// </summary>
        public void Save(String location)
        {
            var completeBrief = new Aspose.Pdf.Document();
            var additionalPages = 0;

            if (!String.IsNullOrEmpty(_coverDocument))
            {
                string docToAdd = _coverDocument;
 
                if (DocumentHelper.GetDocumentType(_coverDocument) == DocumentType.Word)
                {
                    // Tags are replaced only when there is at least one replacement; the replaced
                    // copy goes to a new temporary .doc file so the template itself is not
                    // rewritten.
                    if (replacements != null && replacements.Count > 0)
                    {
                        //multiple instances of this object can't be using the same output pdf file
                        using (FileStream fileStarter = new FileStream(_coverDocument, FileMode.Open, FileAccess.Read, FileShare.Read))
                        {
                            Aspose.Words.Document wordDoc = new Aspose.Words.Document(fileStarter);

                            AsposeWordHelper.Instance.ReplaceTags(wordDoc, replacements);

                            string wordDocLocation = GetTempWordFilename();

                            if (File.Exists(wordDocLocation))
                            {
                                File.Delete(wordDocLocation);
                            }

                            wordDoc.Save(wordDocLocation);
                            CMSLogger.Logger.Debug(MethodInfo.GetCurrentMethod().ReflectedType.Name + "." + MethodInfo.GetCurrentMethod().Name + " - Created temp file '" + wordDocLocation + "'");
                            
                            // From here on _coverDocument points at the temporary copy, so a later
                            // Save on this instance starts from the already-replaced file.
                            _coverDocument = wordDocLocation;
                        }
                    }
                }

                // The converter is chosen from the cover's file name extension; the PDF case also
                // returns a new temporary copy, which the check below deletes after its pages are
                // taken.
                var convertedLocation = MakeCompatible(_coverDocument, Path.GetFileName(_coverDocument));
                var doc = new Aspose.Pdf.Document(convertedLocation);
                // Cover pages are counted into additionalPages so bookmarks and page labels skip
                // over them.
                additionalPages += doc.Pages.Count;
                completeBrief.Pages.Add(doc.Pages);

                if (convertedLocation != _coverDocument)
                {
                    File.Delete(convertedLocation);
                }
            }

            // Body page count registered so far; for example, documents of 3 and 5 pages leave
            // _page at 9, giving 8.
            int totalPages = _page - 1;

            // The contents pages start right after the cover; with a 2-page cover this is page 3,
            // and with no cover it is page 1. The regeneration step below deletes and reinserts
            // pages at this position.
            var tocPosition = completeBrief.Pages.Count + 1;
            var tocTotalPages = 0;

            var briefIntroLength = 0;

            List<Tuple<int,int>> tocPagePairs = new List<Tuple<int,int>>();

            // A first contents pass is built here only to occupy the right number of pages; when a
            // plugin style is used, it is rebuilt after page numbering, once final page positions
            // are known.
            if (_bookConfig.TableOfContents)
            {
                string tocFile = string.Empty;
                
                var pageTotal = 0;

                // Plugin path: the plugin reports its page count through pageTotal, and that count
                // is kept in tocTotalPages for the later delete and rebuild.
                if (!string.IsNullOrEmpty(_bookConfig.TableOfContentsStyle) && 
                    tocStyles.ContainsKey(_bookConfig.TableOfContentsStyle))
                {
                    tocFile = tocStyles[_bookConfig.TableOfContentsStyle].CreateTableOfContents(_bookConfig, _content, _bcToHeadingDict, _bookmarkToPageDict, _introText, _appendixText, location, ref pageTotal, totalPages);
                    tocTotalPages = pageTotal;
                }
                else
                {
                    // Word path: tocTotalPages stays 0, so the later rebuild block never runs for
                    // it, and its page count is only added to additionalPages.
                    tocFile = GenerateWordToc(_bookConfig, location, ref pageTotal, totalPages);
                }

                additionalPages += pageTotal;

                // A null file from either generator means the template could not produce a table;
                // the message goes to Errors and the build stops with CMSException.
                if (tocFile != null)
                {
                    Aspose.Pdf.Document tocDoc = new Aspose.Pdf.Document(tocFile);
                    completeBrief.Pages.Add(tocDoc.Pages);
                    File.Delete(tocFile);
                }
                else
                {
                    Errors.Add(string.Format("The Table of Contents template is not in a valid format, please ensure it contains a Table"));
                    throw new CMSException(string.Format("The Table of Contents template is not in a valid format, please ensure it contains a Table"));
                }
            }

            // Pages before the introduction; the plugin numbering call receives startOffset + 1 as
            // its first page, so cover and contents pages are left to the plugin's own rules.
            var startOffset = additionalPages;

            if (_bookConfig.Introduction)
            {
                var introFile = GenerateIntro();
                Aspose.Pdf.Document introDoc = new Aspose.Pdf.Document(introFile);                
                completeBrief.Pages.Add(introDoc.Pages);
                briefIntroLength = introDoc.Pages.Count;
                // GenerateIntro makes a single page, so the current page count is the
                // introduction's page; int.MinValue marks this entry as the introduction.
                tocPagePairs.Add(new Tuple<int,int>(int.MinValue, completeBrief.Pages.Count));
                File.Delete(introFile);
            }

            Dictionary<int, OutlineCollection> documentBookmarks = new Dictionary<int, OutlineCollection>();

            // Documents are appended in this dictionary's enumeration order. One document failing
            // or timing out is recorded in Errors and skipped, and the loop carries on with the
            // rest.
            foreach (var contentIdToContentLocation in _documentWithContentList)
            {
                // If no registered content has this ID, content is null; the lambda below then
                // throws on content.ID inside the task. Wait rethrows it as an AggregateException,
                // which the catch turns into an error with an empty name.
                var content = _content.FirstOrDefault(x => x.ID == contentIdToContentLocation.Key);
                CMSLogger.Logger.DebugFormat("About to add append document {0} to brief {1}", contentIdToContentLocation.Key, _bookConfig.BookletID);
                try
                {
                    // 1-based physical page where this document will begin, recorded for the
                    // contents hyperlink.
                    var docPosition = completeBrief.Pages.Count + 1;

                    CancellationTokenSource cts = new CancellationTokenSource();
                    CancellationToken ct = cts.Token;
                    // Task.Wait takes milliseconds, so the default of 120000 allows two minutes
                    // per document.
                    int timeout = CMSConfigurationSettings.GetConfigInt("cms.brief.adddocument.timeout", 120000);

                    var partDoc = new Aspose.Pdf.Document();
                    var partBookmarks = new Dictionary<int, OutlineCollection>();
                    Task appendTask = Task.Factory.StartNew(() => AppendDocumentPages(contentIdToContentLocation.Value, partDoc, content.ID, partBookmarks), ct);

                    // Wait returns false on timeout, and an exception from AppendDocumentPages
                    // surfaces here as an AggregateException.
                    bool completed = appendTask.Wait(timeout, ct);

                   if (completed)
                   {
                       // Pages are copied into the brief only after the part finished, so a
                       // timed-out document leaves no partial pages in the brief.
                       completeBrief.Pages.Add(partDoc.Pages);
                       foreach (var partBookmark in partBookmarks)
                           documentBookmarks[partBookmark.Key] = partBookmark.Value;
                       CMSLogger.Logger.DebugFormat("Appended document {0} to brief {1}", contentIdToContentLocation.Key, _bookConfig.BookletID);
                       // Hyperlink pairs are only kept when contents are enabled, keyed by the
                       // document's DocId.
                       if (_bookConfig.TableOfContents)
                           tocPagePairs.Add(new Tuple<int, int>(content.DocId, docPosition));
                   }
                   else
                   {
                       CMSLogger.Logger.DebugFormat("Failed to append document {0} to brief {1} due to timeout", contentIdToContentLocation.Key, _bookConfig.BookletID);
                       Errors.Add(String.Format("A timeout occurred adding the document {0} to the brief", content != null ? content.Name : string.Empty));
                   }
                }
                catch (Exception x)
                {
                    CMSLogger.Logger.Error(x);
                    Errors.Add(String.Format("An error occurred adding the document {0} to the brief", content != null ? content.Name : string.Empty));
                }

            }
            try
            {
                if (!string.IsNullOrEmpty(_lastSectionNumber))
                {
                    var lastMainSectionRef = int.Parse(_lastSectionNumber.Split('.')[0]);
                }
            }
            catch (Exception) { }

            // The appendix entry is keyed by int.MaxValue and points at its first page. For
            // example, with 40 pages after adding a 1-page appendix, the page is 40 - (1 - 1) =
            // 40.
            if (_bookConfig.Appendix)
            {
                var appendixFile = GenerateAppendix();
                Aspose.Pdf.Document appendixDoc = new Aspose.Pdf.Document(appendixFile);
                completeBrief.Pages.Add(appendixDoc.Pages);
                tocPagePairs.Add(new Tuple<int, int>(int.MaxValue, completeBrief.Pages.Count - (appendixDoc.Pages.Count-1)));
                File.Delete(appendixFile);
            }

            // Last printed page number: physical page count shifted by PageStart. For example, 40
            // pages with PageStart 1 gives 40, and with PageStart 5 gives 44.
            totalPages = completeBrief.Pages.Count + (_bookConfig.PageStart - 1);

            // Numbering also runs for the Template contents style, compared without regard to
            // case, even when PageNumbers is off.
            if (_bookConfig.PageNumbers || string.Compare(_bookConfig.TableOfContentsStyle, "Template", true) == 0)
            {
                if (!String.IsNullOrEmpty(_bookConfig.TableOfContentsStyle) &&
                    tocStyles.ContainsKey(_bookConfig.TableOfContentsStyle))
                {
                    tocStyles[_bookConfig.TableOfContentsStyle].AddPageNumbers(completeBrief,_bookConfig,_bookmarkToPageDict,startOffset + 1,totalPages, _bookConfig.PageNumberLocation);
                    // After the plugin has numbered the pages, its per-document page range texts
                    // are copied onto each document entry; FormatBookmarkText later prefers these
                    // over computed numbers.
                    _content = AddDocumentTocPageRanges(_content, tocStyles[_bookConfig.TableOfContentsStyle].TocDocumentPageRanges);
                }
                else
                {
                    // Without a matching plugin, the plain stamping below numbers every page
                    // except the first.
                    AddPageNumbers(completeBrief, totalPages, _bookConfig.PageNumberLocation, _bookConfig.PageNumberFontSize);
                }
            }

            if (_bookConfig.TableOfContents && !string.IsNullOrEmpty(_bookConfig.TableOfContentsStyle) &&
                tocStyles.ContainsKey(_bookConfig.TableOfContentsStyle))
            {
                // Removes the first-pass contents pages. For example, a tocPosition of 3 with
                // tocTotalPages of 2 deletes pages 3 and 4, so the rebuilt pages can take their
                // place.
                completeBrief.Pages.Delete(Enumerable.Range(tocPosition, tocTotalPages).ToArray());

                // With no template, the plugin writes the contents pages straight into the brief
                // at tocPosition and may update tocTotalPages through ref.
                if (_bookConfig.TableOfContentsTemplate == null)
                {
                    tocStyles[_bookConfig.TableOfContentsStyle].CreateTableOfContentsPages(completeBrief, _bookConfig, _content, _bcToHeadingDict, _bookmarkToPageDict, _introText, _appendixText, location, ref tocTotalPages, totalPages, true, tocPagePairs, tocPosition, briefIntroLength);
                }
                else
                {
                    var tocLength = 0;
                    // The template path gets the hyperlink pairs through the config, then a fresh
                    // contents file is inserted at tocPosition and its temporary file is deleted.
                    _bookConfig.TocHyperlinks = tocPagePairs;
                    var tocFile = tocStyles[_bookConfig.TableOfContentsStyle].CreateTableOfContents(_bookConfig, _content, _bcToHeadingDict, _bookmarkToPageDict, _introText, _appendixText, location, ref tocLength, totalPages);
                    var tocDoc = new Aspose.Pdf.Document(tocFile);
                    completeBrief.Pages.Insert(tocPosition, tocDoc.Pages);
                    File.Delete(tocFile);
                }
            }

            CMSLogger.Logger.DebugFormat("About to save brief {0}", _bookConfig.BookletID);
            CancellationTokenSource ctSave = new CancellationTokenSource();
            CancellationToken ctSaveToken = ctSave.Token;
            // Default 1800000 milliseconds, that is thirty minutes, for adding bookmarks and
            // writing the file together.
            int timeoutSave = CMSConfigurationSettings.GetConfigInt("cms.brief.save.timeout", 1800000);
            // Bookmarks are added inside the same task as the save, so both steps share the one
            // timeout.
            Task t = Task.Factory.StartNew(() => SaveBriefDocument(completeBrief, additionalPages, totalPages, location, documentBookmarks, tocTotalPages), ctSaveToken);
            
            bool saveCompleted = t.Wait(timeoutSave, ctSaveToken);

            // On timeout the brief is reported as unsaved by throwing CMSException; an exception
            // from the save task itself reaches the caller through Wait as an AggregateException.
            if (!saveCompleted)
            {
                throw new CMSException(string.Format("The brief {0} timed out before it could be saved", _bookConfig.BookletID));
            }
        }

        /// <summary>
        /// Gives each Document entry, in order, the page range text that the plugin stored under
        /// its 1-based document ordinal; sections are skipped and do not advance the ordinal. For
        /// example, ranges (1,"5-7") and (2,"8") over Section, Doc A, Doc B give A "5-7" and B "8".
        /// </summary>
        private List<IBookletContent> AddDocumentTocPageRanges(List<IBookletContent> contents, List<KeyValuePair<int,string>> tocDocumentPageRanges)
        {
            // The guard reads the active plugin's list, which is the same list Save passes in, so
            // a null or empty list leaves every entry unchanged.
            if (tocStyles[_bookConfig.TableOfContentsStyle].TocDocumentPageRanges?.Count > 0)
            {
                int currentDocInd = 1;
                foreach (var content in contents)
                {
                    if (content.Type == BookletContentType.Document)
                    {
                        // With no entry for this ordinal, FirstOrDefault yields a default pair
                        // with a null value, so the document gets no range and the Remove below
                        // finds nothing to remove.
                        var contentPages = tocDocumentPageRanges.Where(a => a.Key == currentDocInd).FirstOrDefault();
                        content.DocumentTocPages = contentPages.Value;
                        // Each matched entry is removed from the plugin's own list, so after this
                        // call the list holds only entries whose ordinals matched no document.
                        tocDocumentPageRanges.Remove(contentPages);

                        currentDocInd++;
                    }
                }
            }

            return contents;
        }

        /// <summary>
        /// Bookmarks must be built before saving, because they are written as part of the
        /// document's outline.
        /// </summary>
        private void SaveBriefDocument(Aspose.Pdf.Document completeBrief, int additionalPages, int totalPages, string location, Dictionary<int, OutlineCollection> documentBookmarks, int tocTotalPages)
        {
            AddBookMarks(completeBrief, additionalPages, totalPages, documentBookmarks);
            completeBrief.Save(location);
        }

        /// <summary>
        /// Builds the brief's outline: an introduction entry first, then entries for the content
        /// items, then an appendix entry. Content bookmarks are collected in topLevelBookmarks and
        /// added only after the loop, which keeps the introduction above them. Children attach
        /// through the levels array, where levels[n] holds the most recent bookmark at level n.
        /// </summary>
        private void AddBookMarks(Aspose.Pdf.Document brief, int additionalPages, int totalPages, Dictionary<int, OutlineCollection> documentBookmarks)
        {
            // Content deeper than this level gets no bookmark, and its document's own bookmarks
            // are not copied either.
            int maxLevel = _bookConfig.BookmarkToLevel;
            defaultBookmarkZoom = _bookConfig.BookmarkZoom;
            var offset = 0;
            // offset adds the single introduction page to every content page; for example, a
            // 1-page cover, 2 contents pages and an introduction put body page 1 at 1 + 3 + 1 = 5.
            if (_bookConfig.Introduction)
            {
                offset = 1;
                // The introduction starts on the page after the cover and contents pages.
                int introIndex = additionalPages + 1;

                var introBookmark = new OutlineItemCollection(brief.Outlines);
                introBookmark.Title = _introText;
                introBookmark.Destination = new GoToAction(brief.Pages[introIndex]);
                introBookmark.Action = new GoToAction(brief.Pages[introIndex]);

                brief.Outlines.Add(introBookmark);
            }

            int currentAlphabeticalLetter;
            // Index 0 is unused because levels start at 1. An entry at level n attaches to
            // levels[n - 1] and is dropped when no bookmark at the level above has been seen yet.
            OutlineItemCollection[] levels = new OutlineItemCollection[10];
            List<OutlineItemCollection> topLevelBookmarks = new List<OutlineItemCollection>();
            // Counter for the Alphabetical style, starting at PageStart; FormatBookmarkText
            // advances it once for each document bookmark that carries page text.
            currentAlphabeticalLetter = _bookConfig.PageStart;
            foreach (var content in _content)
            {
                if (content.Level > maxLevel)
                    continue;

                OutlineItemCollection contentBookmark = new OutlineItemCollection(brief.Outlines);

                // The body start page becomes a physical page by adding the cover and contents
                // pages plus the introduction page.
                var adjustedPage = _bookmarkToPageDict[content] + additionalPages + (offset);
                // Pages are first clamped to the last printed page number, then to the physical
                // page count, and the second clamp also records an error for the user.
                var pageIndex = adjustedPage > totalPages ? totalPages : adjustedPage;

                if (pageIndex > brief.Pages.Count) {
                    CMSLogger.Logger.ErrorFormat("Invalid bookmark page number {0} for bundle section {1}", pageIndex, content.ID);
                    Errors.Add("The bookmark for document '" + content.Name + "' may point to the incorrect page");
                    pageIndex = brief.Pages.Count;
                }


                // Unrotated pages get an XYZ destination at the top edge with the configured zoom;
                // rotated pages get a plain go-to action set as both destination and action.
                if (brief.Pages[pageIndex].Rotate == Rotation.None) contentBookmark.Destination = new XYZExplicitDestination(pageIndex, 0, brief.Pages[pageIndex].MediaBox.Height, defaultBookmarkZoom);
                else
                {                    
                    contentBookmark.Destination = new GoToAction(brief.Pages[pageIndex]);
                    contentBookmark.Action = new GoToAction(brief.Pages[pageIndex]);
                }


                // Titles are prefixed with the section number when one was registered, for example
                // "2.1 Witness statements".
                if (_bcToHeadingDict.ContainsKey(content) && !string.IsNullOrEmpty(_bcToHeadingDict[content]))
                {
                    contentBookmark.Title = _bcToHeadingDict[content] + " " + content.Name;
                }
                else
                {
                    contentBookmark.Title = content.Name;
                }

                if (_bookConfig.IncludePageNumberInDocumentBookmarks)
                {
                    if (content.Type == BookletContentType.Document)
                    {
                        string pageText = string.Empty;
                        // This comparison is exact and case-sensitive. For the Template style the
                        // text is the page label's prefix and starting value; a page without a
                        // label counts as plain arabic numbering starting at 1.
                        if (_bookConfig.TableOfContentsStyle == "Template")
                        {
                            PageLabel label = brief.PageLabels.GetLabel(adjustedPage);
                            if (label == null)
                            {
                                label = new PageLabel() { NumberingStyle = NumberingStyle.NumeralsArabic, Prefix = string.Empty, StartingValue = 1 };
                            }
                            pageText = label.Prefix + label.StartingValue.ToString();
                        }

                        // Appends a suffix such as " [page 2]"; see FormatBookmarkText for which
                        // source of page text wins.
                        contentBookmark.Title += FormatBookmarkText(content.DocumentTocPages, adjustedPage, pageText, _bookConfig.TableOfContents, additionalPages, _bookConfig.TableOfContentsStyle, ref currentAlphabeticalLetter, _bookConfig.PageStart);
                    }
                }

                // Sections always join the tree, so documents nested under them have a parent even
                // when document bookmarks are hidden.
                if (content.Type == BookletContentType.Section)
                {
                    if (content.Level == 1)
                    {
                        topLevelBookmarks.Add(contentBookmark);
                        levels[content.Level] = contentBookmark;
                    }
                    else if (levels[content.Level - 1] != null)
                    {
                        // The entry becomes the current bookmark at its own level, so deeper items
                        // that follow attach beneath it.
                        levels[content.Level - 1].Add(contentBookmark);
                        levels[content.Level] = contentBookmark;
                    }
                }
                else
                {
                    // Hidden documents are skipped before levels is updated, so a hidden document
                    // never becomes a parent for later entries.
                    if (!_bookConfig.ShowDocumentsInBookMark)
                        continue;

                    if (content.Level == 1)
                    {
                        topLevelBookmarks.Add(contentBookmark);
                        levels[content.Level] = contentBookmark;
                              
                        // The document's own bookmarks are copied under its entry only when it was
                        // actually attached to the tree.
                        if (_bookConfig.RetainDocumentBookmarks)
                        {
                            levels = AddDocumentBookmarks(brief, levels, contentBookmark, content, maxLevel, documentBookmarks, adjustedPage);
                        }
                    }
                    else if (levels[content.Level - 1] != null)
                    {
                        levels[content.Level - 1].Add(contentBookmark);
                        levels[content.Level] = contentBookmark;

                        if (_bookConfig.RetainDocumentBookmarks)
                        {
                            levels = AddDocumentBookmarks(brief, levels, contentBookmark, content, maxLevel, documentBookmarks, adjustedPage);
                        }
                    }
                }
            }

            foreach (var topLevelBookmark in topLevelBookmarks)
            {
                brief.Outlines.Add(topLevelBookmark);
            }

            // The appendix entry is added last and uses the shared zoom.
            if (_bookConfig.Appendix)
            {
                OutlineItemCollection appendixBookmark = new OutlineItemCollection(brief.Outlines);
                appendixBookmark.Title = _appendixText;
                // Points at the last physical page, where the one-page appendix sits.
                appendixBookmark.Destination = new XYZExplicitDestination(brief.Pages.Count, 0, 0, defaultBookmarkZoom);

                brief.Outlines.Add(appendixBookmark);
            }
        }

        /// <summary>
        /// Copies a document's own top-level bookmarks under its brief bookmark bm. It prefers
        /// outlines read again from the stored source PDF and falls back to the outlines captured
        /// by AppendDocumentPages. Only one level of child bookmarks is copied, because
        /// ConfigureChildBookmark does not recurse. Any exception is logged, and the children
        /// processed so far remain attached.
        /// </summary>
        private OutlineItemCollection[] AddDocumentBookmarks(Aspose.Pdf.Document brief, OutlineItemCollection[] levels, OutlineItemCollection bm, IBookletContent content, int maxLevel, Dictionary<int, OutlineCollection> documentBookmarks, int documentStartPage)
        {
            try
            {
                // This returns null unless the source is a PDF and page numbers in bookmarks are
                // enabled, and null means the fallback below is used.
                var bookmarks = GetDocumentBookmarks(content, documentStartPage);

                var alternateBookmarks = false;
                defaultBookmarkZoom = _bookConfig.BookmarkZoom;

                if (bookmarks == null && documentBookmarks.ContainsKey(content.ID))
                {
                    bookmarks = documentBookmarks[content.ID];
                    alternateBookmarks = true;
                }

                // A re-read outline is used only when it has at least one item; the captured
                // fallback outline is used as it is.
                if (bookmarks != null && (bookmarks.First != null || alternateBookmarks))
                {
                    foreach (OutlineItemCollection childBm in bookmarks)
                    {
                        // Children without a destination are skipped.
                        if (childBm.Destination != null)
                        {
                            ConfigureChildBookmark(childBm, bm, maxLevel, brief.Outlines, alternateBookmarks);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }

            // levels is returned unchanged, so callers keep the tree as it was before the copy.
            return levels;
        }

        /// <summary>
        /// Creates a copy of childBm under parentBm whose page is moved from the child's
        /// document-relative page to the brief's physical page: parent page plus child page minus
        /// 1. Nothing is added when the parent's destination has no explicit page, when the child's
        /// action is not an explicit go-to, or when the new bookmark's level exceeds maxLevel.
        /// </summary>
        private void ConfigureChildBookmark(OutlineItemCollection childBm, OutlineItemCollection parentBm, int maxLevel, OutlineCollection outlines, bool alternateBookmarks)
        {
            OutlineItemCollection newChildBm = new OutlineItemCollection(outlines);
            newChildBm.Title = childBm.Title;

            // The action is set on the source bookmark itself; a child whose destination is not an
            // explicit page borrows the parent's destination, so its page becomes parent plus
            // parent minus 1.
            if (childBm.Action == null)
            {
                if (childBm.Destination is ExplicitDestination)
                {
                    childBm.Action = new GoToAction(childBm.Destination as ExplicitDestination);
                }
                else
                {
                    childBm.Action = new GoToAction(parentBm.Destination as ExplicitDestination);
                }
            }

            if (childBm.Action is GoToAction)
            {
                if ((childBm.Action as GoToAction).Destination is ExplicitDestination)
                {
                    if (alternateBookmarks)
                    {
                        // The fallback outline child page is 1-based. For example, parent 20 plus
                        // child 3 minus 1 gives 22.
                        newChildBm.Destination = new XYZExplicitDestination((parentBm.Destination as ExplicitDestination).PageNumber + ((childBm.Action as GoToAction).Destination as ExplicitDestination).PageNumber - 1, 0, 0, defaultBookmarkZoom);
                    }
                    else if (parentBm.Destination is GoToAction)
                    {                   
                        // A GoToAction parent comes from a rotated page in AddBookMarks, and its
                        // page is taken from the action's explicit destination.
                        if ((parentBm.Destination as GoToAction).Destination is ExplicitDestination)
                        {
                            newChildBm.Destination = new XYZExplicitDestination((((parentBm.Destination as GoToAction).Destination as ExplicitDestination).PageNumber + ((childBm.Action as GoToAction).Destination as ExplicitDestination).PageNumber - 1), 0, 0, defaultBookmarkZoom);
                        }
                        else
                        {
                            return;
                        }
                    }
                    else if (parentBm.Destination is ExplicitDestination)
                    {
                        // An XYZ parent comes from an unrotated page; here the child's own left
                        // and top are kept, with 0 used when the child is not an XYZ destination.
                        newChildBm.Destination = new XYZExplicitDestination((parentBm.Destination as ExplicitDestination).PageNumber + ((childBm.Action as GoToAction).Destination as ExplicitDestination).PageNumber - 1, (childBm.Destination as XYZExplicitDestination)?.Left ?? 0, (childBm.Destination as XYZExplicitDestination)?.Top ?? 0, defaultBookmarkZoom);
                    }
                    else
                    {
                        return;
                    }

                    // The level is read after the copy is built, so deeper children are dropped
                    // before they are attached.
                    if (newChildBm.Level > maxLevel)
                    {
                        return;
                    }

                    // Colour and bold and italic styling carry over to the copy; the title was
                    // already copied above.
                    newChildBm.Color = childBm.Color;
                    newChildBm.Bold = childBm.Bold;
                    newChildBm.Italic = childBm.Italic;
                    parentBm.Add(newChildBm);
                }
                else
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Builds the " [page N]" suffix for a document bookmark. The plugin's range text wins,
        /// taking its first page via bf; Template page label text comes next, and the computed
        /// number or letter is used last. The Alphabetical counter advances on every call in that
        /// style, even when another source supplies the text.
        /// </summary>
        private string FormatBookmarkText(string documentTocPages, int page, string pageText, bool tableOfContents, int additionalPages, string tableOfContentsStyle, ref int currentAlphabeticalLetter, int pageStart = 1)
        {
            string pageStartText = " [page ";
            string pageEndText = "]";

            // Converts the physical page back to a printed number. For example, physical page 5
            // with PageStart 1 and 3 pages of cover and contents gives 5 - 1 + 1 - 3 = 2, so an
            // introduction counts as printed page 1.
            var adjustedPageNumber = page - 1 + pageStart - additionalPages;
            var adjustedPageNumberText = adjustedPageNumber.ToString();

            if (tableOfContentsStyle == "Alphabetical")
            {
                // Letters come from the running counter minus one, not from the page, so they
                // follow document order.
                adjustedPageNumberText = TableOfContentsAlphabeticalFormat.IntToLetters(currentAlphabeticalLetter-1);
                currentAlphabeticalLetter++;
            }

            if (String.IsNullOrEmpty(documentTocPages))
            {
                if (String.IsNullOrEmpty(pageText))
                {
                    return pageStartText + adjustedPageNumberText + pageEndText;
                }
                else
                { return pageStartText + pageText + pageEndText; }

            }
            else
            {
                // Only the first page of a range is shown; "12-15" becomes " [page 12]".
                return pageStartText + bf(documentTocPages) + pageEndText;
            }
        }

        /// <summary>
        /// Fetches the stored document by DocId and, only for a .pdf name (case-insensitive) with
        /// page numbers in bookmarks enabled, downloads it to a temporary file and returns its
        /// outline. Any other case, and any failure, returns null, which sends AddDocumentBookmarks
        /// to its fallback.
        /// </summary>
        private OutlineCollection GetDocumentBookmarks(IBookletContent content, int documentStartPage)
        {
            OutlineCollection bookmarks = null;
            try
            {
                var doc = DocumentMgmtSessionSingleton.MasterSession.GetDocument(content.DocId);
                if (string.Compare(FileSystemLayer.GetExtension(doc.Name), ".pdf", true) == 0)
                {
                    if (_bookConfig.IncludePageNumberInDocumentBookmarks)
                    {

                        var destLocation = FileSystemLayer.GetTempFileName();
                        try
                        {
                            FileTransferClient fileTransferClient = new FileTransferClient(true);
                            fileTransferClient.Download(doc.FSID, doc.InfoID, doc.ID, doc.Version, destLocation, null);
                            CMSLogger.Logger.Debug(MethodInfo.GetCurrentMethod().ReflectedType.Name + "." + MethodInfo.GetCurrentMethod().Name + " - Created temp file '" + destLocation + "'");

                            var temp = new Aspose.Pdf.Document(destLocation);
                            // Each pair holds the extracted title twice. Matching below removes a
                            // pair once it is used, so a repeated title is matched once per
                            // occurrence.
                            var titles = new List<Tuple<String, String>>();

                            PdfBookmarkEditor pbe = new PdfBookmarkEditor(temp);
                            var currentSectionBookmarks = pbe.ExtractBookmarks();

                            foreach (var currentSecBookmark in currentSectionBookmarks)
                            {
                                titles.Add(new Tuple<string, string>(currentSecBookmark.Title, currentSecBookmark.Title));
                            }

                            bookmarks = temp.Outlines;
                            foreach (var bookmark in bookmarks)
                            {
                                // Top-level items are matched first; ModifyBookmarkTitles then
                                // walks the items below each one, sharing the same shrinking list.
                                var modifiedBm = titles.Find(i => i.Item1 == bookmark.Title);
                                if (modifiedBm != null)
                                {
                                    bookmark.Title = modifiedBm.Item2;
                                    titles.Remove(modifiedBm);
                                }

                                ModifyBookmarkTitles(bookmark, titles);
                            }
                        }
                        catch (Exception ex)
                        {
                            CMSLogger.Logger.Error(ex);
                        }
                        finally
                        {
                            // The downloaded copy is removed whether reading succeeded or failed.
                            FileSystemLayer.TryDeleteIfExists(destLocation);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }

            return bookmarks;
        }

        /// <summary>
        /// Walks the bookmark tree depth first and gives each matching title its paired value,
        /// removing each pair after its first use.
        /// </summary>
        private void ModifyBookmarkTitles(OutlineItemCollection bookmark, List<Tuple<String, String>> modifiedTitles)
        {
            foreach (OutlineItemCollection subbookmark in bookmark)
            {
                var modifiedBm = modifiedTitles.Find(i => i.Item1 == subbookmark.Title);
                if (modifiedBm != null)
                {
                    subbookmark.Title = modifiedBm.Item2;
                    modifiedTitles.Remove(modifiedBm);
                }

                ModifyBookmarkTitles(subbookmark, modifiedTitles);
            }
        }

        /// <summary>
        /// All temporary files in this class come through here, and each call also records the
        /// file's directory in _assemblyLocation.
        /// </summary>
        private string GetTempFilename(string extension)
        {
            string tempFileName = CMS.Business.Doc.FileSystemLayer.GetTempFileName(extension);
            _assemblyLocation = CMS.Business.Doc.FileSystemLayer.GetFilePath(tempFileName);
            return tempFileName;
        }
        private string GetTempPdfFilename()
        {
            return GetTempFilename(".pdf");
        }

        private string GetTempWordFilename()
        {
            return GetTempFilename(".doc");
        }

        /// <summary>
        /// Writes a one-page PDF holding only the introduction heading in bold; Save appends it and
        /// deletes the file, and the single page is what the offset of 1 in AddBookMarks counts on.
        /// </summary>
        private string GenerateIntro()
        {
            var introDoc = new Aspose.Pdf.Document();
            var introPage = introDoc.Pages.Add();

            var introText = new Aspose.Pdf.Text.TextFragment(_introText);
            introText.TextState.FontStyle = Aspose.Pdf.Text.FontStyles.Bold;
            introText.TextState.HorizontalAlignment = HorizontalAlignment.Left;
            introPage.Paragraphs.Add(introText);

            var tempLocation = GetTempPdfFilename();
            introDoc.Save(tempLocation);
            CMSLogger.Logger.Debug(MethodInfo.GetCurrentMethod().ReflectedType.Name + "." + MethodInfo.GetCurrentMethod().Name + " - Created temp file '" + tempLocation + "'");
            return tempLocation;
        }

        /// <summary>
        /// Writes the one-page appendix heading PDF; AddBookMarks and the Word contents both count
        /// on it being exactly one page.
        /// </summary>
        private string GenerateAppendix()
        {
            var appendixDoc = new Aspose.Pdf.Document();
            var appendixPage = appendixDoc.Pages.Add();

            var appendixText = new Aspose.Pdf.Text.TextFragment(_appendixText);
            appendixText.TextState.FontStyle = Aspose.Pdf.Text.FontStyles.Bold;
            appendixText.TextState.HorizontalAlignment = HorizontalAlignment.Left;
            appendixPage.Paragraphs.Add(appendixText);

            var tempLocation = GetTempPdfFilename();
            appendixDoc.Save(tempLocation);
            CMSLogger.Logger.Debug(MethodInfo.GetCurrentMethod().ReflectedType.Name + "." + MethodInfo.GetCurrentMethod().Name + " - Created temp file '" + tempLocation + "'");
            return tempLocation;
        }

        /// <summary>
        /// Builds the Word-based contents as an HTML table of titles and page ranges, converts it
        /// to PDF and returns that path. The first call passes tocPageLength 0. When the laid-out
        /// document has more pages than assumed, the call repeats with the new length and the
        /// original totalPages, so every page reference shifts by the contents' own length. For
        /// example, if the first pass lays out to 2 pages, the second pass assumes 2 and returns
        /// when it still fits in 2.
        /// </summary>
        private string GenerateWordToc(BookletConfig config,string currentDocLocation, ref int tocPageLength, int totalPages)
        {
            // Kept so a repeated call starts from the body page count rather than from the
            // adjusted total.
            int startTotalPages = totalPages;
            //create Word document
            var doc = new Aspose.Words.Document();
            var builder = new DocumentBuilder(doc);
            builder.Font.Name = config.TableOfContentsFont;
            builder.Font.Bold = true;
            builder.Font.Size = 18;
            builder.ParagraphFormat.Alignment = ParagraphAlignment.Center;
            builder.Write("Table of Contents");
            builder.InsertParagraph();
            builder.InsertParagraph();


            //bulid table of contents

            StringBuilder htmlText = new StringBuilder();
            htmlText.Append("<table width='650' CELLSPACING=10>");

            // pageOffset turns body pages into printed pages; a cover adds exactly one page,
            // whatever its real length.
            var pageOffset = tocPageLength;
            totalPages = totalPages + tocPageLength;

            if (!String.IsNullOrEmpty(_coverDocument))
            {
                totalPages = totalPages + 1;
                pageOffset++;
            }

            // The introduction row shows the page after cover and contents. For example, a cover,
            // 1 contents page and an introduction list it at page 3.
            if (_bookConfig.Introduction)
            {
                totalPages = totalPages + 1; //toc fakeout
                pageOffset++;

                htmlText.Append("<tr>");
                htmlText.Append("<td>");
                htmlText.Append(_introText);
                htmlText.Append("</td><td></td><td>");
                htmlText.Append(pageOffset.ToString());
                htmlText.Append("</td>");
                htmlText.Append("</tr>");
            }

            // The appendix adds one page to the total only; its row is written after the loop.
            if (_bookConfig.Appendix)
            {
                totalPages = totalPages + 1; //toc fakeout
            }

            string sectionNumber = string.Empty;
            for (int ii = 0; ii < _content.Count; ii++)
            {
                IBookletContent currentContent = _content[ii];
                // A numbered entry gets a row only when the next item is deeper, or when it is the
                // last item; a numbered entry followed by an item at its own level or higher is
                // skipped.
                if (_bcToHeadingDict.ContainsKey(currentContent) && !String.IsNullOrEmpty(_bcToHeadingDict[currentContent]))
                {
                    if (ii < _content.Count - 1)
                    {
                        if (_content[ii + 1].Level <= currentContent.Level)
                        {
                            continue;
                        }
                        else
                        {
                            sectionNumber = _bcToHeadingDict[currentContent];
                        }
                    }
                    else
                    {
                        sectionNumber = _bcToHeadingDict[currentContent];
                    }
                }

                var tabSpace = 0;
                // Level 1 rows have no indent; deeper rows get ten units per level, so level 3
                // gets padding-left 30.
                if (currentContent.Level > 1)
                {
                    tabSpace = currentContent.Level * 10;
                }

                // Section rows get bottom padding of 5 to separate groups; document rows get none.
                var marginPadding = 0;
                if (currentContent.Type == BookletContentType.Section)
                {
                    marginPadding = 5;
                }

                htmlText.Append(String.Format("<tr style='padding-bottom:{0}'>", marginPadding));
                htmlText.Append(String.Format("<td style='padding-left:{0}'>", tabSpace));

                if (_bcToHeadingDict.ContainsKey(currentContent) && !String.IsNullOrEmpty(_bcToHeadingDict[currentContent]))
                {
                    sectionNumber = _bcToHeadingDict[currentContent];
                    htmlText.AppendFormat("{0} {1}", sectionNumber, currentContent.Name);
                }
                else
                {
                    htmlText.Append(currentContent.Name);
                }

                htmlText.Append("</td><td></td><td>");
                // Start pages are clamped to totalPages so entries past the end still show a page
                // inside the brief.
                var adjustedStartPage = _bookmarkToPageDict[currentContent] + pageOffset;
                var startPage = adjustedStartPage > totalPages ? totalPages : adjustedStartPage;
                var docLength = 0;
                // Each range runs up to the next entry's start. For example, a start of 5 followed
                // by a start of 9 gives length 4 and the text "5-8"; a length of 1 or less shows
                // only "5".
                if (ii < _content.Count - 1)
                {
                    var adjustedDocLength = _bookmarkToPageDict[_content[ii + 1]] + pageOffset;
                    var next = adjustedDocLength > totalPages ? totalPages : adjustedDocLength;
                    docLength = next - startPage;
                }
                else
                {
                    // The last entry runs to totalPages, which also counts the appendix page when
                    // there is one.
                    docLength = totalPages - (startPage - 1);
                }

                if (docLength > 1)
                {
                    htmlText.AppendFormat("{0}-{1}", startPage, startPage + (docLength - 1));
                }
                else
                {
                    htmlText.Append(startPage);
                }

                htmlText.Append("</td>");

                htmlText.Append("</tr>");
            }

            if (_bookConfig.Appendix)
            {
                htmlText.Append("<tr>");
                htmlText.Append("<td>");
                htmlText.Append(_appendixText);
                htmlText.Append("</td><td></td><td>");
                // The appendix row points at totalPages, the last page of the brief.
                htmlText.Append(totalPages.ToString());
                htmlText.Append("</td>");
                htmlText.Append("</tr>");
            }

            htmlText.Append("</table>");
            //Write HTML to doc
            builder.InsertHtml(htmlText.ToString());
            //Set Font For Table Of Contents:
            var childNodes = builder.CurrentSection.Body.GetChildNodes(Aspose.Words.NodeType.Any, true);
            // The inserted HTML runs are set to the contents font so the table matches the
            // heading's font name.
            foreach (var node in childNodes)
            {
                if (node is Aspose.Words.Inline)
                {
                    (node as Aspose.Words.Inline).Font.Name = builder.Font.Name;
                }
            }
            var tempLocation = GetTempWordFilename();
            //save the document.
            builder.Document.Save(tempLocation);
            CMSLogger.Logger.Debug(MethodInfo.GetCurrentMethod().ReflectedType.Name + "." + MethodInfo.GetCurrentMethod().Name + " - Created temp file '" + tempLocation + "'");
            // Page layout is updated so PageCount reflects the table just inserted.
            builder.Document.UpdatePageLayout();

            // The loop only moves up: each repeat runs when the page count grew past the assumed
            // length, and the first pass that fits returns.
            if (builder.Document.PageCount > tocPageLength)
            {
                tocPageLength = builder.Document.PageCount;
                return GenerateWordToc(_bookConfig, currentDocLocation, ref tocPageLength, startTotalPages);
            }

            return DocumentConvert.WordToPDF(tempLocation);
        }

        /// <summary>
        /// Stamps page numbers from the second physical page onward, so the first page is never
        /// numbered. "&lt;total&gt;" becomes the physical page count and "#" becomes the physical
        /// page index; "Page # of &lt;total&gt;" on page 3 of 10 reads "Page 3 of 10". The
        /// totalPages argument does not affect the text.
        /// </summary>
        private void AddPageNumbers(Aspose.Pdf.Document brief, int totalPages, int pageNumberLocation, float? fontSize)
        {
            for (int ii = 2; ii <= brief.Pages.Count; ii++)
            {
                string pageNumberText = this.Config.PageNumberFormat.Replace("<total>", brief.Pages.Count.ToString()).Replace("#", Convert.ToString(ii));

                TextStamp stamp = new TextStamp(pageNumberText);
                bool isEvenNumbered = ii % 2 != 0;
                // Location 0 aligns left and location 2 aligns right, each with a margin of 5;
                // location 3 alternates with even pages on the left and odd pages on the right;
                // any other value centres the text.
                switch (pageNumberLocation)
                {
                    case 0:
                        stamp.HorizontalAlignment = HorizontalAlignment.Left;
                        stamp.LeftMargin = 5;
                        break;
                    case 2:
                        stamp.HorizontalAlignment = HorizontalAlignment.Right;
                        stamp.RightMargin = 5;
                        break;
                    case 3:
                        stamp.HorizontalAlignment = (ii % 2 == 0) ? HorizontalAlignment.Left : HorizontalAlignment.Right;
                        stamp.RightMargin = 5;
                        break;
                    default:
                        stamp.HorizontalAlignment = HorizontalAlignment.Center;
                        break;
                }
                stamp.Background = false;
                // Every stamp sits 15 units above the bottom edge in the contents font, with size
                // 8 when no size is configured.
                stamp.BottomMargin = 15;
                stamp.TextState.Font = Aspose.Pdf.Text.FontRepository.FindFont(this.Config.TableOfContentsFont);
                stamp.TextState.FontSize = fontSize ?? 8;

                brief.Pages[ii].AddStamp(stamp);
            }
        }

        /// <summary>
        /// The file type comes from the document's stored name, while the bytes come from filename.
        /// </summary>
        private string MakeCompatible(IDocumentInfo documentInfo, string filename)
        {
            return MakeCompatible(filename, documentInfo.Name);
        }

        /// <summary>
        /// Returns the path of a new temporary PDF for the file, choosing the converter by
        /// documentName's type. A missing file, an unsupported type and a failed Excel conversion
        /// all become a one-page warning PDF. WordPerfect can return an empty string, which every
        /// caller treats as "skip this item".
        /// </summary>
        private string MakeCompatible(string filename, string documentName)
        {
            if (!File.Exists(filename))
            {
                return ConvertWarning2Pdf(string.Format("The file '{0}' could not be found.", documentName));
            }

            DocumentType type = DocumentHelper.GetDocumentType(documentName);

            switch (type)
            {
                case DocumentType.PDF:
                    {
                        string pdfLocation = GetTempPdfFilename();
                        FileSystemLayer.FileCopy(filename, pdfLocation);
                        // Normal attributes clear a read-only flag copied from the source, so
                        // File.Delete on the copy does not fail later.
                        File.SetAttributes(pdfLocation, FileAttributes.Normal);
                        CMSLogger.Logger.Debug(MethodInfo.GetCurrentMethod().ReflectedType.Name + "." + MethodInfo.GetCurrentMethod().Name + " - Created temp file '" + pdfLocation + "'");
                        return pdfLocation;
                    }

                // The converter's output is copied to a fresh temporary name, and the converter's
                // own file is deleted afterwards.
                case DocumentType.Word:
                    string wordPdfLocation = DocumentConvert.WordToPDF(filename);
                    string pdfLoc = GetTempPdfFilename();
                    FileSystemLayer.FileCopy(wordPdfLocation, pdfLoc);
                    CMSLogger.Logger.Debug(MethodInfo.GetCurrentMethod().ReflectedType.Name + "." + MethodInfo.GetCurrentMethod().Name + " - Created temp file '" + pdfLoc + "'");
                    FileSystemLayer.DeleteIfExists(wordPdfLocation);
                    return pdfLoc;
                // TIFF and other images share one converter that makes one page per frame.
                case DocumentType.Tiff:
                case DocumentType.Image:
                    return ConvertImage2Pdf(filename, documentName);

                case DocumentType.Text:
                    return ConvertText2Pdf(filename);

                // An email goes through Word first and then through the Word converter.
                case DocumentType.Email:
                    return DocumentConvert.WordToPDF(DocumentConvert.EmailToWord(filename));

                // The temporary name is built from the document's name; the helper's boolean
                // result decides between that file and a warning page.
                case DocumentType.Excel:
                    string tempFileName = FileSystemLayer.GetTempFileName(System.IO.Path.GetFileNameWithoutExtension(documentName), ".pdf");
                    bool success = AsposePdfHelper.Instance.GeneratePDFFromFile(filename, tempFileName);
                    CMSLogger.Logger.Debug(MethodInfo.GetCurrentMethod().ReflectedType.Name + "." + MethodInfo.GetCurrentMethod().Name + " - Created temp file '" + tempFileName + "'");

                    if (!success)
                    {
                        return ConvertWarning2Pdf(String.Format("The excel file '{0}' is not supported. Contact technical support if it is essential that you include this document.", documentName));
                    }

                    return tempFileName;

                case DocumentType.Wordperfect:
                    return ConvertWordPerfect2Pdf(filename);
                    
                default:
                    CMSLogger.Logger.Warn(string.Format("Compound Document: The document '{0}' is not a supported",filename));
                    string msg = string.Format("The file '{0}' is not supported. Contact technical support if it is essential that you include this document.", Path.GetFileName(filename));
                    return ConvertWarning2Pdf(msg);
            }
        }

        /// <summary>
        /// Makes one PDF page per image frame, so a multi-page TIFF keeps its pages. Frames that
        /// cannot be selected are logged and skipped. Each frame is scaled down to fit the page's
        /// height and then its width, keeping the aspect ratio. For example, a 1000-wide, 2000-high
        /// frame on an 800-high page scales by 0.4 to 400 by 800.
        /// </summary>
        private string ConvertImage2Pdf(string filePath, string documentName)
        {
            
            var imageToPdfDoc = new Aspose.Pdf.Document();

            using (var imageFile = new Bitmap(filePath))
            {
                for (int ii = 0; ii < imageFile.GetFrameCount(FrameDimension.Page); ii++)
                {
                    try
                    {
                        imageFile.SelectActiveFrame(FrameDimension.Page, ii);
                    }
                    catch (Exception ex)
                    {
                        CMSLogger.Logger.ErrorFormat("Corrupt Frame {0}", ex.Message);
                        continue;
                    }

                    var imagePage = imageToPdfDoc.Pages.Add();
                    imagePage.PageInfo.Margin.Top = 5;
                    imagePage.PageInfo.Margin.Bottom = 5;
                    imagePage.PageInfo.Margin.Left = 5;
                    imagePage.PageInfo.Margin.Right = 5;
                    // A page is set to landscape only when the image is wider than tall and also
                    // taller than the page.
                    imagePage.PageInfo.IsLandscape = imageFile.Height < imageFile.Width && imageFile.Height > imagePage.PageInfo.Height;

                    double height = imageFile.Height;
                    double width = imageFile.Width;

                    if (height > imagePage.PageInfo.Height)
                    {
                        height = imagePage.PageInfo.Height;
                        double rd = height/imageFile.Height;
                        width = imageFile.Width*rd;
                    }

                    if (width > imagePage.PageInfo.Width)
                    {
                        width = imagePage.PageInfo.Width;
                        double wd = width/imageFile.Width;
                        height = imageFile.Height*wd;
                    }

                    Aspose.Pdf.Image imageElement = new Aspose.Pdf.Image();
                    imagePage.Paragraphs.Add(imageElement);

                    imageElement.HorizontalAlignment = HorizontalAlignment.Left;
                    imageElement.FixHeight = height;
                    imageElement.FixWidth = width;

                    var imageCopy = new System.IO.MemoryStream();
                    // The frame is re-encoded into memory using the format picked from the
                    // document name's extension.
                    imageFile.Save(imageCopy, GetImageFormat(FileSystemLayer.GetExtension(documentName)));
                    imageElement.ImageStream = imageCopy;
                }
            }

            var tempPdfLocation = GetTempPdfFilename();
            imageToPdfDoc.Save(tempPdfLocation);
            CMSLogger.Logger.Debug(MethodInfo.GetCurrentMethod().ReflectedType.Name + "." + MethodInfo.GetCurrentMethod().Name + " - Created temp file '" + tempPdfLocation + "'");
            return tempPdfLocation;
        }

        /// <summary>
        /// Extensions are compared upper-cased, so ".Jpg" and ".JPG" both give JPEG; an unknown
        /// extension gets TIFF.
        /// </summary>
        private System.Drawing.Imaging.ImageFormat GetImageFormat(string extension)
        {
            switch (extension.ToUpper())
            {
                case ".BMP": return System.Drawing.Imaging.ImageFormat.Bmp;
                case ".JPG":
                case ".JPEG": return System.Drawing.Imaging.ImageFormat.Jpeg;
                case ".GIF": return System.Drawing.Imaging.ImageFormat.Gif;
                case ".TIFF":
                case ".TIF": return System.Drawing.Imaging.ImageFormat.Tiff;
                case ".PNG": return System.Drawing.Imaging.ImageFormat.Png;
                case ".EMF": return System.Drawing.Imaging.ImageFormat.Emf;
                case ".WMF": return System.Drawing.Imaging.ImageFormat.Wmf;
                case ".ICO": return System.Drawing.Imaging.ImageFormat.Icon;
            }

            return System.Drawing.Imaging.ImageFormat.Tiff;
        }

        /// <summary>
        /// Reads the whole text file into a single text fragment on a new page and saves it as a
        /// temporary PDF.
        /// </summary>
        private string ConvertText2Pdf(string filename)
        {
            var textToPdfDoc = new Aspose.Pdf.Document();
            var textToPdfPage = textToPdfDoc.Pages.Add();


            var input = File.OpenText(filename);
            var text = input.ReadToEnd();
            input.Close();

            var textElement = new Aspose.Pdf.Text.TextFragment(text);
            textElement.TextState.HorizontalAlignment = HorizontalAlignment.Left;
            textToPdfPage.Paragraphs.Add(textElement);


            var tempPdfLocation = GetTempPdfFilename();
            textToPdfDoc.Save(tempPdfLocation);
            CMSLogger.Logger.Debug(MethodInfo.GetCurrentMethod().ReflectedType.Name + "." + MethodInfo.GetCurrentMethod().Name + " - Created temp file '" + tempPdfLocation + "'");
            return tempPdfLocation;
        }

        /// <summary>
        /// Converts through an external process, given by configuration, that runs a script with
        /// input and output paths. When the feature is disabled, or on any exception, it returns an
        /// empty string and the item is skipped. Otherwise the output path is returned after the
        /// wait, whatever the exit code.
        /// </summary>
        private string ConvertWordPerfect2Pdf(string filename)
        {
            try
            {
                var useWordPerfect = CMSConfigurationSettings.GetConfigBoolean("cms.brief.wordperfect.enabled", false);
                if (useWordPerfect == false)
                    return string.Empty;


                var processName = CMSConfigurationSettings.GetConfigString("cms.brief.wordperfect.exe", @"C:\Program Files (x86)\OpenOffice.org 3\program\python");
                var scriptName = CMSConfigurationSettings.GetConfigString("cms.brief.wordperfect.script", @"""C:\Program Files (x86)\OpenOffice.org 3\program\DocumentConverter.py""");

                var pdfLocation = FileSystemLayer.GetTempFileName(".pdf");

                if (CMSLogger.Logger.IsInfoEnabled)
                {
                    CMSLogger.Logger.Info("Using command to convert Wordperfect .wpd to .pdf...");
                    CMSLogger.Logger.InfoFormat("{0} {1} {2} {3}",
                        processName,
                        scriptName, filename, pdfLocation);
                }

                Process p = new Process();
                p.StartInfo.FileName = processName;
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.CreateNoWindow = true;
                // Quotes are trimmed from the configured script path so each argument is quoted
                // exactly once.
                p.StartInfo.Arguments = String.Format(" \"{0}\" \"{1}\" \"{2}\"", scriptName.Trim('"'), filename, pdfLocation);
                p.Start();
                //timeout, in milliseconds for the OpenOffice command to execute wordperfect file conversion
                //less than a minute should be obviously be adequate
                if (!p.WaitForExit(60000))
                {
                    CMSLogger.Logger.Debug("Wordperfect command exit code... " + p.ExitCode.ToString());
                }

                CMSLogger.Logger.Debug(MethodInfo.GetCurrentMethod().ReflectedType.Name + "." + MethodInfo.GetCurrentMethod().Name + " - Created temp file '" + pdfLocation + "'");
                CMSLogger.Logger.Info("Wordperfect brief command exit code... " + p.ExitCode.ToString());
                return pdfLocation;
            }
            catch (Exception x)
            {
                CMSLogger.Logger.Error(x);
                return string.Empty;
            }
        }

        /// <summary>
        /// Writes a one-page PDF holding only the message, so an unusable file still occupies a
        /// page in the brief.
        /// </summary>
        private string ConvertWarning2Pdf(string warning)
        {
            var warningToPdfDoc = new Aspose.Pdf.Document();
            var warningToPdfPage = warningToPdfDoc.Pages.Add();

            var warningElement = new Aspose.Pdf.Text.TextFragment(warning);
            warningElement.TextState.HorizontalAlignment = HorizontalAlignment.Left;
            warningToPdfPage.Paragraphs.Add(warningElement);


            var tempPdfLocation = GetTempPdfFilename();
            warningToPdfDoc.Save(tempPdfLocation);
            CMSLogger.Logger.Debug(MethodInfo.GetCurrentMethod().ReflectedType.Name + "." + MethodInfo.GetCurrentMethod().Name + " - Created temp file '" + tempPdfLocation + "'");
            return tempPdfLocation;
        }

        /// <summary>
        /// These interface members have no body, so calling them changes no state; the introduction
        /// and appendix pages come from the Introduction and Appendix flags in Save.
        /// </summary>
        public void AddHeader(IBooklet briefInfo, String templateDoc, Boolean createTOC)
        { }

        public void AddIntroduction()
        { }

        public void InsertBreak(DocBreakType breakType)
        { }

        public void AddCategoryHeader(String category, int level)
        { }

        public void AddHeader(IDocumentInfo documentInfo, int level, String documentName)
        { }

        /// <summary>
        /// Counts the converted file's pages into _page, then deletes the file. The document is not
        /// added to _content or _documentWithContentList, so Save appends no pages for it.
        /// </summary>
        public void AddDocument(String documentLocation, String documentName)
        {
            try
            {
 
                var compatibleLocation = MakeCompatible(documentLocation, documentName);

                if (String.IsNullOrEmpty(compatibleLocation))
                    return;

                var tempDoc = new Aspose.Pdf.Document(compatibleLocation);

                // With nothing registered yet the counter restarts as if this were the first
                // document; a 4-page file sets _page to 5.
                if (_documentWithContentList.Count == 0)
                {
                    _page = tempDoc.Pages.Count + 1;
                }
                else
                {
                    _page = tempDoc.Pages.Count + _page;
                }

                FileSystemLayer.DeleteIfExists(compatibleLocation);
            }
            catch (Exception x)
            {
                CMSLogger.Logger.Error("Failed to add element to PDF", x);
            }
        }

        /// <summary>
        /// Registers a file under a new Document entry with the given ID and returns the temporary
        /// PDF path, which Save will append and then delete. On an empty conversion result or an
        /// exception it returns an empty string.
        /// </summary>
        public String AddDocument(String documentLocation, String documentName, int id)
        {
            try
            {
                var compatibleLocation = MakeCompatible(documentLocation, documentName);

                if (String.IsNullOrEmpty(compatibleLocation))
                    return "";

                var tempDoc = new Aspose.Pdf.Document(compatibleLocation);

                // The body counter restarts at 1 when this is the first registered document.
                if (_documentWithContentList.Count == 0)
                {
                    _page = 1;
                }

                AddContentDocument(new BookletContentImpl(BookletContentType.Document) { ID = id }, compatibleLocation);

                return compatibleLocation;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Failed to add element to PDF", ex);
            }

            return "";
        }

        public void AddAppendix()
        { }

        public void FormatBriefDocument(IBooklet briefInfo, System.Collections.Hashtable replacements)
        {

        }

        /// <summary>
        /// Registers a section. Without a readable file it only records a bookmark at the current
        /// _page, so the section points at the next document's first page. With a file, a Word
        /// template gets its heading tags filled and the file is converted and registered like a
        /// document. If conversion yields nothing or throws, the section is never added to
        /// _content, so it gets no bookmark or contents row.
        /// </summary>
        public void AddSection(IBookletContent content, string documentLocation, string sectionNumber)
        {
            if (!string.IsNullOrEmpty(sectionNumber))
            {
                _bcToHeadingDict[content] = sectionNumber;
            }

            // Set even when the number is empty, so it always reflects the most recent section.
            _lastSectionNumber = sectionNumber;

            if (string.IsNullOrEmpty(documentLocation) || !FileSystemLayer.FileExists(documentLocation))
            {
                _bookmarkToPageDict[content] = _page;
                _content.Add(content);

            }
            else
            {
                try
                {
                    var useDocumentLocation = documentLocation;
                    if (DocumentHelper.GetDocumentType(documentLocation) == DocumentType.Word)
                    {
                        //multiple instances of this object can't be using the same output pdf file

                        Dictionary<string, string> repDict = new Dictionary<string, string>();
                        // In the display name ';' becomes a carriage return and '$' a tab, so
                        // names can carry line breaks and tabs into the template.
                        string displayName = content.Name.Replace(';', '\r').Replace('$', '\t');
                        repDict["HeadingTitle"] = displayName;
                        repDict["HeadingName"] = displayName;
                        repDict["SecTitle"] = displayName;
                        repDict["HeadingNumber"] = sectionNumber;
                        repDict["SecNumber"] = sectionNumber;

                        Aspose.Words.Document wordDoc = new Aspose.Words.Document(documentLocation);
                        AsposeWordHelper.Instance.ReplaceTags(wordDoc, repDict);


                        string wordDocLocation = GetTempWordFilename();

                        if (File.Exists(wordDocLocation))
                        {
                            File.Delete(wordDocLocation);
                        }

                        wordDoc.Save(wordDocLocation);
                        CMSLogger.Logger.Debug(MethodInfo.GetCurrentMethod().ReflectedType.Name + "." + MethodInfo.GetCurrentMethod().Name + " - Created temp file '" + wordDocLocation + "'");

                        useDocumentLocation = wordDocLocation;
                    }

                    var locationInfo = new System.IO.FileInfo(useDocumentLocation);
                    // The type comes from the temporary .doc name for Word templates and from the
                    // original name otherwise.
                    var compatibleLocation = MakeCompatible(useDocumentLocation, locationInfo.Name);

                    if (string.IsNullOrEmpty(compatibleLocation))
                        return;

                    AddContentDocument(content,compatibleLocation);
                }
                catch (Exception x)
                {
                    CMSLogger.Logger.Error("Failed to add element to PDF", x);
                }
            }
        }

        /// <summary>
        /// Records where this content starts, queues its PDF for Save and advances _page by its
        /// page count. Add runs first and throws on a repeated ID before the page counter or the
        /// bookmark map change, so a failed call leaves the counters as they were.
        /// </summary>
        private void AddContentDocument(IBookletContent content, string pdfToAdd)
        {
            var tempDoc = new Aspose.Pdf.Document(pdfToAdd);
            tempDoc.Outlines.Delete();

            // For example, a 3-page document arriving at _page 4 is recorded at 4 and leaves _page
            // at 7.
            var end_page = _page + tempDoc.Pages.Count;

            _documentWithContentList.Add(content.ID, pdfToAdd);

            _bookmarkToPageDict[content] = _page;

            _page = end_page;

            _content.Add(content);
        }

        /// <summary>
        /// Converts on a worker task limited by the same timeout setting Save uses for appends. A
        /// timeout or failure is logged and added to Errors, and the document is not registered, so
        /// later documents start one document earlier.
        /// </summary>
        public void AddDocument(IBookletContent content, IDocumentInfo docInfo, string documentLocation)
        {
            try
            {
                CMSLogger.Logger.DebugFormat("About to add document {0} to brief {1}", docInfo.ID, _bookConfig.BookletID);
                CancellationTokenSource cts = new CancellationTokenSource();
                CancellationToken ct = cts.Token;
                int timeout = CMSConfigurationSettings.GetConfigInt("cms.brief.adddocument.timeout", 120000);
                Task<string> compatibleLocation = Task.Factory.StartNew<string>(() => MakeCompatible(docInfo, documentLocation), ct);

                // Wait returns false on timeout, and an exception from the conversion surfaces
                // here as an AggregateException that the catch reports.
                bool completed = compatibleLocation.Wait(timeout, ct);

                if (completed)
                {
                    string location = compatibleLocation.Result;

                    // An empty path means the converter chose to skip the file, for example
                    // WordPerfect when that conversion is disabled.
                    if (string.IsNullOrEmpty(location))
                        return;

                    AddContentDocument(content, location);

                    CMSLogger.Logger.DebugFormat("Added document {0} to brief {1}", docInfo.ID, _bookConfig.BookletID);
                }
                else
                {
                    CMSLogger.Logger.WarnFormat("Failed to add document {0} to brief {1} due to timeout", docInfo.ID, _bookConfig.BookletID);
                    Errors.Add(String.Format("A timeout occurred adding the document {0} to the brief", docInfo.Name));
                }
            }
            catch (Exception x)
            {
                CMSLogger.Logger.Error(string.Format("Failed to add document {0} to brief {1}", docInfo.ID, _bookConfig.BookletID), x);
                Errors.Add(String.Format("An error occurred adding the document {0} to the brief", docInfo.Name));
            }
        }

        /// <summary>
        /// Write-only; Save reads the value as the cover and may later replace it with a tag-filled
        /// temporary copy.
        /// </summary>
        public string Template
        {
            set { _coverDocument = value; }
        }


        /// <summary>
        /// Messages for the user, collected across registration and Save; the list is only ever
        /// added to.
        /// </summary>
        private List<string> _errors = new List<string>();
        public List<string> Errors
        {
            get { return _errors; }
        }

        public List<IBookletContent> BookletContents { get; set; }

        

        /// <summary>
        /// Returns the text before the first hyphen, or the whole text when there is none; "12-15"
        /// gives "12" and "7" gives "7".
        /// </summary>
        internal static string bf(string pageRangeText)
        {
            var hyphenpos = pageRangeText.IndexOf("-");
            if (hyphenpos >= 0)
                return pageRangeText.Substring(0, hyphenpos);
            else
                return pageRangeText;

        }
    }
}
