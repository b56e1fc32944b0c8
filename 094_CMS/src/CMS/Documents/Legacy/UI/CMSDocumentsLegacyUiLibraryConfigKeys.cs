/*
 * Holds one configuration key name and its default value, off, as read-only static fields.
 */
namespace CMS.Documents.Legacy.UI
{
    public class CMSDocumentsLegacyUiLibraryConfigKeys
    {
        public static readonly string LEGACY_REPORTS_ENABLED = "cms.ireland.legacy.reports.enabled";
        public static readonly bool LEGACY_REPORTS_ENABLED_DEFAULT = false;
    }
}
