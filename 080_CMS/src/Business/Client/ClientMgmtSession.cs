/*
 * Gives lazy, process-wide access to the data-driven client management session. It is resolved
 * once by name through SessionResolver and then reused.
 */
using System;
using CMS.Business.DataDriven;
using CMS.Business.Exceptions;
using CMS.Business.Util;

namespace CMS.Business.Client
{
    public class ClientMgmtSession
    {
        private static IDataDrivenClientMgmtSession instance;

        /// <summary>
        /// Resolves on first access, or again after a failed attempt, since instance stays null. A
        /// null result or a thrown error is logged and surfaces as a CMSException.
        /// </summary>
        public static IDataDrivenClientMgmtSession Session
        {
            get
            {
                if (instance == null)
                {
                    try
                    {
                        Type ddClientSessionType = typeof(IDataDrivenClientMgmtSession);
                        if (ddClientSessionType == null)
                        {
                            string msg = "Failed to resolve ClientDataDrivenMgmtSession";
                            CMSLogger.Logger.Error(msg);
                            throw new CMSException(msg);
                        }

                        instance = (IDataDrivenClientMgmtSession)SessionResolver.Resolve(ddClientSessionType, "DataDrivenClientMgmtSession");
                        if (instance == null)
                        {
                            string msg = "Failed to resolve ClientDataDrivenMgmtSession";
                            CMSLogger.Logger.Error(msg);
                            throw new CMSException(msg);
                        }
                    }
                    catch (Exception e)
                    {
                        String msg = "Failed to resolve ClientDataDrivenMgmtSession";
                        CMSLogger.Logger.Error(msg, e);
                        throw new CMSException(msg, e);
                    }
                }

                return instance;
            }
        }
    }
}
