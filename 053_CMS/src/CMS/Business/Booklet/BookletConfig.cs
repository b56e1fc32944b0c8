/*
 * Holds the settings that control how a booklet is generated: table of contents, introduction,
 * appendix, page numbering, bookmarks, the templates and tags to apply, and TOC hyperlinks. Each
 * setting starts from a field default and is read or replaced through a matching property.
 * GetPageNumberSeparator reads a page-number format string and returns the literal text between a
 * given marker and the next "#". The class is marked serializable, so every object held in its
 * fields travels with it when it is serialized.
 */
using System;
using System.Collections.Generic;

using CMS.Business.Doc;
using CMS.Business.Doc.Booklet;
using CMS.Business.Tag.Language;

namespace CMS.Business.Booklet
{
    /// <summary>
    /// Booklet Configuration
    /// </summary>
    [Serializable]
    public class BookletConfig
    {
        /// <summary>
        /// Stays -1 until a booklet id is assigned.
        /// </summary>
        private int bookletId = -1;
        private bool saveBriefToArchive = false; 
        private bool toc = true;
        private bool introduction = true;
        private bool appendix = true;
        private bool pageNumbers = true;
        /// <summary>
        /// Bookmark depth defaults to 8 levels.
        /// </summary>
        private int bookmarkToLevel = 8;
        private bool useSectionNumbering = true;
        private bool showDocumentsInBookMark = false;
        private string style = string.Empty;
        private IDocumentInfo tocTemplate = null;
        private IDocumentInfo coverPageTemplate = null;
        /// <summary>
        /// This field is public and is also exposed through Tags, so writes through either one are
        /// seen by both; it stays null until assigned.
        /// </summary>
        public List<ITag> tags = null;
        private string font = string.Empty;
        /// <summary>
        /// The default contains the "#" character that GetPageNumberSeparator looks for.
        /// </summary>
        private string pageNumberFormat = "Page # of <total>";
        private int pageNumberLocation = 0;
        /// <summary>
        /// Nullable, but it starts at 0 rather than null, so callers can see three states: null,
        /// zero or a size.
        /// </summary>
        private float? pageNumberFontSize = 0;
        private bool retainDocumentbookmarks = false;
        private bool includePageNumberInDocumentBookmarks = true;
        private int pageStart = 1;
        private bool showEllipsis = false;
        private bool boldHeadingsInTOC = false;
        private bool boldDocumentsInTOC = false;
        private double bookmarkZoom = 1;
        private bool hyperLinksInTOC = true;
        /// <summary>
        /// Has no initializer, so TocHyperlinks returns null until a list is assigned.
        /// </summary>
        private List<Tuple<int, int>> tocHyperlinks;
        private string pageNumberStyle = "Sectioned";

        #region Properties

        public int BookletID
        {
            get { return bookletId; }
            set { bookletId = value; }
        }

        public bool SaveBriefToArchive
        {
            get { return saveBriefToArchive; }
            set { saveBriefToArchive = value; }
        }

        public bool TableOfContents
        {
            get { return toc; }
            set { toc = value; }
        }

        public bool Introduction
        {
            get { return introduction; }
            set { introduction = value; }
        }

        public bool Appendix
        {
            get { return appendix; }
            set { appendix = value; }
        }

        public bool PageNumbers
        {
            get { return pageNumbers; }
            set { pageNumbers = value; }
        }

        public int BookmarkToLevel
        {
            get { return bookmarkToLevel; }
            set { bookmarkToLevel = value; }
        }

        public bool UseSectionNumbering
        {
            get { return useSectionNumbering; }
            set { useSectionNumbering = value; }
        }

        public bool ShowDocumentsInBookMark
        {
            get { return showDocumentsInBookMark; }
            set { showDocumentsInBookMark = value; }
        }

        public string TableOfContentsStyle
        {
            get { return style; }
            set { style = value; }
        }

