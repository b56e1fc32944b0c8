using System;
using CMS.Business.Util;
using CMS.Task;
using Schedule;

namespace CMS.Business.Backup
{
	/// <summary>
	/// Summary of DatabaseBackupTask.
	/// </summary>
	public class DatabaseBackupTask : ATask
	{
		/// <summary>
		/// Constructs a scheduled task for backing up the database.
		/// </summary>
		/// <param name="taskTime">the task's start time</param>
		/// <param name="interval">the interval to repeat (in minutes) this task</param>
		public DatabaseBackupTask(string taskTime, string interval)
			: base("DatabaseBackup", taskTime, interval, "")
		{
		}

		/// <summary>
		/// Executes the database task asynchronously.
		/// Will backup the database according to the current backup parameters specified in the app settings file.
		/// </summary>
		public override void ExecuteTask(object sender, ScheduledEventArgs args)
		{
			CMSLogger.Logger.Info("Starting database backup task - " + name);

			try
			{
				// The session is resolved on every run instead of being kept by the task.
				BackupMgmtSession backupManager = (BackupMgmtSession)
					SessionResolver.Resolve(typeof(BackupMgmtSession), "BackupMgmtSession");

				if (backupManager == null)
				{
					CMSLogger.Logger.Error("Failed to resolve backup mgmt session. Unable to backup");
					return;
				}

				BackupInfo backupInfo = new BackupInfo();
				// CreateBackup logs and swallows its own errors, so the finish message below
				// appears even when the backup failed.
				backupManager.CreateBackup(ref backupInfo);

				CMSLogger.Logger.Info("Finished database backup task - " + name);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error("Failed to backup database", ex);
			}
		}
	}
}
