/*
 * Resolves the document management sessions on first access and caches them in static fields, so
 * later calls reuse the same objects. MasterSession always resolves under
 * DocumentMgmtSessionName.NAME and throws a CMSException if that fails. SiteSession picks a
 * site-specific session name from configuration and falls back to MasterSession when resolution
 * fails.
 */
using CMS.Business.Exceptions;
using CMS.Config;
using CMS.Business.Util;

namespace CMS.Business.Doc
{

    public class DocumentMgmtSessionSingleton
    {
        /// <summary>
        /// Both stay null until first read, and a failed master resolution leaves the field null,
        /// so the next read tries again.
        /// </summary>
        static IDocumentMgmtSession _masterInstance = null;
        static IDocumentMgmtSession _siteInstance = null;

        public static IDocumentMgmtSession MasterSession
        {
            get
            {
                if (_masterInstance == null)
                {
                    try
                    {
                        System.Type sessionType = typeof(IDocumentMgmtSession);
                        if (sessionType == null)
                        {
                            throw new CMSException("Failed to resolve Document Mgmt Session");
                        }
                        _masterInstance = (IDocumentMgmtSession)SessionResolver.Resolve(sessionType, DocumentMgmtSessionName.NAME);
                        if (_masterInstance == null)
                        {
                            throw new CMSException("Failed to resolve Document Mgmt Session");
                        }
                    }
                    catch (System.Exception exc)
                    {
                        // Every failure inside the try, including the CMSExceptions thrown there,
                        // is logged and rethrown wrapped in a new CMSException.
                        const string msg = "Failed to resolve Document Mgmt Session";
                        CMSLogger.Logger.Error(msg, exc);
                        throw new CMSException(msg, exc);
                    }
                }
                return _masterInstance;
            }
        }

        public static IDocumentMgmtSession SiteSession
        {
            get
            {
                if (_siteInstance == null)
                {
                    try
                    {
                        string dMSSessionName = null;
                        // A missing setting gives -1, so both -1 and 0 mean no site is configured
                        // and the master session name is used.
                        int id = CMSConfigurationSettings.GetConfigInt("cms.site.id", -1);
                        if ((id != -1) && (id != 0))
                        {
                            // For example, site id 7 is formatted into the SITE_NAME pattern to
                            // give the name to resolve.
                            dMSSessionName = string.Format(DocumentMgmtSessionName.SITE_NAME, id);
                        }
                        else
                        {
                            dMSSessionName = DocumentMgmtSessionName.NAME;
                        }
                        System.Type sessionType = typeof(IDocumentMgmtSession);
                        if (sessionType == null)
                        {
                            throw new CMSException("Failed to resolve Document Site Mgmt Session");
                        }
                        CMSLogger.Logger.Info("DocumentMgmtSessionSingleton::SiteSession using - " + dMSSessionName);
                        _siteInstance = (IDocumentMgmtSession)SessionResolver.Resolve(sessionType, dMSSessionName);
                        if (_siteInstance == null)
                        {
                            throw new CMSException("Failed to resolve Document Site Mgmt Session");
                        }
                        // Reading SiteId inside the try means an exception from that property also
                        // sends control to the fallback below.
                        int siteId = _siteInstance.SiteId;
                    }
                    catch (System.Exception exc)
                    {
                        const string msg = "Failed to resolve Document Site Mgmt Session";
                        // After the fallback the field holds the master session, so later reads
                        // return it without retrying the site name; if MasterSession itself
                        // throws, that exception leaves this catch.
                        CMSLogger.Logger.Error(msg, exc);
                        // Fall back on master session
                        _siteInstance = MasterSession;
                    }
                }
                return _siteInstance;
            }
        }

    }
}
