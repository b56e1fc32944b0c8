/*
 * Lazily resolves and caches one IACLSecurityMgmtSession for static use, asking SessionResolver
 * for the implementation registered under "ACLSecurityMgmtSession".
 */
using System;

using CMS.Business.Exceptions;
using CMS.Business.Util;

namespace CMS.Security
{
    public class CaseSecurityMgmtSession
    {
        private static IACLSecurityMgmtSession instance = null;
        public static IACLSecurityMgmtSession Session
        {
            get
            {
                // Resolution runs only while no instance is cached. A null result or any error is
                // logged and thrown as a CMSException, and the field stays null, so the next read
                // tries again.
                if (instance == null)
                {
                    try
                    {
                        Type caseSecurityMgmtRemoteSessionType = typeof(IACLSecurityMgmtSession);
                        if (caseSecurityMgmtRemoteSessionType == null)
                        {
                            var error = "Failed to resolve Security Mgmt Session";
                            CMSLogger.Logger.Error(error);
                            throw new CMSException(error);
                        }
                        instance = (IACLSecurityMgmtSession)SessionResolver.Resolve(caseSecurityMgmtRemoteSessionType, "ACLSecurityMgmtSession");
                        if (instance == null)
                        {
                            var error = "Failed to resolve Security Mgmt Session";
                            CMSLogger.Logger.Error(error);
                            throw new CMSException(error);
                        }
                    }
                    catch (Exception ex)
                    {
                        var error = "Failed to resolve Security Mgmt Session";
                        CMSLogger.Logger.Error(error, ex);
                        throw new CMSException(error, ex);
                    }

                }
                return instance;
            }
        }
    }
}
