/*
 * Adds a snap-in menu command that compares the two most recent checked-in versions of a document.
 * IsSupported rejects shortcuts, accepts descriptors outright, and accepts plain documents unless
 * the explorer context state for them is Invalid. Invoke turns a descriptor into a document by its
 * ID and fetches the version list. It then downloads the last two versions to files and hands both
 * paths to the Word compare controller. Any failure returns false with a message.
 */
using System;
using System.Collections.Generic;

using CMS.Business.User;
using CMS.Business.Doc;
using CMS.Business.DataDriven;
using CMS.Ui.SnapIn;
using CMS.Ui.Util;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Doc;
using CMS.Business.Util;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
	/// <summary>
	/// This menu command take a document in tableview and compare it with its last version
	/// </summary>
	public class CompareLastTwoMenuCommands : ISnapIn
	{
		#region ISnapIn Members

		public string Product
		{
			get { return "Compare"; }
		}

		public string Title
		{
			get { return "Compare last two"; }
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
			get { return "History"; }
		}

		public bool IsSupported(object obj, IUserInfo userInfo)
		{
			// This check runs before the descriptor and document tests, so a shortcut is rejected
			// even if it also implements those interfaces.
			if (obj is IDocumentShortcutInfo)
				return false;

			if (obj is IDocumentInfoDescriptor)
				return true;

			var doc = obj as IDocumentInfo;
			if (doc != null)
			{
				var selectionList = new List<IDocumentInfo>();
				selectionList.Add(doc);
				// The context state is computed for a one-item selection holding only this
				// document.
				var contextState = ExplorerDocumentAction.Instance.GetContextState(selectionList);
				if (contextState == ExplorerContextState.Invalid)
					return false;

				return true;
			}

			return false;
		}

		public bool Invoke(ref object obj, IUserInfo userInfo, out String msg)
		{
			msg = String.Empty;

			try
			{
				// Text doc
				var docInfo = obj as IDocumentInfo;

				// A descriptor is resolved only when obj is not already a document; its ID is read
				// through IDDInfoDescriptor.
				if (docInfo == null && obj is IDocumentInfoDescriptor)
				{
					// Find last version
					docInfo = BusinessAdapter.Instance.Document.GetDocument(((IDDInfoDescriptor)(obj as IDocumentInfoDescriptor)).ID, null);
				}

				if (docInfo == null)
				{
					msg = "Failed to lookup document.";
					return false;
				}

				var versionedDocuments = BusinessAdapter.Instance.Document.GetDocumentVersions(docInfo.ID);
				// A null list or a single version stops here, so the indexing below always has at
				// least two entries.
				if (versionedDocuments == null || versionedDocuments.Count < 2)
				{
					msg = "Two checked in versions do not exist on the server.";
					return false;
				}

				// objVersions are in ascending order of version number.
				var doc1 = versionedDocuments[versionedDocuments.Count - 2];
				// With three versions, Count - 2 is index 1 and Count - 1 is index 2, so the older
				// file becomes the first path.
				var filePath1 = DocumentController.DownloadVersionedDocument(doc1, null);

				var doc2 = versionedDocuments[versionedDocuments.Count - 1];
				var filePath2 = DocumentController.DownloadVersionedDocument(doc2, null);

				WordDocCompareController.Compare(filePath1, filePath2);
			}
			catch (Exception exp)
			{
				msg = "An unexpected error occurred while comparing versions";
				// Errors from lookup, download or compare are logged with this message, and the
				// caller gets false instead of the exception.
				CMSLogger.Logger.Error(msg, exp);
				return false;
			}

			return true;
		}

        #endregion
    }
}
