/*
 * Extends FolderInfo with a parent info id, defaulting to -1 and set by the constructor or through
 * ParentInfoId, alongside the inherited parent folder id.
 */
using System;

using CMS.Business.Util;

namespace CMS.Business.Doc.Folder.Impl
{
	[Serializable]
	public class FolderWithParentInfo : FolderInfo, IParentFolderInfo
	{
		private int parentInfoId = -1;

		public FolderWithParentInfo(int id, string name, int parentFolderId, int parentInfoId)
			: base(id, name, parentFolderId)
		{
			this.parentInfoId = parentInfoId;
		}

		public int ParentInfoId
		{
			get { return parentInfoId; }
			set { parentInfoId = value; }
		}
	}
}
