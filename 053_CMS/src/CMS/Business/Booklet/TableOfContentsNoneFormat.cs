/*
 * Format named "None"; it inherits the base defaults, so it builds no table of contents.
 */
using log4net;

namespace CMS.Business.Booklet
{
    public class TableOfContentsNoneFormat : TableOfContentsFormatBase, ITableOfContentsFormat
    {
        public static string TITLE = "None";

        public override string Style => TITLE;
    }
}
