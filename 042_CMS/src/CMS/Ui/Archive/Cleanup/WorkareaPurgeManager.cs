using System;
using System.IO;
using CMS.Business.Archive;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Archive;
using CMS.Ui.Doc;
using CMS.Ui.Office.AddIns;
using Schedule;


namespace CMS.Ui.Archive.Cleanup
{
    /// <summary>
    /// This class manages clearing out purging obsolete
    /// documents and spreadsheets out of the work area root.
    /// </summary>
    public class WorkareaPurgeManager
    {
        /// <summary>
        /// Return the singular instance of the work area purge manager.
        /// </summary>
        public static WorkareaPurgeManager Instance
        {
            // Created by the static initializer below, so the constructor and its configuration
            // read run once per process.
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// The instance of the work area purge manager.
        /// </summary>
        private static WorkareaPurgeManager _instance = new WorkareaPurgeManager();

        /// <summary>
        /// The instance of the schedule timer, if the timer is active or null
        /// if the timer is not yet activated.
        /// </summary>
        private ScheduleTimer _timer = null;

        /// <summary>
        /// Flag whether the purge manager is enabled or not.
        /// </summary>
        private Boolean _enabled = true;

        /// <summary>
        /// The locker object that is used to provide thread safe operations
        /// on the singular instance of this object.
        /// </summary>
        private object _locker = new object();

        /// <summary>
        /// Default constructor.
        /// </summary>
        protected WorkareaPurgeManager()
        {
            // Read only once, when the singleton is built. Start and Stop both return early when
            // this is false, so a later configuration change has no effect in this process.
            _enabled = CMSConfigurationSettings.GetConfigBoolean("cms.workarea.purge.enabled", true);
        }

        #region Purge Managment Functionality
        /// <summary>
        /// Start the schedule timer that will trigger the initial work area purge configuration
        /// to trigger on the correct time.
        /// </summary>
        public void Start()
        {
            if (!_enabled)
            {
                return;
            }

            try
            {
                // Concurrent calls to Start share this lock, so at most one timer exists. Any call
                // after the first returns and keeps the running timer.
                lock (_locker)
                {
                    if (null != _timer)
                    {
                        return;
                    }
                    _timer = new ScheduleTimer();
                    // The handler is attached before the event is added and the timer started, so
                    // the first scheduled time can reach it.
                    _timer.Elapsed += new ScheduledEventHandler(this.OnWorkareaPurge);
                    // The timer fires every day at the configured time. OnWorkareaPurge then
                    // decides from the configured day whether a purge actually runs.
                    _timer.AddEvent(new ScheduledTime("Daily", CMSConfigurationSettings.GetConfigString("cms.workarea.purge.time", "02:37:20 PM")));
                    _timer.Start();
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to start WorkAreaPurgeManager correctly", e);
            }
        }

        /// <summary>
        /// Stop the schedule timer that will trigger the regular work area purge.
        /// </summary>
        public void Stop()
        {
            if (!_enabled)
            {
                return;
            }

            try
            {
                lock (_locker)
                {
                    // Stopping a manager that was never started does nothing. Clearing the field
                    // below lets a later Start build a fresh timer.
                    if (null == _timer)
                    {
                        return;
                    }
                    _timer.ClearJobs();
                    _timer.Stop();
                    _timer = null;
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to stop WorkAreaPurgeManager correctly", e);
            }
        }
        #endregion

        #region Purge Workarea Methods
        /// <summary>
        /// The method that is called by the schedule timer each day at the configured time.
        /// </summary>
        /// <param name="sender">The calling schedule timer.</param>
        /// <param name="args">The schedule event arguments.</param>
        public void OnWorkareaPurge(object sender, ScheduledEventArgs args)
        {
            // With no day configured, the default is today's own name, so the check below always
            // matches and the purge runs daily. The comparison ignores case, so "monday" matches
            // "Monday".
            string day = CMSConfigurationSettings.GetConfigString("cms.workarea.purge.day", DateTime.Now.DayOfWeek.ToString());
            if (String.Compare(DateTime.Now.DayOfWeek.ToString(), day, true) == 0)
            {
                DoWorkareaPurge();
            }
        }

        /// <summary>
        /// Perform the purging of the workarea.
        /// <para>
        /// At the moment this method purges the following:
        /// <list type="bullet">
        ///     <item><description>Archive Wizard Temporary Batch Files.</description></item>
        ///     <item><description>Empty Conversations.</description></item>
        ///     <item><description>Empty Subdirectories (recursive up).</description></item>
        /// </list>
        /// </para>
        /// </summary>
        public void DoWorkareaPurge()
        {
            // Any exception not caught per item ends the whole run here. The remaining steps, such
            // as previews, preprocessed files and scans, are skipped until the next scheduled
            // time.
            try
            {
                CMSLogger.Logger.Info("Starting workarea purge...");
                string workareaRoot = CMSConfigurationSettings.AppSettings["cms.workarea.root"];

                // Note. in the next two tasks some might argue for a TPL, however, it is important to not cause additional
                // tasks and spills into these operations, since that will parrallize the damage.
                if (String.IsNullOrEmpty(workareaRoot))
                {
                    // With no root configured, every later step is skipped as well, including the
                    // preview and scan purges, which do not use this root.
                    return;
                }

                // ARCHIVE PURGE of work area --> This covers pdf's,

                string[] UserFolders = Directory.GetDirectories(workareaRoot, "*-*");
                // Only folders whose names contain a hyphen are treated as user folders. The
                // "scans" folder does not match and is handled by its own step below.
                foreach (string userFolder in UserFolders)
                {
                    // PurgeWorkarea catches its own exceptions, so one failing user folder does
                    // not stop the others.
                    PurgeWorkarea(userFolder);
                }

                // EMPTY CONVERSATIONS
                int emptyConversationPurgeDays = CMSConfigurationSettings.GetConfigInt("cms.workarea.purge.days", 30);
                // Taken once, so conversations and previews are aged against the same moment and
                // the same day threshold.
                long currentTime = DateTime.Now.Ticks;

                foreach (string s in MailItemUtil.EmptyConversations)
                {
                    // The comparison is strict. With 30 days, a file last written 30.5 days ago is
                    // purged, and one exactly 30 days old is kept.
                    if (new TimeSpan(currentTime - File.GetLastWriteTime(s).Ticks).TotalDays > emptyConversationPurgeDays)
                    {
                        try
                        {
                            // Removes the whole folder holding the conversation file, recursively,
                            // not only the file itself.
                            Directory.Delete(Path.GetDirectoryName(s), true);
                        }
                        catch (Exception e)
                        {
                            CMSLogger.Logger.Error(e);
                        }
                    }
                }

                // STALE BITS in the Preview Folder
                string previewPath = DocPathFormatter.PreviewLocation;
                // Preview files are deleted by age alone, with no read-only check.
                string[] previewFiles = Directory.GetFiles(previewPath);
                foreach (string file in previewFiles)
                {
                    if (new TimeSpan(currentTime - FileSystemLayer.GetFileLastWriteTime(file).Ticks).TotalDays > emptyConversationPurgeDays)
                    {
                        CMSLogger.Logger.Debug(String.Format("Purging Preview {0}", file));
                        FileSystemLayer.TryDeleteIfExists(file);
                    }
                }

                // DOCUMENT CONVERSIONS THAT ARE PRE-PROCESSED
                AssembledDocumentFactory.PurgePreprocessedFiles();

                // SCAN PROCESSSING FOLDER: C:\DOCARCS\WORKAREA\SCANS
                var scanpath = workareaRoot + "\\scans";
                PurgeScanArea(scanpath);

                CMSLogger.Logger.Info("Workarea purge completed");
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Work area purge failed", e);
            }
        }

        /// <summary>
        /// Purge all files that are read only and older than the configured threshold from
        /// a work area root directory.
        /// </summary>
        /// <param name="rootDir">The work area root.</param>
        private void PurgeWorkAreaFiles(string rootDir)
        {
            // Uses the same key and default as the conversation and preview threshold above.
            int maxLastModified = CMSConfigurationSettings.GetConfigInt("cms.workarea.purge.days", 30);
            string[] docs = Directory.GetFiles(rootDir, "*.*", SearchOption.AllDirectories);
            foreach (string doc in docs)
            {
                try
                {
                    // Only read-only files are purged. Writable files are kept at any age. With 30
                    // days, a file must be older than 30 whole days.
                    if ((File.GetAttributes(doc) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly &&
                        new TimeSpan(DateTime.Now.Ticks - File.GetLastWriteTime(doc).Ticks) > new TimeSpan(maxLastModified, 0, 0, 0))
                    {
                        // The read-only attribute is cleared first so that it cannot block the
                        // delete.
                        File.SetAttributes(doc, FileAttributes.Normal);
                        FileSystemLayer.DeleteIfExists(doc);

                        if (CMSLogger.Logger.IsDebugEnabled)
                        {
                            CMSLogger.Logger.Debug("Purged workarea document " + doc);
                        }
                    }
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error("Failed to purge workarea document " + doc, e);
                }
            }
        }

        /// <summary>
        /// Purge any empty subdirectories in the work area root directory.
        /// </summary>
        /// <param name="rootDir">The work area root.</param>
        private void PurgeWorkAreaSubDirectories(string rootDir)
        {
            // NOTE: Reverse the array so that we visit the inner directories first and so when/if the directories are empty
            //       because we remove the inner directories first that the outer directories are empty when we process them.
            string[] dirs = Directory.GetDirectories(rootDir, "*.*", SearchOption.AllDirectories);
            Array.Reverse(dirs);
            foreach (string dir in dirs)
            {
                try
                {
                    // Counts files at every depth. Directory.Delete below is not recursive, so a
                    // leftover subfolder makes it throw. That failure is logged, and the loop
                    // moves on.
                    if (Directory.GetFiles(dir, "*.*", SearchOption.AllDirectories).Length == 0)
                    {
                        Directory.Delete(dir);

                        if (CMSLogger.Logger.IsDebugEnabled)
                        {
                            CMSLogger.Logger.Debug("Purged workarea directory " + dir);
                        }
                    }
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error("Failed to purge sub directory " + dir, e);
                }
            }
        }

        /// <summary>
        /// Purge a work area user directory by purging all aged and read only documents
        /// and all empty subdirectories.
        /// </summary>
        /// <param name="workareaDir">The name of the work area user directory.</param>
        private void PurgeWorkarea(string workareaDir)
        {
            try
            {
                // Files go first so that folders they empty can be removed in the same run. The
                // user folder itself is removed last.
                PurgeWorkAreaFiles(workareaDir);

                PurgeWorkAreaSubDirectories(workareaDir);

                // Note: Finally if the directory is empty delete it.
                if (Directory.GetFiles(workareaDir, "*.*", SearchOption.AllDirectories).Length == 0 && Directory.GetDirectories(workareaDir, "*.*", SearchOption.AllDirectories).Length == 0)
                {
                    // Reached only when nothing remains at any depth, so the non-recursive delete
                    // suffices.
                    Directory.Delete(workareaDir);
                    if (CMSLogger.Logger.IsDebugEnabled)
                    {
                        CMSLogger.Logger.Debug("Purged workarea directory " + workareaDir);
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Error purging directory " + workareaDir, e);
            }
        }

        /// <summary>
        /// Purge the SCAN area of files.
        /// </summary>
        /// <param name="scansDir">The name of the scans directory (e.g. workarea\scans).</param>
        private void PurgeScanArea(string scansDir)
        {
            // Only the scan folder and its direct subfolders are examined. Anything nested deeper
            // keeps the scan folder alive.
            string[] exitingScans = Directory.GetDirectories(scansDir);
            foreach (string dir in exitingScans)
            {
                try
                {
                    // if the base directory has no files, but has directories, then we need to go one level deeper. 
                    if ((Directory.GetFiles(dir).Length == 0) && (Directory.GetDirectories(dir).Length > 0))
                    {
                        // we are currently at  user level - purge any empty subfolders
                        var usercontainers = Directory.GetDirectories(dir);
                        foreach (var folder in usercontainers)
                        {
                            // A subfolder that holds no files but still has subfolders makes this
                            // delete throw. The catch below then skips the rest of this scan
                            // folder.
                            if (Directory.GetFiles(folder).Length == 0)
                                Directory.Delete(folder);
                        }

                    }

                    // is it still empty?
                    if ((Directory.GetFiles(dir).Length == 0) && (Directory.GetDirectories(dir).Length == 0))
                    {
                        Directory.Delete(dir);

                        if (CMSLogger.Logger.IsDebugEnabled)
                        {
                            CMSLogger.Logger.Debug("Purged scanarea directory " + dir);
                        }
                    }
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error("Failed to purge scan sub directory " + dir, e);
                }
            }
        }

        #endregion // PURGE FUNCTIONALITY
    }
}
