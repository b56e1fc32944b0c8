using CMS.Business.Booklet;
using CMS.Business.Doc;

namespace CMS.Ui.Archive.Document.Combine.Util
{
    /// <summary>
    /// Helper class for Document Combine 
    /// </summary>
    public class DocumentCombineHelper
    {
        /// <summary>
        /// Get the booklet configuration
        /// </summary>
        /// <returns>Booklet Configuration</returns>
        public static BookletConfig GetStackBookletConfig()
        {
            BookletConfig bookletConfig = new BookletConfig();

            // Only the documents themselves go into the combined PDF, with no front matter,
            // contents or page numbers added.
            bookletConfig.Introduction = false;
            bookletConfig.Appendix = false;
            bookletConfig.TableOfContents = false;
            bookletConfig.PageNumbers = false;
            // Each document gets its own bookmark, and bookmarks already inside the documents are
            // kept.
            bookletConfig.ShowDocumentsInBookMark = true;
            bookletConfig.RetainDocumentBookmarks = true;

            return bookletConfig;
        }

        /// <summary>
        /// Creates the document booklet content.<br/>
        ///  Booklet content to be used to indicate file to be included in combined pdf.
        /// </summary>
        /// <param name="documentInfo">The document info.</param>
        /// <param name="order">The order.</param>
        /// <returns>Booklet content for document info</returns>
        public static IBookletContent CreateDocumentBookletContent(IDocumentInfo documentInfo, int order)
        {
            IBookletContent bookletContent = new BookletContentImpl(BookletContentType.Document);
            bookletContent.Name = documentInfo.Name;
            // Level 1 places each document directly under the booklet root.
            bookletContent.Level = 1;
            // The order doubles as ID, so each order value must be unique among siblings under the
            // same parent.
            bookletContent.ID = order;                          // children are stored by order under their parent in booklet.
            bookletContent.Order = order;                       // order in the booklet.
            bookletContent.DocId = documentInfo.ID;

            return bookletContent;
        }
    }
}
