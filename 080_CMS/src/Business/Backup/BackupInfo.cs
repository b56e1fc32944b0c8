using System;
using System.Collections;
using CMS.Business.Util;

namespace CMS.Business.Backup
{
	/// <summary>
	/// Summary of BackupInfo.
	/// </summary>
	[Serializable]
	public class BackupInfo : InfoBase
	{
		/// <summary>
		/// Gets/sets the backup timestamp.
		/// </summary>
		public DateTime BackupTimestamp
		{
			get { return backupTimestamp; }
			set { backupTimestamp = value; }
		}
		/// <summary>
		/// Defaults to the moment the object is created, so the parameterless constructor describes
		/// a backup taken now.
		/// </summary>
		private DateTime backupTimestamp = DateTime.Now;

		public BackupInfo() : base(0,"") {}

		public BackupInfo(DateTime backupTimestamp) : base(0,"")
		{
			this.BackupTimestamp = backupTimestamp;
		}

		public override string ModelId { get { return "oe.backupinfo"; } }

	}

	/// <summary>
	/// Summary of BackupIterator.
	/// </summary>
	public class BackupIterator : IteratorBase
	{
		public BackupIterator(ArrayList objects)
			: base(objects)
		{
		}
	}
}
