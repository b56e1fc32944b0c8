using System;
using System.Collections;
using System.IO;
using CMS.Business.Util;
using CMS.Config;
using Schedule;

#region admin notes
// ------------------------------------------------------------------------------------------------------------------------
// DESCRIPTION:
//	search directory for all files matching a 'wild card string'
//	then compare each file against
//		1. age of file
//		2. length of file
//
//	sort files by age and begin destruction until condition in number 1 or condition in number 2 are met
//	
// NOTES:
//	uses class FileAgeComparator
// ------------------------------------------------------------------------------------------------------------------------
#endregion

namespace CMS.Task 
{
	/// <summary>
	/// Orders files by last write time, oldest first.
	/// </summary>
	class FileAgeComparator : IComparer
	{
		/// <summary>
		/// Null entries sort first. FileAgeComparator tests x and y, not the cast results, so a
		/// non-FileInfo that is not null makes it throw.
		/// </summary>
		public int Compare(object x, object y)
		{
			FileInfo fileX = x as FileInfo;
			if (x == null)
				return -1;

			FileInfo fileY = y as FileInfo;
			if (y == null)
				return 1;

			// -1 if last write time X is less than last write time Y
			if (fileX.LastWriteTime < fileY.LastWriteTime)
				return -1;

			// +1 if last write time X is greater than last write time Y
			if (fileX.LastWriteTime > fileY.LastWriteTime)
				return 1;

			return 0;
		}
	}

	public class DirectoryCleanupTask : ATask
	{
		private string[] directories = null;
		private string wildCard = null;
		private TimeSpan olderThan;
		private int moreThan = 0;
		/// <summary>
		/// Setting -1 turns off the size limit. moreThan follows the same rule for the file count.
		/// </summary>
		private int largerThan = 0; // -1 means unlimited size.
		private SearchOption searchOption = SearchOption.TopDirectoryOnly;

		public DirectoryCleanupTask(string taskName, string taskTime, string interval, string[]
			directories, string wildCard, SearchOption searchOption, TimeSpan olderThan,
			int moreThan, int largerThan) : base(taskName, taskTime, interval, "")
		{
			this.directories = directories;
			this.wildCard = wildCard;
			this.olderThan = olderThan;
			this.moreThan = moreThan;
			this.searchOption = searchOption;
			this.largerThan = largerThan;
		}

		public override void ExecuteTask(object sender, ScheduledEventArgs args)
		{
			try
			{
				CMSLogger.Logger.Info("Starting directory cleanup task - " + this.name);

				// for each directory we're tasked with cleaning up
				foreach (string directory in this.directories)
				{
					if (CMSLogger.Logger.IsDebugEnabled)
					{
						CMSLogger.Logger.Debug("Starting clean of directory - " + directory);
					}

					// look for files matching wild cards
					if (!Directory.Exists(directory))
					{
						CMSLogger.Logger.Warn("DirectoryCleanupTask: Unable to cleanup directory as it does not exist - " + directory);
						continue;
					}

					// Throws if wildCard is null, and the outer catch then ends the whole run,
					// skipping any directories still left.
					string[] files = Directory.GetFiles(directory, wildCard, this.searchOption);
					ArrayList sortedFileInfoList = GetSortedFileList(files);
			
					// take too old out of the system
					if (this.olderThan.Ticks != 0)
					{ 
						DeleteOldFiles(sortedFileInfoList, this.olderThan);
					}

					// largerThan is in bytes.
					if (this.largerThan != -1)
					{
						DeleteLargeFiles(sortedFileInfoList, this.largerThan);
					}

					// remove the oldest files until no more than the allowed count remain
					while (sortedFileInfoList.Count > this.moreThan && this.moreThan != -1)
					{
						FileInfo tmpFi = sortedFileInfoList[0] as FileInfo;
						try
						{
							tmpFi.Delete();
						}
						catch (Exception ex)
						{
							CMSLogger.Logger.Warn("DirectoryCleanupTask: Unable to delete file - " + tmpFi.Name + ". " + ex.Message);
						}
						sortedFileInfoList.Remove(tmpFi);
					}

				}
				ScheduleTimer timer = sender as ScheduleTimer;
				
				CMSLogger.Logger.Info("Finishing directory cleanup task - " + this.name);
				
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error("DirectoryCleanupTask: unexpected error", e);
			}
		}

		private ArrayList GetSortedFileList(String[] files)
		{
			ArrayList fileList = new ArrayList();
			if (files == null)
			{
				return fileList;
			}

			// create a ArrayList of FileInfo objects
			foreach (string fileName in files)
			{
				fileList.Add(new FileInfo(fileName));
			}

			// then sort them by age
			fileList.Sort(new FileAgeComparator());

			return fileList;
		}

		private void DeleteOldFiles(ArrayList sortedFileInfoList, TimeSpan olderThan)
		{
			DateTime now = System.DateTime.Now;
			ArrayList deleteList = new ArrayList(); // we can't remove while we enumerate C# doesn't let you do this case

            foreach (FileInfo fi in sortedFileInfoList)
            {
                try
                {
                    // Measured from the last write time. A file whose delete fails stays in the
                    // list and counts toward the moreThan limit.
                    if (now - fi.LastWriteTime > olderThan)
                    {
                        fi.Delete();
                        // age - (drop off and force delete)
                        deleteList.Add(fi);
                    }
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Warn("Unable to delete old file - " + fi.Name + ". " + e.Message);
                    // Don't break out of loop as one failed delete should not prevent us from cleaning up the other old files.
                }
            }
        
			// remove all files we deleted old files from the local ArrayList
			foreach(FileInfo fi in deleteList)
			{
				sortedFileInfoList.Remove(fi);
			}
		}


		private void DeleteLargeFiles(ArrayList sortedFileInfoList, long largerThan)
		{
			ArrayList deleteList = new ArrayList(); // we can't remove while we enumerate C# doesn't let you do this case

			foreach(FileInfo fi in sortedFileInfoList)
			{
                try
                {
                    if (fi.Length > largerThan)
                    {
                        fi.Delete();
                        deleteList.Add(fi);
                    }
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Warn("Unable to delete large file - " + fi.Name + ". " + e.Message);
                    // Don't break out of loop as one failed delete should not prevent us from cleaning up the other large files.
                }
			}
		
			// remove all files we deleted old files from the local ArrayList
			foreach(FileInfo fi in deleteList)
			{
				sortedFileInfoList.Remove(fi);
			}
		}
	}
}
