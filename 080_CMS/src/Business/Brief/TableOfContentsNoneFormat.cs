using Aspose.Pdf;
using CMS.Business.Doc.Booklet;

namespace CMS.Business.Brief
{
    /// <summary>
    /// The table of contents format for booklets without a table of contents.
    /// </summary>
    public class TableOfContentsNoneFormat : TableOfContentsFormatBase, ITableOfContentsFormat
    {
        #region ITableOfContentsFormat Members

        /// <summary>
        /// It overrides only Style, so it inherits base members that build no table of contents and
        /// return an empty path or null.
        /// </summary>
        public override string Style
        {
            get
            {
                return "None";
            }
        }

        #endregion
    }
}
