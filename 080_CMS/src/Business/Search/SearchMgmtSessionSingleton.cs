/*
 * Lazily resolves the single search management session by name through SessionResolver and caches
 * it in a static field for all later callers. Any failure, including a null resolution, is logged
 * and thrown as a CMSException. Because the field stays null after a failure, the next access
 * tries to resolve again.
 */
using CMS.Business.Exceptions;
using CMS.Business.Util;
using System;
namespace CMS.Business.Search
{
    public class SearchMgmtSessionSingleton
    {
        private static ISearchMgmtSession _instance;

        private SearchMgmtSessionSingleton() { }

        public static ISearchMgmtSession Session
        {
            get
            {
                if (_instance == null)
                {
                    try
                    {
                        Type resolve = typeof(ISearchMgmtSession);
                        if (resolve == null)
                        {
                            string message = "Failed to resolve Search Mgmt Session";
                            CMSLogger.Logger.Error(message);
                            throw new CMSException(message);
                        }
                        _instance = (ISearchMgmtSession)SessionResolver.Resolve(resolve, "SearchMgmtSession");

                        if (_instance == null)
                        {
                            string message = "Failed to resolve Search Mgmt Session";
                            CMSLogger.Logger.Error(message);
                            throw new CMSException(message);
                        }
                    }
                    catch (Exception e)
                    {
                        string message = "Failed to resolve Search Mgmt Session";
                        CMSLogger.Logger.Error(message, e);
                        // The CMSExceptions thrown above are caught here too, so they reach the
                        // caller wrapped in a second CMSException and are logged twice.
                        throw new CMSException(message, e);
                    }
                }

                return _instance;
            }
        }
    }
}
