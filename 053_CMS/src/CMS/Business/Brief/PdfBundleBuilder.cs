/*
 * Builds one PDF brief from sections and documents in two phases. First AddSection and the
 * AddDocument overloads turn each input into a temporary PDF through MakeCompatible. For every
 * booklet item they record its start page from a running counter, its heading number and the file
 * to append. Save then lays out the cover, a table of contents sized in a first pass, an optional
 * introduction, the recorded documents, an optional appendix and page numbers; it rebuilds a
 * plugin-styled table of contents once real page numbers exist, then adds the outline tree and
 * writes the file. Table of contents styles come from plugins loaded in the constructor, with a
 * Word-generated table as the fallback, and Config must be set before anything reads it.
 */
using System.Diagnostics;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using Aspose.Pdf.Annotations;
using CMS.Ui.Util;
using Aspose.Pdf;
using Aspose.Pdf.Text;
using CMS.Business.Archive;
using CMS.Business.Booklet;
using CMS.Business.Doc;
using CMS.Business.Doc.Transfer;
using CMS.Business.Exceptions;
using CMS.Business.Plugin;
using CMS.Business.Util;
using CMS.Business.Word;
using CMS.Config;
using CMS.Utility.Aspose;
using Aspose.Pdf.Facades;
using Bookmark = Aspose.Pdf.Facades.Bookmark;
using Rectangle = Aspose.Pdf.Rectangle;
using System.Drawing;
using Aspose.Pdf.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace CMS.Business.Brief
{        
    public class PdfBundleBuilder : IBundleBuilder
    {
        /// <summary>
        /// Tag values handed to tag-aware table of contents styles by the Replacements setter.
        /// </summary>
        private Dictionary<string, string> replacements = null;
        /// <summary>
        /// Start page of each booklet item, counted only over appended content from 1. Cover, table
        /// of contents and introduction pages are added on top of it when bookmarks and TOC entries
        /// are placed.
        /// </summary>
        private Dictionary<IBookletContent, int> bookmarkToPageDict = new Dictionary<IBookletContent, int>();
        /// <summary>
        /// Next free content page. Each item registered by AddContentDocument starts here and moves
        /// it on by its page count, so documents of 3 and 4 pages take it from 1 to 4 to 8, and
        /// Save then derives 7 content pages from it.
        /// </summary>
        private int page = 1;
        /// <summary>
        /// Booklet items in the order they were added; this order drives the bookmark tree and the
        /// rows of the Word table of contents.
        /// </summary>
        private List<IBookletContent> content = new List<IBookletContent>();
        /// <summary>
        /// Path of the cover file, set through Template or replaced in Save by a tag-substituted
        /// copy of the configured cover template.
        /// </summary>
        private string coverDocument = null;
        /// <summary>
        /// Heading number of each item that was given one in AddSection, used as a title prefix in
        /// bookmarks and TOC rows.
        /// </summary>
        private Dictionary<IBookletContent, string> bcToHeadingDict = new Dictionary<IBookletContent, string>();
        private BookletConfig bookConfig = null;
        private string introText = "Introduction";
        private string appendixText = "Appendix";
        /// <summary>
        /// Overwritten by every AddSection call, empty numbers included.
        /// </summary>
        private string lastSectionNumber = string.Empty;
        /// <summary>
        /// Table of contents styles keyed by their Style name, matched without regard to case.
        /// </summary>
        private Dictionary<string, ITableOfContentsFormat> tocStyles = null;
        /// <summary>
        /// Zoom used for generated outline destinations, copied from BookmarkZoom when bookmarks
        /// are built.
        /// </summary>
        private double defaultBookmarkZoom = 0;
        /// <summary>
        /// Content ID mapped to the temporary PDF that Save appends. An ID can be added only once,
        /// and AppendDocumentPages deletes each file after copying its pages.
        /// </summary>
        private Dictionary<int, string> documentWithContentList = new Dictionary<int, string>();
        
        /// <summary>
        /// Directory of the most recent temp file made through GetTempFilename.
        /// </summary>
        private string assemblyLocation = string.Empty;
        /// <summary>
        /// Messages for the caller when a document times out or fails while being added or
        /// appended, or when a document bookmark had to be moved to the last page.
        /// </summary>
        private List<string> errors = new List<string>();
        /// <summary>
        /// Save only uses this file when Config.CoverPageTemplate is non-null and Config.Tags is
        /// empty; with tags it is replaced by the substituted template copy.
        /// </summary>
        public string Template { set { coverDocument = value; }}
        public List<string> Errors { get { return errors; } }
        public List<IBookletContent> BookletContents { get; set; }
        /// <summary>
        /// Loads every plugin implementing ITableOfContentsFormat; if two share a Style name, the
        /// one loaded later replaces the earlier.
        /// </summary>
        public PdfBundleBuilder()
        {
            // loaded the table of content styles
            PluginManager loader = new PluginManager();
            loader.InterfacePlugin = true;
            loader.PluginType = typeof(ITableOfContentsFormat);

            tocStyles = new Dictionary<string, ITableOfContentsFormat>(StringComparer.OrdinalIgnoreCase);
            foreach (ITableOfContentsFormat style in loader.GetPlugins())
            {
                tocStyles[style.Style] = style;
            }
        }
        public BookletConfig Config
        {
            get { return bookConfig; }
            set { bookConfig = value; }
        }        
        /// <summary>
        /// Setting this hands the dictionary to every loaded style that implements
        /// ITableOfContentsFormatWithTags; other styles are left as they are.
        /// </summary>
        public Dictionary<string, string> Replacements 
        {
            get { return replacements; }
            set 
            { 
                replacements = value;
                // pass the library the tags to use
                foreach (ITableOfContentsFormat style in tocStyles.Values)
                {
                    ITableOfContentsFormatWithTags s = style as ITableOfContentsFormatWithTags;
                    if (s != null)
                        s.Replacements = replacements;
                }
            }
        }
        /// <summary>
        /// Copies every page of one converted PDF onto the end of the brief after stripping its
        /// link annotations, keeps its outline under documentId for AddDocumentBookmarks, and
        /// deletes the source file. Save runs it inside a timed task.
        /// </summary>
        private void AppendDocumentPages(string docToAppendLocation, Document  completeBrief, int documentId, 
            Dictionary<int, OutlineCollection> documentBookmarks)
        {
            Document docToAppend = new Document (docToAppendLocation);
            List<Type> annotationsToRemove = new List<Type>();
            // Only annotations whose runtime type is exactly LinkAnnotation match, because the
            // test below compares types with == rather than is.
            annotationsToRemove.Add(typeof(LinkAnnotation));

            for (int pageCounter = 1; pageCounter <= docToAppend.Pages.Count; pageCounter++)
            {
                // Matches are collected first and deleted after the scan so the one-based indexes
                // used in the loop are not shifted mid-iteration.
                List<Annotation> lstAnnotationsToRemove = new List<Annotation>();
                if (docToAppend.Pages[pageCounter].Annotations.Count != 0)
                {
                    for (int annotationCounter = 1; annotationCounter <= docToAppend.Pages[pageCounter].Annotations.Count; annotationCounter++)
                    {
                        try
                        {
                            Type annType = docToAppend.Pages[pageCounter].Annotations[annotationCounter].GetType();
                            foreach (Type t in annotationsToRemove)
                            {
                                if (annType == t)
                                {
                                    lstAnnotationsToRemove.Add(docToAppend.Pages[pageCounter].Annotations[annotationCounter]);
                                    break;
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // If reading an annotation throws, every annotation on that page is
                            // deleted; the collection is then empty and the loop ends.
                            CMSLogger.Logger.Error("Purging annotations as the collection is invalid");
                            //force deletion of all annotations on the source doc
                            docToAppend.Pages[pageCounter].Annotations.Delete();
                        }
                        
                    }

                    foreach (Annotation ann in lstAnnotationsToRemove)
                    {
                        docToAppend.Pages[pageCounter].Annotations.Delete(ann);
                    }
                }                                
                // Pages go on in source order, so the document occupies a contiguous run starting
                // at the index Save recorded as tempStart.
                completeBrief.Pages.Add(docToAppend.Pages[pageCounter]);
            }
            // Stored even when the outline is empty; AddDocumentBookmarks falls back to this when
            // it cannot reread the source document's bookmarks.
            documentBookmarks[documentId] = docToAppend.Outlines;

            FileSystemLayer.DeleteIfExists(docToAppendLocation);
        }
        /// <summary>
        /// Assembles the brief in page order and saves it to location. A first TOC pass only
        /// measures how many pages the table needs so bookmark and numbering offsets are right;
        /// after content and numbering are in place a plugin-styled TOC is deleted and rebuilt with
        /// real page numbers. Throws CMSException when the TOC cannot be built or the final save
        /// times out.
        /// </summary>
        public void Save(string location)
        {
            Document completeBrief = new Document();
            // Pages in front of the content that bookmarks must skip: the cover pages plus the
            // measured TOC size.
            int additionalPages = 0;
            int totalPages = 0;
            int tocTotalPages = 0;
            int introPage = 0;
          
            // deal with the doc template for the cover
            if (Config.CoverPageTemplate != null)
            {                
                // Tags only trigger substitution: the template is downloaded, copied to a temp
                // file with its own extension, tag-replaced in place by the Word or PDF handler,
                // and that copy becomes the cover. Other file types get no substitution.
                if (Config.Tags.Count > 0)
                {
                    string temp = FileSystemLayer.GetTempFileName(FileSystemLayer.GetExtension(Config.CoverPageTemplate.Name));
                    FileSystemLayer.FileCopy(AssembledDocumentFactory.DownloadDocument(Config.CoverPageTemplate), temp);
                    IDocumentAssemblyFileTypeHandlerDirect assemblyHandler = null;

                    // replace the tags in the document
                    DocumentType type = DocumentHelper.GetDocumentType(Config.CoverPageTemplate.Name);
                    if (type == DocumentType.WORD)
                    {
                        assemblyHandler = new DocumentAssemblyAsposeWordsFileTypeHandler();
                    }
                    else if (type == DocumentType.PDF)
                    {
                        assemblyHandler = new DocumentAssemblyAsposePdfFileTypeHandler();
                    }
                    if (assemblyHandler != null)
                    {
                        assemblyHandler.DoTextSubstitution(ref temp, Config.CoverPageTemplate, Config.Tags);
                    }

                    coverDocument = temp;
                }
                // MakeCompatible hands back a separate PDF, a copy or a conversion, which is
                // deleted after its pages are taken when its path differs from the cover file.
                string filename = MakeCompatible(coverDocument, Path.GetFileName(coverDocument));
                Document coverClone = new Document(filename);
                additionalPages += coverClone.Pages.Count;
                completeBrief.Pages.Add(coverClone.Pages);
                
                if (filename != coverDocument)
                {
                    File.Delete(filename);                    
                }
            
            }
            // page is the next free content page, so one less is the number of content pages; e.g.
            // page 8 gives 7. The first TOC pass uses this as its total.
            totalPages = page - 1;

            int introPageNum = 0;
            // Index of the first page after the cover, where the TOC pages go; with a one-page
            // cover this is 2. The rebuild step later deletes and inserts at this same index.
            introPageNum = completeBrief.Pages.Count + 1;

            // Each tuple pairs a target with its page in the brief: a document's DocId and its
            // first page, int.MinValue for the introduction and int.MaxValue for the appendix. The
            // list is shared with the config so the TOC style can build links.
            List<Tuple<int, int>> hyperlinkNavOptions = new List<Tuple<int, int>>();
            bookConfig.TocHyperlinks = hyperlinkNavOptions;
            //table of Contents
            if (bookConfig.TableOfContents)
            {
                string tocDocument = string.Empty;
                //
                // this is the initial creation of the table of contents, is it to simply find out how many pages it will take to display TOC
                // if the toc template format has changed then just call the new TOC creation code
                //
                int tocSize = 0;
                // A style named in the config but not loaded as a plugin falls back to the
                // Word-generated table.
                if(!string.IsNullOrEmpty(bookConfig.TableOfContentsStyle) && tocStyles.ContainsKey(bookConfig.TableOfContentsStyle))
                {
                    // find the TOC style and start building....
                    tocDocument = tocStyles[bookConfig.TableOfContentsStyle].CreateTableOfContents(bookConfig, this.content, bcToHeadingDict, bookmarkToPageDict,
                        introText, appendixText, location, ref tocSize, totalPages);
                    // Only the plugin path records tocTotalPages, which the rebuild step needs to
                    // know how many measuring pages to delete.
                    tocTotalPages = tocSize;
                }
                else
                {                    
                    tocDocument = GenerateWordToc(bookConfig, location, ref tocSize, totalPages);
                }                
                additionalPages += tocSize;
                // A null result means the TOC could not be built; it is reported in Errors and
                // also thrown, ending the save.
                if (tocDocument != null)
                {
                    Document tocClone = new Document(tocDocument);
                    completeBrief.Pages.Add(tocClone.Pages);
                    File.Delete(tocDocument);
                }
                else
                {
                    // problem creating table of contents
                    Errors.Add(string.Format("The Table of Contents template is not in a valid format, please ensure it contains a Table", Array.Empty<object>()));
                    throw new CMSException(string.Format("The Table of Contents template is not in a valid format, please ensure it contains a Table", Array.Empty<object>()));
                }
            }

            // Captured before the introduction is added, so it counts cover and TOC pages only.
            int pageCounterForBookmarks = additionalPages;

            //introduction
            if (bookConfig.Introduction)
            {
                string introDocument = GenerateIntro();
                Document introClone = new Document(introDocument);
                completeBrief.Pages.Add(introClone.Pages);
                // The introduction's page count is passed to the TOC rebuild.
                introPage = introClone.Pages.Count;
                // Records the last page added so far, which is the introduction's only page since
                // GenerateIntro makes one page.
                hyperlinkNavOptions.Add(new Tuple<int, int>(int.MinValue, completeBrief.Pages.Count));
                File.Delete(introDocument);
            }
            Dictionary<int, OutlineCollection> documentBookmarks = new Dictionary<int, OutlineCollection>();

            // Appends each recorded PDF in the order the dictionary yields them. One slow or
            // failing document is reported and skipped so the rest of the brief still builds.
            foreach (KeyValuePair<int, string> contentIdToContentLocation in documentWithContentList)
            {                               
                // Null when no item has this ID; the error messages below allow for that.
                IBookletContent content = this.content.FirstOrDefault(x => x.ID == contentIdToContentLocation.Key);
                CMSLogger.Logger.DebugFormat("About to add append document {0} to brief {1}", contentIdToContentLocation.Key, this.bookConfig.BookletID);

                try
                {
                    // One-based index the first appended page will get, used as that document's
                    // TOC link target.
                    int tempStart = completeBrief.Pages.Count + 1;
                    CancellationTokenSource ts = new CancellationTokenSource();
                    CancellationToken ct = ts.Token;
                    // Timeout in milliseconds, two minutes by default; Wait returns false once it
                    // passes. The token source here is never cancelled.
                    int configTimeout = CMSConfigurationSettings.GetConfigInt("cms.brief.adddocument.timeout", 120000);
                    System.Threading.Tasks.Task task = System.Threading.Tasks.Task.Factory.StartNew(() => AppendDocumentPages(contentIdToContentLocation.Value, completeBrief, content.ID, documentBookmarks), ct);
                    bool success = task.Wait(configTimeout, ct);
                    if (success)
                    {
                        CMSLogger.Logger.DebugFormat("Appended document {0} to brief {1}", contentIdToContentLocation.Key, this.bookConfig.BookletID);

                        if (this.bookConfig.TableOfContents)
                            hyperlinkNavOptions.Add(new Tuple<int, int>(content.DocId, tempStart));
                    }
                    else
                    {
                        CMSLogger.Logger.DebugFormat("Failed to append document {0} to brief {1} due to timeout", contentIdToContentLocation.Key, this.bookConfig.BookletID);
                        this.Errors.Add(string.Format("A timeout occurred adding the document {0} to the brief", content != null ? content.Name : string.Empty));
                    }
                }
                catch (Exception e)
                {
                    // Exceptions thrown inside the task reach here through Wait and are logged and
                    // reported per document without stopping the loop.
                    CMSLogger.Logger.Error(e);
                    this.Errors.Add(string.Format("An error occurred adding the document {0} to the brief", content != null ? content.Name : string.Empty));
                }
            }
            
            try
            {
                if (!string.IsNullOrEmpty(lastSectionNumber))
                {
                    int temp = Int32.Parse(lastSectionNumber.Split('.')[0]);
                }
            }
            catch (Exception) { }
            
            if (bookConfig.Appendix)
            {
                string appendixDocument = GenerateAppendix();
                Document appendixClone = new Document(appendixDocument);                
                completeBrief.Pages.Add(appendixClone.Pages);
                // The appendix link targets the appendix's first page: page count minus appendix
                // pages plus one, e.g. 30 pages with a one-page appendix gives 30.
                hyperlinkNavOptions.Add(new Tuple<int, int>(int.MaxValue, (completeBrief.Pages.Count - (appendixClone.Pages.Count - 1))));
                File.Delete(appendixDocument);
            }

            // Highest printed page number: the brief's page count shifted by PageStart, e.g. 20
            // pages starting at 5 gives 24.
            totalPages = completeBrief.Pages.Count + (bookConfig.PageStart - 1);
            // The TITLE style, matched ignoring case, always gets numbering even when page numbers
            // are turned off.
            if (bookConfig.PageNumbers || string.Compare(bookConfig.TableOfContentsStyle, TableOfContentsTemplateFormat.TITLE, true) == 0)
            {
                if (!string.IsNullOrEmpty(bookConfig.TableOfContentsStyle)
                    && tocStyles.ContainsKey(bookConfig.TableOfContentsStyle))
                {
                    // The style numbers pages from the first one after cover and TOC, then reports
                    // per-document TOC page ranges, which are copied onto the Document items for
                    // bookmark titles.
                    tocStyles[bookConfig.TableOfContentsStyle].AddPageNumbers(completeBrief, bookConfig, bookmarkToPageDict,
                        (pageCounterForBookmarks + 1), totalPages, bookConfig.PageNumberLocation);
                    this.content = AddDocumentTocPageRanges(this.content, tocStyles[bookConfig.TableOfContentsStyle].TocDocumentPageRanges);
                }
                else
                {
                    //default handling for page numbers
                    AddPageNumbers(completeBrief, totalPages, bookConfig.PageNumberLocation, bookConfig.PageNumberFontSize);
                }
            }

            if (bookConfig.TableOfContents && !string.IsNullOrEmpty(bookConfig.TableOfContentsStyle)
                && tocStyles.ContainsKey(bookConfig.TableOfContentsStyle))
            {
                // Removes the measuring TOC: tocTotalPages pages from introPageNum, e.g. pages 2
                // and 3 for a one-page cover and a two-page TOC.
                completeBrief.Pages.Delete(
                        Enumerable.Range(introPageNum, tocTotalPages).ToArray()
                    );
                // find out if the user has set up a template or not
                if (bookConfig.TableOfContentsTemplate == null)
                {
                    // With no user template, the style is given the brief itself, the start index,
                    // the introduction page count and the hyperlink targets to lay out the TOC
                    // pages.
                    tocStyles[bookConfig.TableOfContentsStyle].CreateTableOfContentsPages(completeBrief, 
                            bookConfig, 
                            this.content, bcToHeadingDict, 
                            bookmarkToPageDict, 
                            introText, 
                            appendixText, 
                            location, ref tocTotalPages, totalPages,
                            bookConfig.HyperlinksInTOC, hyperlinkNavOptions, introPageNum, introPage);
                }
                else
                {
                    // in this scenario the doc config has selected a user templated saved as a doc
                    int tocSize = 0;// for this call we are not interested in size
                    // The template path renders to a separate file whose pages go back in at the
                    // index the measuring pages were removed from.
                    bookConfig.TocHyperlinks = hyperlinkNavOptions;
                    string tocDocument = tocStyles[bookConfig.TableOfContentsStyle].CreateTableOfContents(bookConfig, this.content, bcToHeadingDict,
                        bookmarkToPageDict, 
                        introText, 
                        appendixText, 
                        location, ref tocSize, totalPages);
                    Document tocFromTemplate = new Document(tocDocument);
                    completeBrief.Pages.Insert(introPageNum, tocFromTemplate.Pages);
                    File.Delete(tocDocument);
                };
            }           

            CMSLogger.Logger.DebugFormat("About to save brief {0}", this.bookConfig.BookletID);
            CancellationTokenSource cts = new CancellationTokenSource();
            CancellationToken ctoken = cts.Token;
            int configTimeoutForSave = CMSConfigurationSettings.GetConfigInt("cms.brief.save.timeout", 1800000);
            // Bookmarks and the write to disk run in a task bounded by the save timeout, 30
            // minutes by default; on timeout a CMSException is thrown.
            System.Threading.Tasks.Task t = System.Threading.Tasks.Task.Factory.StartNew(() => SaveBriefDocument(completeBrief, additionalPages, totalPages, location, documentBookmarks, tocTotalPages), ctoken);
            bool successFromSave = t.Wait(configTimeoutForSave, ctoken);
            if (!successFromSave)
            {
                throw new CMSException(
                    string.Format("The brief {0} timed out before it could be saved", this.bookConfig.BookletID));
            }
        }
        /// <summary>
        /// Assigns the style's reported ranges to Document items in order: the nth Document item
        /// gets the range whose key is n. A missing key yields a default pair, so that item gets a
        /// null DocumentTocPages. Matched pairs are removed from the list passed in, which in Save
        /// is the style's own list.
        /// </summary>
        private List<IBookletContent> AddDocumentTocPageRanges(List<IBookletContent> contents, List<KeyValuePair<int, string>> tocDocumentPageRanges)
        {
            if (tocStyles[bookConfig.TableOfContentsStyle].TocDocumentPageRanges?.Count > 0)
            {
                int counter = 1;
                foreach (IBookletContent content in contents)
                {
                    if (content.Type == BookletContentType.Document)
                    {
                        KeyValuePair<int, string> range = tocDocumentPageRanges.Where(
                                a => a.Key == counter).FirstOrDefault();

                        content.DocumentTocPages = range.Value;
                        tocDocumentPageRanges.Remove(range);
                        counter++;
                    }
                }
            }
            return contents;

        }
        /// <summary>
        /// Bookmarks are built here, not earlier, because they need the final page indexes after
        /// the TOC rebuild.
        /// </summary>
        private void SaveBriefDocument(Document completeBrief, int additionalPages, int totalPages, string location, Dictionary<int, OutlineCollection> documentBookmarks, int tocTotalPages)
        {
            AddBookMarks(completeBrief, additionalPages, totalPages, documentBookmarks);
            completeBrief.Save(location);
        }
        /// <summary>
        /// Builds the outline tree: an introduction entry, one entry per item up to BookmarkToLevel
        /// nested by level, optionally each document's own bookmarks beneath it, and an appendix
        /// entry on the last page.
        /// </summary>
        private void AddBookMarks(Document brief, int additionalPages, int totalPages, Dictionary<int, OutlineCollection> documentBookmarks)
        {
            int maxLevelForBookmark = bookConfig.BookmarkToLevel;
            defaultBookmarkZoom = bookConfig.BookmarkZoom;
            int pageOffSet = 0;

            if (bookConfig.Introduction)
            {
                // The introduction is a single page, so every content page moves on by one.
                pageOffSet = 1;
                // The intro page follows the cover and table of contents pages.
                int pageNumber = additionalPages + 1;
                OutlineItemCollection introBookmark = new OutlineItemCollection(brief.Outlines);
                introBookmark.Title = introText;
                introBookmark.Destination = new GoToAction(brief.Pages[pageNumber]);
                introBookmark.Action = new GoToAction(brief.Pages[pageNumber]);
                brief.Outlines.Add(introBookmark);
            }

            // levels[n] holds the latest entry at level n, and a level-n item is hung under
            // levels[n-1]. Level 1 entries collect in previousLevels and become roots after the
            // loop; an item whose parent level has no entry yet gets no place in the tree.
            OutlineItemCollection[] levels = new OutlineItemCollection[10];
            List<OutlineItemCollection> previousLevels = new List<OutlineItemCollection>();
            // Counter consumed by FormatBookmarkText for the Alphabetical style, stepping once per
            // Document item that gets a page suffix.
            int dummyForSubItemCount = bookConfig.PageStart;
            foreach (IBookletContent content in this.content)
            {
                // Items deeper than BookmarkToLevel get no entry and leave levels untouched for
                // later items.
                if (content.Level > maxLevelForBookmark)
                {
                    continue;
                }

                OutlineItemCollection bookmark = new OutlineItemCollection(brief.Outlines);

                // Recorded content page plus cover and TOC pages plus the introduction; e.g. start
                // page 1 with a one-page cover, a two-page TOC and an introduction gives page 5.
                int pageNumber = bookmarkToPageDict[content] + additionalPages + pageOffSet;
                // Clamped first to the printed total, then to the real page count; the second
                // clamp is logged and, for documents, reported in Errors.
                int targetPage = (pageNumber > totalPages ? totalPages : pageNumber);
                if (targetPage > brief.Pages.Count)
                {
                    CMSLogger.Logger.ErrorFormat("Invalid bookmark page number {0} for bundle section {1}", targetPage, content.ID);
                    if (content.Type == BookletContentType.Document)
                    {
                        this.Errors.Add("The bookmark for document '"+content.Name+"' may point to the incorrect page");
                    }
                    targetPage = brief.Pages.Count;
                }
               
                // allow landscape pages for the TOC bookmarks
                if(brief.Pages[targetPage].Rotate == Aspose.Pdf.Rotation.None)
                {
                    bookmark.Destination = new XYZExplicitDestination(targetPage, 0, brief.Pages[targetPage].MediaBox.Height,defaultBookmarkZoom);
                }
                else
                {
                    bookmark.Destination = new GoToAction(brief.Pages[targetPage]);
                    bookmark.Action = new GoToAction(brief.Pages[targetPage]);
                }
                // A heading number prefixes the title with a space, e.g. "2.1" and the item name.
                if (bcToHeadingDict.ContainsKey(content) && !string.IsNullOrEmpty(bcToHeadingDict[content]))
                {
                    bookmark.Title = bcToHeadingDict[content] + " " + content.Name;
                }
                else
                {
                    bookmark.Title = content.Name;
                }
                // Page suffixes go only on Document items, and only when
                // IncludePageNumberInDocumentBookmarks is set.
                if (bookConfig.IncludePageNumberInDocumentBookmarks)
                {
                    if (content.Type == BookletContentType.Document)
                    {
                        string pageText = string.Empty;
                        // this check is to ensure we set the correct page number if a TOC style of Title is being used
                        if (bookConfig.TableOfContentsStyle == TableOfContentsTemplateFormat.TITLE)
                        {
                            // For the TITLE style the printed number comes from the page label's
                            // starting value shifted by PageStart; a missing label is treated as
                            // starting at 1.
                            PageLabel pageLabel = brief.PageLabels.GetLabel(pageNumber);
                            // should never be null
                            if (pageLabel == null)
                                pageLabel = new PageLabel() { NumberingStyle = NumberingStyle.NumeralsArabic, Prefix = "", StartingValue = 1 };
                            pageText = (pageLabel.StartingValue + bookConfig.PageStart - 1).ToString();
                        }
                        bookmark.Title += FormatBookmarkText(content.DocumentTocPages, pageNumber, pageText, bookConfig.TableOfContents, 
                            additionalPages, bookConfig.TableOfContentsStyle, ref dummyForSubItemCount, bookConfig.PageStart);
                        
                    }
                }

                // Sections are always placed in the tree; documents only when
                // ShowDocumentsInBookMark is on, and then they may carry their own PDF bookmarks
                // beneath.
                if (content.Type == BookletContentType.Section)
                {
                    if (content.Level == 1)
                    {
                        previousLevels.Add(bookmark);
                        levels[content.Level] = bookmark;
                    }
                    else if (levels[content.Level - 1] != null)
                    {
                        levels[content.Level - 1].Add(bookmark);
                        levels[content.Level] = bookmark;
                    }
                }
                else
                {
                    // Skipping here leaves levels unchanged, so a later deeper item still hangs
                    // under the previous entry at that level.
                    if (!bookConfig.ShowDocumentsInBookMark)
                    {
                        continue;
                    }
                    else if (content.Level == 1)
                    {
                        previousLevels.Add(bookmark);
                        levels[content.Level] = bookmark;

                        if (bookConfig.RetainDocumentBookmarks)
                        {
                            levels = AddDocumentBookmarks(brief, levels, bookmark, content, maxLevelForBookmark, documentBookmarks, pageNumber);
                        }
                    }
                    else
                    {
                        if (levels[content.Level - 1] != null)
                        {
                            levels[content.Level - 1].Add(bookmark);
                            levels[content.Level] = bookmark;

                            if (bookConfig.RetainDocumentBookmarks)
                            {
                                levels = AddDocumentBookmarks(brief, levels, bookmark, content, maxLevelForBookmark, documentBookmarks, pageNumber);
                            }
                        }
                    }
                }
            }
            foreach (OutlineItemCollection olic in previousLevels)
            {
                brief.Outlines.Add(olic);
            }
            // Targets the last page, which is the single page GenerateAppendix adds when the
            // appendix is on.
            if (bookConfig.Appendix)
            {
                OutlineItemCollection appendixBookmark = new OutlineItemCollection(brief.Outlines);
                appendixBookmark.Title = appendixText;
                appendixBookmark.Destination = new XYZExplicitDestination(brief.Pages.Count, 0, 0, defaultBookmarkZoom);
                brief.Outlines.Add(appendixBookmark);
            }            
        }

        /// <summary>
        /// Copies a document's top-level bookmarks under its brief entry. It first tries the
        /// outline reread from the stored source PDF; if that gives nothing, it uses the outline
        /// kept when the document was appended and flags that so ConfigureChildBookmark offsets
        /// pages accordingly. Only direct children with a destination are copied, and any exception
        /// is logged and ignored. levels is returned unchanged.
        /// </summary>
        private OutlineItemCollection[] AddDocumentBookmarks(Document brief, OutlineItemCollection[] levels, OutlineItemCollection bm, IBookletContent content,
            int maxLevel, Dictionary<int, OutlineCollection> documentBookmarks, int documentStartPage)
        {
            try
            {
                OutlineCollection documentMarks = GetDocumentBookmarks(content, documentStartPage);
                bool documentMarksExtractedFromFile = false;

                defaultBookmarkZoom = bookConfig.BookmarkZoom;
                if (documentMarks == null && documentBookmarks.ContainsKey(content.ID))
                {
                    documentMarks = documentBookmarks[content.ID];
                    documentMarksExtractedFromFile = true;
                }

                // A reread outline is used only if it has at least one entry; the kept outline is
                // walked even when empty.
                if (documentMarks != null && (documentMarks.First != null || documentMarksExtractedFromFile))
                {
                    foreach (OutlineItemCollection childBm in documentMarks)
                    {
                        if (childBm.Destination != null)
                        {
                            ConfigureChildBookmark(childBm, bm, maxLevel, brief.Outlines, documentMarksExtractedFromFile);
                        }
                    }
                }                
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
            return levels;
        }

        /// <summary>
        /// Builds a brief outline entry for one document bookmark, turning its page within the
        /// document into a brief page through the parent's destination. Bookmarks whose target
        /// cannot be read as an explicit page are dropped, as are those deeper than maxLevel.
        /// </summary>
        private void ConfigureChildBookmark(OutlineItemCollection childBm, OutlineItemCollection parentBm, int maxLevel, OutlineCollection outlines, bool alternateBookmarks)
        {
            OutlineItemCollection bm = new OutlineItemCollection(outlines);
            bm.Title = childBm.Title;

            //if childrens destination is null than it exists in the Action beneath the Children
            if(childBm.Action == null)
            {
                // A missing action is filled from the child's own explicit destination, or else
                // from the parent's, so the checks below have a page to read.
                if(childBm.Destination is ExplicitDestination)
                {
                    childBm.Action = new GoToAction(childBm.Destination as ExplicitDestination);
                }
                else
                {
                    childBm.Action = new GoToAction(parentBm.Destination as ExplicitDestination);
                }
            }

            if (!(childBm.Action is GoToAction))
            {
                //Don't know this parent is pointing to
                return;
            }

            if (!((childBm.Action as GoToAction).Destination is ExplicitDestination))
            {
                //Don't know what this child is pointing to                
                return;
            }

            if (alternateBookmarks)
            {
                // For stored outlines, the child page is one-based inside its document, so 1 is
                // taken off. A child on page 1 of a document starting at 10 lands on 10.
                bm.Destination = new XYZExplicitDestination(((ExplicitDestination)(parentBm.Destination as ExplicitDestination)).PageNumber +
                        ((ExplicitDestination)((childBm.Action as GoToAction).Destination as ExplicitDestination)).PageNumber - 1, 0, 0, defaultBookmarkZoom);
            }
            else
            {
                // Reread outline under a GoTo parent: parent page plus child page with nothing
                // subtracted, e.g. 10 + 3 gives 13.
                if (parentBm.Destination is GoToAction)
                {
                    if (!((parentBm.Destination as GoToAction).Destination is ExplicitDestination))
                    {
                        //Don't know what this parent is pointing to
                        return;
                    }

                    bm.Destination = new XYZExplicitDestination(((ExplicitDestination)((parentBm.Destination as GoToAction).Destination)).PageNumber +
                            ((ExplicitDestination)((childBm.Action as GoToAction).Destination as ExplicitDestination)).PageNumber,
                        0, 0, defaultBookmarkZoom);
                }
                else if (parentBm.Destination is ExplicitDestination)
                {
                    
                    // Explicit parent: the child page is offset as in the kept outline case, 10 +
                    // 3 - 1 = 12, and the child's left and top are kept. A child destination that
                    // is not XYZ makes the cast throw, and AddDocumentBookmarks stops copying that
                    // document's bookmarks.
                    bm.Destination = new XYZExplicitDestination(((ExplicitDestination)(parentBm.Destination as ExplicitDestination)).PageNumber +
                            ((ExplicitDestination)((childBm.Action as GoToAction).Destination as ExplicitDestination)).PageNumber -1,
                        ((XYZExplicitDestination)childBm.Destination).Left, ((XYZExplicitDestination)childBm.Destination).Top, defaultBookmarkZoom);
                }
                else
                {
                    //Don't know what this parent is pointing to
                    return;
                }
            }
            
            // The level check comes after the destination is built; an entry deeper than maxLevel
            // is discarded.
            if (bm.Level > maxLevel)
            {
                return;
            }
                           
            bm.Color = childBm.Color;
            bm.Bold = childBm.Bold;
            bm.Italic = childBm.Italic;
            parentBm.Add(bm);
        }
        /// <summary>
        /// Builds the " [page X]" suffix. X is, in order of preference, the start of the TOC range
        /// reported for the document, else pageText, else a number counted from the first page
        /// after cover and TOC, or a letter for the Alphabetical style.
        /// </summary>
        private string FormatBookmarkText(string documentTocPages, int page, string pageText, bool tableOfContents, 
            int additionalPages, string tableOfContentsStyle, ref int currentAlphabeticalLetter, int pageStart = 1)
        {
            string startPage = " [page ";
            string endPage = "]";
            // e.g. brief page 5, pageStart 1 and 3 front pages gives 5 - 1 + 1 - 3 = 2, so with an
            // introduction page the first document shows as page 2.
            int numPage = page - 1 + pageStart - additionalPages;
            string stringPage = numPage.ToString();
            
            // The Alphabetical style swaps the number for a label from the running counter and
            // advances it, even when a range or pageText wins below.
            if(tableOfContentsStyle == "Alphabetical")
            {
                stringPage = TableOfContentsAlphabeticalFormat.IntToLetters(currentAlphabeticalLetter - 1);
                currentAlphabeticalLetter += 1;
            }          

            if(string.IsNullOrEmpty(documentTocPages))
            {
                if (string.IsNullOrEmpty(pageText))
                {
                    return startPage + stringPage + endPage;
                }
                return startPage + pageText + endPage;
            }
            return startPage + GetStartPageOnly(documentTocPages) + endPage;
        }
        /// <summary>
        /// Rereads a PDF document's outline from the document store for AddDocumentBookmarks. It
        /// acts only for PDFs, by name in any case, and only when page numbers in document
        /// bookmarks are enabled; otherwise, or on any error, null is returned and the caller falls
        /// back to the outline kept during appending. The temp download is always deleted.
        /// </summary>
        private OutlineCollection GetDocumentBookmarks(IBookletContent content, int documentStartPage)
        {
            OutlineCollection bookmarks = null;
            try
            {
                IDocumentInfo doc = DocumentMgmtSessionSingleton.MasterSession.GetDocument(content.DocId, null);
                if (string.Compare(FileSystemLayer.GetExtension(doc.Name), ".pdf", true) == 0)
                {
                    if (bookConfig.IncludePageNumberInDocumentBookmarks)
                    {
                        string docLocation = FileSystemLayer.GetTempFileName();
                        try
                        {
                            FileTransferClient fileTransferClient = new FileTransferClient(true);
                            fileTransferClient.Download(doc.FSID, doc.InfoID, doc.ID, doc.Version, docLocation, null);
                            CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + docLocation + "'");

                            Document docWithBookmarks = new Document(docLocation);
                            // Pairs of old and new titles taken from the bookmark editor; here
                            // each pair maps a title to itself. Each pair is removed once used, so
                            // a repeated title is matched only as many times as it was extracted.
                            List<Tuple<string, string>> modifiedTitles = new List<Tuple<string, string>>();
                            PdfBookmarkEditor bookmarkEditor = new PdfBookmarkEditor(docWithBookmarks);
                            Bookmarks extractedBookmarks = bookmarkEditor.ExtractBookmarks();
                            foreach (Bookmark extracted in extractedBookmarks)
                            {
                                modifiedTitles.Add(new Tuple<string, string>(extracted.Title, extracted.Title));
                            }

                            bookmarks = docWithBookmarks.Outlines;
                            foreach (OutlineItemCollection bookmark in bookmarks)
                            {
                                Tuple<string, string> titles = modifiedTitles.Find(i => i.Item1 == bookmark.Title);
                                if (titles != null)
                                {
                                    bookmark.Title = titles.Item2;
                                    modifiedTitles.Remove(titles);
                                }
                                ModifyBookmarkTitles(bookmark, modifiedTitles);
                            }
                        }
                        catch (Exception ex)
                        {
                            CMSLogger.Logger.Error(ex);
                        }
                        finally
                        {
                            FileSystemLayer.TryDeleteIfExists(docLocation);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
            return bookmarks;
        }
        /// <summary>
        /// Walks the outline depth first, applying and consuming title pairs the same way as the
        /// top level.
        /// </summary>
        private void ModifyBookmarkTitles(OutlineItemCollection bookmark, List<Tuple<string, string>> modifiedTitles)
        {
            foreach (OutlineItemCollection subbookmark in bookmark)
            {
                Tuple<string, string> titles = modifiedTitles.Find(i => i.Item1 == subbookmark.Title);
                if (titles != null)
                {
                    subbookmark.Title = titles.Item2;
                    modifiedTitles.Remove(titles);
                }
                ModifyBookmarkTitles(subbookmark, modifiedTitles);
            }
        }
        /// <summary>
        /// Every temp file made through here also records its directory in assemblyLocation.
        /// </summary>
        private string GetTempFilename(string extension)
        {
            string temp = FileSystemLayer.GetTempFileName(extension);
            assemblyLocation = FileSystemLayer.GetFilePath(temp);
            return temp;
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
        /// One-page PDF with the introduction heading in bold; the caller deletes the file.
        /// </summary>
        private string GenerateIntro()
        {
           Document doc = new Document();
            Page page = doc.Pages.Add();
            TextFragment text = new TextFragment(introText);
            text.TextState.FontStyle = FontStyles.Bold;
            text.TextState.HorizontalAlignment = HorizontalAlignment.Left;
            page.Paragraphs.Add(text);
            
            string tempFile = GetTempPdfFilename();
            doc.Save(tempFile);
            CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempFile + "'");
            return tempFile;
        }
        /// <summary>
        /// One-page PDF with the appendix heading in bold; the caller deletes the file.
        /// </summary>
        private string GenerateAppendix()
        {
            Document doc = new Document();
            Page page = doc.Pages.Add();
            TextFragment text = new TextFragment(appendixText);
            text.TextState.FontStyle = FontStyles.Bold;
            text.TextState.HorizontalAlignment = HorizontalAlignment.Left;
            page.Paragraphs.Add(text);

            string tempFile = GetTempPdfFilename();
            doc.Save(tempFile);
            CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempFile + "'");
            return tempFile;
        }
        /// <summary>
        /// Fallback TOC when no style plugin applies: writes a Word document with a heading and an
        /// HTML table of entries and page ranges, then converts it to PDF. The page numbers depend
        /// on the TOC's own length, so it recurses with the measured page count until the layout
        /// fits, and reports that length through tocPageLength.
        /// </summary>
        private string GenerateWordToc(BookletConfig config, string currentDocLocation, ref int tocPageLength, int totalPages)
        {
            int oldTotalPages = totalPages;

            Aspose.Words.Document tocDocument = new Aspose.Words.Document();
            Aspose.Words.DocumentBuilder builder = new Aspose.Words.DocumentBuilder(tocDocument);
            builder.Font.Name = config.TableOfContentsFont;
            builder.Font.Bold = true;

            builder.Font.Size = 18;
            builder.ParagraphFormat.Alignment = Aspose.Words.ParagraphAlignment.Center;
            builder.Write("Table of Contents");
            builder.InsertParagraph();
            builder.InsertParagraph();

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("<table width='650' CELLSPACING=10>");

            // Front-page offset: TOC pages, plus one for a cover and one for an introduction; e.g.
            // a one-page TOC with cover and introduction gives 3. The cover is counted as one page
            // whatever its size.
            int tempPageLength = tocPageLength;
            totalPages += tocPageLength;
            if (!string.IsNullOrEmpty(coverDocument))
            {
                totalPages += 1;
                tempPageLength += 1;
            }
            if (bookConfig.Introduction)
            {
                totalPages += 1;
                tempPageLength += 1;
                sb.Append("<tr>");
                sb.Append("<td>");
                sb.Append(introText);
                sb.Append("</td><td></td><td>");
                sb.Append(tempPageLength);
                sb.Append("</td>");
                sb.Append("</tr>");
            }
            // The appendix adds a page to the total, but its row is written after all the items.
            if (bookConfig.Appendix)
            {
                totalPages += 1;
            }

            string headingNumber = string.Empty;
            for (int counter = 0; counter < content.Count; counter++)
            {
                IBookletContent section = content[counter];
                // A numbered item is listed only if it is the last item or the next item is
                // deeper, i.e. it has children; other numbered items are left out.
                if (bcToHeadingDict.ContainsKey(section) && !string.IsNullOrEmpty(bcToHeadingDict[section])
                    && ((counter < content.Count - 1) && (content[counter + 1].Level <= section.Level)))
                {
                    continue;
                }

                int indent = 0;
                if (section.Level > 1)
                {
                    indent = section.Level * 10;
                }

                int bottomPadding = 0;
                if (section.Type == BookletContentType.Section)
                {
                    bottomPadding = 5;
                }

                sb.Append(string.Format("<tr style='padding-bottom:{0}'>", bottomPadding));
                sb.Append(string.Format("<td style='padding-left:{0}'>", indent));
                if (bcToHeadingDict.ContainsKey(section) && !string.IsNullOrEmpty(bcToHeadingDict[section]))
                {
                    headingNumber = bcToHeadingDict[section];
                    sb.AppendFormat("{0} {1}", headingNumber, section.Name);
                }
                else
                {
                    sb.Append(section.Name);
                }
                sb.Append("</td><td></td><td>");

                // Item start in the brief, capped at the total. With offset 2, a start of 1 and a
                // next start of 4 give 3 and 6, so 3 pages and the cell reads 3-5. The last item
                // runs to the total.
                int sectionIndex = bookmarkToPageDict[section] + tempPageLength;
                sectionIndex = (sectionIndex > totalPages ? totalPages : sectionIndex);

                //if its not the last entry
                int pageCountOfSection = 0;
                if (counter < content.Count - 1)
                {
                    int nextIndex = bookmarkToPageDict[content[counter + 1]] + tempPageLength;
                    nextIndex = (nextIndex > totalPages ? totalPages : nextIndex);

                    pageCountOfSection = nextIndex - sectionIndex;
                }
                else
                {
                    pageCountOfSection = totalPages - (sectionIndex - 1);
                }

                if (pageCountOfSection > 1)
                { 
                    sb.AppendFormat("{0}-{1}", sectionIndex, (sectionIndex + (pageCountOfSection  - 1)));
                }
                else
                {
                    sb.Append(sectionIndex);
                }
                sb.Append("</td>");
                sb.Append("</tr>");
            }
            if (bookConfig.Appendix)
            {
                sb.Append("<tr>");
                sb.Append("<td>");
                sb.Append(appendixText);
                sb.Append("</td><td></td><td>");
                sb.Append(totalPages);
                sb.Append("</td>");
                sb.Append("</tr>");
            }
            sb.Append("</table>");
            builder.InsertHtml(sb.ToString());

            // Text inserted from HTML carries its own font, so every run is reset to the
            // configured TOC font.
            foreach (Aspose.Words.Node node in builder.CurrentSection.Body.GetChildNodes(Aspose.Words.NodeType.Any, true))
            {
                if (node is Aspose.Words.Inline)
                {
                    (node as Aspose.Words.Inline).Font.Name = builder.Font.Name;
                }
            }

            string temp = GetTempWordFilename();
            builder.Document.Save(temp);
            CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + temp + "'");
            // If the layout needs more pages than were assumed, the offsets were wrong, so it
            // retries with the measured length and the original total. The length only grows, so
            // it ends once a pass fits the pages it assumed, e.g. 0 then 1.
            builder.Document.UpdatePageLayout();
            if (builder.Document.PageCount > tocPageLength)
            {
                tocPageLength = builder.Document.PageCount;
                return GenerateWordToc(config, currentDocLocation, ref tocPageLength, oldTotalPages);
            }
            else
            {
                string generatedTemp = DocumentConvert.WordToPDF(temp);
                return generatedTemp;
            }
        }
        /// <summary>
        /// Default numbering: stamps every page from the second, leaving page 1 bare.
        /// "&lt;total&gt;" becomes the brief's page count and "#" the page index, so "Page # of
        /// &lt;total&gt;" on page 3 of 10 reads "Page 3 of 10"; PageStart does not shift these
        /// numbers.
        /// </summary>
        private void AddPageNumbers(Document brief, int totalPages, int pageNumberLocation, float? fontSize)
        {
            for (int index = 2; index <= brief.Pages.Count; index++)
            {
   
                string format = this.Config.PageNumberFormat.Replace("<total>", brief.Pages.Count.ToString()).Replace("#", Convert.ToString(index));
                TextStamp stamp = new TextStamp(format);
                bool odd = index % 2 != 0;
                // 0 is left, 2 is right, 3 alternates with even pages left and odd right, and any
                // other value centres.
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
                        stamp.HorizontalAlignment = (index % 2 == 0 ? HorizontalAlignment.Left : HorizontalAlignment.Right);
                        stamp.RightMargin = 5;
                        break;
                    default:
                        stamp.HorizontalAlignment = HorizontalAlignment.Center;
                        break;                    
                }

                stamp.Background = false;
                stamp.BottomMargin = 15;
                stamp.TextState.Font = FontRepository.FindFont(this.Config.TableOfContentsFont);
                // Font is looked up by the TOC font name; size defaults to 8 when unset.
                stamp.TextState.FontSize = fontSize.GetValueOrDefault(8F);
                
                brief.Pages[index].AddStamp(stamp);
            }
        }
        /// <summary>
        /// This method takes a document and converts it to something sutiable for the brief builder,
        /// text documents for instance - cannot be included within the cover page document but can be
        /// in the compound document. So text documents are converted to PDF format.
        /// Images are also converted so they will display in the brief correctly.
        /// </summary>
        /// <param name="documentInfo"></param>
        /// <param name="filename"></param>
        /// <returns></returns>
        private string MakeCompatible(IDocumentInfo documentInfo, string filename)
        {            
            // The type is judged from the stored document name rather than the local file name.
            return MakeCompatible(filename, documentInfo.Name);
        }
        /// <summary>
        /// Turns a supported input into a new PDF the caller owns and must delete. Missing files,
        /// unsupported types and Excel files the helper rejects become a one-page warning PDF, so
        /// they still take a page in the brief; WordPerfect can return an empty string, which
        /// callers treat as nothing to add.
        /// </summary>
        private string MakeCompatible(string filename, string documentName)
        {
            if (!File.Exists(filename))
            {
                return ConvertWarning2Pdf(string.Format("The file '{0}' could not be found.", documentName));
            }
            DocumentType docType =  DocumentHelper.GetDocumentType(documentName);

            switch (docType)
            {
                case DocumentType.PDF:
                    string temp = GetTempPdfFilename();
                    FileSystemLayer.FileCopy(filename, temp);
                    // Clears attributes such as read-only on the copy so it can be deleted later.
                    File.SetAttributes(temp, FileAttributes.Normal);
                    CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + temp + "'");
                    return temp;
                case DocumentType.WORD:
                    string generatedTemp = DocumentConvert.WordToPDF(filename);

                    string tempFile = GetTempPdfFilename();
                    FileSystemLayer.FileCopy(generatedTemp, tempFile);
                    CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempFile + "'");
                    // The intermediate conversion is removed; only the copy in a fresh temp file
                    // is returned.
                    FileSystemLayer.DeleteIfExists(generatedTemp);
                    return tempFile;
                case DocumentType.TIFF:
                case DocumentType.IMAGE:
                    return ConvertImage2Pdf(filename, documentName);

                case DocumentType.TXT:
                    return ConvertText2Pdf(filename);
                case DocumentType.EMAIL:
                    return DocumentConvert.WordToPDF(DocumentConvert.EmailToWord(filename));
                case DocumentType.EXCEL:
                    string tempFile2 = FileSystemLayer.GetTempFileName(Path.GetFileNameWithoutExtension(documentName) , ".pdf");

                    bool res = AsposePdfHelper.Instance.GeneratePDFFromFile(filename, tempFile2);
                    CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempFile2 + "'");
                    if (!res)
                    {
                        return ConvertWarning2Pdf(string.Format("The excel file '{0}' is not supported. Contact technical support if it is essential that you include this document.", documentName));
                    }
                    return tempFile2;
                case DocumentType.WPD:
                    return ConvertWordPerfect2Pdf(filename);
                // Unknown types, and any type not listed above, fall through to the warning below.
                case DocumentType.UNKNOWN:
                    break;
            }
            CMSLogger.Logger.Warn(string.Format("Compound Document: The document '{0}' is not a supported", filename));
            string warning = string.Format("The file '{0}' is not supported. Contact technical support if it is essential that you include this document.", Path.GetFileName(filename));
            return ConvertWarning2Pdf(warning);
        }
        /// <summary>
        /// Puts each page frame of the image on its own PDF page with 5-point margins, scaled down
        /// to fit. A frame that cannot be selected is logged and gets no page.
        /// </summary>
        private string ConvertImage2Pdf(string filePath, string documentName)
        {                       
            Document doc = new Document();
            
            using (Bitmap bitmap = new Bitmap(filePath))
            {
                for (int i = 0; i < bitmap.GetFrameCount(System.Drawing.Imaging.FrameDimension.Page); i++)
                {
                    try
                    {
                        bitmap.SelectActiveFrame(System.Drawing.Imaging.FrameDimension.Page, i);

                    }
                    catch (Exception e)
                    {
                        CMSLogger.Logger.ErrorFormat("Corrupt Frame {0}", e.Message);
                        continue;
                    }

                    Page newPage = doc.Pages.Add();
                    newPage.PageInfo.Margin.Top = 5;
                    newPage.PageInfo.Margin.Bottom = 5;
                    newPage.PageInfo.Margin.Left = 5;
                    newPage.PageInfo.Margin.Right = 5;
                    // Landscape only when the image is wider than tall and also taller than the
                    // page.
                    newPage.PageInfo.IsLandscape = (bitmap.Height < bitmap.Width && (bitmap.Height > newPage.PageInfo.Height));
                    
                    double height = bitmap.Height;
                    double width = bitmap.Width;

                    //code to size the page to portrait fitnesss if the pic is taller than the page height
                    if (height > newPage.PageInfo.Height)
                    {
                        height = newPage.PageInfo.Height;
                        double h = height / bitmap.Height;
                        width = (bitmap.Width * h);
                    }
                    if(width > newPage.PageInfo.Width)
                    {
                        width = newPage.PageInfo.Width;
                        double w = width / bitmap.Width;
                        height = bitmap.Height * w;
                    }

                    Aspose.Pdf.Image image = new Aspose.Pdf.Image();
                    newPage.Paragraphs.Add(image);

                    image.HorizontalAlignment = HorizontalAlignment.Left;

                    image.FixHeight = height;// we need to find max height and width so that it stays on one page         
                    image.FixWidth = width;

                    MemoryStream temp = new MemoryStream();
                    // The encoding format comes from the document name's extension via
                    // GetImageFormat.
                    bitmap.Save(temp, GetImageFormat(FileSystemLayer.GetExtension(documentName)));
                    image.ImageStream = temp;
                    
                   
                }
            }      
            string tempFile = GetTempPdfFilename();
            doc.Save(tempFile);
            CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempFile + "'");
            return tempFile;
        }
        /// <summary>
        /// Extension match ignores case; anything unlisted is encoded as TIFF.
        /// </summary>
        private System.Drawing.Imaging.ImageFormat GetImageFormat(string extension)
        {
            switch (extension.ToUpper())
            {
                case ".TIF":
                case ".TIFF":
                    return System.Drawing.Imaging.ImageFormat.Tiff;
                case ".JPG":
                case ".JPEG":
                    return System.Drawing.Imaging.ImageFormat.Jpeg;
                case ".BMP":
                    return System.Drawing.Imaging.ImageFormat.Bmp;
                case ".EMF":
                    return System.Drawing.Imaging.ImageFormat.Emf;
                case ".WMF":
                    return System.Drawing.Imaging.ImageFormat.Wmf;
                case ".PNG":
                    return System.Drawing.Imaging.ImageFormat.Png;
                case ".ICO":
                    return System.Drawing.Imaging.ImageFormat.Icon;
                case ".GIF":
                    return System.Drawing.Imaging.ImageFormat.Gif;
                default:
                    break;
            }
            return System.Drawing.Imaging.ImageFormat.Tiff;
        }
        /// <summary>
        /// Reads the whole file and adds it as one left-aligned text fragment on a new page.
        /// </summary>
        private string ConvertText2Pdf(string filename)
        {
            Document doc = new Document();
            Page page = doc.Pages.Add();

            //reading text from FileStrea
            StreamReader sr = File.OpenText(filename);
            //Attach text to TextFragment object
            string text = sr.ReadToEnd();
            sr.Close();
          
            TextFragment textFragment = new TextFragment(text);
            textFragment.TextState.HorizontalAlignment = HorizontalAlignment.Left;
            //Add the text fragment to paragraphs collection of the page
            page.Paragraphs.Add(textFragment);
            //Save PDF File
            string tempFile = GetTempPdfFilename();
            doc.Save(tempFile);
            CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempFile + "'");
            return tempFile;
        }
        /// <summary>
        /// Runs an external converter on a WordPerfect file. It is off by default and then returns
        /// an empty string, as it also does on any exception. The process gets the script, input
        /// and output paths, each quoted, and up to 60 seconds; the output path is returned without
        /// checking that the file exists.
        /// </summary>
        private string ConvertWordPerfect2Pdf(string filename)
        {
            try
            {
                if (!CMSConfigurationSettings.GetConfigBoolean("cms.brief.wordperfect.enabled", false))
                {
                    return string.Empty;
                }

                string exe = CMSConfigurationSettings.GetConfigString("cms.brief.wordperfect.exe", "C:\\Program Files (x86)\\OpenOffice.org 3\\program\\python");
                string script = CMSConfigurationSettings.GetConfigString("cms.brief.wordperfect.script", "\"C:\\Program Files (x86)\\OpenOffice.org 3\\program\\DocumentConverter.py\"");
                string tempPdfFile = FileSystemLayer.GetTempFileName(".pdf");

                if (CMSLogger.Logger.IsInfoEnabled)
                {
                    CMSLogger.Logger.Info("Using command to convert Wordperfect .wpd to .pdf...");
                    CMSLogger.Logger.InfoFormat("{0} {1} {2} {3}", exe, script, filename, tempPdfFile);
                }
                var brief = new System.Diagnostics.Process();
                brief.StartInfo.FileName = exe;
                brief.StartInfo.UseShellExecute = false;
                brief.StartInfo.CreateNoWindow = true;
                // Quotes are trimmed from the configured script path because the format string
                // adds its own.
                brief.StartInfo.Arguments = string.Format(" \"{0}\" \"{1}\" \"{2}\"", script.Trim('"'), filename, tempPdfFile);
                brief.Start();
                if (!brief.WaitForExit(60000))
                {
                    CMSLogger.Logger.Debug("Wordperfect command exit code... " + brief.ExitCode.ToString());
                }

                CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempPdfFile + "'");

                CMSLogger.Logger.Info("Wordperfect brief command exit code... " + brief.ExitCode.ToString());
                return tempPdfFile;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return string.Empty;
            }            
        }
        /// <summary>
        /// One-page PDF carrying a message, used in place of documents that cannot be converted.
        /// </summary>
        private string ConvertWarning2Pdf(string warning)
        {
            //creating empty document
            Document doc = new Document();
            //add empty page to pages collection
            Page page = doc.Pages.Add();
            //attach text to textfragment object
            TextFragment text = new TextFragment(warning);
            text.TextState.HorizontalAlignment = HorizontalAlignment.Left;
            //add text fragment to paragrahs collection of the page
            page.Paragraphs.Add(text);
            //save pdf file
            string tempFile = GetTempPdfFilename();
            doc.Save(tempFile);
            CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempFile + "'");
            return tempFile;
        }        
        /// <summary>
        /// These builder hooks have no effect here; the PDF brief is assembled from AddSection, the
        /// AddDocument overloads and Save.
        /// </summary>
        public void AddHeader(IBooklet briefInfo, string templateDoc, bool createTOC)
        {
        }        
        public void AddIntroduction()
        {
        }
        public void InsertBreak(DocBreakType breakType)
        {
        }        
        public void AddCategoryHeader(string category, int level)
        {
        }        
        public void AddHeader(IDocumentInfo documentInfo, int level, string documentName)
        {
        }        
        /// <summary>
        /// Only measures a document: it converts it, counts its pages into the page counter and
        /// deletes the result, recording nothing for appending. If no content document has been
        /// registered yet, page is set to the count plus one instead of advanced.
        /// </summary>
        public void AddDocument(string documentLocation, string documentName)
        {
            try
            {                
                string pdfToAdd = MakeCompatible(documentLocation, documentName);

                // An empty result, as from a disabled or failed WordPerfect conversion, adds
                // nothing.
                if (string.IsNullOrEmpty(pdfToAdd)) return;

                Document compleateness = new Document(pdfToAdd);
                if (documentWithContentList.Count == 0)
                {
                    page = compleateness.Pages.Count + 1;
                }
                else
                {
                    page += compleateness.Pages.Count;
                }

                FileSystemLayer.DeleteIfExists(pdfToAdd);
            }
            catch (Exception xx)
            {
                CMSLogger.Logger.Error("Failed to add element to PDF", xx);
            }
        }
        /// <summary>
        /// Adds the document to the brief and returns the location of the converted PDF.
        /// </summary>
        /// <param name="documentLocation"></param>
        /// <param name="documentName"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public string AddDocument(string documentLocation, string documentName, int id)
        {
            // Registers the converted PDF as a new Document item with the given id; the returned
            // path stays owned by the builder until Save appends and deletes it. A repeated id
            // makes AddContentDocument throw, which lands in the catch and returns an empty
            // string.
            try
            {
                string pdfToAdd = MakeCompatible(documentLocation, documentName);
                if (string.IsNullOrEmpty(pdfToAdd)) return "";

                // AddContentDocument records the start page and advances page.
                AddContentDocument(new BookletContentImpl(BookletContentType.Document) { ID = id }, pdfToAdd);
                //return the local convereted full name string
                return pdfToAdd;
            }
            catch (Exception xx)
            {
                CMSLogger.Logger.Error("Failed to add element to PDF", xx);
            }
            return "";
        }
        public void AddAppendix()
        {
        }
        public void FormatBriefDocument(IBooklet briefInfo, Hashtable replacements)
        {
        }
        /// <summary>
        /// Registers a section heading. Without a file, the section only marks the current page, so
        /// its bookmark and TOC entry point at whatever content comes next. With a Word file,
        /// heading tags are filled in a temp copy, which is then converted and registered like a
        /// document.
        /// </summary>
        public void AddSection(IBookletContent content, string documentLocation, string sectionNumber)
        {
            if (!string.IsNullOrEmpty(sectionNumber))
                bcToHeadingDict[content] = sectionNumber;

            lastSectionNumber = sectionNumber;

            if (string.IsNullOrEmpty(documentLocation) || !FileSystemLayer.FileExists(documentLocation))
            {
                bookmarkToPageDict[content] = page;
                this.content.Add(content);
                return;
            }
                        
            try
            {
                string pdfToAdd = documentLocation;
                if (DocumentHelper.GetDocumentType(documentLocation) == DocumentType.WORD)
                {
                    Dictionary<string, string> replTags = new Dictionary<string, string>();
                    // ';' becomes a carriage return and '$' a tab in the heading text.
                    string heading = content.Name.Replace(';', '\r').Replace('$', '\t');
                    replTags["HeadingTitle"] = heading;
                    replTags["HeadingName"] = heading;
                    replTags["SecTitle"] = heading;
                    replTags["HeadingNumber"] = sectionNumber;
                    replTags["SecNumber"] = sectionNumber;

                    // Tags are replaced in memory and saved to a temp .doc, so the section file
                    // itself is left unchanged.
                    Aspose.Words.Document doc = new Aspose.Words.Document(documentLocation);
                    AsposeWordHelper.Instance.ReplaceTags(doc, replTags);

                    string temp = GetTempWordFilename();
                    if (File.Exists(temp))
                    {
                        File.Delete(temp);
                    }
                    doc.Save(temp);
                    CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + temp + "'");
                    pdfToAdd = temp;
                }
                FileInfo fileInfo = new FileInfo(pdfToAdd);
                string filename = MakeCompatible(pdfToAdd, fileInfo.Name);

                if (string.IsNullOrEmpty(filename))
                {
                    return;
                }
                AddContentDocument(content, filename);                
            }
            catch (Exception xx)
            {
                CMSLogger.Logger.Error("Failed to add element to PDF", xx);
            }           
        }

        /// <summary>
        /// Shared by every path that registers pages: opens the PDF only to count them, records the
        /// item's start page and file, then moves page on; e.g. page 4 and a 3-page PDF give start
        /// 4 and page 7. The Add call throws on a repeated content ID before any state changes.
        /// </summary>
        private void AddContentDocument(IBookletContent content, string pdfToAdd)
        {
            Document pdfToAddDoc = new Document(pdfToAdd);
            pdfToAddDoc.Outlines.Delete();

            int tmpPage = page + pdfToAddDoc.Pages.Count;
            documentWithContentList.Add(content.ID, pdfToAdd);
            bookmarkToPageDict[content] = page;
            page = tmpPage;
            this.content.Add(content);
        }

        /// <summary>
        /// Converts on a task under the add-document timeout, two minutes by default. A timeout or
        /// exception is logged and put in Errors, and the item is then not registered.
        /// </summary>
        public void AddDocument(IBookletContent content, IDocumentInfo docInfo, string documentLocation)
        {
            try
            {                
                CMSLogger.Logger.DebugFormat("About to add document {0} to brief {1}", docInfo.ID, this.bookConfig.BookletID);
            
                CancellationTokenSource ts = new CancellationTokenSource();
                CancellationToken ct = ts.Token;
                int configTimeout = CMSConfigurationSettings.GetConfigInt("cms.brief.adddocument.timeout", 120000);
                var task = Task<string>.Factory.StartNew(()=> MakeCompatible(docInfo, documentLocation), ct);
                bool success = task.Wait(configTimeout, ct);
                if (success)
                {
                    string pdfToAdd = task.Result;

                    if (string.IsNullOrEmpty(pdfToAdd)) return;
                    AddContentDocument(content, pdfToAdd);
                    CMSLogger.Logger.DebugFormat("Added document {0} to brief {1}", docInfo.ID, this.bookConfig.BookletID);
                }
                else
                {
                    CMSLogger.Logger.WarnFormat("Failed to add document {0} to brief {1} due to timeout", docInfo.ID, this.bookConfig.BookletID);
                    this.Errors.Add(string.Format("A timeout occurred adding the document {0} to the brief", docInfo.Name));
                }
            }
            catch (Exception xx)
            {
                CMSLogger.Logger.Error(string.Format("Failed to add document {0} to brief {1}", docInfo.ID, this.bookConfig.BookletID), xx);
                this.Errors.Add(string.Format("An error occurred adding the document {0} to the brief", docInfo.Name));
            }
        }
        /// <summary>
        /// Returns the text before the first hyphen: "12-15" gives "12", and "7" stays "7".
        /// </summary>
        internal static string GetStartPageOnly(string pageRangeText)
        {
            int index = pageRangeText.IndexOf("-");
            if(index >= 0)
            {
                return pageRangeText.Substring(0, index);
            }
            return pageRangeText;
        }
    }
}
