/*
 * Offers administrators a Tools menu entry that lists the deleted documents of a client or case.
 * IsSupported decides whether the entry is available from the user's role and the object's type
 * and closed state. Invoke resolves the object's ID, fetches deleted documents through the master
 * document session when that session supports deletion, attaches each document's folder path and
 * opens DocumentRecycleBinForm. Failures come back as false, with a message or, after logging, an
 * empty one.
 */
using System;
using System.Collections.Generic;

using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.User;
using CMS.Business.Util;

using CMS.Ui.SnapIn;
using CMS.Ui.Forms;

namespace CMS.Ui.Forms.Doc
{
	/// <summary>
	/// Defines a snapin that opens the document recycle bin view.
	/// </summary>
	public class DocumentRecycleBinSnapIn : ISnapIn
	{
		#region ISnapIn

		public string Product
		{
			get { return "Tools"; }
		}

		public string Title
		{
			get { return "Recycle Bin..."; }
		}

		public int Group
		{
			get { return 1; }
		}

		public int Importance
		{
			get { return 1; }
		}

		public string IconName
		{
			get { return string.Empty; }
		}


		/// <summary>
		/// Descriptors are offered only while not closed; full client, case and data-driven case
		/// infos are offered with no closed check.
		/// </summary>
		public bool IsSupported(object obj, IUserInfo userInfo)
		{
			if (!userInfo.HasRole("Administrator"))
			{
				return false;
			}

			IClientInfoDescriptor clientDescriptor = obj as IClientInfoDescriptor;
			if (clientDescriptor != null)
			{
				return !clientDescriptor.Closed;
			}

			ICaseInfoDescriptor caseDescriptor = obj as ICaseInfoDescriptor;
			if (caseDescriptor != null)
			{
				return !caseDescriptor.Closed;
			}

			if (obj is CMS.Business.Client.IClientInfo ||
				obj is CMS.Business.Case.ICaseInfo || 
				obj is CMS.Business.DataDriven.Case.IDataDrivenCaseInfo)
			{
				return true;
			}

			return false;
		}

		public bool Invoke(ref object obj, IUserInfo userInfo, out string msg)
		{
			try
			{
				// Determine the IDataDrivenInfo for passing to FormDocuments
				int infoId = InfoBase.INVALID_ID;
				msg = String.Empty;
				string infoName = String.Empty;
				string modelId = string.Empty;

				// Get the info
				if (obj is IDDInfoDescriptor)
				{
					infoId = (obj as IDDInfoDescriptor).ID;
					infoName = (obj as IDDInfoDescriptor).Name;
					modelId = (obj as IDDInfoDescriptor).ModelId;
				}
				else if (obj is IDataDrivenInfo)
				{
					infoId = (obj as IDataDrivenInfo).ID;
					infoName = (obj as IDataDrivenInfo).Name;
					modelId = (obj as IDataDrivenInfo).ModelId;
				}

				// Objects that are neither descriptors nor data-driven infos keep INVALID_ID and
				// stop here with a message.
				if (infoId == InfoBase.INVALID_ID)
				{
					msg = "The Recycle Bin is not supported";
					return false;
				}

				IDeleteDocumentMgmtSession deleteSession =
					DocumentMgmtSessionSingleton.MasterSession as IDeleteDocumentMgmtSession;

				if (deleteSession == null)
				{
					msg = "The Recycle Bin feature is not supported";
					return false;
				}

				List<IDocumentInfo> docs = deleteSession.GetDeleted(new List<int>() { infoId });

				// An empty bin counts as success: the message is set and true is returned without
				// opening the form.
				if (docs.Count == 0)
				{
					msg = "The Recycle Bin is Empty";
					return true;
				}

				Dictionary<IDocumentInfo, IFolderPath> folderPaths = new Dictionary<IDocumentInfo, IFolderPath>();
				// Caches each folder's path by FolderID so that each folder is looked up once;
				// five documents spread over two folders cost two GetFolderPath calls, and
				// documents in the same folder share one path object.
				Dictionary<int, IFolderPath> paths = new Dictionary<int, IFolderPath>();
				foreach (IDocumentInfo doc in docs)
				{
					if (!paths.ContainsKey(doc.FolderID))
					{
						paths[doc.FolderID] = DocumentFolderMgmtSessionSingleton.Instance.GetFolderPath(doc.FolderID);
					}
					folderPaths[doc] = paths[doc.FolderID];
				}
			
				DocumentRecycleBinForm.ShowInstance(infoId, infoName, modelId, folderPaths);

				msg = string.Empty;
				return true;
			}
			catch (Exception e)
			{
				// Any exception is logged and reported as failure with an empty message.
				CMSLogger.Logger.Error(e);
				msg = string.Empty;
				return false;
			}
		}

		#endregion
	}
}
