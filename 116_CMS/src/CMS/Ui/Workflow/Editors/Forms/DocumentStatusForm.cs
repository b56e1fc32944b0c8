/*
 * A fixed-size dialog listing the document statuses that the master document session reports. The
 * designer adds placeholder strings, which the constructor then replaces with
 * DocumentStatusAttribute items. The caller reads Value after an OK result.
 */
using System;
using System.Windows.Forms;

namespace CMS.Ui.Workflow.Editors.Forms
{
    using System.Collections.Generic;
    using CMS.Business.Doc;
    using CMS.Business.Domain;
    using CMS.Ui.Forms;
    using CMS.Ui.Workflow.Activities;

    public class DocumentStatusForm : CMSForm
    {
        private System.ComponentModel.IContainer components = null;
        private Panel fixBottomPanel;
        private Button acceptButton;
        private Button cancelButton;
        private ListBox statusListBox;

        public DocumentStatusForm()
            : base()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because it clears the designer's placeholder
            // strings and formats the designer title.
            CustomInitializeComponent();
        }
        private IDocumentMgmtSession ArchiveSession
        {
            get
            {
                return DocumentMgmtSessionSingleton.MasterSession;
            }
        }
        /// <summary>
        /// Each dictionary entry becomes a DocumentStatusAttribute from its ID and text, so every
        /// list item is of that type, as the Value getter and setter expect.
        /// </summary>
        private void CustomInitializeComponent()
        {
            this.Text = String.Format(this.Text, DomainManager.Instance.Domain);
            this.statusListBox.Items.Clear();

            Dictionary<int, string> statusDict = ArchiveSession.GetDocumentStatuses();
            foreach (int statusID in statusDict.Keys)
            {
                this.statusListBox.Items.Add(new DocumentStatusAttribute(statusID, statusDict[statusID]));
            }
        }

        public DocumentStatusAttribute Value
        {
            get
            {
                return statusListBox.SelectedItem as DocumentStatusAttribute;
            }

            set
            {
                if (value == null)
                {
                    return;
                }

                // Items are matched through DocumentStatusAttribute.Equals; if none match, the
                // current selection stays unchanged.
                foreach (DocumentStatusAttribute status in statusListBox.Items)
                {
                    if (status.Equals(value))
                    {
                        statusListBox.SelectedItem = status;
                        break;
                    }
                }
            }
        }

        private void acceptButton_Click(object sender, EventArgs e)
        {
            // Apply does not close the dialog without a selection. Cancel closes it directly
            // through the DialogResult set on cancelButton in the designer.
            if (this.statusListBox.SelectedItem == null)
            {
                MessageBox.Show("A value must be entered before attempting to continue.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentStatusForm));
            this.fixBottomPanel = new System.Windows.Forms.Panel();
            this.acceptButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.statusListBox = new System.Windows.Forms.ListBox();
            this.fixBottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // fixBottomPanel
            // 
            this.fixBottomPanel.Controls.Add(this.acceptButton);
            this.fixBottomPanel.Controls.Add(this.cancelButton);
            this.fixBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.fixBottomPanel.Location = new System.Drawing.Point(0, 141);
            this.fixBottomPanel.Name = "fixBottomPanel";
            this.fixBottomPanel.Size = new System.Drawing.Size(334, 43);
            this.fixBottomPanel.TabIndex = 3;
            // 
            // acceptButton
            // 
            this.acceptButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.acceptButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.acceptButton.Location = new System.Drawing.Point(166, 10);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(75, 21);
            this.acceptButton.TabIndex = 1;
            this.acceptButton.Text = "&Apply";
            this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cancelButton.Location = new System.Drawing.Point(247, 10);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 21);
            this.cancelButton.TabIndex = 0;
            this.cancelButton.Text = "&Cancel";
            // 
            // statusListBox
            // 
            this.statusListBox.FormattingEnabled = true;
            this.statusListBox.Items.AddRange(new object[] {
            "NA",
            "Draft",
            "Internally Reviewed",
            "Awaiting Customer Review",
            "Customer Reviewed"});
            this.statusListBox.Location = new System.Drawing.Point(12, 12);
            this.statusListBox.Name = "statusListBox";
            this.statusListBox.Size = new System.Drawing.Size(310, 121);
            this.statusListBox.TabIndex = 4;
            // 
            // DocumentStatusForm
            // 
            this.AcceptButton = this.acceptButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(334, 184);
            this.Controls.Add(this.statusListBox);
            this.Controls.Add(this.fixBottomPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "DocumentStatusForm";
            this.Text = "{0} - Document Status";
            this.fixBottomPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
