/*
 * Offers a Tools menu entry that rebuilds the search index entries for a client or case and for
 * every document under it. Invoke asks for confirmation, resolves the ID and reindexes the
 * documents through Refresh. It then updates the entry for the object itself, loading a full info
 * when only a descriptor was passed. For a client it also reindexes each of the client's cases and
 * their documents.
 */
using System;

using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Domain;
using CMS.Business.Search;
using CMS.Business.Util;
using CMS.Business.User;
using CMS.Business.Case;
using CMS.Business.Doc.Folder;
using CMS.Business.Doc;
using CMS.Business.Client;


using CMS.Ui.SnapIn;

using System.Windows.Forms;
using CMS.Ui.Doc;
using CMS.Ui.Client;
using CMS.Ui.DataDriven;

namespace CMS.Ui.Forms.Doc
{
	public class RefreshSearchIndexSnapIn : ISnapIn
	{
		#region ISnapIn

		public string Product
		{
			get { return "Tools"; }
		}

		public string Title
		{
			get { return "Refresh Search Index"; }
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
		/// No role is checked here: open client or case descriptors and full client, case or
		/// data-driven case infos qualify.
		/// </summary>
		public bool IsSupported(object obj, IUserInfo userInfo)
		{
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

			if (obj is IClientInfo || obj is ICaseInfo || obj is IDataDrivenCaseInfo)
			{
				return true;
			}

			return false;
		}

		public bool Invoke(ref object obj, IUserInfo userInfo, out string msg)
		{
			// Answering No is treated as success with an empty message, so the caller sees no
			// error.
			if (MessageBox.Show("This may take a while, are you sure you want to refresh this index?",
				DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
			{
				msg = string.Empty;
				return true;
			}

			try
			{
				int infoID = InfoBase.INVALID_ID;

				if (obj is IDDInfoDescriptor)
				{
					infoID = (obj as IDDInfoDescriptor).ID;
				}
				else if (obj is IInfo)
				{
					infoID = (obj as IInfo).ID;
				}

				// Objects with no resolvable ID return false, with the object's ToString text in
				// the message.
				if (infoID == InfoBase.INVALID_ID)
				{
					msg = string.Format("Failed to find {0}", obj);
					return false;
				}

				// refresh this info
				Refresh(infoID);

				if (obj is IInfo)
				{
					// we have a full info so used the new methods for updating the index
					SearchMgmtSessionSingleton.Session.Update(obj as IInfo);
				}
				else if (obj is IDDInfoDescriptor)
				{
					// we don't have a full info, so attempt to create one and update the index
					IInfo info = null;
					// Only client and case descriptors can be turned into full infos; any other
					// descriptor gets its documents reindexed but no entry of its own.
					if (obj is IClientInfoDescriptor)
					{
						info = ClientMgmtSessionSingleton.Session.GetClientByID(infoID);
					}
					else if (obj is ICaseInfoDescriptor)
					{
						info = DDCaseMgmtSession.Session.GetCaseByCaseID(infoID);
					}

					if (info != null)
					{
						SearchMgmtSessionSingleton.Session.Update(info);
					}
				}

				// if a client/case then also refresh all the cases
				if (obj is IClientInfoDescriptor ||
					obj is IClientInfo)
				{
					// Each case is loaded in full before indexing, and a case that cannot be
					// loaded is skipped along with its documents.
					foreach (ICaseInfoDescriptor cd in
						DDCaseMgmtSession.Session.GetCaseDescriptorsByClientID(infoID))
					{
						// create the full object to ensure we are getting the full metadata
						ICaseInfo info = DDCaseMgmtSession.Session.GetCaseByCaseID(cd.ID);

						if (info != null)
						{
							SearchMgmtSessionSingleton.Session.Update(info);
							Refresh(cd.ID);
						}
					}
				}

				msg = string.Empty;
				return true;
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				msg = string.Empty;
				return false;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Walks every root folder of the given client or case and updates the index for each
		/// document that GetRootDocumentsRecursive returns under it.
		/// </summary>
		private void Refresh(int infoId)
		{
			foreach (IFolderInfo rootFolder in DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(infoId))
			{
				foreach (IDocumentInfo doc in DocumentMgmtSessionSingleton.MasterSession.GetRootDocumentsRecursive(rootFolder))
				{
					SearchMgmtSessionSingleton.Session.Update(doc);
				}
			}
		}
		#endregion
	}
}
