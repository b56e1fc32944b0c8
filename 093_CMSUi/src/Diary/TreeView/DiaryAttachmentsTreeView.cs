/*
 * Presents active clients as a checkbox tree from which clients, cases and documents can be picked
 * as diary attachments. InitializeData fills the top level, and deeper levels load lazily:
 * BeforeExpand calls Load on the expanding node, and BaseTreeNode gives each node a placeholder
 * child so it shows an expand glyph before loading. Folder and root nodes refuse checks. The
 * Checked properties walk the tree to collect what the user ticked, either as typed descriptors or
 * as slim data-driven descriptors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using CMS.Business.Client;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.Diary;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Business.Security.Shared;
using CMS.Business;

using CMS.Ui.Util;
using CMS.Business.Localisation;

namespace CMS.Ui.Diary.TreeView
{
	/// <summary>
	/// Summary description for DiaryAttachmentTreeView.
	/// </summary>
	public class DiaryAttachmentTreeView : CMS.Ui.Forms.BaseTreeView
	{
		private System.ComponentModel.IContainer components = null;

		public DiaryAttachmentTreeView()
		{
			this.ImageList = CMS.Ui.Images.CMSImageList.Instance.Icons;
			this.Sorted = true;
			this.BeforeExpand +=new TreeViewCancelEventHandler(OnBeforeExpand);
            this.CheckBoxes = true;
            this.BeforeCheck += new TreeViewCancelEventHandler(this.OnBeforeCheck);
		}


		/// <summary>
		/// Walks top-level nodes tagged with a data-driven descriptor, then their CaseTreeNode
		/// children and each case's Documents, adding a new descriptor for every checked node. A
		/// checked top-level node adds something only when its tag is a client descriptor, and
		/// child nodes of other classes, such as an unloaded client's placeholder, are skipped.
		/// </summary>
		public List<IDDInfoDescriptor> CheckedAttachments
		{
			get 
			{
				List<IDDInfoDescriptor> results = new List<IDDInfoDescriptor>();

				foreach ( TreeNode root in this.Nodes )
				{
					if(root == null)
					{
						continue;
					}

					if ( root.Tag != null && root.Tag is CMS.Business.DataDriven.IDDInfoDescriptor )
					{
						if ( root.Checked)
						{
                            IDDInfoDescriptor info = root.Tag as IDDInfoDescriptor;

                            if (info is IClientInfoDescriptor)
							{
								  //Create a new info that just has the ID. Otherwise the diary card will try to link to this tiny object in the DB which is very inefficient
								IDDInfoDescriptor newClient = new DataDrivenInfoDescriptor(info.ModelId, info.ID, info.Name,info.AccessControlList);
									
								results.Add( newClient );
							}
						}

						foreach ( TreeNode caseNode in root.Nodes )
						{

							if(caseNode is CaseTreeNode)
							{
								if( caseNode.Checked)
								{
                                    // Cases are copied with ModelId, ID and Name and no access
                                    // control list, whereas clients and documents keep theirs.
                                    IDDInfoDescriptor newCase = new DataDrivenInfoDescriptor((caseNode as CaseTreeNode).CaseDescriptor.ModelId, 
                                                                                             (caseNode as CaseTreeNode).CaseDescriptor.ID, 
                                                                                             (caseNode as CaseTreeNode).CaseDescriptor.Name,
                                                                                             // Passing in null for acl at the 4th constructor parameter.
                                                                                             null);
									
								    results.Add( newCase );
								}

								foreach ( TreeNode docNode in (caseNode as CaseTreeNode).Documents )
								{
									if ( docNode is DocumentTreeNode )
									{
										if( docNode.Checked)
										{
                                            IDDInfoDescriptor newDoc = new DataDrivenInfoDescriptor((docNode as DocumentTreeNode).Document.ModelId, 
                                                                                                    (docNode as DocumentTreeNode).Document.ID,
                                                                                                    (docNode as DocumentTreeNode).Document.Name,
                                                                                                    (docNode as DocumentTreeNode).Document.AccessControlList);
									
											results.Add( newDoc );
										}
									}
								}
							}
						}
					}
				}

				return results;
			}
		}

		
		/// <summary>
		/// Every top-level node must be a ClientTreeNode because foreach casts each one;
		/// InitializeData adds only those.
		/// </summary>
		public List<IClientInfoDescriptor> CheckedClients
		{
			get 
			{
				List<IClientInfoDescriptor> clients = new List<IClientInfoDescriptor>();
				
				foreach ( ClientTreeNode node in this.Nodes ) 
				{
					if ( node.Checked)
					{
                        clients.Add(node.Client);
					}
				}

				return clients;
			}
		}


		public List<ICaseInfoDescriptor> CheckedCases
		{
			get 
			{
				List<ICaseInfoDescriptor> Cases = new List<ICaseInfoDescriptor>();

				// Clients whose Loaded is false are skipped, so the CaseTreeNode cast in the inner
				// loop runs only over loaded children.
				foreach ( ClientTreeNode root in this.Nodes )
				{
					if(!root.Loaded)
					{
						continue;
					}

					foreach ( CaseTreeNode node in root.Nodes )
					{
						if ( node.Checked)
						{
							Cases.Add(node.CaseDescriptor);
						}
					}
				}

				return Cases;
			}
		}


		public List<IDocumentInfoDescriptor> CheckedDocuments
		{
			get 
			{
				List<IDocumentInfoDescriptor> documents = new List<IDocumentInfoDescriptor>();

				foreach ( ClientTreeNode root in this.Nodes )
				{
					if(!root.Loaded)
					{
						continue;
					}

					foreach ( CaseTreeNode caseNode in root.Nodes )
					{
						foreach ( DocumentTreeNode docNode in caseNode.Documents )
						{
							if ( docNode.Checked)
							{
                                // Each checked document is wrapped in a new DocumentInfoDescriptor
                                // built from the node's document.
                                documents.Add(new DocumentInfoDescriptor(docNode.Document));
							}
						}
					}
				}

				return documents;
			}
		}

		/// <summary>
		/// Clears the tree and adds one node per active client; with Sorted set they appear in text
		/// order. Calling it again rebuilds the tree and drops any existing checks.
		/// </summary>
		public void InitializeData()
		{
			Cursor.Current = Cursors.WaitCursor;

			this.Nodes.Clear();

            //Diary Card attachments no longer need acls, because they are only stored in the other entity's XML.
            // acl info is included along with their descriptors

            List<IClientInfoDescriptor> clientDescriptors = CMS.Ui.Util.BusinessAdapter.Instance.Client.GetActiveClientDescriptors();

            foreach (IClientInfoDescriptor info in clientDescriptors)
            {
                ClientTreeNode node = new ClientTreeNode(info);
                this.Nodes.Add(node);
            }

			Cursor.Current = Cursors.Default;
		}
        /// <summary>
        /// Loads a node's children just before it opens; every expandable node is expected to be a
        /// BaseTreeNode.
        /// </summary>
        protected void OnBeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			BaseTreeNode node = e.Node as BaseTreeNode;
			node.Load();
		}

        /// <summary>
        /// Cancelling here keeps folder and root nodes unchecked, so only entity nodes can be
        /// ticked.
        /// </summary>
        private void OnBeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            FolderTreeNode node = e.Node as FolderTreeNode;

            if (node != null)
            {
                e.Cancel = true;
            }

            RootTreeNode rootNode = e.Node as RootTreeNode;

            if (rootNode != null)
            {
                e.Cancel = true;
            }
        }

		 
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}

			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}


	 /// <summary>
	 /// Lazy-loading node: it starts with a single "Blank" placeholder child and Loaded false, and
	 /// subclasses replace the placeholder with real children in Load.
	 /// </summary>
	 public abstract class BaseTreeNode : TreeNode
    {
        public BaseTreeNode()
        {
            this.Nodes.Add( new TreeNode("Blank"));
            this.loaded = false;
        }
  
        public abstract void Load();

        public bool Loaded
        {
            get
            {
                return loaded;
            }
        }

        /// <summary>
        /// The initializer runs before the BaseTreeNode constructor body, which then sets it to
        /// false, so every node starts unloaded; Load sets it true once children are in place.
        /// </summary>
        protected bool  loaded = true;

    }

    /// <summary>
    /// Folder node labelled with localized text; its Load fills it with one ClientTreeNode per
    /// active client.
    /// </summary>
    public class RootTreeNode : BaseTreeNode
    {
        
        public RootTreeNode():base()
        {
            this.Text = Local.Instance.GetText(500000); 
            this.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.Folder;
            this.SelectedImageIndex = CMS.Ui.Images.CMSImageList.Instance.Folder;
        }


        public override void Load()
        {
            // After one successful load this returns at once, so repeated expands do not fetch the
            // clients again.
            if ( this.loaded)
            {
                return;
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // Removes the placeholder before the client nodes are added.
                this.Nodes.Clear();

				List<IClientInfoDescriptor> clientDescriptors = CMS.Ui.Util.BusinessAdapter.Instance.Client.GetActiveClientDescriptors();

                foreach (IClientInfoDescriptor info in clientDescriptors)
                {
                    ClientTreeNode node = new ClientTreeNode(info);
                    this.Nodes.Add(node);
                }

                this.loaded = true;
            }
            catch ( Exception ex1)
            {
				// On failure loaded stays false, so the next expand tries again; the error is
				// shown with localized text that includes the domain and the exception.
				MessageBox.Show(Local.Instance.GetText(500024, new string[] {DomainManager.Instance.Domain, ex1.ToString()}), Local.Instance.GetText(500019, new string[] {DomainManager.Instance.Domain}), MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        
    }
}
