using System;
using System.IO;
using CMS.Business.Scanning;

using CMS.Config;

namespace CMS.Ui.Scanning
{
	/// <summary class="code">
	/// A value class that holds the Extract and the ScanInfo that
	/// are common
	/// </summary>
	[Serializable()]
	public class ScanExtract
	{
		#region member fields

		public ScanInfo ScanInfo = null;
		public string Extract = String.Empty;
		#endregion

		#region constructors

		/// <summary>
		/// Default Constructor
		/// </summary>
		public ScanExtract()
		{
		}

		/// <summary>
		/// Constructor will initialize the values with the
		/// passed in values.
		/// </summary>
		/// <param name="scanInfo"></param>
		/// <param name="extract"></param>
		public ScanExtract(ScanInfo scanInfo, string extract)
		{
			this.Extract = extract;
			this.ScanInfo = scanInfo;
		}
		#endregion
	} // class ScanExtract

	/// <summary>
	/// Misc. methods used to determine locations of scan files, extracts, merges ...
	/// </summary>
	public class ScanUtil
	{
		public static ScanUtil Instance
		{
			get { return instance; }
		}

		private ScanUtil()
		{
		}

		#region methods

		/// <summary>
		/// Gets the local scan filename for the provided scan info
		/// This name will not change.
		/// </summary>
		/// <param name="scanInfo"></param>
		/// <returns></returns>
		public string LocalScanFilename(ScanInfo scanInfo)
		{
			string scanFilename = string.Format("{0}\\{1}\\{2}",
				LocalScanDirectoryName(scanInfo), scanInfo.ID, scanInfo.Name);

			// The 260 limit triggers truncation, but the name is then cut to fit 248 characters.
			// For example, with a 40-character prefix and ".pdf", up to 204 name characters are
			// kept.
			if(scanFilename.Length >= maxPathLength)
			{
				string startPortion = string.Format("{0}\\{1}\\",
					LocalScanDirectoryName(scanInfo), scanInfo.ID);
				string extPortion = Path.GetExtension(scanInfo.Name);
				string filenameWithoutExt = Path.GetFileNameWithoutExtension(scanInfo.Name);

				int maxScanNameLength = 248 - startPortion.Length - extPortion.Length;

				// This caps the kept length at the name's own length. If the prefix alone exceeds
				// 248, the length goes negative and Substring throws.
				maxScanNameLength = maxScanNameLength > filenameWithoutExt.Length ?
					filenameWithoutExt.Length : maxScanNameLength;

				scanFilename = string.Format("{0}{1}{2}", startPortion,
					scanInfo.Name.Substring(0, maxScanNameLength),
					extPortion);
			}
			return(scanFilename);
		}

		/// <summary>
		/// Gets the directory name in which the scan should be
		/// placed on local disk.  Use MakeLocalScanDirectoryName()
		/// to get this name.
		/// </summary>
		/// <param name="scanInfo"></param>
		/// <returns></returns>
		public string LocalScanDirectoryName(ScanInfo scanInfo)
		{
			// Every scan shares the same folder under the configured work-area root. The scanInfo
			// argument is not used.
			return(string.Format("{0}\\{1}", CMSConfigurationSettings.AppSettings["cms.workarea.root"], "Scans"));
		}

		/// <summary>
		/// Creates the local directory, if needed, for the
		/// scan.  Returns the directory name in which the
		/// scan should be placed.  Use LocalScanDirectoryName()
		/// to get the path only.
		/// </summary>
		/// <param name="scanInfo"></param>
		/// <returns></returns>
		public string MakeLocalScanDirectoryName(ScanInfo scanInfo)
		{
			string path = LocalScanDirectoryName(scanInfo);
			Directory.CreateDirectory(path);
			
			return(path);
		}

		/// <summary>
		/// Gets the directory name in which all extracts for the
		/// provided scan will be placed.  Returns the directory name
		/// to be used to place the scans.  Use MakeLocalScanExtractDirectoryName()
		/// to have the directory created if not existing.
		/// </summary>
		/// <param name="scanInfo"></param>
		/// <returns></returns>
		public string LocalScanExtractDirectoryName(ScanInfo scanInfo)
		{
			return(string.Format("{0}\\{1}\\{2}", LocalScanDirectoryName(scanInfo), scanInfo.ID, "Extracts"));
		}

		/// <summary>
		/// Makes the local scan extract directory and returns the name.  This
		/// directory will be the place where all scans and extracts should
		/// be placed.  Use LocalScanExtractDirectoryName to get the directory
		/// path only.
		/// </summary>
		/// <param name="scanInfo"></param>
		/// <returns></returns>
		public string MakeLocalScanExtractDirectoryName(ScanInfo scanInfo)
		{
			string path = LocalScanExtractDirectoryName(scanInfo);
			Directory.CreateDirectory(path);

			return(path);
		}

		/// <summary>
		/// Gets the unique temp directory name to be used for
		/// saving files that will be merged for the provided scan.
		/// </summary>
		/// <param name="scanInfo"></param>
		/// <returns></returns>
		public string LocalScanMergeDirectoryName(ScanInfo scanInfo)
		{
			string path = string.Format("{0}\\{1}\\{2}", LocalScanDirectoryName(scanInfo), scanInfo.ID, "Merges");
			// This getter creates the directory too, unlike the other Local*Name methods. It is
			// the only one with that side effect.
			if(!Directory.Exists(path))
			{
				Directory.CreateDirectory(path);
			}
			return(path);
		}

		/// <summary>
		/// Gets the directory name in which the merge files should
		/// be placed on local disk.  Use MakeLocalScanMergeDirectoryName()
		/// to get the directory to be used.  The directory is created
		/// if not existing.
		/// </summary>
		/// <param name="scanInfo"></param>
		/// <returns></returns>
		public string MakeLocalScanMergeDirectoryName(ScanInfo scanInfo)
		{
			string path = LocalScanMergeDirectoryName(scanInfo);
			Directory.CreateDirectory(path);
			return(path);
		}

		private static int maxPathLength = 260;
		private static ScanUtil instance = new ScanUtil();

		/// <summary>
		/// Gets the local scan filename for the provided ScanInfo object.  The
		/// scan files are stored with the ScanInfo ID and the Name of the file
		/// so there should be no collisions.
		/// </summary>
		/// <param name="scanInfo"></param>
		/// <param name="name"></param>
		/// <returns></returns>
		public string LocalScanMergeFilename(ScanInfo scanInfo, string name)
		{
			string mergeDirectory = LocalScanMergeDirectoryName(scanInfo);

			string filename = string.Format("{0}\\{1}", mergeDirectory, name);

			// at the same time, we need to protect against concurrency issues
			string extension = Path.GetExtension(name);
			string fileWithoutExtension = Path.GetFileNameWithoutExtension(name);
			int copyNumber = 1;

			// Locking this serializes name searches inside the process only. Nothing creates the
			// file under the lock, so two callers can still receive the same name.
			lock(this)
			{
				// loop if necessary to make uniqe
				while(File.Exists(filename))
				{
					// For example, "a.tif" becomes "a Copy 1.tif", then "a Copy 2.tif", until an
					// unused name is found.
					filename = string.Format("{0}\\{1} Copy {2}{3}", mergeDirectory, fileWithoutExtension, copyNumber++, extension);
				}
			}
			// we have our unique name to use
			return(filename);
		}

		#endregion // end of methods
	} // class ScanUtil
}
