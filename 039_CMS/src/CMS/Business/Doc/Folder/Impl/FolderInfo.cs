/*
 * Serializable folder record holding an id, a name, a parent folder id and an access control list.
 * The id and parent id start at -1 and the name starts empty, but the only constructor overwrites
 * all three. ToString returns the name, so a folder prints as its bare name, which is how
 * FolderPath builds its text.
 */
using System;
using System.Collections;
using CMS.Business.Security.Shared;
using CMS.Business.Util;

namespace CMS.Business.Doc.Folder.Impl
{
	[Serializable]
	public class FolderInfo : IFolderInfo
	{
		private int id = -1;

		public int ID
		{
			get { return id; }
			set { id = value; }
		}

		private string name = string.Empty;

		public string Name
		{
			get { return name; }
			set { name = value; }
		}
		public AccessControlList AccessControlList
		{
			get;
			set;
		}

		private int parentFolderId = -1;

		public int ParentFolderId
		{
			get { return parentFolderId; }
			set { parentFolderId = value; }
		}

		public FolderInfo(int id, string name, int parentFolderId)
		{
			this.id = id;
			this.name = name;
			this.parentFolderId = parentFolderId;
		}

		#region IInfo Members

		/// <summary>
		/// Both accessors throw, so any caller reading or writing the replacement table or the
		/// naming attributes of a FolderInfo gets an exception.
		/// </summary>
		public System.Collections.Hashtable Replacements
		{
			get { throw new Exception("The method or operation is not implemented."); }
			set { throw new Exception("The method or operation is not implemented."); }
		}

		#endregion

		#region IInfo Members


		public ArrayList NamingAttributes
		{
			get { throw new Exception("The method or operation is not implemented."); }
		}		

		#endregion

		#region IDataDrivenInfo Members

		/// <summary>
		/// Name of corresponding Data-Driven Model
		/// </summary>
		public string ModelId
		{
			get { return "oe.folder"; }
		}


		#endregion

		#region overridden string methods
		public override string ToString()
		{
			return Name;
		}
		#endregion overriden string methods

	}
}
