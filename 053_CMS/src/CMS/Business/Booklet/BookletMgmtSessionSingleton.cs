/*
 * Resolves the application's booklet management session on first access through SessionResolver,
 * using the name from BookletMgmtSessionName, and caches it in a static field for later calls. Any
 * failure while resolving is logged and rethrown as a CMSException.
 */
using System;

using CMS.Business.Exceptions;
using CMS.Business.Util;

namespace CMS.Business.Booklet
{
    /// <summary>
    /// Singleton that returns the booklet management session for the application.
    /// </summary>
    public class BookletMgmtSessionSingleton
    {
        /// <summary>
        /// Stays null after a failed resolve, so the next access tries again.
        /// </summary>
        private static IBookletMgmtSession _instance;

        /// <summary>
        /// The instance of the booklet management session for the application.
        /// </summary>
        public static IBookletMgmtSession Instance
        {
            get
            {
                if (_instance == null)
                {
                    try
                    {
                        Type iface = typeof(IBookletMgmtSession);
                        if (iface == null)
                        {
                            throw new CMSException("Failed to resolve " + BookletMgmtSessionName.NAME);
                        }
                        // The resolved object is cast with "as", so an object that does not
                        // implement IBookletMgmtSession becomes null and is reported as a failure.
                        _instance = SessionResolver.Resolve(typeof(IBookletMgmtSession),
                                                            BookletMgmtSessionName.NAME) as IBookletMgmtSession;
                        if (_instance == null)
                        {
                            throw new CMSException("Failed to resolve " + BookletMgmtSessionName.NAME);
                        }
                    }
                    catch (Exception e)
                    {
                        // The catch also receives the CMSException thrown inside the try. A null
                        // result therefore surfaces as a CMSException that wraps another
                        // CMSException with the same message.
                        string failMsg = "Failed to resolve " + BookletMgmtSessionName.NAME;
                        CMSLogger.Logger.Error(failMsg, e);
                        throw new CMSException(failMsg, e);
                    }
                }
                return _instance;
            }
        }
    }
}
