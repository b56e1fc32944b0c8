/*
 * Runs a daily timer that, once started for a user, refreshes the offline cases of every offline
 * client of that user and then the user's internal email inbox. Start and Stop create and tear
 * down the timer under a writer lock, so only one timer exists at a time. Both do nothing when no
 * daily time is configured. The timer callback reads the user stored by the most recent Start
 * call, and the remote object's lease never expires.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Lifetime;
using System.Threading;

using Schedule;

using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.InternalEmail;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui;

namespace CMS.Business.Offline
{
    /// <summary>
    /// Remote session that refreshes the offline data once a day
    /// </summary>
    public class ScheduledOfflineMgmtSession : MarshalByRefObject
    {
        private ScheduleTimer _backupTimer = null;
        private bool _enabled = true;
        private IUserInfo _userInfo = null;
        /// <summary>
        /// Serializes Start and Stop around the timer field, but the scheduled callback does not
        /// take this lock.
        /// </summary>
        private ReaderWriterLock rwLock = new ReaderWriterLock();

        public ScheduledOfflineMgmtSession()
        {
            _enabled = CMSConfigurationSettings.GetConfigBoolean(UiConstants.OFFLINE_AUTO_ENABLED_KEY, false);
            string autoTime = CMSConfigurationSettings.GetConfigString("cms.offline.auto.time", string.Empty);
            // Whether scheduling runs depends only on whether cms.offline.auto.time is configured,
            // and this replaces the value read on the line above.
            _enabled = !string.IsNullOrEmpty(autoTime);
            if (_enabled)
            {
                CMSLogger.Logger.Info("Scheduled daily offline enabled: " + autoTime);
            }
        }

        /// <summary>
        /// The remote object lives forever
        /// </summary>
        public override object InitializeLifetimeService()
        {
            ILease lease = (ILease)base.InitializeLifetimeService();
            if (lease.CurrentState == LeaseState.Initial)
            {
                lease.InitialLeaseTime = TimeSpan.Zero;
            }
            return lease;
        }

        /// <summary>
        /// Starts the daily refresh for a user
        /// </summary>
        public void Start(IUserInfo userInfo)
        {
            if (!_enabled)
                return;

            // The user is stored before the lock and before the timer check, so a second Start
            // with another user retargets the running schedule without creating a new timer.
            _userInfo = userInfo;
            try
            {
                // Waits up to 360000 ms (six minutes), and a timeout throws ApplicationException,
                // which the first catch handles.
                rwLock.AcquireWriterLock(360000);
                // An early return still passes through finally, which releases the lock.
                if (_backupTimer != null)
                    return;

                CMSLogger.Logger.Debug("Starting schedule refresh for user " + userInfo.FriendlyName);
                _backupTimer = new ScheduleTimer();
                _backupTimer.Elapsed += new ScheduledEventHandler(OnScheduledWriteOffline);
                _backupTimer.AddEvent(new ScheduledTime("Daily", CMSConfigurationSettings.AppSettings["cms.offline.auto.time"]));
                _backupTimer.Start();
                CMSLogger.Logger.Debug("Scheduled offline started");
            }
            catch (ApplicationException ex)
            {
                CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}", ex.StackTrace), ex);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(string.Format("General Problem Encountered at {0}", ex.StackTrace), ex);
            }
            finally
            {
                // The lock is released only when it is held, since acquiring it may have timed
                // out.
                if (rwLock.IsWriterLockHeld)
                    rwLock.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Stops the daily refresh
        /// </summary>
        public void Stop()
        {
            if (!_enabled)
                return;

            try
            {
                rwLock.AcquireWriterLock(360000);
                if (_backupTimer == null)
                    return;

                _backupTimer.ClearJobs();
                _backupTimer.Stop();
                // Clearing the field lets a later Start build and start a fresh timer.
                _backupTimer = null;
            }
            catch (ApplicationException ex)
            {
                CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}", ex.StackTrace), ex);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(string.Format("General Problem Encountered at {0}", ex.StackTrace), ex);
            }
            finally
            {
                if (rwLock.IsWriterLockHeld)
                    rwLock.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Refreshes all offline clients and the internal email inbox
        /// </summary>
        private void OnScheduledWriteOffline(object sender, ScheduledEventArgs args)
        {
            try
            {
                // A null user survives this line, but the run then ends in the catch at the latest
                // where FriendlyName is read.
                CMSLogger.Logger.Debug("Performing scheduled refresh for user " + _userInfo?.ToString());
                List<IClientInfoDescriptor> offlineClients = OfflineCaseWriter.Instance.GetOfflineClients(_userInfo);
                foreach (IClientInfoDescriptor clientDes in offlineClients)
                {
                    // A null entry is only logged and is still passed on to Refresh.
                    if (clientDes == null)
                    {
                        CMSLogger.Logger.Warn("OnScheduledWriteOffline - clientDes cannot be null");
                    }
                    // All clients and the email refresh share one try, so the first failure skips
                    // every remaining client and that day's inbox refresh.
                    OfflineCaseWriter.Instance.Refresh(_userInfo, true, clientDes);
                }

                CMSLogger.Logger.Debug("Refreshing Internal Email for user " + _userInfo.FriendlyName);
                OfflineInternalEmailWriter.Instance.Refresh(_userInfo);
                CMSLogger.Logger.Debug("Scheduled refresh complete");
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so none escapes the event handler.
                CMSLogger.Logger.Error(ex);
            }
        }
    }
}
