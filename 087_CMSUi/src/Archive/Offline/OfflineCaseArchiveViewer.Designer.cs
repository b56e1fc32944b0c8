namespace CMS.Ui.Archive.Offline
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Windows.Forms;

	using CMS.Ui.Images;
	using CMS.Ui.Archive.Offline.TreeListNodes;

	/// <summary>
	/// Summary description for OfflineCaseArchiveViewer.
	/// </summary>
	public class OfflineCaseArchiveViewer : UserControl
	{
        #region Properties
        public CMS.Business.Case.CaseInfo Case
        {
            get
            {
                return _caseInfo;
            }
            set
            {
                if( value == null )
                {
                    return;
                }

                _caseInfo = value;

                _treeListView.Comparer = new CMS.Ui.Archive.Offline.TreeListNodes.OfflineTreeListItemComparer(new string[0]);
            }
        }

        public CMS.Business.Case.OfflineData Offline
        {
            get { return _treeListView.Offline; }
            set { _treeListView.Offline = value; }
        }

        #endregion

        #region Attributes
        private OfflineCaseArchiveTreeListView _treeListView;

        private CMS.Business.Case.CaseInfo _caseInfo = null;

        /// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer _components = null;

        private bool _initialized = false;
        #endregion

        public OfflineCaseArchiveViewer(CMS.Business.Case.CaseInfo caseInfo)
		{
			// Required for Windows Form Designer support
			InitializeComponent();
		    this.Case = caseInfo;
            
			CustomInitializeComponent();
		}

        #region Methods
        public void LoadArchive(Dictionary<string, List<CMS.Business.Doc.IDocumentInfo>> categorizedDocuments)
        {
            try
            {
                // already initialized
                if (_initialized)
                {
                    return;
                }

                if (this.Case == null)
                {
                    MessageBox.Show("The Archive " + CMS.Business.Domain.DomainManager.Instance.CaseSingular + " information has not been initialised correctly.", CMS.Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return;
                }

                _treeListView.BeginUpdate();
                _treeListView.Nodes.Clear();

                foreach (string category in categorizedDocuments.Keys)
                {
                    CategoryOfflineTreeListNode root = new CategoryOfflineTreeListNode(_treeListView, category);
                    _treeListView.Nodes.Add(root);

                    root.Initialize();
                   
                    List<CMS.Business.Doc.IDocumentInfo> documents = categorizedDocuments[category];	

                    foreach (CMS.Business.Doc.IDocumentInfo doc in documents)
                    {
                        string dir = CMS.Business.Archive.OfflineArchiveHelper.Instance.MakeCurrentWorkareaLocation(doc);

                        if (!CMS.Business.Doc.FileSystemLayer.FileExists(dir))
                        {
                            CMS.Business.Util.CMSLogger.Logger.Warn("The Document " + doc.Name + " is missing");
                        }
                        else
                        {
                            CMS.Business.DataDriven.ICaseInfoDescriptor cdes = new CMS.Business.DataDriven.CaseInfoDescriptor(string.Empty, _caseInfo.ID, _caseInfo.ClientId, _caseInfo.Name, _caseInfo.Reference, false);

                            DocumentOfflineTreeListNode node = new DocumentOfflineTreeListNode(_treeListView, doc, cdes);

                            root.Nodes.Add(node);

                            node.Initialize();
                        }
                    }

                }

                _treeListView.SortTreeListNodes(SortOrder.Descending, 1, _treeListView.Nodes);

                _treeListView.EndUpdate();

                _initialized = true;
            }
            catch (Exception e)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(e);

                MessageBox.Show("It was not possible to load the archive", CMS.Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        #endregion


        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(_components != null)
				{
					_components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            CMS.Ui.Forms.OldListView.ToggleColumnHeader _documentNameCol = new CMS.Ui.Forms.OldListView.ToggleColumnHeader();
            CMS.Ui.Forms.OldListView.ToggleColumnHeader _dateCreatedCol = new CMS.Ui.Forms.OldListView.ToggleColumnHeader();
            CMS.Ui.Forms.OldListView.ToggleColumnHeader _dateModifiedCol = new CMS.Ui.Forms.OldListView.ToggleColumnHeader();
            CMS.Ui.Forms.OldListView.ToggleColumnHeader _ownerCol = new CMS.Ui.Forms.OldListView.ToggleColumnHeader();
            this._treeListView = new CMS.Ui.Archive.Offline.OfflineCaseArchiveTreeListView();
            this.SuspendLayout();
            // 
            // _treeListView
            // 
            this._treeListView.BackColor = System.Drawing.SystemColors.Window;
            _documentNameCol.Hovered = false;
            _documentNameCol.Image = null;
            _documentNameCol.Index = 0;
            _documentNameCol.Pressed = false;
            _documentNameCol.ScaleStyle = CMS.Ui.Forms.OldListView.ColumnScaleStyle.None;
            _documentNameCol.Selected = false;
            _documentNameCol.Text = "Name";
            _documentNameCol.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            _documentNameCol.Visible = true;
            _documentNameCol.Width = 416;
            _dateCreatedCol.Hovered = false;
            _dateCreatedCol.Image = null;
            _dateCreatedCol.Index = 0;
            _dateCreatedCol.Pressed = false;
            _dateCreatedCol.ScaleStyle = CMS.Ui.Forms.OldListView.ColumnScaleStyle.None;
            _dateCreatedCol.Selected = false;
            _dateCreatedCol.Text = "Date Created";
            _dateCreatedCol.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            _dateCreatedCol.Visible = true;
            _dateCreatedCol.Width = 115;
            _dateModifiedCol.Hovered = false;
            _dateModifiedCol.Image = null;
            _dateModifiedCol.Index = 0;
            _dateModifiedCol.Pressed = false;
            _dateModifiedCol.ScaleStyle = CMS.Ui.Forms.OldListView.ColumnScaleStyle.None;
            _dateModifiedCol.Selected = false;
            _dateModifiedCol.Text = "Date Modified";
            _dateModifiedCol.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            _dateModifiedCol.Visible = true;
            _dateModifiedCol.Width = 115;
            _ownerCol.Hovered = false;
            _ownerCol.Image = null;
            _ownerCol.Index = 0;
            _ownerCol.Pressed = false;
            _ownerCol.ScaleStyle = CMS.Ui.Forms.OldListView.ColumnScaleStyle.None;
            _ownerCol.Selected = false;
            _ownerCol.Text = "Owner";
            _ownerCol.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            _ownerCol.Visible = true;
            _ownerCol.Width = 90;
            this._treeListView.Columns.AddRange(new CMS.Ui.Forms.OldListView.ToggleColumnHeader[] {
            _documentNameCol,
            _dateCreatedCol,
            _dateModifiedCol,
            _ownerCol});
            this._treeListView.ColumnSortColor = System.Drawing.Color.Gainsboro;
            this._treeListView.ColumnTrackColor = System.Drawing.Color.WhiteSmoke;
            this._treeListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._treeListView.GridLineColor = System.Drawing.Color.WhiteSmoke;
            this._treeListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this._treeListView.GridLines = true;
            this._treeListView.HeaderMenu = null;
            this._treeListView.HideSelection = false;
            this._treeListView.ItemHeight = 18;
            this._treeListView.ItemMenu = null;
            this._treeListView.LabelEdit = false;
            this._treeListView.Location = new System.Drawing.Point(0, 0);
            this._treeListView.Name = "treeListView";
            this._treeListView.Offline = null;
            this._treeListView.RowSelectColor = System.Drawing.SystemColors.Highlight;
            this._treeListView.RowTrackColor = System.Drawing.Color.WhiteSmoke;
            this._treeListView.ShowLines = true;
            this._treeListView.ShowRootLines = true;
            this._treeListView.Size = new System.Drawing.Size(496, 328);
            this._treeListView.SmallImageList = null;
            this._treeListView.StateImageList = null;
            this._treeListView.TabIndex = 0;

            // 
            // OfflineCaseArchiveViewer
            // 
            this.Controls.Add(this._treeListView);
            this.Name = "OfflineCaseArchiveViewer";
            this.Size = new System.Drawing.Size(496, 328);
            this.ResumeLayout(false);

		}
		#endregion

        #region CustomInitializeComponent
        /// <summary>
		/// Designer Generated Code, Initialize all of the items with data
		/// this is considered at runtime as important as InitializeComponent
		/// </summary>
		protected void CustomInitializeComponent()
		{
            // Core initialization
            _treeListView.Initialize(this.Case);

            _treeListView.MultiSelect = true;

            _treeListView.SmallImageList = CMSImageList.Instance.Icons;

            // Row selection
            _treeListView.FullRowSelect = true;
            _treeListView.HideSelection = false;

            // Hook the row selector
            _treeListView.SelectedIndexChanged += new EventHandler(OnSelectedIndexChanged);

            _treeListView.Tag = this.Case;
            _treeListView.DoubleClick += new EventHandler(OnListViewDoubleClick);
		}
        #endregion

        protected enum CheckoutState
        {
            NONE, VALID, INVALID
        }

        protected enum ContextState
        {
            INVALID,
            DRAFT,
            CATEGORYONLY,
            DOCUMENTONLY,
            DOCUMENTREPLYONLY,
            DOCUMENTANDDOCUMENTREPLY
        }

        #region EventHandlers
        protected void OnSelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (_treeListView.SelectedNodes.Count == 0)
            {
            }

        }

        protected void OnListViewDoubleClick(object sender, System.EventArgs e)
        {
            if (_treeListView.SelectedNodes.Count != 1)
            {
                return; //more than one item is selected
            }
            if(_treeListView.SelectedNodes[0].GetType() != typeof(TreeListNodes.DocumentOfflineTreeListNode))
            {
                return; //the current node is not a document
            }

            // open the selected document node
            // There should only ever be one node that meets this criteria.
            CMS.Ui.Archive.Offline.MenuCommands.OpenOfflineDocumentsMenuCommand
                openDocsMenu = new MenuCommands.OpenOfflineDocumentsMenuCommand(this._treeListView);

            openDocsMenu.Execute(this, new EventArgs());
        }
        #endregion
	}
}
