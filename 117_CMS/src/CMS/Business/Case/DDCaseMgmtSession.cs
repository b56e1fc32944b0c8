/*
 * Lazily resolves and caches the process-wide data-driven case management session through
 * SessionResolver under the name "DataDrivenMgmtSession". A failed resolution is logged and
 * surfaces as a CMSException, and the cache stays null so the next access tries again.
 */
using System;

using CMS.Business.Util;
using CMS.Business.Exceptions;
using CMS.Business.DataDriven;

namespace CMS.Business.Case
{
    /// <summary>
    /// Class DDCaseMgmtSession Summary.
    /// </summary>
    public class DDCaseMgmtSession
    {
        private static IDataDrivenCaseMgmtSession instance;
        public static IDataDrivenCaseMgmtSession Session
        {
            get
            {
                if (instance == null)
                {
                    try
                    {
                        Type sessionType = typeof(IDataDrivenCaseMgmtSession);

                        if (sessionType == null)
                        {
                            string msg = "Failed to resolve IDataDrivenCaseMgmtSession";
                            CMSLogger.Logger.Error(msg);
                            throw new CMSException( msg );
                        }
                        // The cast throws if the resolved object does not implement
                        // IDataDrivenCaseMgmtSession; that exception is caught below and wrapped.
                        instance = (IDataDrivenCaseMgmtSession)SessionResolver.Resolve(sessionType, "DataDrivenMgmtSession");

                        if (instance == null)
                        {
                            string msg = "Failed to resolve CaseDataDrivenMgmtSession";
                            CMSLogger.Logger.Error(msg);
                            throw new CMSException( msg );
                        }
                    }
                    catch (Exception ex)
                    {
                        // This also catches the CMSException thrown above for a null result, so
                        // that case is logged twice and nested inside a second CMSException.
                        string msg = "Failed to resolve CaseDataDrivenMgmtSession";
                        CMSLogger.Logger.Error(msg, ex);
                        throw new CMSException(msg, ex);
                    }
                }

                return instance;
            }
        }
    }
}
