namespace CMS.Ui.Forms.Document
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using CMS.Business;
    using CMS.Business.DataDriven;
    using CMS.Business.Doc;
    using CMS.Ui.Shared;
    using CMS.Business.Search;
    using CMS.Ui.Controller;
    using CMS.Business.Util;
    using CMS.Ui.Preference;

    /// <summary>
    /// Custom user control that wraps a folder list control with additional navigation and commands.
    /// </summary>
    public partial class DocumentExplorer : UserControl, IPreference
    {
        #region property channels

        /// <summary>
        /// Gets or sets the form.
        /// </summary>
        /// <value>The form.</value>
        public ContainerControl Form
        {
            get { return (ContainerControl)this.dockManager.Form; }
            set { this.dockManager.Form = value; }
        }
        #endregion

        /// <summary>
        /// Gets or sets the cms info type to view contents of.
        /// </summary>
        [Browsable(false)]
        public virtual IDDInfoDescriptor InfoDes
        {
            get { return this.infoDes; }
            set
            {
                // Null is ignored, so once set the descriptor can never be cleared through this
                // setter.
                if (value == null)
                    return;

                // Reassigning the same record id is a no-op, which avoids reloading the tree and
                // resetting the caption and search scope.
                if (this.infoDes != null && value.ID == this.infoDes.ID)
                    return;

                // The tree, caption, control text and search box are updated together so the
                // explorer always views and searches one record.
                this.infoDes = this.treeList.InfoDes = value;
                this.Text = this.caption.Text = this.InfoDes.Name;
                this.searchTextBox.SearchInfo = this.InfoDes;
            }
        }

        #region Controls

        /// <summary>
        /// Search related controls
        /// </summary>
        private SearchTextBox searchTextBox = null;

        #endregion

        /// <summary>
        /// The info description
        /// </summary>
        private IDDInfoDescriptor infoDes = null;

        /// <summary>
        /// The wrapped folder listing control
        /// </summary>
        private DocumentExplorerTreeList treeList = null;

        /// <summary>
        /// Contains the explorer caption text
        /// </summary>
        private Label caption = null;

        /// <summary>
        /// The search controller
        /// </summary>
        private ISearchViewController searchController = null;

        /// <summary>
        /// The dock manager
        /// </summary>
        private DevExpress.XtraBars.Docking.DockManager dockManager = null;

        /// <summary>
        /// Kept so InitializeComponent can assign it to the dock manager, which is created inside
        /// that method.
        /// </summary>
        private ContainerControl form = null;
        #region constructors
      
        /// <summary>
        /// Method used to create a new instance of DocumentExplorer
        /// </summary>
        /// <param name="form">The form.</param>
        public DocumentExplorer(ContainerControl form)
        {
            this.form = form;
            // The form has to be stored before InitializeComponent runs, because the dock manager
            // binds to it there.
            this.InitializeComponent();
        }

        #endregion

        #region methods

        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.dockManager = new DevExpress.XtraBars.Docking.DockManager();
            this.dockManager.Form = this.form;

            //
            // folderList
            //
            this.treeList = new DocumentExplorerTreeList();
            this.treeList.Dock = DockStyle.Fill;

            //
            // Search DockPanel
            //
            DevExpress.XtraBars.Docking.DockPanel searchDockPanel = new DevExpress.XtraBars.Docking.DockPanel();
            DevExpress.XtraBars.Docking.ControlContainer dockPanel_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            
            searchDockPanel.Controls.Add(dockPanel_Container);
            searchDockPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            searchDockPanel.ID = System.Guid.NewGuid();
            searchDockPanel.Location = new System.Drawing.Point(212, 0);
            searchDockPanel.Name = "Search";
            searchDockPanel.OriginalSize = new System.Drawing.Size(124, 200);
            searchDockPanel.Size = new System.Drawing.Size(124, 274);
            searchDockPanel.Text = "Search";
            
            dockPanel_Container.Location = new System.Drawing.Point(3, 29);
            dockPanel_Container.Dock = DockStyle.Fill;
            dockPanel_Container.Name = "searchContainer";
            dockPanel_Container.Size = new System.Drawing.Size(118, 242);
            dockPanel_Container.TabIndex = 0;

            //
            // caption
            //
            this.caption = new Label();
            this.caption.Location = new System.Drawing.Point(4,4);
            this.caption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.caption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.caption.Text = String.Empty;
            this.caption.Font = new System.Drawing.Font(this.caption.Font.FontFamily, 10);
            this.caption.ForeColor = System.Drawing.Color.DarkGreen;
            this.caption.AutoEllipsis = true;
            this.caption.Visible = CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.use.explorer.caption", true);

            //
            // Include search controls
            //
            this.searchTextBox = new SearchTextBox();
            this.searchTextBox.Search += new EventHandler(this.OnSearch);
            this.searchTextBox.Width = searchDockPanel.Width / 3 - 4;
            
            this.searchTextBox.ClearSearch += OnSearchClear;
            this.searchTextBox.Location = new System.Drawing.Point(2, 2);
            this.searchTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            searchDockPanel.ControlContainer.Controls.Add(this.searchTextBox);
            this.searchTextBox.ShowDefaultSearchOn = false;

            this.dockManager.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] { searchDockPanel });

            //
            // DocumentExplorer
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeList);
            this.Controls.Add(searchDockPanel);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Forces the explorer to search its contents for changes.
        /// </summary>
        public void LoadExplorer()
        {
            this.treeList.LoadExplorer();
        }

        /// <summary>
        /// Locates and highlights the specified document in the explorer.
        /// </summary>
        /// <param name="documentInfo">The document information to locate.</param>
        public void LocateDocument(IDocumentInfo documentInfo)
        {
            this.treeList.LocateDocument(documentInfo);
        }

        /// <summary>
        /// Locates a folder in the document explorer
        /// </summary>
        /// <param name="folderDes">The folder description</param>
        public void LocateFolder(IFolderInfoDescriptor folderDes)
        {
            this.treeList.LocateFolder(folderDes);
        }



        /// <summary>
        /// Method called when search button is clicked
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>
        private void OnSearch(object sender, EventArgs e)
        {
            try
            {
                SearchType sType = new SearchType(DefaultInfoTypes.Instance.DocumentType);
                // Searches closed clients or cases as archived; every other descriptor searches
                // live documents.
                sType.Archived = (this.infoDes is IClientInfoDescriptor && (this.infoDes as IClientInfoDescriptor).Closed)
                    || (this.infoDes is ICaseInfoDescriptor && (this.infoDes as ICaseInfoDescriptor).Closed) ? true : false;

                // setting the search text
                searchController.PerformSearch(GetSearchText(), new List<SearchType>() { sType }, new List<string>(0), false);
            }
            catch (Exception ex)
            {
                // Search failures are logged and swallowed, so the user sees no error and no
                // results.
                CMSLogger.Logger.Error(ex);
            }
        }


        /// <summary>
        /// Method called when search clear is clicked
        /// </summary>
        /// <param name="sender">Sender Object</param>
        /// <param name="e">Event Arguments</param>
        private void OnSearchClear(object sender, EventArgs e)
        {
            try
            {
                // The controller may never have been assigned, so clearing is skipped when it is
                // null.
                if (this.searchController != null)
                    this.searchController.ClearSearch();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }


        /// <summary>
        /// The method used to get the search string
        /// </summary>
        /// <returns>Search string</returns>
        private string GetSearchText()
        {
            SearchTextParser parser = new SearchTextParser();
            // The record filter is ANDed with the bracketed user text, so an OR in the box cannot
            // widen the search beyond this record, e.g. INFOID 42 with "a OR b" gives the 42
            // filter AND (a OR b).
            parser.Add("INFOID", this.InfoDes.ID.ToString());   
   
            parser.PadddedAnd();
            parser.OpenBracket();
            parser.Add(this.searchTextBox.Text);
            parser.CloseBracket();

            return parser.Text;
        }

        /// <summary>
        /// Save the preferences
        /// </summary>
        /// <param name="instance">The preference instance name</param>
        /// <returns>Returns true if the preferences was saved successfully, else false</returns>
        public bool SavePreferences(string instance)
        {
            return this.treeList.SavePreferences(instance);
        }

        /// <summary>
        /// Load the preferences for Document Explorer
        /// </summary>
        /// <param name="instance">The preference instance name</param>
        /// <returns>Returns true if the loading is success, else false</returns>
        public bool LoadPreferences(string instance)
        {
            return this.treeList.LoadPreferences(instance);
        }

        /// <summary>
        /// Gets or sets the preferences to/from the instance
        /// </summary>
        public Dictionary<string, object> Preferences
        {
            // Preferences are stored through SavePreferences and LoadPreferences on the tree; this
            // property always returns a new empty dictionary and drops anything assigned to it.
            get { return new Dictionary<string, object>(); }
            set { return; }
        }
        #endregion
    }
}
