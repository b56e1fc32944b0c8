using System;
using System.IO;
using System.Text;

using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Business.User;

namespace CMS.Business.Scanning
{
	/// <summary>
	/// A scan waiting to be filed. Its file sits at a path built from ID and Name, and Size is read
	/// from that file when the object is constructed.
	/// </summary>
	[Serializable]
	public class ScanInfo : InfoBase
	{
		/// <summary>
		/// Field initializers run before this body, so Creator and User already hold UserInfo
		/// objects and only their IDs are set to -1 here.
		/// </summary>
		public ScanInfo() : base(0, string.Empty)
		{
			Creator.ID = -1;
			User.ID    = -1;
		}

		/// <summary>
		/// Size stays 0 when the name is not a plain file name or the file is not on disk.
		/// </summary>
		public ScanInfo(int id, string name) : base(id, name)
		{
			// Size is determined in ctor, because it is too time consuming to optimize
			// through a join in SQL or some other work around. The extra DB roundtrip is
			// acceptable for the sake of usability, possible negative performance effect
			
			string scanFilename = GetScanFilename(this);
			if (scanFilename != null && File.Exists(scanFilename))
			{
				FileInfo scanFileInfo = new FileInfo(scanFilename);
				size = scanFileInfo.Length;
			}
		}

		public ScanInfo(int id, string name, IUserInfo creator, IUserInfo user, DateTime created) : this(id, name)
		{
			Creator = creator;
			this.User = user;
			this.Created = created;
			
			// Size is determined in ctor, because it is too time consuming to optimize
			// through a join in SQL or some other work around. The extra DB roundtrip is
			// acceptable for the sake of usability, possible negative performance effect
			
			string scanFilename = GetScanFilename(this);
			if (scanFilename != null && File.Exists(scanFilename))
			{
				FileInfo scanFileInfo = new FileInfo(scanFilename);
				size = scanFileInfo.Length;
			}
		}

		override public string ModelId
		{
			get { return "oe.scan"; }
		}

		#region Public properties
		
		public virtual long Size
		{
			get {return size;} 
			set {size = value;}
		} 
		
		public virtual string ScanSize
		{
			get 
			{ 
				if (size != 0) 
				{
					// size is a long, so this divides as integers and drops the remainder before
					// converting to double. 1999 bytes shows as "1 KB" and 999 bytes as "0 KB".
					double sizeInKb = size / 1000;
					StringBuilder builder = new StringBuilder();			
					builder.Append(sizeInKb.ToString());
					builder.Append(" KB");
					return builder.ToString();
				}
				else
				{
					return "0 KB";
				}
			} 		
		}
		
		/// <summary>
		/// Returns null for names that are not plain file names, so callers must handle null. ID 42
		/// with name a.pdf gives &lt;PrimaryArchive&gt;\Scans\42\a.pdf.
		/// </summary>
		public static string GetScanFilename(ScanInfo scanInfo)
		{
			// Note: The PrimaryArchive folder is always used as the base for
			// any scan.  Archives are not used for scans – IF THAT CHANGES,
			// WE MUST ALSO UPDATE ScanDataSession.RestoreDeletedScan()!
			if (!IsPlainFileName(scanInfo.Name))
			{
				return null;
			}
			return string.Format(@"{0}\Scans\{1}\{2}", ServerDocumentHelper.PrimaryArchive, scanInfo.ID, scanInfo.Name);
		}

		/// <summary>
		/// Invalid file name characters include the path separators, so an accepted name cannot
		/// point outside the scan's own folder.
		/// </summary>
		private static bool IsPlainFileName(string fileName)
		{
			return !string.IsNullOrEmpty(fileName)
				&& fileName != "."
				&& fileName != ".."
				&& fileName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
		}
		
		public static string GetScanFolderName(ScanInfo scanInfo)
		{
			// Note: The PrimaryArchive folder is always used as the base for
			// any scan.  Archives are not used for scans – IF THAT CHANGES,
			// WE MUST ALSO UPDATE ScanDataSession.RestoreDeletedScan()!
			return string.Format(@"{0}\Scans\{1}", ServerDocumentHelper.PrimaryArchive, scanInfo.ID);
		}

		public virtual IUserInfo Creator
		{
			get {return creator;}
			set {creator = value;}
		}

		public virtual IUserInfo User
		{
			get {return user;}
			set {user = value;}
		}

		public DateTime Created
		{
			get {return created;}
			// Stored as UTC, whatever kind of DateTime is passed in.
			set {created = DateTimeUtil.ToUtcDT(value);}
		}

		public override string ToString()
		{
			return Name;
		}
		#endregion

		#region Attributes
		
		protected IUserInfo user = new UserInfo();
		protected IUserInfo creator = new UserInfo();
		protected DateTime created = DateTimeUtil.CurrentUtcTime;
		protected long size = 0;
				
		#endregion

		#region Static properties
		public static int INVALID_SCAN_ID = -1;
		#endregion
	}
}
