/*
 * Dialog that lets the user pick one case from a client and case tree that loads on demand, for
 * the case activity report. The tree starts with a single RootTreeNode, and each SCMTreeNode loads
 * its children the first time it is expanded through BeforeExpand. OK is enabled only while a
 * CaseTreeNode is selected and closes the dialog with DialogResult.OK, after which the caller
 * reads SelectedCase.
 */
using System;
using System.Windows.Forms;
using CMS.Ui.Reports.CaseActivity.TreeView;

using CMS.Ui.Forms;
using CMS.Business.Case;

namespace CMS.Ui.Reports.CaseActivity
{
    /// <summary>
    /// Summary description for CaseReportSelectionForm.
    /// </summary>
    public class CaseReportSelectionForm : Form
    {
        private System.Windows.Forms.Panel fixBottomPanel;
        private System.Windows.Forms.Button acceptButton;
        private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Panel fixTopPanel;
		private System.Windows.Forms.Label titleLabel;
		private BaseTreeView innerTreeView;

		/// <summary>
		/// Returns the case of the selected node, which is meaningful once OK is pressed, since OK
		/// is only enabled while a CaseTreeNode is selected.
		/// </summary>
		public CaseInfo SelectedCase
		{
			get{ return (this.innerTreeView.SelectedNode as CaseTreeNode).Case; }
		}

		/// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public CaseReportSelectionForm(): base()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
		
			// Runs after the designer setup, so its window title and root node replace the
			// designer defaults.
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
        /// This method is required for Windows Form Designer support.
        /// Do not use the code editor to modify the contents
        /// of this method.
        /// </summary>
        private void InitializeComponent()
        {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CaseReportSelectionForm));
			this.fixBottomPanel = new System.Windows.Forms.Panel();
			this.acceptButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.fixTopPanel = new System.Windows.Forms.Panel();
			this.titleLabel = new System.Windows.Forms.Label();
			this.innerTreeView = new CMS.Ui.Forms.BaseTreeView();
			this.fixBottomPanel.SuspendLayout();
			this.fixTopPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// fixBottomPanel
			// 
			this.fixBottomPanel.Controls.Add(this.acceptButton);
			this.fixBottomPanel.Controls.Add(this.cancelButton);
			this.fixBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.fixBottomPanel.Location = new System.Drawing.Point(0, 366);
			this.fixBottomPanel.Name = "fixBottomPanel";
			this.fixBottomPanel.Size = new System.Drawing.Size(496, 48);
			this.fixBottomPanel.TabIndex = 1;
			// 
			// acceptButton
			// 
			this.acceptButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.acceptButton.Enabled = false;
			this.acceptButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.acceptButton.Location = new System.Drawing.Point(330, 8);
			this.acceptButton.Name = "acceptButton";
			this.acceptButton.Size = new System.Drawing.Size(75, 21);
			this.acceptButton.TabIndex = 1;
			this.acceptButton.Text = "&OK";
			this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cancelButton.Location = new System.Drawing.Point(413, 8);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 21);
			this.cancelButton.TabIndex = 0;
			this.cancelButton.Text = "&Cancel";
			// 
			// fixTopPanel
			// 
			this.fixTopPanel.BackColor = System.Drawing.SystemColors.Window;
			this.fixTopPanel.Controls.Add(this.titleLabel);
			this.fixTopPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.fixTopPanel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.fixTopPanel.Location = new System.Drawing.Point(0, 0);
			this.fixTopPanel.Name = "fixTopPanel";
			this.fixTopPanel.Size = new System.Drawing.Size(496, 64);
			this.fixTopPanel.TabIndex = 4;
			// 
			// titleLabel
			// 
			this.titleLabel.Location = new System.Drawing.Point(8, 8);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(424, 48);
			this.titleLabel.TabIndex = 0;
			this.titleLabel.Text = "This form will allow you to run a report on Case activity. Please use the Case na" +
				"vigator below to identify the Case you wish to run the report on at this time.";
			// 
			// innerTreeView
			// 
			this.innerTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.innerTreeView.FullRowSelect = true;
			this.innerTreeView.HideSelection = false;
			this.innerTreeView.Location = new System.Drawing.Point(0, 64);
			this.innerTreeView.Name = "innerTreeView";
			this.innerTreeView.Size = new System.Drawing.Size(496, 302);
			this.innerTreeView.Sorted = true;
			this.innerTreeView.TabIndex = 5;
			this.innerTreeView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.innerTreeView_BeforeExpand);
			this.innerTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.innerTreeView_AfterSelect);
			// 
			// CaseReportSelectionForm
			// 
			this.AcceptButton = this.acceptButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(496, 414);
			this.Controls.Add(this.innerTreeView);
			this.Controls.Add(this.fixTopPanel);
			this.Controls.Add(this.fixBottomPanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "CaseReportSelectionForm";
			this.Text = "CaseReportSelectionForm";
			this.fixBottomPanel.ResumeLayout(false);
			this.fixTopPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
		#region Custom Initialisation 

		/// <summary>
		/// Uses the domain name as the window title and adds the root node, which has a placeholder
		/// child so it can be expanded.
		/// </summary>
		private void CustomInitializeComponent()
		{
			this.Text = CMS.Business.Domain.DomainManager.Instance.Domain;

			this.innerTreeView.Sorted = true;
			this.innerTreeView.Nodes.Add(new RootTreeNode());
		}

		#endregion

		#region Inner TreeView Event Handling

		private void innerTreeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// Checked again on every selection, so OK follows whether a case, rather than a client
			// or the root, is chosen.
			this.acceptButton.Enabled = (this.innerTreeView.SelectedNode is CaseTreeNode);
		}

		/// <summary>
		/// Loads a node's children the first time it expands; the Loaded flag stops repeat loads,
		/// and nodes that are not SCMTreeNode are ignored.
		/// </summary>
		private void innerTreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			SCMTreeNode node = e.Node as SCMTreeNode;
			if (node == null) { return; }

			if (node.Loaded) { return; }

			Cursor.Current = Cursors.WaitCursor;

			node.Load();

			Cursor.Current = Cursors.Default;
		}

		#endregion

		#region Button Event Handling

		private void acceptButton_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			this.Close();
		}

		#endregion
    }
}
