/*
 * Lazily resolves the document data management session through SessionResolver, using the name in
 * DocumentDataManagementConstants, and caches it for later calls.
 */
using System;
using log4net;
using CMS.Business.Util;
using CMS.Business.Exceptions;

namespace CMS.Business.Doc.DataManagement
{
    public class DocumentDataManagementMgmtSessionSingleton
    {
        private static IDocumentDataManagementMgmtSession _instance;

        public static IDocumentDataManagementMgmtSession Instance
        {
            get
            {
                // Any failure, including a null result from the resolver, is logged and rethrown
                // as a CMSException that wraps the cause. _instance stays unset in that case, so
                // the next access tries again.
                if (_instance == null)
                {
                    try
                    {
                        Type t = typeof(IDocumentDataManagementMgmtSession);

                        if (t == null)
                            throw new CMSException("Failed to resolve Document Data Management Mgmt Session");

                        _instance = (IDocumentDataManagementMgmtSession)SessionResolver.Resolve(t, DocumentDataManagementConstants.SESSIONNAME);

                        if (_instance == null)
                            throw new CMSException("Failed to resolve Document Data Management Mgmt Session");
                    }
                    catch (Exception e)
                    {
                        string eStr = "Failed to resolve Document Data Management Mgmt Session";
                        CMSLogger.Logger.Error(eStr, e);
                        throw new CMSException(eStr, e);
                    }
                }

                return _instance;
            }
        }

    }
}
