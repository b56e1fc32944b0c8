using System;
using System.Collections;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Text;
using CMS.Business.Configuration;
using CMS.Business.Util;
using CMS.Config;

namespace CMS.Business.Backup
{

	/// <summary>
	/// Manages backups of the database.
	/// </summary>
	public class BackupMgmtSession : AMgmtSession, IConfigurableSession
	{

		private string backupRoot = null;
		private ReaderWriterLock rwLock = new ReaderWriterLock();

		public BackupMgmtSession() : base() { }

		public override string Name
		{
			get { return "BackupMgmtSession"; }
		}

		/// <summary>
		/// Returning false reports a failed startup to the caller; backupRoot then stays null.
		/// </summary>
		public override bool ComponentStartupPhase1()
		{
			try
			{
				// Load in the configuration
				//
				backupRoot = CMSConfigurationSettings.AppSettings["cms.backup.root"];
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				return false;
			}

			return true;
		}

		public void CreateBackup(ref BackupInfo backupInfo)
		{
			try
			{
				string cdoServer, cdoUser, cdoPassword, cdoBackup;
				string databaseName = null;
				bool loginSecure = false;

				// Missing settings end the backup with a warning and no exception, so callers see
				// no failure.
				if (!GetBackupInformation(out cdoServer, out cdoUser, out cdoPassword, out cdoBackup,
					out databaseName, out loginSecure))
				{
					CMSLogger.Logger.Warn("The backup was cancelled due to insufficient backup parameters");
					return;
				}

				// RETAINDAYS keeps SQL Server from overwriting the backup set for 31 days, and
				// NOINIT appends rather than overwrites. Because each run gets a new tick-named
				// file, a file normally holds one set.
				string strCommand = string.Format(@"
					BACKUP DATABASE @dbname 
						TO DISK = @filepath
						WITH  RETAINDAYS = 31, NOFORMAT, NOINIT,  MEDIANAME = N'TalneVia-Backup',  
						NAME = @backupname, NOSKIP, NOREWIND, NOUNLOAD, STATS = 10");

				string backupName = string.Format("{0} {1:s}", databaseName, DateTime.Now);

				using (SqlConnection conn = new SqlConnection(CMSConfigurationSettings.AppSettings["cms.database.connection"]))
				{
					SqlCommand cmd = new SqlCommand();
					cmd.Connection = conn;
					cmd.CommandText = strCommand;
					// The timeout is in seconds, so the default of 2400 allows 40 minutes.
					// ReloadConfiguration can refresh this key without a restart.
					cmd.CommandTimeout = CMSConfigurationSettings.GetConfigInt("cms.db.backup.timeout", 2400);
					cmd.Parameters.AddWithValue("@dbname", databaseName);
					cmd.Parameters.AddWithValue("@backupname", cdoBackup);
					cmd.Parameters.AddWithValue("@filepath", cdoBackup);
					cmd.Connection.Open();
					cmd.ExecuteNonQuery();
				}

				CMSLogger.Logger.Info(string.Format("Database '{0}' successfully backed up to '{1}'", databaseName, cdoBackup));
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error("Failed to create backup", ex);
			}
		}

		public bool GetBackupInformation(out string cdoServer, out string cdoUser, out string cdoPassword, out string cdoBackup, out string cdoDatabase, out bool loginSecure)
		{
			cdoServer = null;
			cdoPassword = null;
			cdoBackup = null;
			cdoUser = null;
			cdoDatabase = null;
			loginSecure = false;

			try
			{
				string backupDirectory = CMSConfigurationSettings.AppSettings["cms.backup.root"];
				// The file name is the current tick count, for example "638000000000000000.bak".
				// FindAllBackups parses this number back into the timestamp.
				cdoBackup = Path.Combine(backupDirectory, DateTime.Now.Ticks.ToString() + ".bak");

				//
				// Make sure the backup directory exists
				//
				FileInfo fi = new FileInfo(cdoBackup);
				if (!fi.Directory.Exists)
				{
					try
					{
						fi.Directory.Create();
					}
					catch (Exception ex)
					{
						CMSLogger.Logger.Error("Failed to create backup directory-" + backupDirectory, ex);
					}
				}

				bool useConnectionString = CMSConfigurationSettings.GetConfigBoolean("cms.db.backup.useconnectionstring", true);
				if (!useConnectionString)
				{
					cdoServer = CMSConfigurationSettings.AppSettings["cms.backup.server"];					
					cdoUser = CMSConfigurationSettings.AppSettings["cms.backup.user"];
					cdoPassword = CMSConfigurationSettings.AppSettings["cms.backup.password"];
					cdoDatabase = CMSConfigurationSettings.AppSettings["cms.backup.database"];
				}
				else
				{
					// Parse/grab the backup information from the DB connection string
					//
					string connString = CMSConfigurationSettings.AppSettings["cms.database.connection"];
					// Splitting on both separators gives alternating keys and values, so the loop
					// steps by two. For example, "Data Source=srv;Initial Catalog=db" gives ["Data
					// Source","srv","Initial Catalog","db"]. Keys match case-insensitively but
					// must have no surrounding spaces.
					string[] parts = connString.Split(new char[] { ';', '=' });

					for (int i = 0; i < parts.Length; i += 2)
					{
						if (string.Compare("Data Source", parts[i], true) == 0)
						{
							// A key in the last entry has no value after it, so it yields an empty
							// string.
							cdoServer = parts.Length > (i + 1) ? parts[i + 1] : string.Empty;
						}
						else if (string.Compare("Initial Catalog", parts[i], true) == 0)
						{
							cdoDatabase = parts.Length > (i + 1) ? parts[i + 1] : string.Empty;
						}
						else if (string.Compare("User ID", parts[i], true) == 0)
						{
							cdoUser = parts.Length > (i + 1) ? parts[i + 1] : string.Empty;
						}
						else if (string.Compare("Password", parts[i], true) == 0)
						{
							cdoPassword = parts.Length > (i + 1) ? parts[i + 1] : string.Empty;
						}
					}

					loginSecure = true;
				}


				// An empty server, file or database value makes the backup information
				// insufficient.
				return (cdoServer != string.Empty && cdoBackup != string.Empty && cdoDatabase != string.Empty);

			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				return false;
			}
		}

		public void DeleteBackup(ref BackupInfo backupInfo)
		{
			try
			{
				// Create a Reader/Writers lock so that we can safely block writers from accessing the file
				// Given than when a backup is being used for restore we do not want to blow away any files
				//
				rwLock.AcquireWriterLock(360000);

				string backupFilename = MakeBackupFilename(backupInfo);
				if (File.Exists(backupFilename))
				{
					File.Delete(backupFilename);
				}
			}
			catch (ApplicationException ex)
			{
				CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}",ex.StackTrace), ex);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(string.Format("General Problem Encountered at {0}", ex.StackTrace), ex);
			}
			finally
			{
				// Release the lock
				//
				if (rwLock.IsWriterLockHeld)
				{
					rwLock.ReleaseWriterLock();
				}
			}
		}

