namespace CMS.Ui.VelraFens
{
    partial class VelraFensSelectionForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.fixBottomPanel = new System.Windows.Forms.Panel();
            this.acceptButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.fillPanel = new System.Windows.Forms.Panel();
            this.docsPanel = new System.Windows.Forms.Panel();
            this.topPanel = new System.Windows.Forms.Panel();
            this.searchLabel = new System.Windows.Forms.Label();
            this.searchTextBox = new System.Windows.Forms.TextBox();
            this.libraryComboBox = new CMS.Ui.Preference.CMSPreferenceComboBox();
            this.libraryLabel = new System.Windows.Forms.Label();
            this.fixBottomPanel.SuspendLayout();
            this.fillPanel.SuspendLayout();
            this.topPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // fixBottomPanel
            // 
            this.fixBottomPanel.Controls.Add(this.acceptButton);
            this.fixBottomPanel.Controls.Add(this.cancelButton);
            this.fixBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.fixBottomPanel.Location = new System.Drawing.Point(0, 394);
            this.fixBottomPanel.Name = "fixBottomPanel";
            this.fixBottomPanel.Size = new System.Drawing.Size(664, 48);
            this.fixBottomPanel.TabIndex = 1;
            // 
            // acceptButton
            // 
            this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.acceptButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.acceptButton.Location = new System.Drawing.Point(498, 8);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(75, 21);
            this.acceptButton.TabIndex = 1;
            this.acceptButton.Text = "&Continue";
            this.acceptButton.Click += new System.EventHandler(this.OnAcceptClicked);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cancelButton.Location = new System.Drawing.Point(581, 8);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 21);
            this.cancelButton.TabIndex = 0;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.Click += new System.EventHandler(this.OnCancelClicked);
            // 
            // fillPanel
            // 
            this.fillPanel.Controls.Add(this.docsPanel);
            this.fillPanel.Controls.Add(this.topPanel);
            this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillPanel.Location = new System.Drawing.Point(0, 0);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new System.Drawing.Size(664, 394);
            this.fillPanel.TabIndex = 2;
            // 
            // docsPanel
            // 
            this.docsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.docsPanel.Location = new System.Drawing.Point(0, 39);
            this.docsPanel.Name = "docsPanel";
            this.docsPanel.Size = new System.Drawing.Size(664, 355);
            this.docsPanel.TabIndex = 1;
            // 
            // topPanel
            // 
            this.topPanel.Controls.Add(this.searchLabel);
            this.topPanel.Controls.Add(this.searchTextBox);
            this.topPanel.Controls.Add(this.libraryComboBox);
            this.topPanel.Controls.Add(this.libraryLabel);
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(664, 39);
            this.topPanel.TabIndex = 0;
            // 
            // searchLabel
            // 
            this.searchLabel.Location = new System.Drawing.Point(346, 9);
            this.searchLabel.Name = "searchLabel";
            this.searchLabel.Size = new System.Drawing.Size(47, 23);
            this.searchLabel.TabIndex = 0;
            this.searchLabel.Text = "Search:";
            this.searchLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // searchTextBox
            // 
            this.searchTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.searchTextBox.Location = new System.Drawing.Point(399, 9);
            this.searchTextBox.Name = "searchTextBox";
            this.searchTextBox.Size = new System.Drawing.Size(253, 20);
            this.searchTextBox.TabIndex = 1;
            // 
            // libraryComboBox
            // 
            this.libraryComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.libraryComboBox.EnableMouseWheelScroll = true;
            this.libraryComboBox.Location = new System.Drawing.Point(65, 9);
            this.libraryComboBox.Name = "libraryComboBox";
            this.libraryComboBox.Preferences = null;
            this.libraryComboBox.Size = new System.Drawing.Size(275, 21);
            this.libraryComboBox.Sorted = true;
            this.libraryComboBox.TabIndex = 1;
            // 
            // libraryLabel
            // 
            this.libraryLabel.Location = new System.Drawing.Point(12, 9);
            this.libraryLabel.Name = "libraryLabel";
            this.libraryLabel.Size = new System.Drawing.Size(47, 23);
            this.libraryLabel.TabIndex = 0;
            this.libraryLabel.Text = "Library:";
            this.libraryLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // VelraFensSelectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(664, 442);
            this.Controls.Add(this.fillPanel);
            this.Controls.Add(this.fixBottomPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Name = "VelraFensSelectionForm";
            this.Text = "{0} - VelraFens";
            this.fixBottomPanel.ResumeLayout(false);
            this.fillPanel.ResumeLayout(false);
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel fixBottomPanel;
        private System.Windows.Forms.Button acceptButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Panel fillPanel;
        private System.Windows.Forms.Panel docsPanel;
        private System.Windows.Forms.Panel topPanel;
        private CMS.Ui.Preference.CMSPreferenceComboBox libraryComboBox;
        private System.Windows.Forms.Label searchLabel;
        private System.Windows.Forms.TextBox searchTextBox;
        private System.Windows.Forms.Label libraryLabel;
    }
}
