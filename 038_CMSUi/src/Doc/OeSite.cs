using CMS.Business.Doc;
using CMS.Config;

namespace CMS.Ui
{
    /// <summary>
    /// The document archive site of this client (cms.site.id, as DocumentMgmtSessionProxy routes
    /// to it). A document stays at the site it was imported at until it is transferred to the
    /// master archive (MasterSite 0), so it can be reached once it is there or while it is at this
    /// client's own site.
    /// </summary>
    public static class OeSite
    {
        public static bool IsAccessibleSite(IDocumentInfo documentInfo)
        {
            return documentInfo.MasterSite == 0 || documentInfo.MasterSite == CMSConfigurationSettings.GetConfigInt("cms.site.id", -1);
        }
    }
}
