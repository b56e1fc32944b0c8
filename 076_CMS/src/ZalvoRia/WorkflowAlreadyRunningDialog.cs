/*
 * Modal prompt telling the user that a reference already has a named workflow running, and asking
 * whether to keep it running or stop it. After it closes, the caller reads Result for the choice
 * and remeberResult for whether to apply it to the remaining workflows.
 */
using System;
using System.Windows.Forms;
using CMS.Ui.Forms;
using CMS.Business.Domain;

namespace ZalvoRia
{
    public class WorkflowAlreadyRunningDialog : CMSForm
	{
		#region Designer Variables

		private System.Windows.Forms.Panel fixBottomPanel;
		private System.Windows.Forms.Button ContinueButton;
		private System.Windows.Forms.Button StopButton;
		private System.Windows.Forms.Label messageText;
		private System.Windows.Forms.CheckBox RememberActionCheckBox;

		#endregion
        public string Reference = string.Empty;
        public string Workflow = string.Empty;
        public WorkflowAlreadyRunningDialougeResult Result;
        public bool remeberResult;
        public WorkflowAlreadyRunningDialog(string reference, string workflow)
		{
            this.Reference = reference;
            this.Workflow = workflow;
			InitializeComponent();
		}

        #region Override Methods

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.Text = DomainManager.Instance.Domain + " - Workflow";
			// Skip is set on every load, so closing the window without pressing a button reports
			// Skip.
			Result = WorkflowAlreadyRunningDialougeResult.Skip;
            messageText.Text = Reference + " already has workflow " + Workflow + " runnning. Would you like to stop it?";
		}

        #endregion
        #region private methods

        #region Events

        private void ContinueButton_Click(object sender, EventArgs e)
		{
			Result = WorkflowAlreadyRunningDialougeResult.Continue;
			// Both buttons close with DialogResult.OK, so only Result tells Continue from Stop.
			DialogResult = DialogResult.OK;
			Close();
		}

		private void StopButton_Click(object sender, EventArgs e)
		{
			Result = WorkflowAlreadyRunningDialougeResult.Stop;
			DialogResult = DialogResult.OK;
			Close();
		}

		private void applyToAllCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// Follows every change of the check box, so the field holds its final state when the
			// dialog closes, and stays false if it is never ticked.
			remeberResult = RememberActionCheckBox.Checked;
		}

        #endregion
        #region Designer generated code

        private System.ComponentModel.IContainer components = null;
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

		private void InitializeComponent()
		{
			this.fixBottomPanel = new System.Windows.Forms.Panel();
			this.ContinueButton = new System.Windows.Forms.Button();
			this.StopButton = new System.Windows.Forms.Button();
			this.messageText = new System.Windows.Forms.Label();
			this.RememberActionCheckBox = new System.Windows.Forms.CheckBox();
			this.fixBottomPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// fixBottomPanel
			//
			this.fixBottomPanel.Controls.Add(this.RememberActionCheckBox);
			this.fixBottomPanel.Controls.Add(this.ContinueButton);
			this.fixBottomPanel.Controls.Add(this.StopButton);
			this.fixBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.fixBottomPanel.Location = new System.Drawing.Point(0, 143);
			this.fixBottomPanel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.fixBottomPanel.Name = "fixBottomPanel";
			this.fixBottomPanel.Size = new System.Drawing.Size(656, 74);
			this.fixBottomPanel.TabIndex = 2;
			// 
			// ContinueButton
			//
			this.ContinueButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ContinueButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ContinueButton.Location = new System.Drawing.Point(353, 12);
			this.ContinueButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.ContinueButton.Name = "ContinueButton";
			this.ContinueButton.Size = new System.Drawing.Size(146, 32);
			this.ContinueButton.TabIndex = 1;
			this.ContinueButton.Text = "Continue Running";
			this.ContinueButton.Click += new System.EventHandler(this.ContinueButton_Click);
			// 
			// StopButton
			//
			this.StopButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.StopButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.StopButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.StopButton.Location = new System.Drawing.Point(507, 12);
			this.StopButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.StopButton.Name = "StopButton";
			this.StopButton.Size = new System.Drawing.Size(136, 32);
			this.StopButton.TabIndex = 0;
			this.StopButton.Text = "Stop Running";
			this.StopButton.Click += new System.EventHandler(this.StopButton_Click);
			// 
			// messageText
			//
			this.messageText.Location = new System.Drawing.Point(9, 30);
			this.messageText.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.messageText.Name = "messageText";
			this.messageText.Size = new System.Drawing.Size(634, 81);
			this.messageText.TabIndex = 4;
			this.messageText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// RememberActionCheckBox
			//
			this.RememberActionCheckBox.AutoSize = true;
			this.RememberActionCheckBox.Location = new System.Drawing.Point(13, 17);
			this.RememberActionCheckBox.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.RememberActionCheckBox.Name = "applyToAllCheckBox";
			this.RememberActionCheckBox.Size = new System.Drawing.Size(267, 24);
			this.RememberActionCheckBox.TabIndex = 4;
			this.RememberActionCheckBox.Text = "Do this for remaining Workflows?";
			this.RememberActionCheckBox.UseVisualStyleBackColor = true;
			this.RememberActionCheckBox.CheckedChanged += new System.EventHandler(this.applyToAllCheckBox_CheckedChanged);
			// 
			// WorkflowAlreadyRunningDialog
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(656, 217);
			this.Controls.Add(this.messageText);
			this.Controls.Add(this.fixBottomPanel);
			this.Name = "WorkflowAlreadyRunningDialog";
			this.Text = "Workflow";
			this.fixBottomPanel.ResumeLayout(false);
			this.fixBottomPanel.PerformLayout();
			this.ResumeLayout(false);

		}

        #endregion
        #endregion
    }
}
