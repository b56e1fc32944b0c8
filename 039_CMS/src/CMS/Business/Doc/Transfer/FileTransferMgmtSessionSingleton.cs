/*
 * Lazily resolves and caches two process-wide file transfer management sessions through
 * SessionResolver. The master session uses a fixed name, and the site session's name depends on
 * the configured site id. Both are created on first property access and reused by every later
 * call.
 */
using System;

using CMS.Config;
using CMS.Business.Exceptions;
using CMS.Business.Util;


namespace CMS.Business.Doc.Transfer
{
  public class FileTransferMgmtSessionSingleton
  {    
    private static IFileTransferMgmtSession _siteInstance;
    private static IFileTransferMgmtSession _masterInstance;

    public static IFileTransferMgmtSession SiteSession
    {
      get
      {
        // Resolution runs only once. On failure the master session is stored here instead, so
        // later calls never retry the site name.
        if (_siteInstance == null)
        {
          // If we are using a site specific session.
          string sessionName = null;
          int siteId = CMSConfigurationSettings.GetConfigInt("cms.site.id", -1);                    
          // A site id other than -1 or 0 selects the site-specific name, so 7 gives
          // "FileTransferSite7MgmtSession". Any other value uses the master name.
          if (siteId != -1 && siteId != 0)
          {
            sessionName = string.Format(FileTransferMgmtSessionName.SITE_NAME, siteId);                        
          }
          else
          {
            sessionName = FileTransferMgmtSessionName.NAME;            
          }
          try
          {
            Type type = typeof(IFileTransferMgmtSession);
            if (type == null)
            {
              throw new CMSException("Failed to resolve File Transfer Mgmt Session");
            }
            CMSLogger.Logger.Info("FileTransferMgmtSessionSingleton::SiteSession using - " + sessionName);
            _siteInstance = SessionResolver.Resolve(typeof(IFileTransferMgmtSession), sessionName)
                            as IFileTransferMgmtSession;
            if (_siteInstance == null)
            {
              throw new CMSException("Failed to resolve File Transfer Mgmt Session - " + sessionName);
            }
            //Force singleton instantiation
            _siteInstance.ToString();
          }
          catch(Exception ret)
          {            
            string msg = "Failed to resolve File Transfer Mgmt Session - " + sessionName;            
            CMSLogger.Logger.Error(msg, ret);            
            // If the master session cannot be resolved either, its CMSException propagates from
            // here.
            _siteInstance = MasterSession;
          }
        }
        return _siteInstance;
      }
    }

    public static IFileTransferMgmtSession MasterSession
    {
      get
      {
        // On failure the field stays null, so the next access tries again; the error is logged and
        // rethrown as CMSException.
        if (_masterInstance == null)
        {
          string sessionName = FileTransferMgmtSessionName.NAME;
          try
          {
            Type type = typeof(IFileTransferMgmtSession);
            if (type == null)
            {
              throw new CMSException("Failed to resolve File Transfer Mgmt Session");
            }
            CMSLogger.Logger.Info("FileTransferMgmtSessionSingleton::MasterSession using - " + sessionName);
            _masterInstance = SessionResolver.Resolve(typeof(IFileTransferMgmtSession), sessionName)
                              as IFileTransferMgmtSession;
            if (_masterInstance == null)
            {
              throw new CMSException("Failed to resolve File Transfer Mgmt Session - " + sessionName);
            }                        
          }
          catch (Exception ret)
          {
            string msg = "Failed to resolve File Transfer Mgmt Session - " + sessionName;
            CMSLogger.Logger.Error(msg, ret);
            throw new CMSException(msg, ret);
          }
        }
        return _masterInstance;
      }
    }
  }

  /// <summary>
  /// Names used for session lookup. SITE_NAME takes the site id as its only format argument.
  /// </summary>
  public static class FileTransferMgmtSessionName
  {
    public static string NAME = "FileTransferMgmtSession";
    public static string SITE_NAME = "FileTransferSite{0}MgmtSession";
  }
}
