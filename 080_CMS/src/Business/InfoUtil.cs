using CMS.Business.Client;
using CMS.Business.Util;
using CMS.Business.Case;
using System;

namespace CMS.Business
{
    /// <summary>
    /// Utility for quickly calling running methods off any info instance.
    /// Note these are not designed to be called across the client to server boundary.
    /// I.e they should always run on the server
    /// </summary>
    public static class InfoUtil
    {
        /// <summary>
        /// Quickly determine if any type of info - that they are currently active
        /// Supports supports CaseInfoDescriptor and ClientInfoDescriptor at the moment.
        /// Does not care what type of info one is working with
        /// </summary>
        /// <param name="infoId"></param>
        /// <returns></returns>
        public static bool IsInfoActive(int infoId)
        {
            // A false result also covers an unknown id or a lookup error, so false does not prove
            // the record is closed.
            try
            {
                // The id is tried as a case first. If it resolves as a case, the client lookup is
                // never made.
                var caseInfoDesc = DDCaseMgmtSession.Session.GetCaseDescriptorById(infoId);
                if (caseInfoDesc != null) return !caseInfoDesc.Closed;
                var clientInfoDesc = ClientMgmtSession.Session.GetClientDescriptor(infoId);
                if (clientInfoDesc != null) return !clientInfoDesc.Closed;

                return false;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }
    }
}
