/*
 * Shows a case as a tree node and fills its children on the first successful Load. It adds the
 * open child cases the logged-on user may see, then the case's folders and, if ShowDocuments is
 * true, its documents. Each child is another CaseTreeNode, so deeper levels are filled only when
 * their own Load runs.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Ui.Images;
using CMS.Business.Localisation;
using CMS.Ui.Util;
using CMS.Business.Case;

namespace CMS.Ui.Scanning.Wizard.TreeView
{
	public class CaseTreeNode : BaseTreeNode
	{
		public bool ShowDocuments
		{
			get { return _showDocuments; }
			set { _showDocuments = value; }
		}
		private bool _showDocuments = true;

		public CaseTreeNode(ICaseInfoDescriptor caseInfoDes)
		{
			Text = caseInfoDes.Name;
			Tag = caseInfoDes;
			// Closed cases get a different icon from open ones.
			ImageIndex = SelectedImageIndex = !caseInfoDes.Closed ? CMSImageList.Instance.Case : CMSImageList.Instance.CloseCase;
		}

		override public void Load()
		{
			if (loaded)
				return;
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				Nodes.Clear();

				if (Tag != null && Tag is ICaseInfoDescriptor)
				{
					ICaseInfoDescriptor caseDes = Tag as ICaseInfoDescriptor;
					ArrayList ar = new ArrayList();
					if (caseDes != null)
					{
						// Child IDs come from the case relationship; if the descriptor were null,
						// the empty list above leaves the loop with nothing to do.
						ar = BusinessAdapter.Instance.Relationship.GetChildIds(caseDes.ID);
					}
					foreach (int id in ar)
					{
						ICaseInfoDescriptor newCaseDesc = BusinessAdapter.Instance.Case.GetCaseDescriptorById(id);
						// Child cases that are missing, closed, or not permitted for the logged-on
						// user are skipped without notice.
						if (newCaseDesc == null || newCaseDesc.Closed)
							continue;
						if (!BusinessAdapter.Instance.Security.HasPermission(Authentication.Instance.LoggedOnUser.ID, newCaseDesc))
							continue;
						CaseTreeNode ctreeNode = new CaseTreeNode(newCaseDesc);
						Nodes.Add(ctreeNode);
					}
				}

				LoadFolders(Tag as IDDInfoDescriptor);
				if (ShowDocuments)
					LoadDocuments(Tag as IDDInfoDescriptor);
				loaded = true;
			}
			catch (Exception ex)
			{
				// On failure the error is shown and loaded stays false, so a later Load tries
				// again; the finally block restores the cursor either way.
				MessageBox.Show(Local.Instance.GetText(500027, DomainManager.Instance.CaseSingular, (Tag as ICaseInfoDescriptor).Name, ex.ToString()), Local.Instance.GetText(500019, DomainManager.Instance.Domain), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		override public void OnDoubleClick()
		{
		}
	}
}
