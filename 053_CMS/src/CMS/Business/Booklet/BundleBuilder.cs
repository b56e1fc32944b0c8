/*
 * Declares the contracts for producing a booklet. A bundle builder collects a header, an
 * introduction, headings, sections, documents, an appendix and breaks, and then saves the result.
 * A table-of-contents format renders the contents listing either as text or as pages in an
 * Aspose.Pdf document, and stamps page numbers. LastItemAdded names whether a document, a header
 * or nothing was added last.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CMS.Business.Doc;

namespace CMS.Business.Booklet
{
    public enum LastItemAdded
    {
        DOCUMENT,
        HEADER,
        None
    }

    public interface ITableOfContentsFormat
    {
        string Style { get; }

        List<KeyValuePair<int, string>> TocDocumentPageRanges { get; set; }

        bool SupportsFormat(BookletFormat format);
        /// <summary>
        /// tocPageLength is passed by ref, so the implementation can change the caller's value.
        /// </summary>
        string CreateTableOfContents(BookletConfig config,
                                     List<IBookletContent> content,
                                     Dictionary<IBookletContent, string> headings,
                                     Dictionary<IBookletContent, int> bookmarks,
                                     string introductionText,
                                     string appendixText,
                                     string currentDocLocation,
                                     ref int tocPageLength,
                                     int totalPages);

        /// <summary>
        /// Counterpart of CreateTableOfContents that works on an Aspose.Pdf.Document and returns a
        /// page of it instead of a string; it also accepts hyperlink targets as pairs of integers.
        /// </summary>
        Aspose.Pdf.Page CreateTableOfContentsPages(Aspose.Pdf.Document doc,
                                         BookletConfig config,
                                         List<IBookletContent> content,
                                         Dictionary<IBookletContent, string> headings,
                                         Dictionary<IBookletContent, int> bookmarks,
                                         string introductionText,
                                         string appendixText,
                                         string currentDocLocation,
                                         ref int tocPageLength,
                                         int totalPages,
                                         bool addHyperlinks,
                                         List<Tuple<int, int>> tocHyperlinks,
                                         int tocStartPage,
                                         int introductionPages);


        void AddPageNumbers(Aspose.Pdf.Document brief, BookletConfig config, Dictionary<IBookletContent, int> bookmarks, int startPage, int totalPages, int pageNumberLocation);
    }

    /// <summary>
    /// Extends a contents format with a settable map of replacement strings.
    /// </summary>
    public interface ITableOfContentsFormatWithTags : ITableOfContentsFormat
    {
        Dictionary<string, string> Replacements { get; set; }
    }

    public interface IBundleBuilder
    {
        /// <summary>
        /// Config and Template have setters only, so a builder is configured by assigning them and
        /// cannot report them back.
        /// </summary>
        BookletConfig Config { set; }
        string Template { set; }

        void AddHeader(IBooklet briefInfo, string templateDoc, bool createTOC);
        void AddIntroduction();
        void AddHeader(IDocumentInfo documentInfo, int level, string documentName);
        void AddCategoryHeader(string category, int level);
        void AddSection(IBookletContent content, string documentLocation, string sectionNumber);
        void AddDocument(string documentLocation, string documentName);
        void AddDocument(IBookletContent content, IDocumentInfo docInfo, string documentLocation);
        void AddAppendix();
        void InsertBreak(DocBreakType breakType);
        /// <summary>
        /// Takes replacements as an untyped Hashtable, while the Replacements property below uses a
        /// string-to-string dictionary.
        /// </summary>
        void FormatBriefDocument(IBooklet briefInfo, Hashtable replacements);
        Dictionary<string, string> Replacements { get; set; }
        void Save(string fileName);
        /// <summary>
        /// Errors exposes a list of messages and has no setter.
        /// </summary>
        List<string> Errors { get; }
        List<IBookletContent> BookletContents { get; set; }
    }
}
