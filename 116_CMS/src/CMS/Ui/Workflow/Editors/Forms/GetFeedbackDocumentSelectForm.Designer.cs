using System.Windows.Forms;

using CMS.Ui.Forms;
using CMS.Ui.Util;

namespace CMS.Ui.Workflow.Editors.Forms
{
    partial class GetFeedbackDocumentSelectForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GetFeedbackDocumentSelectForm));
            this.southPanel = new System.Windows.Forms.Panel();
            this.acceptButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.fillPanel = new System.Windows.Forms.Panel();
            this.leftFillPanel = new System.Windows.Forms.Panel();
            this.explorerTreeView = new CMS.Ui.Forms.BaseTreeView();
            this.topPanel = new System.Windows.Forms.Panel();
            this.documentNameText = new CMS.Ui.Util.FileNameTextBox();
            this.documentNameLabel = new System.Windows.Forms.Label();
            this.southPanel.SuspendLayout();
            this.fillPanel.SuspendLayout();
            this.leftFillPanel.SuspendLayout();
            this.topPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // southPanel
            // 
            this.southPanel.Controls.Add(this.acceptButton);
            this.southPanel.Controls.Add(this.cancelButton);
            this.southPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.southPanel.Location = new System.Drawing.Point(0, 321);
            this.southPanel.Name = "southPanel";
            this.southPanel.Size = new System.Drawing.Size(615, 43);
            this.southPanel.TabIndex = 0;
            // 
            // acceptButton
            // 
            this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.acceptButton.Enabled = false;
            this.acceptButton.Location = new System.Drawing.Point(450, 8);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(75, 23);
            this.acceptButton.TabIndex = 0;
            this.acceptButton.Text = "OK";
            this.acceptButton.UseVisualStyleBackColor = true;
            this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.Location = new System.Drawing.Point(531, 8);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // fillPanel
            // 
            this.fillPanel.Controls.Add(this.leftFillPanel);
            this.fillPanel.Controls.Add(this.topPanel);
            this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillPanel.Location = new System.Drawing.Point(0, 0);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new System.Drawing.Size(615, 321);
            this.fillPanel.TabIndex = 1;
            // 
            // leftFillPanel
            // 
            this.leftFillPanel.Controls.Add(this.explorerTreeView);
            this.leftFillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.leftFillPanel.Location = new System.Drawing.Point(0, 39);
            this.leftFillPanel.Name = "leftFillPanel";
            this.leftFillPanel.Size = new System.Drawing.Size(615, 282);
            this.leftFillPanel.TabIndex = 1;
            // 
            // explorerTreeView
            // 
            this.explorerTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.explorerTreeView.ImageIndex = 0;
            this.explorerTreeView.Location = new System.Drawing.Point(0, 0);
            this.explorerTreeView.MultiSelect = false;
            this.explorerTreeView.Name = "explorerTreeView";
            this.explorerTreeView.SelectedImageIndex = 0;
            this.explorerTreeView.SelectedNodes = ((System.Collections.Generic.List<System.Windows.Forms.TreeNode>)(resources.GetObject("explorerTreeView.SelectedNodes")));
            this.explorerTreeView.Size = new System.Drawing.Size(615, 282);
            this.explorerTreeView.TabIndex = 1;
            this.explorerTreeView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.OnBeforeExpand);
            this.explorerTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnAfterFolderSelected);
            // 
            // topPanel
            // 
            this.topPanel.Controls.Add(this.documentNameText);
            this.topPanel.Controls.Add(this.documentNameLabel);
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(615, 39);
            this.topPanel.TabIndex = 0;
            // 
            // documentNameText
            // 
            this.documentNameText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.documentNameText.Location = new System.Drawing.Point(102, 11);
            this.documentNameText.Name = "documentNameText";
            this.documentNameText.Size = new System.Drawing.Size(504, 20);
            this.documentNameText.TabIndex = 1;
            this.documentNameText.TextChanged += new System.EventHandler(this.OnDocumentNameChanged);
            // 
            // documentNameLabel
            // 
            this.documentNameLabel.Location = new System.Drawing.Point(6, 9);
            this.documentNameLabel.Name = "documentNameLabel";
            this.documentNameLabel.Size = new System.Drawing.Size(90, 23);
            this.documentNameLabel.TabIndex = 0;
            this.documentNameLabel.Text = "Document Name";
            this.documentNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // GetFeedbackDocumentSelectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(615, 364);
            this.Controls.Add(this.fillPanel);
            this.Controls.Add(this.southPanel);
            this.Name = "GetFeedbackDocumentSelectForm";
            this.Text = "{0} - Feedback Document";
            this.southPanel.ResumeLayout(false);
            this.fillPanel.ResumeLayout(false);
            this.leftFillPanel.ResumeLayout(false);
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Panel southPanel;
        private Panel fillPanel;
        private Button acceptButton;
        private Button cancelButton;
        private Panel leftFillPanel;
        private Panel topPanel;
        private FileNameTextBox documentNameText;
        private Label documentNameLabel;
        private BaseTreeView explorerTreeView;
    }
}
