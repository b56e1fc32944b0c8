/*
 * Exposes a remoted entry point for offline work: refreshing a client's cases, reconciling offline
 * changes, listing and purging offline clients, and refreshing a user's internal email inbox. Each
 * operation hands off to a singleton writer or updater. Refresh and Reconcile turn any exception
 * into a logged false result, and RefreshInternalEmail logs its failures and swallows them. The
 * listing and purge calls let exceptions reach the caller. Construction checks the configured
 * offline root directory.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Lifetime;

using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.InternalEmail;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui;
using CMS.Ui.Util;

namespace CMS.Business.Offline
{
    /// <summary>
    /// Remote session exposing the offline refresh and reconcile operations
    /// </summary>
    public class OfflineMgmtSession : MarshalByRefObject
    {
        public OfflineMgmtSession()
        {
            // Runs on every construction, so a missing offline root directory is created before
            // any refresh writes into it.
            PerformValidation();
        }

        /// <summary>
        /// The remote object lives forever
        /// </summary>
        public override object InitializeLifetimeService()
        {
            ILease lease = (ILease)base.InitializeLifetimeService();
            if (lease.CurrentState == LeaseState.Initial)
            {
                // A zero initial lease time gives the lease no expiry, so the remoting runtime
                // never disconnects this object.
                lease.InitialLeaseTime = TimeSpan.Zero;
            }
            return lease;
        }

        public void SetLoggedOnUser(IUserInfo userInfo)
        {
            // Writes the user into the shared Authentication instance, so the change affects every
            // later call that reads it, not just this session.
            Authentication.Instance.LoggedOnUser = userInfo;
        }

        /// <summary>
        /// Writes the cases of a client to the offline directory
        /// </summary>
        public bool Refresh(IUserInfo userInfo, bool complete, IClientInfoDescriptor clientDes)
        {
            try
            {
                CMSLogger.Logger.Debug("Refreshing Cases for client " + clientDes.Name);
                OfflineCaseWriter.Instance.Refresh(userInfo, complete, clientDes);
                CMSLogger.Logger.Debug("Refresh complete");
                return true;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Sends the offline changes back to the server
        /// </summary>
        public bool Reconcile(IUserInfo userInfo)
        {
            try
            {
                // FriendlyName is read inside the try, so a null userInfo yields false rather than
                // an exception, and the same holds for clientDes in Refresh.
                CMSLogger.Logger.Debug("Reconciling offline data for user " + userInfo.FriendlyName);
                OfflineCaseUpdater.Instance.Reconcile(userInfo);
                CMSLogger.Logger.Debug("Offline Reconcile complete");
                return true;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return false;
            }
        }

        public List<IClientInfoDescriptor> GetOfflineClients(IUserInfo userInfo)
        {
            // There is no exception handling here or in PurgeAll, so failures reach the remote
            // caller.
            return OfflineCaseWriter.Instance.GetOfflineClients(userInfo);
        }

        public void PurgeAll()
        {
            OfflineCaseWriter.Instance.PurgeAll();
        }

        /// <summary>
        /// Writes the internal email inbox of a user to the offline directory
        /// </summary>
        public void RefreshInternalEmail(IUserInfo userInfo)
        {
            // This log line is outside the try, so a null userInfo throws to the caller, while
            // failures during the refresh itself are only logged.
            CMSLogger.Logger.Debug(string.Format("Refreshing Internal Mail for user {0}", userInfo.FriendlyName));
            try
            {
                OfflineInternalEmailWriter.Instance.Refresh(userInfo);
                if (CMSLogger.Logger.IsDebugEnabled)
                {
                    CMSLogger.Logger.Debug(string.Format("Internal Mail has been refreshed for User {0}", userInfo.FriendlyName));
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(string.Format("Failed to Refresh Internal Mail for User {0}", userInfo.FriendlyName), ex);
            }
        }

        /// <summary>
        /// Makes sure the offline directory exists
        /// </summary>
        private void PerformValidation()
        {
            string offlineRootDir = CMSConfigurationSettings.GetConfigString(UiConstants.OFFLINE_WORKAREA_ROOT_KEY, string.Empty);
            // An empty setting only logs a warning, and construction still succeeds.
            if (string.IsNullOrEmpty(offlineRootDir))
                CMSLogger.Logger.Warn("Offline directory cannot be null or empty");
            else
                FileSystemLayer.GetOrCreateDirectory(offlineRootDir);
        }
    }
}
