/*
 * A modal dialog where the user picks a client or case, and documents when the tree shows them, to
 * attach to a diary entry. The tree starts empty. The paging control's PageChanged event fills it,
 * either with every active client or with the open clients whose display name (or name-role
 * attribute) starts with one of the chosen page prefixes. Selecting a node shows its summary
 * attributes in the list below and sets the OK button, which in CasesOnly mode is enabled for case
 * nodes alone. OK or a double click closes with DialogResult.OK once a node is selected, and the
 * caller then reads InfoDescriptor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CMS.Security;
using CMS.Business.DataDriven;
using CMS.Business.Client;
using CMS.Ui.Util;
using CMS.Ui.Forms.Entity;
using CMS.Ui.Forms;
using CMS.Ui.Forms.Properties;
using CMS.Business.Domain;

namespace CMS.Ui.Diary.Beta.Forms
{
    /// <summary>
    /// The forms which bring up client and case which allows the user to select a client or
    /// case.
    /// </summary>
    public class DiaryAttachmentSelectionForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private GroupBox fillPanel = null;        
        private DiaryAttachmentTreeView clientTreeView;
        private PagedEntityControl pagedControl = null;
        private PropertiesListView propertiesListView;
        private ColumnHeader nameColumn;
        private ColumnHeader valueHeader;
        /// <summary>
        /// Passed to the tree's Add for every client loaded by a page change; when true, client
        /// nodes get no placeholder child, so they cannot be expanded to show cases.
        /// </summary>
        private bool clientsOnly = false;
        private bool casesOnly = false;
        private bool showDocuments = false;

        /// <summary>
        /// The getter returns the selected node's descriptor, or null when nothing is selected. The
        /// setter ignores null and otherwise asks the tree to select the matching client, case and
        /// document nodes, which can only find clients that a page change has already loaded.
        /// </summary>
        public IDDInfoDescriptor InfoDescriptor
        {
            get 
            {
                return clientTreeView.InfoDescriptor;
            }
            set        
            {
                if (value == null)
                {
                    return;
                }
                clientTreeView.InfoDescriptor = value;
            }
        }

        public bool ClientsOnly
        {
            get { return clientsOnly; }
            set { clientsOnly = value;}
        }

        public bool CasesOnly
        {
            get { return casesOnly; }
            // Setting this to true disables OK so an earlier non-case selection cannot be
            // accepted; OnAfterClientSelect re-enables it only for case nodes. Setting it to false
            // does not re-enable the button.
            set { casesOnly = value; if (value) { okButton.Enabled = false; } }
        }
        
        public Boolean ShowDocuments
        {
            get { return showDocuments; }
            set { showDocuments = value; }
        }

        public string AcceptButtonText
        {
            set { okButton.Text = value; }
        }

        #region Constructor and Destructor
        /// <summary>
        /// Order matters: InitializeComponent creates the controls that CustomInitializeComponent
        /// wires to handlers and InitializeText then renames.
        /// </summary>
        public DiaryAttachmentSelectionForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            CustomInitializeComponent();

            InitializeText();
        }
        #endregion

        #region IDisposable Implementation

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

        #region User Interface
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Initializes the component in the graphical form format.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DiaryAttachmentSelectionForm));
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.clientTreeView = new DiaryAttachmentTreeView();
            this.fillPanel = new GroupBox();
            this.pagedControl = new PagedEntityControl();
            this.propertiesListView = new PropertiesListView();
            this.nameColumn = new ColumnHeader();
            this.valueHeader = new ColumnHeader();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.okButton.Location = new System.Drawing.Point(402, 416);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 21);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "OK";
            this.okButton.Enabled = false;
            this.okButton.Click += new System.EventHandler(this.OnAcceptClicked);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cancelButton.Location = new System.Drawing.Point(485, 416);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 21);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.OnCancelClicked);
            //
            // pagedControl
            //
            this.pagedControl = new PagedEntityControl();
            this.pagedControl.GrowOrientation = GrowOrientation.Height;
            this.pagedControl.Dock = DockStyle.Left;
            this.pagedControl.Location = new System.Drawing.Point(3, 3);
            this.pagedControl.Padding = new Padding(3);
            this.pagedControl.Size = new System.Drawing.Size(PagedEntityControl.WIDTH, 40);
            this.pagedControl.PageChanged += new PagedEntityControl.PagedEventHandler(OnPageChanged);
            this.pagedControl.EnableAll = ClientMgmtSessionSingleton.Session.ActiveClientCount < Config.CMSConfigurationSettings.GetConfigInt("cms.disable.all.in.client.paging", 2500);
            // 
            // clientTreeView
            // 
            this.clientTreeView.Dock = DockStyle.Fill;
            this.clientTreeView.InfoDescriptor = null;
            this.clientTreeView.Name = "clientTreeView";
            this.clientTreeView.Sorted = true;
            this.clientTreeView.TabIndex = 2;
            //
            // fillPanel
            //            
            this.fillPanel.Dock = DockStyle.None;
            this.fillPanel.Text = string.Format("{0}s", DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT).ModelName);
            this.fillPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            this.fillPanel.Location = new System.Drawing.Point(8, 8);
            this.fillPanel.Size = new System.Drawing.Size(552, 304);
            this.fillPanel.Controls.Add(this.clientTreeView);
            this.fillPanel.Controls.Add(this.pagedControl);            
            // 
            // propertiesListView
            // 
            this.propertiesListView.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.propertiesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameColumn,
            this.valueHeader});
            this.propertiesListView.GridLines = true;
            this.propertiesListView.Location = new System.Drawing.Point(8, 312);
            this.propertiesListView.Name = "propertiesListView";
            this.propertiesListView.Size = new System.Drawing.Size(552, 96);
            this.propertiesListView.TabIndex = 3;
            this.propertiesListView.View = System.Windows.Forms.View.Details;
            // 
            // nameColumn
            // 
            this.nameColumn.Text = "Name";
            this.nameColumn.Width = 120;
            // 
            // valueHeader
            // 
            this.valueHeader.Text = "Value";
            this.valueHeader.Width = 428;
            // 
            // ClientSelectionForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(568, 454);
            this.Controls.Add(this.propertiesListView);
            this.Controls.Add(this.fillPanel);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Icon = CMS.Ui.Forms.Properties.Resources.App;
            this.Name = "DiaryAttachmentSelectionForm";
            this.Text = "CMS - Clients";
            this.ResumeLayout(false);

        }
        #endregion

        private void CustomInitializeComponent()
        {
            this.Text = string.Format("{0} - Diary Attachment", DomainManager.Instance.Domain);
            this.clientTreeView.AfterSelect += new TreeViewEventHandler(OnAfterClientSelect);
            this.clientTreeView.DoubleClick += new EventHandler(OnClientDoubleClicked);
            this.clientTreeView.Focus();            
        }

        /// <summary>
        /// Initializes the clients.
        /// </summary>
        public void InitializeData()
        {
        }

        /// <summary>
        /// A null or empty page list means load every active client, which first needs the user's
        /// confirmation; answering No returns before the tree is touched.
        /// </summary>
        private void OnPageChanged(object sender, List<string> pages)
        {
            if (pages == null || pages.Count == 0)
            {
                if (MessageBox.Show(string.Format("Are you sure you would like to load all {0}s, this may take a while to complete",
                                                  DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT).ModelName),
                                    DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
            }

            List<List<DDQueryParameter>> queryParams;

            queryParams = queryParams = new List<List<DDQueryParameter>>();
            if (pages != null && pages.Count > 0)
            {
                IDataDrivenAttributeModel attribute = EntityUtil.GetAttribute("displayname",
                    DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT), false);
                if (attribute == null)
                {
                    attribute = EntityUtil.GetAttribute(KnownEntityAttributeRoles.NAME, DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT), false);
                }

                List<DDQueryParameter> justCaseQueryParams = new List<DDQueryParameter>();
                // Both operators come from the first page alone. Example: pages ["!A","!B"] give
                // "not like" joined by AND, so names start with neither A nor B; pages ["A","B"]
                // give "like" joined by OR.
                string logicalOp = pages.Count > 1 && pages[0].StartsWith("!") ? " AND " : " OR ";
                string compOp = !pages[0].StartsWith("!") ? " like " : " not like ";
               
                foreach (string page in pages)
                {
                    string p = page;
                    if (page.StartsWith("!"))
                    {
                        // The leading "!" is stripped, so "!A" becomes the pattern "A%".
                        p = page.Substring(1, page.Length - 1);
                    }

                    justCaseQueryParams.Add(new DDQueryParameter(attribute.Name, p + "%", logicalOp, compOp));
                }

                // Only show open, client/cases that pass the above expression.
                justCaseQueryParams.Add(new DDQueryParameter("closed", false, " AND ", " = "));

                queryParams.Add(justCaseQueryParams);
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                clientTreeView.BeginUpdate();

                clientTreeView.Nodes.Clear();
                // The load-all path takes the session's active clients and skips querying; the
                // filtered path starts empty and collects the query results.
                List<IClientInfoDescriptor> clients = pages != null && pages.Count > 0 ? new List<IClientInfoDescriptor>() : ClientMgmtSessionSingleton.Session.GetActiveClientDescriptors();

                if (pages != null && pages.Count > 0)
                {

                    foreach (List<DDQueryParameter> queryParam in queryParams)
                    {
                        clients.AddRange(((ClientMgmtSessionSingleton.Session as IDataDrivenClientMgmtSessionExt).QueryClientDescriptors(queryParam)));
                    }

                }

                foreach (IClientInfoDescriptor client in clients)
                {
                    this.clientTreeView.Add(client, this.clientsOnly);
                }

            }
            catch (Exception ex)
            {
                // Errors are logged, not shown, and the tree keeps whatever clients were added
                // before the failure; the finally block restores the cursor and ends the update in
                // every case.
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                clientTreeView.EndUpdate();
            }
        }


        /// <summary>
        /// Initializes the text.
        /// </summary>
        private void InitializeText()
        {
            this.okButton.Name = "okButton";
            this.okButton.Text = "OK";
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Text = "Cancel";
            this.clientTreeView.Name = "clientTreeView";
            this.propertiesListView.Name = "propertiesListView";
            this.nameColumn.Text = "Name";
            this.valueHeader.Text = "Value";
            this.Name = "CallLogClientSelectorDialog";
        }

        /// <summary>
        /// Handles a double click on the tree and accepts the selected entry.
        /// </summary>
        /// <param name="sender">The tree view that was double clicked.</param>
        /// <param name="e">The arguments of the really relevant event.</param>
        private void OnClientDoubleClicked(object sender, EventArgs e)
        {
            IDDInfoDescriptor descriptor = this.clientTreeView.InfoDescriptor;
            if (descriptor == null)
            {
                return;
            }
            // In CasesOnly mode, double-clicking a client or document does nothing, which matches
            // the OK button's enabled state.
            if (!CasesOnly 
                || (CasesOnly
                    && descriptor is ICaseInfoDescriptor))
            {
                this.OnAcceptClicked(sender, e);
            }
        }

        /// <summary>
        /// Enables the accept button as appropriate and shows the summary
        /// properties of the selected entry.
        /// </summary>
        /// <param name="sender">The tree view whose node has been selected.</param> 
        /// <param name="e">The arguments of the really relevant event.</param>
        private void OnAfterClientSelect(object sender, TreeViewEventArgs e)
        {
            IDDInfoDescriptor descriptor = this.clientTreeView.InfoDescriptor;
            if (descriptor == null)
            {
                return;
            }

            if ((CasesOnly && descriptor is ICaseInfoDescriptor))
            {
                this.okButton.Enabled = true;
            }
            else if (CasesOnly && !(descriptor is ICaseInfoDescriptor))
            {
                this.okButton.Enabled = false;
            }
            else
            {
                this.okButton.Enabled = true;
            }

            // The summary attributes are looked up by the selected descriptor's model id and id,
            // whatever its type.
            this.propertiesListView.DisplayProperties = EntityUtil.GetSummaryAttributes(descriptor.ModelId, descriptor.ID);
        }

        private void OnAcceptClicked(object sender, EventArgs e)
        {
            // This guards both the OK button and the double-click path against accepting with
            // nothing selected.
            if (this.clientTreeView.InfoDescriptor == null)
            {
                MessageBox.Show("An Attachment must be selected before attempting to continue.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void OnCancelClicked(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

    }
}
