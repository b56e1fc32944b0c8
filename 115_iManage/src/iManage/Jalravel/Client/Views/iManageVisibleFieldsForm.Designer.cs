namespace iManage.Jalravel.Client.Views
{
    partial class iManageVisibleFieldsForm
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
            this.mainPanel = new System.Windows.Forms.Panel();
            this.closeButton = new System.Windows.Forms.Button();
            this.saveButton = new System.Windows.Forms.Button();
            this.fieldsGridView = new System.Windows.Forms.DataGridView();
            this.fieldNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.visibleColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.mainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fieldsGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            this.mainPanel.Controls.Add(this.closeButton);
            this.mainPanel.Controls.Add(this.saveButton);
            this.mainPanel.Controls.Add(this.fieldsGridView);
            this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanel.Location = new System.Drawing.Point(0, 0);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new System.Drawing.Size(608, 426);
            this.mainPanel.TabIndex = 0;
            // 
            // closeButton
            // 
            this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.closeButton.Location = new System.Drawing.Point(440, 392);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.TabIndex = 5;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // saveButton
            // 
            this.saveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.saveButton.Enabled = false;
            this.saveButton.Location = new System.Drawing.Point(521, 392);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(75, 23);
            this.saveButton.TabIndex = 4;
            this.saveButton.Text = "Save";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // fieldsGridView
            // 
            this.fieldsGridView.AllowUserToAddRows = false;
            this.fieldsGridView.AllowUserToDeleteRows = false;
            this.fieldsGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fieldsGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.fieldsGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.fieldNameColumn,
            this.visibleColumn});
            this.fieldsGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.fieldsGridView.Location = new System.Drawing.Point(3, 35);
            this.fieldsGridView.MultiSelect = false;
            this.fieldsGridView.Name = "modelGridView";
            this.fieldsGridView.RowHeadersVisible = false;
            this.fieldsGridView.Size = new System.Drawing.Size(602, 351);
            this.fieldsGridView.TabIndex = 0;
            this.fieldsGridView.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.modelGridView_CellMouseClick);
            this.fieldsGridView.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.modelGridView_CellMouseDoubleClick);
            // 
            // fieldNameColumn
            // 
            this.fieldNameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.fieldNameColumn.HeaderText = "Name";
            this.fieldNameColumn.Name = "modelColumn";
            this.fieldNameColumn.ReadOnly = true;
            this.fieldNameColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // visibleColumn
            // 
            this.visibleColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.visibleColumn.FillWeight = 25F;
            this.visibleColumn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.visibleColumn.HeaderText = "Visible";
            this.visibleColumn.Name = "obsoleteColumn";
            this.visibleColumn.ReadOnly = true;
            this.visibleColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // iManageVisibleFieldsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(608, 426);
            this.Controls.Add(this.mainPanel);
            this.Name = "RemoveFormForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RemoveFormForm_FormClosing);
            this.mainPanel.ResumeLayout(false);
            this.mainPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fieldsGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Panel mainPanel;
        private System.Windows.Forms.DataGridView fieldsGridView;
        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.DataGridViewTextBoxColumn fieldNameColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn visibleColumn;
        private System.Windows.Forms.Button closeButton;
    }
}
