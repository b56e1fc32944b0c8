/*
 * Shows found cases grouped under their clients in a sorted tree, and lets the user inspect, open
 * or print them. The Cases setter checks each case against the logged-on user's permission. For
 * each permitted case, GetClientNode finds or creates the client's top-level node, a case node is
 * added beneath it, and the case is recorded in _displayCases, which is the list Print reads.
 * Selecting a node fills the Name/Value list from the entity's summary attributes, and
 * double-click or Enter go through DisplayNodeObject to open a client view or the case's document
 * explorer. ShowCases has to be set before Cases, since the setter reads showCases while it builds
 * nodes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using Aspose.Pdf;

using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Shared;
using CMS.Ui.Archive.Beta;
using CMS.Ui.Client.View;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Images;
using CMS.Ui.Reporting;
using CMS.Ui.Util;

namespace CMS.Ui.Case.Forms
{
    public class FindCaseForm : Form
    {
        private Panel fixBottomPanel;
        private Button cancelButton;
        private Panel detailsPanel;
        private ListView propertiesListView;
        private ColumnHeader nameHeader;
        private ColumnHeader valueHeader;
        private Splitter splitter;
        private System.Windows.Forms.TreeView findTreeView;

        /// <summary>
        /// Cases actually placed in the tree, in the order they were added; Print reports exactly
        /// these, so cases dropped for permission or by ShowCases are left out of the PDF.
        /// </summary>
        List<ICaseInfoDescriptor> _displayCases = new List<ICaseInfoDescriptor>();

        /// <summary>
        /// Only the Cases setter reads this, so changing it afterwards does not alter nodes already
        /// built.
        /// </summary>
        public bool ShowCases
        {
            set
            {
                showCases = value;
            }
        }

        /// <summary>
        /// Appends to whatever the tree and _displayCases already hold rather than replacing it, so
        /// setting it twice shows both lists and a case passed twice appears twice.
        /// </summary>
        public List<ICaseInfoDescriptor> Cases
        {
            set
            {
                // A null or empty list returns before ExpandAll, leaving the tree as it was.
                if (value == null || value.Count == 0)
                {
                    return;
                }
                foreach (ICaseInfoDescriptor c in value)
                {
                    if (c == null)
                    {
                        continue;
                    }
                    if (!BusinessAdapter.Instance.Security.HasPermission(Authentication.Instance.LoggedOnUser.ID, c))
                    {
                        continue;
                    }
                    // GetClientNode runs before the showCases test, so with ShowCases false each
                    // permitted case still produces its client node but no case node, and nothing
                    // is added to _displayCases.
                    TreeNode clientNode = GetClientNode(c);
                    if (clientNode == null || !showCases)
                    {
                        continue;
                    }
                    TreeNode node = new TreeNode();
                    node.ImageIndex = node.SelectedImageIndex = CMSImageList.Instance.Case;
                    node.Tag = c;
                    node.Text = c.Name;
                    clientNode.Nodes.Add(node);

                    _displayCases.Add(c);
                }

                // Because the tree is Sorted, Nodes[0] is the alphabetically first root, and
                // EnsureVisible scrolls back to it after ExpandAll has opened every branch.
                findTreeView.ExpandAll();
                if(findTreeView.Nodes.Count != 0 )
                {
                    findTreeView.Nodes[0].EnsureVisible();
                }
            }
        }

        /// <summary>
        /// Searches only the top-level nodes, matching each node's client descriptor ID against the
        /// case's ClientId; when none matches it loads the descriptor and adds a new root node,
        /// which the caller then fills with case nodes.
        /// </summary>
        private TreeNode GetClientNode(ICaseInfoDescriptor caseDes)
        {
            //look for a node
            TreeNode clientNode = null;

            foreach (TreeNode n in findTreeView.Nodes)
            {
                IClientInfoDescriptor client = n.Tag as IClientInfoDescriptor;
                if (client == null)
                {
                    continue;
                }
                if (client.ID == caseDes.ClientId)
                {
                    clientNode = n;
                    break;
                }
            }
            
            if (clientNode == null)
            {
                clientNode = new TreeNode();
                clientNode.ImageIndex = clientNode.SelectedImageIndex = CMSImageList.Instance.Client;
                clientNode.Tag = BusinessAdapter.Instance.Client.GetClientDescriptor(caseDes.ClientId);
                // When the descriptor cannot be loaded the Tag stays null, so later searches never
                // match this node and each further case of that client gets its own Unknown node.
                if (clientNode.Tag != null)
                {
                    clientNode.Text = ((IClientInfoDescriptor)clientNode.Tag).Name;
                }else
                {
                    clientNode.Text = "Unknown";
                }
                findTreeView.Nodes.Add(clientNode);
            }
            return clientNode;
        }

        private System.ComponentModel.Container components = null;
        private bool showCases = true;
        private Button _btnPrint;

        public FindCaseForm()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it sets the image list on the tree and hooks
            // the print button, both of which the designer code creates.
            CustomInitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(FindCaseForm));
            this.fixBottomPanel = new System.Windows.Forms.Panel();
            this.cancelButton = new System.Windows.Forms.Button();
            this.detailsPanel = new System.Windows.Forms.Panel();
            this.findTreeView = new System.Windows.Forms.TreeView();
            this.splitter = new System.Windows.Forms.Splitter();
            this.propertiesListView = new System.Windows.Forms.ListView();
            this.nameHeader = new System.Windows.Forms.ColumnHeader();
            this.valueHeader = new System.Windows.Forms.ColumnHeader();
            this._btnPrint = new System.Windows.Forms.Button();
            this.fixBottomPanel.SuspendLayout();
            this.detailsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // fixBottomPanel
            // 
            this.fixBottomPanel.Controls.Add(this._btnPrint);
            this.fixBottomPanel.Controls.Add(this.cancelButton);
            this.fixBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.fixBottomPanel.Location = new System.Drawing.Point(0, 462);
            this.fixBottomPanel.Name = "fixBottomPanel";
            this.fixBottomPanel.Size = new System.Drawing.Size(760, 48);
            this.fixBottomPanel.TabIndex = 1;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cancelButton.Location = new System.Drawing.Point(677, 8);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 21);
            this.cancelButton.TabIndex = 0;
            this.cancelButton.Text = "&Close";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // detailsPanel
            // 
            this.detailsPanel.Controls.Add(this.findTreeView);
            this.detailsPanel.Controls.Add(this.splitter);
            this.detailsPanel.Controls.Add(this.propertiesListView);
            this.detailsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.detailsPanel.Location = new System.Drawing.Point(0, 0);
            this.detailsPanel.Name = "detailsPanel";
            this.detailsPanel.Size = new System.Drawing.Size(760, 462);
            this.detailsPanel.TabIndex = 2;
            // 
            // findTreeView
            // 
            this.findTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.findTreeView.Location = new System.Drawing.Point(0, 0);
            this.findTreeView.Name = "findTreeView";
            this.findTreeView.Size = new System.Drawing.Size(760, 362);
            this.findTreeView.Sorted = true;
            this.findTreeView.TabIndex = 2;
            this.findTreeView.DoubleClick += new System.EventHandler(this.findTreeView_DoubleClick);
            this.findTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.findTreeView_AfterSelect);
            this.findTreeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.findTreeView_KeyDown);
            // 
            // splitter
            // 
            this.splitter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter.Location = new System.Drawing.Point(0, 362);
            this.splitter.Name = "splitter";
            this.splitter.Size = new System.Drawing.Size(760, 3);
            this.splitter.TabIndex = 1;
            this.splitter.TabStop = false;
            // 
            // propertiesListView
            // 
            this.propertiesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameHeader,
            this.valueHeader});
            this.propertiesListView.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.propertiesListView.FullRowSelect = true;
            this.propertiesListView.GridLines = true;
            this.propertiesListView.Location = new System.Drawing.Point(0, 365);
            this.propertiesListView.MultiSelect = false;
            this.propertiesListView.Name = "propertiesListView";
            this.propertiesListView.Size = new System.Drawing.Size(760, 97);
            this.propertiesListView.TabIndex = 0;
            this.propertiesListView.UseCompatibleStateImageBehavior = false;
            this.propertiesListView.View = System.Windows.Forms.View.Details;
            // 
            // nameHeader
            // 
            this.nameHeader.Text = "Name";
            this.nameHeader.Width = 234;
            // 
            // valueHeader
            // 
            this.valueHeader.Text = "Value";
            this.valueHeader.Width = 522;
            // 
            // _btnPrint
            // 
            this._btnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._btnPrint.Location = new System.Drawing.Point(596, 7);
            this._btnPrint.Name = "_btnPrint";
            this._btnPrint.Size = new System.Drawing.Size(75, 23);
            this._btnPrint.TabIndex = 1;
            this._btnPrint.Text = "Print";
            this._btnPrint.UseVisualStyleBackColor = true;
            // 
            // FindCaseForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(760, 510);
            this.Controls.Add(this.detailsPanel);
            this.Controls.Add(this.fixBottomPanel);
            this.Icon = global::CMS.Ui.Forms.Properties.Resources.App;
            this.Name = "FindCaseForm";
            this.Text = "CaseFindForm";
            this.fixBottomPanel.ResumeLayout(false);
            this.detailsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private void CustomInitializeComponent()
        {
            findTreeView.ImageList = CMSImageList.Instance.Icons;
            _btnPrint.Click += OnPrintClick;
        }

        private void OnPrintClick(object sender, EventArgs e)
        {
            Print(_displayCases);
        }

        /// <summary>
        /// Only nodes tagged with an IDDInfoDescriptor refresh the list; selecting any other node
        /// leaves the previous rows visible.
        /// </summary>
        private void findTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            IDDInfoDescriptor descriptor = e.Node.Tag as IDDInfoDescriptor;
            if (descriptor == null)
            {
                return;
            }
            try
            {
                //show attributes
                Dictionary<string, string> summaryAttributes = EntityUtil.GetSummaryAttributes(descriptor.ModelId, descriptor.ID);
                // Cleared only after the attributes have been fetched, so if the lookup throws,
                // the exception is logged and the old rows remain.
                propertiesListView.Items.Clear();
                foreach (string k in summaryAttributes.Keys)
                {
                    propertiesListView.Items.Add(new ListViewItem(new string[] { k, summaryAttributes[k] }));
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        private void findTreeView_DoubleClick(object sender, EventArgs e)
        {
            DisplayNodeObject(findTreeView.SelectedNode);
        }

        /// <summary>
        /// Pressing Enter opens the selected node; other keys only navigate.
        /// </summary>
        private void findTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter)
            {
                return;
            }
            DisplayNodeObject(findTreeView.SelectedNode);
        }

        /// <summary>
        /// Double-click and Enter both end here. Client nodes reload the full client by ID and open
        /// it, case nodes open the document explorer for the case ID, and nodes with any other tag
        /// do nothing.
        /// </summary>
        private void DisplayNodeObject(TreeNode node)
        {
            if (node == null)
            {
                return;
            }

            if (node.Tag is IClientInfoDescriptor)
            {
                IClientInfoDescriptor client = node.Tag as IClientInfoDescriptor;
                if (client == null)
                {
                    return;
                }

                IClientInfo clientInfo = BusinessAdapter.Instance.Client.GetClientByID ( client.ID );
                if ( clientInfo == null ) {
                    return;
                }

                ClientUiView.OpenClient(clientInfo);
            }
            else if (node.Tag is ICaseInfoDescriptor)
            {
                ICaseInfoDescriptor caseDes = node.Tag as ICaseInfoDescriptor;
                if (caseDes == null)
                {
                    return;
                }
                // The wait cursor covers the time ShowInstance takes to bring up the explorer.
                Cursor.Current = Cursors.WaitCursor;
                DocumentExplorerForm.ShowInstance(caseDes.ID);
                Cursor.Current = Cursors.Default;
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // Closing through this button reports Cancel to a caller that used ShowDialog.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Collects the attributes of ddInfo whose model attribute map has the given key with a
        /// value equal to value, ignoring case. For example, value "Yes" matches a stored "yes".
        /// Attributes with no model or no model attribute map are skipped.
        /// </summary>
        protected ArrayList GetTaggedAttributes(IDataDrivenInfo ddInfo, string key, string value)
        {
            ArrayList attrs = new ArrayList();
            foreach ( IDataDrivenAttribute attribute in ddInfo.Attributes ) {
                if ( attribute == null || attribute.Model == null || attribute.Model.Attributes == null )
                {
                    continue;
                }
                if (attribute.Model.Attributes.ContainsKey(key) &&
                    string.Compare(value, attribute.Model.Attributes[key], true) == 0)
                {
                    attrs.Add(attribute);
                }
            }
            return attrs;
        }

        /// <summary>
        /// Builds a landscape PDF with a caption and criteria table followed by one row per case,
        /// then saves it to a temporary file and opens it. Any failure is logged, and the cursor is
        /// reset in finally.
        /// </summary>
        private void Print(List<ICaseInfoDescriptor> cases)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                Aspose.Pdf.Document doc = new Aspose.Pdf.Document();
                doc.PageInfo.IsLandscape = true;
                Page page = doc.Pages.Add();

                page.PageInfo.Margin.Left = AsposeReportingHelper.Instance.BorderMargin;
                page.PageInfo.Margin.Top = AsposeReportingHelper.Instance.BorderMargin;
                page.PageInfo.Margin.Bottom = AsposeReportingHelper.Instance.BorderMargin;
                page.PageInfo.Margin.Right = AsposeReportingHelper.Instance.BorderMargin;

                // Add page numbers
                TextStamp pageStamp = new TextStamp("page $p of $P", AsposeReportingHelper.Instance.CellText);
                pageStamp.TopMargin = 12;
                pageStamp.LeftMargin = 300;
                page.AddStamp(pageStamp);

                Table criteriaTable = new Table();
                // Two columns of 165 and 495 points. The first row holds the report caption and an
                // empty cell, followed by one row each for the current date and time and the
                // logged-on user.
                criteriaTable.ColumnWidths = "165 495";
                AsposeTableHelper.SetDefaultCellSettings(criteriaTable);
                page.Paragraphs.Add(criteriaTable);

                Row row = new Row();
                criteriaTable.Rows.Add(row);
                Cell cell = row.Cells.Add("Find " + DomainManager.Instance.CasePlural + " Report", AsposeReportingHelper.Instance.CaptionText);
                cell.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;

                cell = row.Cells.Add(string.Empty, AsposeReportingHelper.Instance.CaptionText);
                string[][] criteria = {
					new[] { "Date", $"{DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.DATE))} : {DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ShortTimePattern))}" },
					new [] { "User", Authentication.Instance.LoggedOnUser.FriendlyName }
				};

                foreach (string[] criteriaPair in criteria)
                {
                    var criteriaRow = new Row();
                    criteriaTable.Rows.Add(criteriaRow);
                    criteriaRow.Cells.Add(criteriaPair[0], AsposeReportingHelper.Instance.CellText);
                    criteriaRow.Cells.Add(criteriaPair[1], AsposeReportingHelper.Instance.CellText);
                }

                var table = new Table();
                page.Paragraphs.Add(table);
                table.Margin.Top = 5;
                AsposeTableHelper.SetDefaultCellSettings(table);
                foreach (ICaseInfoDescriptor branch in cases)
                {
                    Dictionary<string, string> summaryAttributes = EntityUtil.GetSummaryAttributes(branch.ModelId, branch.ID);

                    // The header row and column widths are created while handling the first case,
                    // so an empty list yields a PDF containing only the criteria table.
                    if (cases.IndexOf(branch) == 0)
                    {

                        Row tableHeader = table.Rows.Add();

                        var headerNames = new List<string>() { "Name", "Client", "Closed", "Reference", "Storage", "Date", "Instance", "Undertaking" };

                        foreach (string header in headerNames)
                        {
                            Cell headerCell = tableHeader.Cells.Add(header, AsposeReportingHelper.Instance.HeaderText);
                            headerCell.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;
                        }

                        int tCount = table.Rows[0].Cells.Count;
                        // Integer division: with eight headers, 100 / 8 gives 12 rather than 12.5.
                        // The loop below runs tCount + 1 times, so ColumnWidths becomes nine "12%"
                        // entries separated by spaces.
                        double dwidth = 100 / tCount;

                        string width = string.Format("{0}%", dwidth);
                        var cWidths = new StringBuilder();

                        for (int k = 0; k < tCount + 1; k++)
                        {
                            cWidths.Append(width);
                            if (k != tCount)
                            {
                                cWidths.Append(" ");
                            }
                        }
                        table.ColumnWidths = cWidths.ToString();
                    }

                    // The name cell is added before the lookups, so when the client descriptor or
                    // the case cannot be loaded, the row stays in the table with only its name.
                    Row tableRow = table.Rows.Add();
                    tableRow.Cells.Add(branch.Name, AsposeReportingHelper.Instance.CellText);
                    IClientInfoDescriptor clientDes = ClientMgmtSession.Session.GetClientDescriptor(branch.ClientId);
                    if (clientDes == null)
                    {
                        continue;
                    }
                    ICaseInfo caseInt = DDCaseMgmtSession.Session.GetCaseByCaseID(branch.ID);
                    if (caseInt == null)
                    {
                        continue;
                    }
                    tableRow.Cells.Add(clientDes.Name, AsposeReportingHelper.Instance.CellText);
                    tableRow.Cells.Add(clientDes.Closed ? "Yes" : "No", AsposeReportingHelper.Instance.CellText);

                    // These cells are added without the CellText style that the name, client and
                    // closed cells use.
                    tableRow.Cells.Add(clientDes.Reference);
                    tableRow.Cells.Add(caseInt.Storage);
                    // Dates not after DateTimeUtil.MIN_VALUE are treated as unset and print as an
                    // empty cell.
                    tableRow.Cells.Add(caseInt.CaseDate > DateTimeUtil.MIN_VALUE ? caseInt.CaseDate.ToShortDateString() : string.Empty);
                    tableRow.Cells.Add(caseInt.Instance);
                    tableRow.Cells.Add(caseInt.Undertaking.ToString());
                }

                // The PDF is written to a temporary document path and opened from there once
                // saved.
                string saveName = FileSystemLayer.GetTempDocumentName(".pdf");

                doc.Save(saveName);
                CMSLogger.Logger.Debug($"{MethodBase.GetCurrentMethod().ReflectedType.Name}.{MethodBase.GetCurrentMethod().Name} - Created temp file '{saveName}'");
                DocumentOpenHelper.OpenDocument(saveName);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

    }
}
