namespace CMS.Ui.Workflow.Forms
{
    partial class WorkflowStartForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel fixBottomPanel;
        private System.Windows.Forms.Button acceptButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.SplitContainer workflowPanel;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Panel workflowDesignerPanel;
        private System.Windows.Forms.GroupBox previewPanel;
        private System.Windows.Forms.Button startAtButton;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.fixBottomPanel = new System.Windows.Forms.Panel();
            this.startAtButton = new System.Windows.Forms.Button();
            this.acceptButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.workflowPanel = new System.Windows.Forms.SplitContainer();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.workflowDesignerPanel = new System.Windows.Forms.Panel();
            this.previewPanel = new System.Windows.Forms.GroupBox();
            this.fixBottomPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.workflowPanel)).BeginInit();
            this.workflowPanel.SuspendLayout();
            this.workflowDesignerPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // fixBottomPanel
            // 
            this.fixBottomPanel.Controls.Add(this.startAtButton);
            this.fixBottomPanel.Controls.Add(this.acceptButton);
            this.fixBottomPanel.Controls.Add(this.cancelButton);
            this.fixBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.fixBottomPanel.Location = new System.Drawing.Point(0, 400);
            this.fixBottomPanel.Name = "fixBottomPanel";
            this.fixBottomPanel.Size = new System.Drawing.Size(636, 48);
            this.fixBottomPanel.TabIndex = 2;
            // 
            // startAtButton
            // 
            this.startAtButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.startAtButton.Enabled = false;
            this.startAtButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.startAtButton.Location = new System.Drawing.Point(387, 6);
            this.startAtButton.Name = "startAtButton";
            this.startAtButton.Size = new System.Drawing.Size(75, 21);
            this.startAtButton.TabIndex = 2;
            this.startAtButton.Text = "&Start At";
            this.startAtButton.Click += new System.EventHandler(this.OnStartAtClicked);
            // 
            // acceptButton
            // 
            this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.acceptButton.Enabled = false;
            this.acceptButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.acceptButton.Location = new System.Drawing.Point(468, 6);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(75, 21);
            this.acceptButton.TabIndex = 1;
            this.acceptButton.Text = "&Start";
            this.acceptButton.Click += new System.EventHandler(this.OnStartClick);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cancelButton.Location = new System.Drawing.Point(549, 6);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 21);
            this.cancelButton.TabIndex = 0;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.Click += new System.EventHandler(this.OnCancelClick);
            // 
            // workflowPanel
            // 
            this.workflowPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.workflowPanel.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.workflowPanel.IsSplitterFixed = true;
            this.workflowPanel.Location = new System.Drawing.Point(0, 0);
            this.workflowPanel.Name = "workflowPanel";
            this.workflowPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.workflowPanel.Size = new System.Drawing.Size(230, 400);
            this.workflowPanel.SplitterDistance = 34;
            this.workflowPanel.TabIndex = 4;
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(230, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 400);
            this.splitter1.TabIndex = 5;
            this.splitter1.TabStop = false;
            // 
            // workflowDesignerPanel
            // 
            this.workflowDesignerPanel.Controls.Add(this.previewPanel);
            this.workflowDesignerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.workflowDesignerPanel.Location = new System.Drawing.Point(233, 0);
            this.workflowDesignerPanel.Name = "workflowDesignerPanel";
            this.workflowDesignerPanel.Size = new System.Drawing.Size(403, 400);
            this.workflowDesignerPanel.TabIndex = 6;
            // 
            // previewPanel
            // 
            this.previewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.previewPanel.Location = new System.Drawing.Point(0, 0);
            this.previewPanel.Name = "previewPanel";
            this.previewPanel.Size = new System.Drawing.Size(403, 400);
            this.previewPanel.TabIndex = 0;
            this.previewPanel.TabStop = false;
            this.previewPanel.Text = "Preview";
            // 
            // WorkflowStartForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(636, 448);
            this.Controls.Add(this.workflowDesignerPanel);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.workflowPanel);
            this.Controls.Add(this.fixBottomPanel);
            this.Name = "WorkflowStartForm";
            this.Text = "{0} - Start {1} - '{2}'";
            this.fixBottomPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.workflowPanel)).EndInit();
            this.workflowPanel.ResumeLayout(false);
            this.workflowDesignerPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
