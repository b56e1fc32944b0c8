/*
 * Represents a chain of folders as a list whose last entry is returned as LeafFolder. A null list
 * is replaced by an empty one, so LeafFolder then returns null. Nothing here sets FsId or InfoId,
 * so they read -1.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace CMS.Business.Doc.Folder.Impl
{
	[Serializable]
	public class FolderPath : IFolderPath
	{
		private List<IFolderInfo> _folderPath = null;
		private int _fsId = -1;
		private int _infoId = -1;

		public FolderPath(List<IFolderInfo> folderPath)
		{
			_folderPath = folderPath;

			if (_folderPath == null)
				_folderPath = new List<IFolderInfo>();
		}

		public int FsId
		{
			get { return _fsId; }
		}

		public int InfoId
		{
			get { return _infoId; }
		}

		public IFolderInfo LeafFolder
		{
			get
			{
				if (_folderPath.Count == 0)
					return null;

				return _folderPath[_folderPath.Count - 1];
			}
		}

		public List<IFolderInfo> Path
		{
			get { return _folderPath; }
		}

		public override string ToString()
		{
			StringBuilder path = new StringBuilder();

			foreach (IFolderInfo folder in _folderPath)
			{
				path.Append(folder.Name);
				// Every name, including the last, is followed by a backslash: folders A then B
				// give "A\B\", and an empty path gives an empty string.
				path.Append("\\");
			}

			return path.ToString();
		}
	}
}
