/*
 * Lazily resolves and caches the data-driven client management session through SessionResolver
 * under the name "DataDrivenClientMgmtSession". While resolution fails the cache stays null, so
 * every access retries.
 */
using System;
using CMS.Business.Exceptions;
using CMS.Business.Util;

namespace CMS.Business.Client
{
    public class ClientMgmtSessionSingleton
    {
        private static IDataDrivenClientMgmtSession _instance;

        public static IDataDrivenClientMgmtSession Session
        {
            get
            {
                if (_instance == null)
                {
                    try
                    {
                        Type sessionType = typeof (IDataDrivenClientMgmtSession);

                        if (sessionType == null)
                        {
                            throw new CMSException("Failed to resolve DataDrivenClientMgmtSession");
                        }
                        // A resolved object of the wrong type makes the cast throw, which ends up
                        // in the catch below.
                        _instance = (IDataDrivenClientMgmtSession) SessionResolver.Resolve(sessionType, "DataDrivenClientMgmtSession");

                        if (_instance == null)
                        {
                            throw new CMSException("Failed to resolve DataDrivenClientMgmtSession");
                        }
                    }
                    catch (Exception ex)
                    {
                        // Failures, including the null-result exception above, are logged only
                        // here and rethrown wrapped in a CMSException.
                        const string msg = "Failed to resolve DataDrivenClientMgmtSession";
                        CMSLogger.Logger.Error(msg, ex);
                        throw new CMSException(msg, ex);
                    }
                }

                return _instance;
            }
        }
    }
}
