namespace LANBEREX.SmartClient.BusinessCore.Views.SafeCustodyListView
{
    partial class SafeCustodySearchBarView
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.unassignedCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.criteriaBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.clientLabel = new System.Windows.Forms.Label();
            this.matterLabel = new System.Windows.Forms.Label();
            this.exactPacketNumberCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.clientNameTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.matterNumberTextEdit = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPanel)).BeginInit();
            this.advancedPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.unassignedCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.criteriaBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.exactPacketNumberCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientNameTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterNumberTextEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // advancedPanel
            // 
            this.advancedPanel.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.advancedPanel.AppearanceCaption.Options.UseFont = true;
            this.advancedPanel.Controls.Add(this.matterNumberTextEdit);
            this.advancedPanel.Controls.Add(this.clientNameTextEdit);
            this.advancedPanel.Controls.Add(this.matterLabel);
            this.advancedPanel.Controls.Add(this.clientLabel);
            this.advancedPanel.Controls.Add(this.exactPacketNumberCheckEdit);
            this.advancedPanel.Controls.Add(this.unassignedCheckEdit);
            this.advancedPanel.Size = new System.Drawing.Size(632, 137);
            // 
            // unassignedCheckEdit
            // 
            this.unassignedCheckEdit.Location = new System.Drawing.Point(7, 49);
            this.unassignedCheckEdit.Name = "unassignedCheckEdit";
            this.unassignedCheckEdit.Properties.Caption = "Show Unassigned Custodies Only";
            this.unassignedCheckEdit.Size = new System.Drawing.Size(191, 19);
            this.unassignedCheckEdit.TabIndex = 0;
            this.unassignedCheckEdit.CheckedChanged += new System.EventHandler(this.unassignedCheckEdit_CheckedChanged);
            // 
            // clientLabel
            // 
            this.clientLabel.Location = new System.Drawing.Point(6, 74);
            this.clientLabel.Margin = new System.Windows.Forms.Padding(3);
            this.clientLabel.Name = "clientLabel";
            this.clientLabel.Size = new System.Drawing.Size(82, 19);
            this.clientLabel.TabIndex = 1;
            this.clientLabel.Text = "Client name:";
            this.clientLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // matterLabel
            // 
            this.matterLabel.Location = new System.Drawing.Point(6, 100);
            this.matterLabel.Margin = new System.Windows.Forms.Padding(3);
            this.matterLabel.Name = "matterLabel";
            this.matterLabel.Size = new System.Drawing.Size(82, 19);
            this.matterLabel.TabIndex = 3;
            this.matterLabel.Text = "Matter number:";
            this.matterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // exactPacketNumberCheckEdit
            // 
            this.exactPacketNumberCheckEdit.Location = new System.Drawing.Point(7, 24);
            this.exactPacketNumberCheckEdit.Name = "exactPacketNumberCheckEdit";
            this.exactPacketNumberCheckEdit.Properties.Caption = "Search Exact Packet Number Only";
            this.exactPacketNumberCheckEdit.Size = new System.Drawing.Size(191, 19);
            this.exactPacketNumberCheckEdit.TabIndex = 0;
            // 
            // clientNameTextEdit
            // 
            this.clientNameTextEdit.Location = new System.Drawing.Point(94, 74);
            this.clientNameTextEdit.Name = "clientNameTextEdit";
            this.clientNameTextEdit.Size = new System.Drawing.Size(180, 20);
            this.clientNameTextEdit.TabIndex = 5;
            // 
            // matterNumberTextEdit
            // 
            this.matterNumberTextEdit.Location = new System.Drawing.Point(94, 100);
            this.matterNumberTextEdit.Name = "matterNumberTextEdit";
            this.matterNumberTextEdit.Size = new System.Drawing.Size(180, 20);
            this.matterNumberTextEdit.TabIndex = 5;
            // 
            // SafeCustodySearchBarView
            // 
            this.AdvancedOptionsVisible = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "SafeCustodySearchBarView";
            this.Size = new System.Drawing.Size(638, 170);
            ((System.ComponentModel.ISupportInitialize)(this.advancedPanel)).EndInit();
            this.advancedPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.unassignedCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.criteriaBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.exactPacketNumberCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientNameTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterNumberTextEdit.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.CheckEdit unassignedCheckEdit;
        private System.Windows.Forms.BindingSource criteriaBindingSource;
        private System.Windows.Forms.Label clientLabel;
        private System.Windows.Forms.Label matterLabel;
        private DevExpress.XtraEditors.CheckEdit exactPacketNumberCheckEdit;
        private DevExpress.XtraEditors.TextEdit matterNumberTextEdit;
        private DevExpress.XtraEditors.TextEdit clientNameTextEdit;
    }
}
