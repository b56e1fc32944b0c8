/*
 * Shows a modal dialog where the user ticks one or more clients in a checkbox tree and picks one
 * or more users. After OK the caller reads both choices through SelectedClients and SelectedUsers.
 * The constructor builds the controls and preselects the logged-on user. On load, unless Action is
 * None, the tree is filled with that user's clients, and the paging control can later refill it
 * from name-prefix queries or the full active list. Checking nodes or changing users re-evaluates
 * the OK button, selecting a node shows its properties, and a right-click menu checks or unchecks
 * every top-level node.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using CMS.Business.Client;
using CMS.Business.Util;
using CMS.Business.Localisation;
using CMS.Business.User;
using CMS.Ui.Controls;
using CMS.Ui.Forms;
using CMS.Ui.MenuCommands;
using CMS.Ui.Util;
using CMS.Business.DataDriven;

namespace CMS.Ui.Client.Util
{
	public class MyClientSelectorDialog : CMS.Ui.Forms.CMSForm
	{
        private System.Windows.Forms.Button okBtn;
        private System.Windows.Forms.Button cancelBtn;
        private System.Windows.Forms.GroupBox clientGroupBox;
        private System.Windows.Forms.ColumnHeader nameColumnHeader;
        private System.Windows.Forms.ColumnHeader valueColumnHeader;
		private PropertiesListView propertiesListView;
		private System.ComponentModel.IContainer components = null;
		private BaseTreeView innerTreeView = null;
        private Splitter splitter1;
        private CMS.Ui.MenuCommands.CMSMenuCommand[] menuCommands = null;
		private MyClientAction action = MyClientAction.Add;
		private CMS.Ui.Forms.Entity.PagedEntityControl pagedControl = null;
        private Label label1;
        private CMS.Ui.Forms.UserComboBox userComboBox;

        #region properties

        public MyClientAction Action
        {
            get { return action; }
            set { action = value; }
        }

        /// <summary>
        /// Replaces every node with one node per descriptor, keeping the descriptor in Tag, and
        /// hides the paging control so only the supplied clients are offered; a null list throws in
        /// the foreach.
        /// </summary>
        public List<IClientInfoDescriptor> ClientRange
        {
            set
            {
                innerTreeView.Nodes.Clear();
                pagedControl.Visible = false;
                foreach (IClientInfoDescriptor a in value)
                {
                    TreeNode node = new TreeNode(a.Name);
                    node.Tag = a;
                    node.ImageIndex = node.SelectedImageIndex = CMS.Ui.Images.CMSImageList.Instance.Client;
                    innerTreeView.Nodes.Add(node);
                }
            }
        }

        /// <summary>
        /// Only top-level nodes are read, and because the tree is Sorted the result is in name
        /// order.
        /// </summary>
        public List<IClientInfoDescriptor> SelectedClients
        {
            get
            {
                List<IClientInfoDescriptor> clients = new List<IClientInfoDescriptor>();
                foreach (TreeNode node in innerTreeView.Nodes)
                {
                    if (node.Checked)
                        clients.Add(node.Tag as IClientInfoDescriptor);
                }
                return clients;
            }
            // Checks each node whose descriptor ID matches; IDs not in the tree are ignored and
            // existing checks stay. OnLoad rebuilds the nodes unless Action is None, so checks set
            // before the dialog loads are lost.
            set
            {
                foreach (IClientInfoDescriptor a in value)
                {
                    foreach (TreeNode node in innerTreeView.Nodes)
                    {
                        if (((IClientInfoDescriptor)node.Tag).ID == a.ID)
                        {
                            node.Checked = true;
                            break;
                        }
                    }
                }
            }
        }

        public List<IUserInfo> SelectedUsers
        {
            get { return userComboBox.SelectedUsers; }
            set { userComboBox.SelectedUsers = value; }
        }

        #endregion

		#region construction

		public MyClientSelectorDialog()
		{
			InitializeComponent();
			CustomInitializeComponent();
            // Must follow InitializeComponent, which creates userComboBox.
            SelectedUsers = new List<IUserInfo>() { CMS.Ui.Util.Authentication.Instance.LoggedOnUser };
		}

		public string Title { set { Text = value; } }

		protected override void Dispose( bool disposing )
		{
			if (disposing) 
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// The user combo box sits right of the label: X = 8 + 40 + 4 = 52 and width = 416 - (52 +
		/// 8) = 356, filling the 416-wide client area with an 8-pixel right margin.
		/// </summary>
		private void InitializeComponent()
		{
            this.okBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.clientGroupBox = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.userComboBox = new CMS.Ui.Forms.UserComboBox(false);
            this.SuspendLayout();
            // 
            // okBtn
            // 
            this.okBtn.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
            this.okBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.okBtn.Location = new System.Drawing.Point(250, 328);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(75, 21);
            this.okBtn.TabIndex = 3;
            this.okBtn.Text = "&OK";
            this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
            //
            //label1
            //
            this.label1.Name = "label1";
            this.label1.AutoSize = false;
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Size = new System.Drawing.Size(40, 21);
            this.label1.TabIndex = 6;
            this.label1.Text = "User";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cancelBtn
            // 
            this.cancelBtn.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
            this.cancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cancelBtn.Location = new System.Drawing.Point(333, 328);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(75, 21);
            this.cancelBtn.TabIndex = 4;
            this.cancelBtn.Text = "&Cancel";
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // clientGroupBox
            // 
            this.clientGroupBox.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right));
            this.clientGroupBox.Location = new System.Drawing.Point(8, 40);
            this.clientGroupBox.Name = "clientGroupBox";
            this.clientGroupBox.Size = new System.Drawing.Size(400, 280);
            this.clientGroupBox.TabIndex = 5;
            this.clientGroupBox.TabStop = false;
            this.clientGroupBox.Text = "Clients";
           // 
            // userComboBox
            // 
            this.userComboBox.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
            this.userComboBox.Location = new System.Drawing.Point(label1.Location.X + label1.Width + 4, 8);
            this.userComboBox.Name = "userComboBox";
            this.userComboBox.SelectedUser = null;
            this.userComboBox.Size = new System.Drawing.Size(416 - (userComboBox.Location.X + 8), 21);
            this.userComboBox.TabIndex = 7;
            this.userComboBox.ReadOnly = false;
            this.userComboBox.MultiSelect = true;
            // 
            // MyClientSelectorDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(416, 368);
            this.Controls.Add(this.userComboBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.clientGroupBox);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.okBtn);
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.Name = "MyClientSelectorDialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
		}

        /// <summary>
        /// The wait cursor is restored even if loading throws; the exception itself still
        /// propagates.
        /// </summary>
        protected override void OnLoad(EventArgs e)
		{
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                if (action != MyClientAction.None)
                    ClientRange = BusinessAdapter.Instance.UserClient.GetClientDescriptorsForUser(CMS.Ui.Util.Authentication.Instance.LoggedOnUser.ID);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
		}

        /// <summary>
        /// Adds the client tree, splitter, properties list and paging control to the group box
        /// built by InitializeComponent. It has to run after InitializeComponent, which creates
        /// that group box and the user combo box.
        /// </summary>
        private void CustomInitializeComponent()
        {
            this.SuspendLayout();
            this.userComboBox.InitializeData(true);
            
            //
            // innerTreeView
            //
            innerTreeView = new CMS.Ui.Forms.BaseTreeView();
            //
            // Splitter1
            //
            this.splitter1 = new Splitter();
            this.splitter1.Cursor = System.Windows.Forms.Cursors.HSplit;
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 450);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(288, 3);
            this.splitter1.TabIndex = 4;
            this.splitter1.TabStop = false;
            // 
            // nameColumnHeader
            // 
            this.nameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.nameColumnHeader.Text = "Name";
            this.nameColumnHeader.Width = 100;
            // 
            // valueColumnHeader
            // 
            this.valueColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.valueColumnHeader.Text = "Value";
            this.valueColumnHeader.Width = -2;
            // 
            // propertiesListView
            // 
            this.propertiesListView = new CMS.Ui.Forms.PropertiesListView();
            this.propertiesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { nameColumnHeader, valueColumnHeader });
            this.propertiesListView.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.propertiesListView.FullRowSelect = true;
            this.propertiesListView.GridLines = true;
            this.propertiesListView.Location = new System.Drawing.Point(0, 453);
            this.propertiesListView.Name = "propertiesListView";
            this.propertiesListView.Size = new System.Drawing.Size(288, 92);
            this.propertiesListView.TabIndex = 3;
            this.propertiesListView.View = System.Windows.Forms.View.Details;
            //
            //innerTreeView
            //
            this.innerTreeView.Sorted = true;
            this.innerTreeView.CheckBoxes = true;
            this.innerTreeView.Dock = DockStyle.Fill;
            this.innerTreeView.AfterSelect += new TreeViewEventHandler(OnClientSelect);
            this.innerTreeView.AfterCheck += new TreeViewEventHandler(OnClientChecked);
			this.innerTreeView.ImageList = CMS.Ui.Images.CMSImageList.Instance.Icons;
            this.innerTreeView.MouseUp += new MouseEventHandler(OnPopup);
            this.clientGroupBox.Controls.Add(this.innerTreeView);
            this.clientGroupBox.Controls.Add(this.splitter1);
            this.clientGroupBox.Controls.Add(this.propertiesListView);
            this.userComboBox.UserChanged += new UserChangedHandler(this.OnUserChanged);

            this.pagedControl = new CMS.Ui.Forms.Entity.PagedEntityControl();
            this.pagedControl.GrowOrientation = CMS.Ui.Forms.Entity.GrowOrientation.Height;
            this.pagedControl.Dock = DockStyle.Left;
            this.pagedControl.Location = new System.Drawing.Point(3, 3);
			this.pagedControl.Padding = new System.Windows.Forms.Padding(3);
            this.pagedControl.Size = new System.Drawing.Size(CMS.Ui.Forms.Entity.PagedEntityControl.WIDTH, 40);
            this.pagedControl.PageChanged += new CMS.Ui.Forms.Entity.PagedEntityControl.PagedEventHandler(OnPageChanged);
            this.pagedControl.EnableAll = CMS.Business.Client.ClientMgmtSessionSingleton.Session.ActiveClientCount < CMS.Config.CMSConfigurationSettings.GetConfigInt("cms.disable.all.in.client.paging", 2500);
            this.clientGroupBox.Controls.Add(this.pagedControl);

            
            //
            // menuCommands
            //
            System.Collections.ArrayList commands = new System.Collections.ArrayList();
            commands.Add(new SelectAllMenuCommand(innerTreeView));
            commands.Add(new DeSelectAllMenuCommand(innerTreeView));
            this.menuCommands = (CMS.Ui.MenuCommands.CMSMenuCommand[])commands.ToArray(typeof(CMS.Ui.MenuCommands.CMSMenuCommand));

            AcceptButton = okBtn;
            okBtn.Enabled = SelectedClients.Count != 0 && userComboBox.SelectedUsers.Count != 0;
            CancelButton = cancelBtn;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// A null or empty page list means load every active client, so the user is asked first,
        /// and answering No leaves the tree unchanged.
        /// </summary>
        void OnPageChanged(object sender, List<string> pages)
        {
            if (pages == null || pages.Count == 0)
            {
                if (MessageBox.Show(string.Format("Are you sure you would like to load all {0}s, this may take a while to complete", DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT).ModelName),
                    CMS.Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;
            }

            List<List<DDQueryParameter>> queries = new List<List<DDQueryParameter>>();
            if (pages != null && pages.Count > 0)
            {
                // Filters on the "displayname" attribute if the client model has one, otherwise on
                // the attribute holding the NAME role.
                IDataDrivenAttributeModel attr = EntityUtil.GetAttribute("displayname", DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT), false);
                if (attr == null)
                    attr = EntityUtil.GetAttribute(KnownEntityAttributeRoles.NAME, DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT), false);
                List<DDQueryParameter> query = new List<DDQueryParameter>();
                // Both choices follow the first page only. ["A","B"] gives name like 'A%' OR name
                // like 'B%', while ["!A","!B"] gives not like 'A%' AND not like 'B%'. A single
                // "!A" uses OR, which has no effect with one term.
                string conjunction = !(pages.Count <= 1 || !pages[0].StartsWith("!")) ? " AND " : " OR ";
                string comparator = !pages[0].StartsWith("!") ? " like " : " not like ";
                foreach (string page in pages)
                {
                    string value = page;
                    if (page.StartsWith("!")) 
                        value = page.Substring(1, page.Length - 1); 
                    query.Add(new DDQueryParameter(attr.Name, string.Format("{0}%", value), conjunction, comparator));
                }
                // Every page query is also restricted to clients that are not closed.
                query.Add(new DDQueryParameter( "closed", false, " AND ", " = " ));
                queries.Add(query);
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                innerTreeView.BeginUpdate();
                innerTreeView.Nodes.Clear();
                // If the session is not an IDataDrivenClientMgmtSessionExt, the cast throws and is
                // logged below, leaving the tree empty.
                List<IClientInfoDescriptor> results = pages == null || pages.Count == 0 ? CMS.Business.Client.ClientMgmtSessionSingleton.Session.GetActiveClientDescriptors() : new List<IClientInfoDescriptor>();
                if (pages != null && pages.Count > 0)
                    foreach (List<DDQueryParameter> query in queries)
                        results.AddRange(((IDataDrivenClientMgmtSessionExt)CMS.Business.Client.ClientMgmtSessionSingleton.Session).QueryClientDescriptors(query));
               
                foreach (IClientInfoDescriptor a in results)
                {
                    TreeNode node = new TreeNode(a.Name);
                    node.Tag = a;
                    node.ImageIndex = node.SelectedImageIndex = CMS.Ui.Images.CMSImageList.Instance.Client;
                    innerTreeView.Nodes.Add(node);
                }
            }
            catch(Exception ex) 
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                // Pairs with BeginUpdate so the tree repaints once after all nodes are added.
                innerTreeView.EndUpdate();
            }
        }

		/// <summary>
		/// Loads the full client by the descriptor's ID; if none is found, the properties list
		/// stays cleared.
		/// </summary>
		private void OnClientSelect(object sender, TreeViewEventArgs e)
		{
			propertiesListView.Items.Clear();
            IClientInfoDescriptor dummy = innerTreeView.SelectedNode.Tag as IClientInfoDescriptor;
            IClientInfo client = BusinessAdapter.Instance.Client.GetClientByID(dummy.ID);
			if (client == null)
				return;
			propertiesListView.DisplayProperties = client.DisplayProperties;
		}

		/// <summary>
		/// OK is enabled only while at least one client is checked and at least one user is
		/// selected.
		/// </summary>
		private void OnClientChecked(object sender, TreeViewEventArgs e)
		{
			okBtn.Enabled = SelectedClients.Count != 0 && userComboBox.SelectedUsers.Count != 0;
		}

		private void OnUserChanged(object sender, UserEventArgs e)
		{
			okBtn.Enabled = SelectedClients.Count != 0 && userComboBox.SelectedUsers.Count != 0;
		}

		private void okBtn_Click(object sender, System.EventArgs e)
		{
			// The client count is checked again here, besides the Enabled state that only check
			// and user changes refresh.
			if (SelectedClients.Count == 0)
			{
				MessageBox.Show("At least one Client must be selected from the list to continue.",
					string.Format("{0} - {1}", CMS.Business.Domain.DomainManager.Instance.Domain, Local.Instance.GetText(200085)), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void cancelBtn_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

        /// <summary>
        /// Only a right-click with a node selected opens the menu, yet its commands act on all
        /// top-level nodes.
        /// </summary>
        private void OnPopup(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;
            if (innerTreeView.SelectedNode == null)
                return;
            PopupMenu pm = new PopupMenu();
            pm.MenuCommands.AddRange(menuCommands);
            pm.TrackPopup(innerTreeView, innerTreeView.PointToScreen(e.Location));
        }

        #endregion
	}

    #region treeview right click options

    /// <summary>
    /// Checks each top-level node; each change raises the tree's AfterCheck, so the dialog's OK
    /// state is refreshed.
    /// </summary>
    public class SelectAllMenuCommand : CMSMenuCommand
    {
        private CMS.Ui.Forms.BaseTreeView innerTreeView = null;
        private static string TITLE = "Select All";
        public SelectAllMenuCommand(CMS.Ui.Forms.BaseTreeView innerTreeView)
        {
            this.innerTreeView = innerTreeView;
            Text = TITLE;
        }

        protected override void OnClick(System.EventArgs e)
        {
            base.OnClick(e);
            foreach (TreeNode node in innerTreeView.Nodes)
            {
                node.Checked = true;
            }
        }
    }

    /// <summary>
    /// Unchecks each top-level node; the AfterCheck events this raises leave OK disabled once none
    /// is checked.
    /// </summary>
    public class DeSelectAllMenuCommand : CMSMenuCommand
    {
        private CMS.Ui.Forms.BaseTreeView innerTreeView = null;
        private static string TITLE = "Deselect All";
        public DeSelectAllMenuCommand(CMS.Ui.Forms.BaseTreeView listView)
        {
            this.innerTreeView = listView;
            Text = TITLE;
        }

        protected override void OnClick(System.EventArgs e)
        {
            base.OnClick(e);
            foreach (TreeNode node in innerTreeView.Nodes)
            {
                node.Checked = false;
            }
        }
    }
    #endregion
}