		/// <summary>
		/// Gets a list of all backups on the system.
		/// </summary>
		public BackupIterator GetAllBackups()
		{
			try
			{
				return new BackupIterator(FindAllBackups());
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				return null;
			}

		}
		
		public BackupInfo GetBackupByDate(DateTime date)
		{
			try
			{
				ArrayList backups = FindAllBackups();

				BackupInfo backupInfo = null;
				foreach (BackupInfo bi in backups)
				{
					// The match is exact to the tick, so the date passed in must carry the full
					// precision.
					if (bi.BackupTimestamp.Equals(date))
					{
						backupInfo = bi;
						break;
					}
				}

				return backupInfo;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				return null;
			}
		}

		/// <summary>
		/// Finds what backups exist in the backup directory defined.
		/// </summary>
		public ArrayList FindAllBackups()
		{
			try
			{
				// See what backup files exist in the backup directory
				//
				string[] fileEntries = Directory.GetFiles(backupRoot);
				ArrayList objects = new ArrayList(fileEntries.Length);

				foreach (string fileName in fileEntries)
				{
					// Isolate the encoded timestamp and use this as the backup identifier
					//
					int slashLocation = fileName.LastIndexOf("\\");
					if (slashLocation == -1)
					{
						CMSLogger.Logger.Warn("Invalid backup filename detected " + fileName);
						continue;
					}

					string encodedTimestamp = Path.GetFileNameWithoutExtension(fileName.Substring(slashLocation + 1));
					long ticks;
					// Files whose name is not a number are skipped, so other files in the
					// directory are ignored.
					if (!Int64.TryParse(encodedTimestamp, out ticks))
					{
						CMSLogger.Logger.Warn("Invalid backup filename detected " + fileName);
						continue;
					}
					DateTime d = DateTime.MinValue;
					BackupInfo backupInfo = new BackupInfo();
					// DateTime.MinValue has zero ticks, so adding the parsed ticks rebuilds the
					// exact DateTime that named the file.
					backupInfo.BackupTimestamp = d.AddTicks(ticks);
					objects.Add(backupInfo);
				}

				return objects;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				return null;
			}
		}

		/// <summary>
		/// Makes a valid backup file name for a backup.
		/// </summary>
		/// <param name="backupInfo">the backup info object</param>
		/// <returns>the backup file</returns>
		protected string MakeBackupFilename(BackupInfo backupInfo)
		{
			// Create the timestamped filename for the file
			//
			StringBuilder sb = new StringBuilder();
			sb.Append(backupRoot);
			sb.Append("\\");

			// Format the timestamp such that it is not culture dependent
			//
			string t = backupInfo.BackupTimestamp.Ticks.ToString(CultureInfo.InvariantCulture);

			// Replace all ':' with '-' since the backups are saved in a dir format (with directory delimiters)
			// the ':' can not be in the filename
			//
			sb.Append(t.Replace(":", "-"));
			sb.Append(".bak");

			return sb.ToString();
		}

		#region IConfigurableSession Members

		public void ReloadConfiguration()
		{
			try
			{
				// Only the timeout key is reloaded. backupRoot keeps the value read in
				// ComponentStartupPhase1.
				CMSConfigurationSettings.AppSettings.ReloadKeyFromFile("cms.db.backup.timeout");
				CMSLogger.Logger.Info("Reloaded configuration for BackupMgmtSession");
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error("Failed to reload configuration for BackupMgmtSession", ex);
			}
		}

		#endregion
	}
}
