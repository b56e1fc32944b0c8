using CMS.Business.Case;
using CMS.Business.Util;

namespace IxmeVex.Accounting.Scotland.Service.Services
{
    /// <summary>
    /// Hand-off of a matter to the Scottish courts service. The courts service is not part of this
    /// program, so the mock upload only records in the log which matter would have been sent.
    /// </summary>
    public static class UploadCourtsAction
    {
        public static void UploadMock(ICaseInfo caseInfo)
        {
            CMSLogger.Logger.InfoFormat("Scottish courts claim (mock upload): matter {0}", caseInfo == null ? "(none)" : caseInfo.Reference);
        }
    }
}
