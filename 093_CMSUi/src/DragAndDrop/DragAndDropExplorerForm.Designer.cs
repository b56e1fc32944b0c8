namespace CMS.Ui.DragAndDrop
{
    partial class DragAndDropExplorerForm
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
            SavePreferences(P_DRAGDROP_EXPLORER_FORM);
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnFinish = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlListView = new System.Windows.Forms.Panel();
            this.cmsTitleControl1 = new CMS.Ui.Controls.Dialog.CMSTitleControl();
            this.importAsLinkCheckBox = new CMS.Ui.Preference.CMSPreferenceCheckBox();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.importAsLinkCheckBox);
            this.pnlButtons.Controls.Add(this.btnFinish);
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point(0, 211);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(530, 53);
            this.pnlButtons.TabIndex = 1;
            // 
            // btnFinish
            // 
            this.btnFinish.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFinish.Location = new System.Drawing.Point(362, 17);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new System.Drawing.Size(75, 23);
            this.btnFinish.TabIndex = 1;
            this.btnFinish.Text = "Finish";
            this.btnFinish.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(443, 17);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // pnlListView
            // 
            this.pnlListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlListView.Location = new System.Drawing.Point(0, 64);
            this.pnlListView.Name = "pnlListView";
            this.pnlListView.Size = new System.Drawing.Size(530, 147);
            this.pnlListView.TabIndex = 2;
            // 
            // cmsTitleControl1
            // 
            this.cmsTitleControl1.BackColor = System.Drawing.SystemColors.Window;
            this.cmsTitleControl1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cmsTitleControl1.Description = "DescriptionLabel";
            this.cmsTitleControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.cmsTitleControl1.Location = new System.Drawing.Point(0, 0);
            this.cmsTitleControl1.Margin = new System.Windows.Forms.Padding(0);
            this.cmsTitleControl1.Name = "cmsTitleControl1";
            this.cmsTitleControl1.Size = new System.Drawing.Size(530, 64);
            this.cmsTitleControl1.TabIndex = 0;
            this.cmsTitleControl1.Title = "TitleLabel";
            // 
            // importAsLinkCheckBox
            // 
            this.importAsLinkCheckBox.Location = new System.Drawing.Point(12, 17);
            this.importAsLinkCheckBox.Name = "importAsLinkCheckBox";
            this.importAsLinkCheckBox.Size = new System.Drawing.Size(344, 36);
            this.importAsLinkCheckBox.TabIndex = 2;
            this.importAsLinkCheckBox.Text = "Link to {0}";
            // 
            // DragAndDropExplorerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(530, 264);
            this.Controls.Add(this.pnlListView);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.cmsTitleControl1);
            this.Icon = CMS.Ui.Forms.Properties.Resources.App;
            this.Name = "DragAndDropExplorerForm";
            this.Text = "DragAndDropExplorerForm";
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private CMS.Ui.Controls.Dialog.CMSTitleControl cmsTitleControl1;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Button btnFinish;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel pnlListView;
        private CMS.Ui.Preference.CMSPreferenceCheckBox importAsLinkCheckBox;
    }
}
