/*
 * Gives lazy access to the tag management service. It is resolved by the name TagMgmtSession
 * through SessionResolver on first use and kept in a static field afterwards. Any failure is
 * logged and surfaces as a CMSException that wraps the cause. Nothing is cached on failure, so the
 * next access tries again.
 */
using System;
using CMS.Business.Exceptions;
using CMS.Business;
using CMS.Business.Util;

namespace CMS.Tag
{
    /// <summary>
    /// Entry point of datadriven tag management
    /// </summary>
    public class TagMgmtSession
    {
        private static ITagMgmtSession instance;

        /// <summary>
        /// Returns the Tag Mgmt Session of ITagMgmtSession type
        /// </summary>
        public static ITagMgmtSession Session
        {
            get
            {
                if (instance == null)
                {
                    try
                    {
                        Type type = typeof(ITagMgmtSession);
                        if (type == null)
                        {
                            string message = "Failed to resolve Tag Mgmt Session";
                            CMSLogger.Logger.Error(message);
                            throw new CMSException(message);

                        }
                        instance = (ITagMgmtSession)SessionResolver.Resolve(type, "TagMgmtSession");
                        // A resolver that returns null is treated as a failure; the exception
                        // thrown here is caught below and wrapped once more.
                        if (instance == null)
                        {
                            string message = "Failed to resolve Tag Mgmt Session";
                            CMSLogger.Logger.Error(message);
                            throw new CMSException(message);
                        }
                    }
                    catch (Exception e)
                    {
                        string message = "Failed to resolve Tag Mgmt Session";
                        CMSLogger.Logger.Error(message, e); 
                        throw new CMSException(message, e);
                    }
                }
                return instance;
            }
        }
    }
}
