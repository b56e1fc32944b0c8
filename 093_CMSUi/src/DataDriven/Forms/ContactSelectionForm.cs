/*
 * Shows a contact tree above a property list so the user can pick one contact, then returns it
 * through Contact or EntityContact once the dialog closes with OK. Selecting a node refreshes the
 * property list from the session and enables OK only when a contact node is selected. When
 * AllowAdd is set, a right-click builds a one-item popup whose nested command creates a contact or
 * a category and adds the new node to the tree. When EnableEntities is set, every contact node
 * added through AddNode is recorded under its outermost contact in dependencyChain and may get a
 * placeholder child. The tree stays empty until InitializeData is called.
 */
namespace CMS.Ui.DataDriven.Forms
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using CMS.Business.DataDriven;
    using CMS.Business.DataDriven.Persistence;
    using CMS.Business.Domain;
    using CMS.Business.Util;
    using CMS.Ui.Controls.Contact.TreeNodes;
    using CMS.Ui.Controls.Contact.Viewers;
    using CMS.Ui.Forms;
    using CMS.Ui.Images;
    using CMS.Ui.MenuCommands;
    using CMS.Ui.Util;

    #region ContactSelectionForm

    /// <summary>
    /// Contact Selection Form
    /// </summary>
    public class ContactSelectionForm : System.Windows.Forms.Form
    {
        #region Event Handlers and Delegates

        #region CreateContactMenuCommand

        /// <summary>
        /// Menu command for the create contact
        /// </summary>
        public class CreateContactMenuCommand : CMSMenuCommand
        {
            #region Attributes
            /// <summary>
            /// Supplies the menu text and is the category the new contact is created in.
            /// </summary>
            protected CMS.Business.Contact.IContactCategoryInfo category = null;
            private ContactTreeView treeView = null;
            #endregion

            #region Constructors

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="treeView">Contact Tree View</param>
            /// <param name="category">Contact Category</param>
            public CreateContactMenuCommand(ContactTreeView treeView, CMS.Business.Contact.IContactCategoryInfo category)
            {
                this.category = category;
                this.treeView = treeView;
                this.ImageIndex = CMSImageList.Instance.CreateContact;
                // For a category whose ReplacementPrefix is "Client", the menu reads "Add
                // Client...".
                this.Text = string.Format("Add {0}...", this.category.ReplacementPrefix);
            }

            #endregion

            #region Event Handlers

            /// <summary>
            /// Executes when the command is clicked. 
            /// </summary>
            /// <param name="e">Event Args</param>
            protected override void OnClick(EventArgs e)
            {
                try
                {
                    FolderTreeNode folder = this.treeView.SelectedNode as FolderTreeNode;
                    // Null when a category node rather than a folder node is selected, so the
                    // contact is created without a folder.
                    CMS.Business.Contact.IContactFolderInfo folderInfo = 
                        (this.treeView.SelectedNode is FolderTreeNode) ? (this.treeView.SelectedNode as FolderTreeNode).Folder : null;

                    IDataDrivenInfo contact = CMS.Ui.Diary.Contact.ContactUiController.PerformCreate(this.category, folderInfo);

                    // With no contact returned there is nothing to add, and the tree is left as it
                    // was.
                    if (contact == null) return;

                    ContactTreeNode node = new ContactTreeNode(new DataDrivenEntityInfoDescriptor(contact), this.treeView);
                    // Goes through AddNode instead of Nodes.Add so that NodeAdded fires and
                    // OnNodeAdded can apply the entity handling. The node lands under whichever
                    // category or folder was right-clicked.
                    this.treeView.AddNode(this.treeView.SelectedNode.Nodes, node);
                    // Selecting the new node raises AfterSelect, which fills the property list and
                    // enables OK for it.
                    this.treeView.SelectedNode = node;
                }
                catch(Exception ex)
                {
                    // The failure is logged and reported here rather than rethrown, because
                    // nothing above a menu click would handle it.
                    CMSLogger.Logger.Error("Failed to create a contact.", ex);
                    MessageBox.Show("Failed to create the contact at this time.", DomainManager.Instance.Domain + " - Create Contact", 
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                };
            }
            #endregion // Event Handlers

        }
        #endregion CreateContactMenuCommand

        #region CreateCategoryMenuCommand

        /// <summary>
        /// Menu command for the create category
        /// </summary>
        public class CreateCategoryMenuCommand : CMSMenuCommand
        {
            #region Attributes

            private ContactTreeView treeView = null;
            #endregion

            #region Constructors

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="treeView">Contact Tree View</param>
            public CreateCategoryMenuCommand(ContactTreeView treeView)
            {
                this.Text = "Create Category...";
                this.treeView = treeView;
                this.ImageIndex = CMSImageList.Instance.CreateContact;
            }

            #endregion

            #region Event Handlers

            /// <summary>
            /// Executes when the command is clicked. 
            /// </summary>
            /// <param name="e">Event Args</param>
            protected override void OnClick(EventArgs e)
            {
                CMS.Ui.Controls.Contact.ContactCategoryWizard wizard = new CMS.Ui.Controls.Contact.ContactCategoryWizard();
                wizard.StartPosition = FormStartPosition.CenterParent;
                // Any result other than Cancel adds the wizard's category to the tree.
                if (wizard.ShowDialog() == DialogResult.Cancel)
                    return;

                // Nodes[0] is the root node that LoadContactCategories always adds first, so the
                // new category sits beside the existing ones. Plain Nodes.Add raises no NodeAdded,
                // which OnNodeAdded ignores for non-contact nodes anyway.
                this.treeView.Nodes[0].Nodes.Add(new CMS.Ui.Controls.Contact.TreeNodes.CategoryTreeNode(wizard.Category, this.treeView)); 
            }
            #endregion // Event Handlers
        }

        #endregion CreateCategoryMenuCommand

        #endregion //Event Handlers and Delegates

        #region Attributes

        private System.Windows.Forms.Panel fillPanel;
        private System.Windows.Forms.Panel bottomPanel;
		private System.Windows.Forms.Button okBtn;
		private System.Windows.Forms.Button cancelBtn;

		private ContactTreeView contactTreeView = null;
        private CMS.Ui.Forms.PropertiesListView propertiesListView = null;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Read by OnNodeAdded; when false, added nodes get no chain entry and no placeholder.
		/// </summary>
		private bool enableEntities = false;
		/// <summary>
		/// Keyed by the ID of the outermost contact node above each added contact; entries are
		/// created empty in OnNodeAdded.
		/// </summary>
		private Dictionary<int,List<int>> dependencyChain = new Dictionary<int,List<int>>();

		#endregion // Attributes

		#region Constructor and Destructor

		/// <summary>
        /// Contact Selection Form
        /// </summary>
		public ContactSelectionForm()
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();

            // My custom initializer components
            this.CustomInitializeComponent();
		}

        /// <summary>
        /// Expands the selected categories.
        /// </summary>
        /// <param name="category">selected categories</param>
        public void ExpandCategories(List<string> category)
        {
            // Names are matched case-insensitively against the direct children of the root node
            // only.
            this.contactTreeView.ExpandCategories(category);
        }

		/// <summary>
		/// // Clean up any resources being used.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit Dispose, not from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContactSelectionForm));
            this.fillPanel = new System.Windows.Forms.Panel();
            this.bottomPanel = new System.Windows.Forms.Panel();
			this.okBtn = new System.Windows.Forms.Button();
			this.cancelBtn = new System.Windows.Forms.Button();
            this.bottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // fillPanel
            // 
            this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillPanel.Location = new System.Drawing.Point(0, 0);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new System.Drawing.Size(416, 459);
            this.fillPanel.TabIndex = 5;
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.okBtn);
            this.bottomPanel.Controls.Add(this.cancelBtn);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.Location = new System.Drawing.Point(0, 459);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(416, 41);
            this.bottomPanel.TabIndex = 6;
            // 
            // okBtn
            // 
            this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okBtn.Location = new System.Drawing.Point(255, 6);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(75, 23);
            this.okBtn.TabIndex = 5;
            this.okBtn.Text = "&OK";
            this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
            // 
            // cancelBtn
            // 
            this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelBtn.Location = new System.Drawing.Point(336, 6);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(75, 23);
            this.cancelBtn.TabIndex = 6;
            this.cancelBtn.Text = "&Cancel";
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // ContactSelectionForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(416, 500);
            this.Controls.Add(this.fillPanel);
            this.Controls.Add(this.bottomPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ContactSelectionForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "{0} - Select Contact";
            this.bottomPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion // Windows Form

		#region Implementation

        /// <summary>
        /// Initialize the components.
        /// </summary>
        private void CustomInitializeComponent()
        {
            this.propertiesListView = new PropertiesListView();
            this.propertiesListView.Sorting = SortOrder.Ascending;
            this.propertiesListView.Dock = DockStyle.Bottom;
            this.propertiesListView.Size = new System.Drawing.Size(100, 150);

            this.contactTreeView = new ContactTreeView();
            this.contactTreeView.Dock = DockStyle.Fill;

            this.contactTreeView.Sorted = true;

            this.fillPanel.Controls.Add(this.contactTreeView);
            this.fillPanel.Controls.Add(this.propertiesListView);

            this.propertiesListView.Initialise();

			// This is required - sets the tree to the top of the above panel
			this.contactTreeView.BringToFront();
	
			// Event Handlers
			this.contactTreeView.DoubleClick += new EventHandler(OnContactDoubleClick);
			this.contactTreeView.AfterSelect += new TreeViewEventHandler(OnAfterContactSelected);
            this.contactTreeView.NodeAdded += new TreeViewEventHandler(OnNodeAdded);

            // Initialise local variables and attributes on the form
            this.Text = String.Format(this.Text, DomainManager.Instance.Domain);
            this.okBtn.Enabled = false;

            // You want default behviour going Keyboard accelerators on the form.
            this.AcceptButton = this.okBtn;
            this.CancelButton = this.cancelBtn;
        }

        #endregion

        #region Public Implementation
        /// <summary>
        /// Re-read from the session by model ID and ID on every get; null when the selection is not
        /// a contact node.
        /// </summary>
        public CMS.Business.DataDriven.IDataDrivenInfo Contact
        {
            get { return this.contactTreeView.SelectedContact; }
        }

		/// <summary>
		/// Flag to tell the view to build a dependency chain of the contact entities.
		/// </summary>
		/// <value>When true, added contact nodes are tracked and expanded with their parties</value>
		public bool EnableEntities 
		{ 
			get { return this.enableEntities; } 
			set { this.enableEntities = value; }
		}

        /// <summary>
        /// True if you want a right click menu with the ability to add contacts or categories
        /// depending upon which node you right click on.
        /// </summary>
        public bool AllowAdd
        {
            get
            {
                return this.allowAdd;
            }
            set
            {
                this.allowAdd = value;
                // The popup handler is attached only when the flag turns true.
                if (this.allowAdd)
                {
                    this.contactTreeView.MouseUp += OnPopup;
                }
            }
        }
        #endregion

        #region Private Attributes
        private bool allowAdd = false;
        #endregion

        #region Public Methods
		/// <summary>
		/// A null filter loads every contact category.
		/// </summary>
		public void InitializeData() 
		{
			this.InitializeData(null); 
		}

		public void InitializeData(System.Collections.Generic.List<string> categories) 
		{
			this.contactTreeView.InitializeData(categories); 
		}


        /// <summary>
        /// On Pop up right click menu
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Args</param>
        public void OnPopup(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The menu is built from SelectedNode, which BaseTreeView has already moved to the
            // node under the cursor, so right-clicking applies to the node clicked.
            if (e.Button != MouseButtons.Right) return;

            // The command depends on the type of the node that was right-clicked.
            CMSMenuCommand command = null;
            if (this.contactTreeView.SelectedNode is CategoryTreeNode)
            {
                command = new CreateContactMenuCommand(this.contactTreeView, (this.contactTreeView.SelectedNode as CategoryTreeNode).ContactCategory);
            }
            else if (this.contactTreeView.SelectedNode is FolderTreeNode)
            {
                // A folder node offers creation in the category that owns the folder, and the
                // command passes the folder along.
                command = new CreateContactMenuCommand(this.contactTreeView, (this.contactTreeView.SelectedNode as FolderTreeNode).Category);
            }
            else if (this.contactTreeView.SelectedNode is ContactRootTreeNode)
            {
                // The root node offers a new category instead of a new contact.
                command = new CreateCategoryMenuCommand(this.contactTreeView);
            }

            // Other nodes, such as contact nodes, get no menu.
            if (command == null)
            {
                return;
            }

            PopupMenu menu = new PopupMenu();
            menu.MenuCommands.Add(command);
            // e.X and e.Y are relative to the tree, so they are converted to screen coordinates
            // for the popup.
            menu.TrackPopup(this.contactTreeView, this.contactTreeView.PointToScreen(new System.Drawing.Point(e.X, e.Y)));
        }

		/// <summary>
		/// Attach the contact onto the chain.
		/// </summary>
		/// <param name="sender">Event Sender</param>
		/// <param name="e">Event Args</param>
		private void OnNodeAdded(object sender, TreeViewEventArgs e)
		{
			// Returning early also leaves the cursor untouched, because the try block is never
			// entered.
			if (!this.enableEntities) return;

			if (e.Node is ContactTreeNode)
			{
			    try
                {
				    Cursor.Current = Cursors.WaitCursor;
				    ContactTreeNode node = e.Node as ContactTreeNode;
				    // Get the root node.
				    ContactTreeNode root = node;
				    // Walks up while the parent is still a contact node and stops at the category
				    // or folder above. For a party P under contact C under a category, root ends
				    // as C.
				    ContactTreeNode temp = node.Parent as ContactTreeNode;
				    while (temp != null)
				    {
					    root = temp;
					    temp = temp.Parent as ContactTreeNode;
				    }

				    // A second party under the same contact finds the entry already there and
				    // reuses it.
				    if (!this.dependencyChain.ContainsKey(root.Contact.ID))
				    {
					    this.dependencyChain[root.Contact.ID] = new List<int>();
				    }

				    IDataDrivenEntityDescriptorAttribute partyCount = node.Contact.GetAttribute("partycount");
				    // A missing, empty or "0" partycount adds no placeholder, while "3" adds one.
				    // A non-numeric value throws in Convert.ToInt32 and is swallowed by the catch
				    // below.
				    if (partyCount == null || string.IsNullOrEmpty(partyCount.Value) || Convert.ToInt32(partyCount.Value) == 0)
				    {
					    return;
				    }

                    // An empty placeholder child makes the node expandable so its parties can load
                    // on expand. It passes through AddNode and raises NodeAdded again, but it is
                    // not a ContactTreeNode, so that call does nothing.
                    this.contactTreeView.AddNode(node.Nodes, new TreeNode());
			    }
                catch (Exception) { }
                finally
                {
                    // Runs on the early return as well, so the wait cursor never sticks.
                    Cursor.Current = Cursors.Default;
                }
			}
		}

        /// <summary>
        /// Displays the party once selected
        /// </summary>
        /// <param name="sender">Event sender</param>
		/// <param name="e">Event arguement</param>
        private void OnAfterContactSelected(object sender, TreeViewEventArgs e)
        {
            // Set before the null check so that moving to a category or folder disables OK again.
            this.okBtn.Enabled = (this.contactTreeView.SelectedContact != null);
            if (this.contactTreeView.SelectedContact == null) return;

            this.propertiesListView.Items.Clear();   
            // Descriptors are fetched from the session for the selected contact's model and ID.
            // Each one becomes a row with its name and its value as a sub-item.
            List<IDataDrivenEntityDescriptorAttribute> attributes = 
                    EntityUtil.Instance.Session.GetDescriptors(this.contactTreeView.SelectedContact.ModelId, this.contactTreeView.SelectedContact.ID);
            foreach (IDataDrivenEntityDescriptorAttribute attribute in attributes)
            {
                this.propertiesListView.Items.Add(attribute.Name).SubItems.Add(attribute.Value);
            }
        }

        /// <summary>
        /// Once double clicked execute the selected option
        /// </summary>
        /// <param name="sender">Event Sender</param>
		/// <param name="e">Event Arguement</param>
        private void OnContactDoubleClick(object sender, EventArgs e)
		{
			// Double-clicking a category or folder only does the tree's normal expand or collapse.
			if (this.contactTreeView.SelectedContact == null) return;
			
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
		#endregion // Public Methods

        #region Private Event Handler Methods

		/// <summary>
		/// Handles the ok button click event.
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event arguement</param>
		private void okBtn_Click(object sender, System.EventArgs e)
		{
			// Check to see if the user has selected the entities.
			if (this.contactTreeView.SelectedContact == null)
			{
				// The dialog stays open, so the user can still choose a contact.
				MessageBox.Show("A contact must be selected to continue.", DomainManager.Instance.Domain + " - Select Contact", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				this.DialogResult = DialogResult.OK;
				this.Close();				
			}
		}

		/// <summary>
		/// Handles the cancel button click event.
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event arguement</param>
		private void cancelBtn_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult before Close lets the caller tell cancel from OK.
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
        #endregion

        #region Properties
        /// <summary>
        /// The selected entities from the tree.
        /// </summary>
        public CMS.Business.DataDriven.IDataDrivenInfo EntityContact
        {
            get
            {
                // Get the selected contact contact.
                ContactTreeNode node = this.contactTreeView.SelectedNode as ContactTreeNode;
                // root starts as the selected node and ends as the outermost contact above it.
                // When the selected node is itself top-level, root and node are the same.
                ContactTreeNode root = node;
                ContactTreeNode temp = node.Parent as ContactTreeNode;
                while (temp != null)
                {
                    root = temp;
                    temp = temp.Parent as ContactTreeNode;
                }

                // The top-level contact is reloaded from the session, because it may have been
                // removed since the tree was filled.
                IDataDrivenInfo rootContact = EntityUtil.Instance.Session.FindByPrimaryKey(root.Contact.ModelId, root.Contact.ID);
                if (rootContact == null)
                {
                    MessageBox.Show(string.Format("The contact {0} no longer exists.", root.Text), 
                                   DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // The user has already been told, so the caller only sees null.
                    return null;
                }

                // Selecting the contact itself returns it without parties. Selecting a party under
                // it returns the contact with just that party, found by the party node's ID.
                return (root == node) ? ContactEntitySqlTypeFactory.ContactWithoutParties(rootContact) 
                                      : ContactEntitySqlTypeFactory.ContactWithSelectedParty(rootContact, node.Contact.ID);
            }
        }
        #endregion
	}
    #endregion // ContactSelectionForm
}
