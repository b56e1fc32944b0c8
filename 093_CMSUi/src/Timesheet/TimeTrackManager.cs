/*
 * Tracks one running timesheet entry at a time, shared by every caller, using a reference count.
 * AddNew either joins the entry already running for the same case or closes the running entry and
 * starts a new one. Save drops one reference, and when none are left the entry is closed. Closing
 * stamps the end time, drops entries shorter than a configured minimum, and may show an edit
 * dialog. It then hands the entry to a thread-pool worker that stores it through the business
 * layer. All changes to the shared entry and count happen under one writer lock.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using CMS.Business.Exceptions;
using CMS.Business.Util;
using CMS.Config;
using CMS.Business.Domain;
using CMS.Business.DataDriven;
using CMS.Ui.Util;
using CMS.Ui.Controller;
using CMS.Ui.Status;
using CMS.Ui.DataDriven;
using CMS.Ui.Desktop;
using CMS.Business.DataDriven.Timesheet;
using CMS.Ui.DataDriven.Forms;

namespace CMS.Ui.Timesheet
{
    /// <summary>
    /// Is responsible for mnaging timesheet information accross multiple threads
    /// </summary>
    public class TimeTrackManager
    {
        /// <summary>
        /// Created lazily on the first read of Instance.
        /// </summary>
        private static TimeTrackManager instance=null;
        private static string CMS_TIMETRACK_MIN_SECONDS = "cms.timetrack.min.seconds";
        private static int CMS_TIMETRACK_MIN_SECONDS_DEFAULT = 60;

        /// <summary>
        /// Singleton for this class
        /// </summary>
        public static TimeTrackManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new TimeTrackManager();
                }
                return instance;
            }
        }


        // For time tracking
        private ITimesheetInfo currentTimesheetInfo = null;
        /// <summary>
        /// Number of AddNew calls for the current case that have not yet been matched by a Save; it
        /// is set back to 1 whenever a new entry starts.
        /// </summary>
        private int tsRefCount = 0;

        private System.Threading.ReaderWriterLock rwLock = null;
        /// <summary>
        /// Entries whose duration is under this many seconds are dropped on close; the config
        /// default is 60.
        /// </summary>
        private long minDurationInSeconds = 0;
        /// <summary>
        /// Compared in milliseconds against the entry duration; with the config default of 0, every
        /// kept entry shows the edit dialog.
        /// </summary>
        private long maxDuration = 0;

        /// <summary>
        /// Instantiates this class
        /// </summary>
        public TimeTrackManager()
        {
            minDurationInSeconds = CMSConfigurationSettings.GetConfigLong(CMS_TIMETRACK_MIN_SECONDS, CMS_TIMETRACK_MIN_SECONDS_DEFAULT);
            maxDuration = CMSConfigurationSettings.GetConfigInt("cms.timetrack.max", 0);
            this.rwLock = new System.Threading.ReaderWriterLock();
        }

        /// <summary>
        /// Resumes existing timesheet or adds a new one
        /// </summary>
        /// <param name="caseDes">Case descriptor</param>
        /// <param name="userInfo">User</param>
        /// <param name="name">Name</param>
        /// <returns>ITimesheetInfo</returns>
        public ITimesheetInfo AddNew(ICaseInfoDescriptor caseDes, CMS.Business.User.IUserInfo userInfo, string name)
        {
            // Returns the shared entry, so callers must hand this same object back to Save for the
            // count to go down.
            try
            {
                // Obtain writer lock
                this.rwLock.AcquireWriterLock(Timeout.Infinite);

                // Same case as the running entry: join it rather than starting a second entry.
                if (this.currentTimesheetInfo != null && this.currentTimesheetInfo.Case.ID == caseDes.ID)
                {
                    // Continue

                    this.tsRefCount++;

                    return this.currentTimesheetInfo;
                }
                else if (this.currentTimesheetInfo != null && this.currentTimesheetInfo.Case.ID != caseDes.ID)
                {
                    // Save the old one
                    SaveTimeTrack();

                }
                // Create a new one..

                this.currentTimesheetInfo = BusinessAdapter.Instance.Timesheet.MakeTimesheetInstance();
                // The start is taken in local time, but SaveTimeTrack sets the end from
                // DateTimeUtil.CurrentUtcTime.
                currentTimesheetInfo.StartDate = CMS.Business.Util.DateTimeUtil.AsLocalDt(System.DateTime.Now);
                currentTimesheetInfo.Case = caseDes;
                // A configured default timesheet user takes priority; the caller's user is used
                // only when none is returned.
                CMS.Business.User.IUserInfo timesheetUserInfo = BusinessAdapter.Instance.Timesheet.GetDefaultTimesheetUser();

                if (timesheetUserInfo == null)
                {
                    currentTimesheetInfo.User = userInfo;
                }
                else
                {
                    currentTimesheetInfo.User = timesheetUserInfo;
                }
                currentTimesheetInfo.Name = name;

                // A fresh entry starts with one holder, the caller of this AddNew.
                this.tsRefCount = 1;

                // Set status icon
                CMSStatus.Instance.TimeTracking = true;

                return this.currentTimesheetInfo;
            }
            finally
            {
                this.rwLock.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Saves this timesheet
        /// </summary>
        /// <param name="timesheetInfo">ITimesheetInfo</param>
        public void Save(ITimesheetInfo timesheetInfo)
        {
            // Every call takes the writer lock and always releases it in finally, even on the
            // early return.
            try
            {
                // Obtain writer lock
                this.rwLock.AcquireWriterLock(Timeout.Infinite);

                // Null current info object were passed.
                if (timesheetInfo == null || timesheetInfo != this.currentTimesheetInfo)
                {
                    // Null or stale entries are ignored, for example one that was already closed
                    // when AddNew switched to another case.
                    return;
                }

                // Decrement reference count
                this.tsRefCount--;

                // If at 0 save the track
                if (this.tsRefCount == 0)
                {
                    // The last holder has left, so the entry is closed and the status icon is
                    // cleared.
                    SaveTimeTrack();

                    CMSStatus.Instance.TimeTracking = false;
                }
            }
            finally
            {
                this.rwLock.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Saves timesheet
        /// </summary>
        private void SaveTimeTrack()
        {
            // Called while AddNew or Save already holds the writer lock; ReaderWriterLock lets the
            // same thread take the writer lock again, and the matching release in finally keeps
            // the nesting balanced.
            try
            {
                // Obtain writer lock
                this.rwLock.AcquireWriterLock(Timeout.Infinite);

                this.currentTimesheetInfo.EndDate = CMS.Business.Util.DateTimeUtil.CurrentUtcTime;

                // Example: with the 60-second default, an entry of 45 seconds returns here and is
                // discarded, because finally clears it.
                if (currentTimesheetInfo.Duration.TotalSeconds < this.minDurationInSeconds)
                {
                    return;
                }

                // Check if we need to ask for confirm
                if (currentTimesheetInfo.Duration.Ticks / 10000 >=  (this.maxDuration))
                {
                    DataDrivenForm f = new DataDrivenForm();
                    f.FeatureName = "Timesheets";
                    f.DataDrivenInfo = this.currentTimesheetInfo;
                    f.StartPosition = FormStartPosition.CenterParent;
                    f.SetDirty();
                    bool rt = true;
                    // The dialog is shown again until the edited start is strictly before the end.
                    while (rt)
                    {
                        if (f.ShowDialog(DesktopMdiParent.Instance.MdiParent) == DialogResult.Cancel)
                        {
                            // Cancel discards the entry without saving it.
                            currentTimesheetInfo = null;
                            return;
                        }

                        ITimesheetInfo tsi = f.DataDrivenInfo as ITimesheetInfo;

                        // Equal start and end also count as invalid and keep the loop going.
                        rt = tsi.StartDate.Ticks >= tsi.EndDate.Ticks;
                        if (rt)
                        {
                            MessageBox.Show("This time entry cannot end before it has started. Please review the start and end time again.",
                                DomainManager.Instance.Domain,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk
                                );
                        }
                    }
                    // Keeps the entry as edited in the form, which is the one that gets stored.
                    this.currentTimesheetInfo = f.DataDrivenInfo as ITimesheetInfo;
                }
                // Save info

                AsyncTimeTrackWriter tw = new AsyncTimeTrackWriter();
                // The worker keeps its own reference, because finally clears the shared field
                // right after this.
                tw.timesheetInfo = currentTimesheetInfo;
                // Storing runs on a pool thread, so the caller does not wait for the
                // business-layer call.
                ThreadPool.QueueUserWorkItem(tw.OnAsyncAddTimeTrack);
            }
            finally
            {
                // Every exit path clears the running entry: a drop, a cancel, a queued save or an
                // exception.
                this.currentTimesheetInfo = null;
                this.rwLock.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Carries one entry to a thread-pool callback that stores it for the logged-on user.
        /// </summary>
        private class AsyncTimeTrackWriter
        {
            public ITimesheetInfo timesheetInfo = null;

            /// <summary>
            /// Asynchronous time track save report method
            /// </summary>
            /// <param name="state">object</param>
            public void OnAsyncAddTimeTrack(object state)
            {
                try
                {
                    bool confirmed = timesheetInfo.Confirmed;
                    // The entry is passed by ref, so Create may replace the worker's reference.
                    BusinessAdapter.Instance.Timesheet.Create(ref timesheetInfo, Authentication.Instance.LoggedOnUser);
                }
                catch (Exception ex)
                {
                    // A failed store is only logged; nothing is retried and no one is notified.
                    CMSLogger.Logger.Error(ex);
                }
            }

        }
    }
}
