/*
 * Tree node for a client that builds its children on the first Load. It adds a Client Folders node
 * when the client has root folders, then one node for each open case the logged-on user may see. A
 * child case goes under a node for its parent case, which is either found among the existing
 * children or created. Cases are therefore nested one level deep, whatever order they arrive in.
 */
using System;
using System.Windows.Forms;

using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Ui.Images;
using CMS.Ui.Util;
using CMS.Business.Util;
using CMS.Business.Domain;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;

namespace CMS.Ui.Forms.TreeView
{
	public class ClientTreeNode : BaseTreeNode
	{
		private IClientInfo client = null;

		public ClientTreeNode(IClientInfoDescriptor clientDes)
		{
			Text = clientDes.Name;
			Tag = clientDes;

			ImageIndex = CMSImageList.Instance.Client;
			SelectedImageIndex = CMSImageList.Instance.Client;
		}
		#region Base Tree Node Implementation 
		public int ClientId
		{
			get
			{
				// Reads the ID from the client descriptor that the constructor stored in Tag.
				return (Tag as IClientInfoDescriptor).ID;
			}
		}
		public override void Load()
		{
			if (loaded)
				return;

			try
			{
				Cursor.Current = Cursors.WaitCursor;
				Nodes.Clear();
             
                 // load client's documents

                System.Collections.Generic.List<IFolderInfo> folders =
                    DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(ClientId);

				// The Client Folders node is added only when at least one root folder exists, and
				// it loads its own folders at once.
				if (folders.Count > 0)
				{
					ClientDocsTreeNode clientDocsTreeNode = new ClientDocsTreeNode(Tag as IClientInfoDescriptor);
					this.Nodes.Add(clientDocsTreeNode);
					clientDocsTreeNode.Load();
				}

				// and cases
                System.Collections.Generic.List<ICaseInfoDescriptor> cases = CMS.Ui.Util.BusinessAdapter.Instance.Case.GetCaseDescriptorsByClientID((Tag as IClientInfoDescriptor).ID);
				foreach (ICaseInfoDescriptor caseDes in cases)
				{
					if (caseDes == null)
						continue;

					// don't show a closed case
					if (caseDes.Closed)
						continue;

                    // InfoBase.INVALID_ID here marks a case with no parent, which goes to the
                    // top-level branch below.
                    int parentCaseId = CMS.Ui.Util.BusinessAdapter.Instance.Relationship.GetParentId(caseDes.ID);

					// if this is a child case
					if (parentCaseId != InfoBase.INVALID_ID)
					{
						try
						{
                            ICaseInfoDescriptor parentCaseDes = CMS.Ui.Util.BusinessAdapter.Instance.Case.GetCaseDescriptorById(parentCaseId);

							if (parentCaseDes == null)
								continue;
	
							CaseTreeNode parentCaseTreeNode = null;

							// Looks for a parent node that was already added, either as a
							// top-level case earlier in the loop or for an earlier sibling. A
							// match needs the same InfoId and must be a CaseTreeNode.
							foreach (BaseTreeNode node in this.Nodes)
							{
								if (node.InfoId == parentCaseDes.ID)
								{
									if (node is CaseTreeNode)
									{
										parentCaseTreeNode = node as CaseTreeNode;
										break;
									}
								}
							}
							
							// check that the user has permission on the child case itself
							if (!CMS.Ui.Util.BusinessAdapter.Instance.Security.HasPermission(Authentication.Instance.LoggedOnUser.ID, caseDes))
								continue;

							// The parent node is created when the user may see the child. A child can
							// therefore appear under a parent the user has no permission on.
							if (parentCaseTreeNode == null)
							{
								parentCaseTreeNode = new CaseTreeNode(parentCaseDes);
								this.Nodes.Add(parentCaseTreeNode);
							}

							parentCaseTreeNode.AddChild(caseDes);
						}
						catch (Exception e)
						{
							// A failure for one child case is logged, and the loop moves on to the
							// next case.
							CMSLogger.Logger.Error(e);
						}
					}
					// top level case
					else
					{
						// check that the user has permission on the case
                        if (!CMS.Ui.Util.BusinessAdapter.Instance.Security.HasPermission(Authentication.Instance.LoggedOnUser.ID, caseDes))
                            continue;

						CaseTreeNode caseTreeNode = null;

						// If a child case came first, its parent node already exists here, and
						// reusing it keeps the parent from being added twice. Example: child 7 of
						// parent 3 arrives before case 3, so case 3 is created as a parent node
						// and later found by this search.
						foreach (BaseTreeNode node in this.Nodes)
						{
							if (node.InfoId == caseDes.ID)
							{
								if (node is CaseTreeNode)
								{
									caseTreeNode = node as CaseTreeNode;
									break;
								}
							}
						}

						if (caseTreeNode == null)
						{
						    caseTreeNode = new CaseTreeNode(caseDes);
							this.Nodes.Add(caseTreeNode);
						}
					}
				}

				loaded = true;
			}
			catch (Exception e)
			{
				MessageBox.Show(
					"Failed to retrieve the " + DomainManager.Instance.CasePlural + " for client " + 
					( Tag as IClientInfoDescriptor ).Name + " due to " + e.ToString(),
					DomainManager.Instance.Domain + " - Copy Document - Error",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error
					);
				// On failure loaded stays false, so a later Load clears the nodes and tries again.
				return;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}			
		}
		#endregion

		/// <summary>
		/// Node for the client's own folders. Tag holds the client descriptor, and Load clears its
		/// children before calling LoadFolders once.
		/// </summary>
		class ClientDocsTreeNode : BaseTreeNode
		{
			public ClientDocsTreeNode(IDDInfoDescriptor info)
			{
				Text = "Client Folders";
				Tag = info;
				ImageIndex =  SelectedImageIndex = CMSImageList.Instance.Folder;
			}

			public override void Load()
			{
				if (loaded)
					return;

                Nodes.Clear();
                LoadFolders();
				loaded = true;
			}
		}
	}
}
