/*
 * Exposes one static string used as the document tag management session key.
 */
namespace CMS.Business.Tag
{
    public class DocumentTagConstants
    {
        public static readonly string SESSION = "DocumentTagMgmtSession";
    }
}