        public IDocumentInfo TableOfContentsTemplate
        {
            get
            {
                return tocTemplate;
            }
            set
            {
                tocTemplate = value;
            }
        }

        public IDocumentInfo CoverPageTemplate
        {
            get
            {
                return coverPageTemplate;
            }
            set
            {
                coverPageTemplate = value;
            }
        }

        public List<ITag> Tags
        {
            get
            {
                return tags;
            }
            set
            {
                tags = value;
            }
        }

        public string TableOfContentsFont
        {
            get { return font; }
            set { font = value; }
        }

        public string PageNumberFormat
        {
            get
            {
                return this.pageNumberFormat;
            }
            set 
            {
                this.pageNumberFormat = value;
            }
        }

        public int PageNumberLocation
        {
            get
            {
                return this.pageNumberLocation;
            }
            set 
            {
                this.pageNumberLocation = value; 
            }
        }

        public float? PageNumberFontSize
        {
            get
            {
                return this.pageNumberFontSize;
            }
            set
            {
                this.pageNumberFontSize = value;
            }
        }

        public bool RetainDocumentBookmarks
        {
            get
            {
                return this.retainDocumentbookmarks;
            }
            set
            {
                this.retainDocumentbookmarks = value;
            }
        }

        public bool IncludePageNumberInDocumentBookmarks
        {
            get { return this.includePageNumberInDocumentBookmarks; }
            set { this.includePageNumberInDocumentBookmarks = value; }
        }

        /// <summary>
        /// Defaults to 1.
        /// </summary>
        public int PageStart
        {
            get { return this.pageStart; }
            set { this.pageStart = value; }
        }

        public bool ShowEllipsesInTableOfContents
        {
            get { return this.showEllipsis; }
            set { this.showEllipsis = value; }
        }

        public bool BoldHeadingsInTOC
        {
            get { return boldHeadingsInTOC; }
            set { boldHeadingsInTOC = value; }
        }

        public bool BoldDocumentsInTOC
        {
            get { return boldDocumentsInTOC; }
            set { boldDocumentsInTOC = value; }
        }

		/// <summary>
		/// Defaults to 1.
		/// </summary>
		public double BookmarkZoom
		{
			get { return bookmarkZoom; }
			set { bookmarkZoom = value; }
		}

		public bool HyperlinksInTOC
		{
			get { return hyperLinksInTOC; }
			set { hyperLinksInTOC = value; }
		}

        public List<Tuple<int, int>> TocHyperlinks
        {
            get { return tocHyperlinks; }
            set { tocHyperlinks = value; }
        }

        public string PageNumberStyle
        {
            get { return pageNumberStyle; }
            set { pageNumberStyle = value; }
        }

        #endregion

        /// <summary>
        /// Finds the first occurrence of section in pageFormat and returns the text from just after
        /// it up to the next "#". With the default "Page # of &lt;total&gt;" and section "Page",
        /// the marker is at 0, so beginning is 4 and "#" is at 5, giving the single space " ". With
        /// section "of", beginning is 9 and no "#" follows, so the result is empty.
        /// </summary>
        public string GetPageNumberSeparator(string pageFormat, string section)
        {
            const string separator = "#";
            // IndexOf is culture-sensitive here. A null pageFormat or null section throws. An
            // empty section matches at 0, so the result is the text before the first "#", which is
            // "Page " for the default format.
            int sectionIndex = pageFormat.IndexOf(section);
            if (sectionIndex < 0)
            {
                return string.Empty;
            }
            int beginning = sectionIndex + section.Length;
            int end = pageFormat.IndexOf(separator, beginning);

            // IndexOf from beginning returns either -1 or a position at or after beginning, so the
            // empty result in practice means no "#" follows the marker.
            if (beginning < 0 || end < 0 || end < beginning)
            {
                return string.Empty;
            }
            else
            {
                return pageFormat.Substring(beginning, end - beginning);
            }
        }
    }
}
