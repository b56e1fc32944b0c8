namespace CMSDashboardUiLibrary
{
    partial class HyperlinksDashboardWidgetControl
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.addButton = new System.Windows.Forms.Button();
            this.clearHyperlinksButton = new System.Windows.Forms.Button();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.hyperlinkBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.hyperlinksGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.descriptionGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.hyperlinkGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemHyperLinkEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
            this.saveButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hyperlinkBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hyperlinksGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemHyperLinkEdit1)).BeginInit();
            this.SuspendLayout();
            // 
            // addButton
            // 
            this.addButton.Location = new System.Drawing.Point(14, 262);
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(81, 23);
            this.addButton.TabIndex = 0;
            this.addButton.Text = "Add Hyperlink";
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new System.EventHandler(this.AddButton_Click);
            // 
            // clearHyperlinksButton
            // 
            this.clearHyperlinksButton.Location = new System.Drawing.Point(592, 262);
            this.clearHyperlinksButton.Name = "clearHyperlinksButton";
            this.clearHyperlinksButton.Size = new System.Drawing.Size(82, 23);
            this.clearHyperlinksButton.TabIndex = 1;
            this.clearHyperlinksButton.Text = "Clear";
            this.clearHyperlinksButton.UseVisualStyleBackColor = true;
            this.clearHyperlinksButton.Click += new System.EventHandler(this.ClearReportsButton_Click);
            // 
            // gridControl1
            // 
            this.gridControl1.DataSource = this.hyperlinkBindingSource;
            this.gridControl1.Location = new System.Drawing.Point(14, 9);
            this.gridControl1.MainView = this.hyperlinksGridView;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemHyperLinkEdit1,
            this.repositoryItemTextEdit1});
            this.gridControl1.Size = new System.Drawing.Size(659, 244);
            this.gridControl1.TabIndex = 2;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.hyperlinksGridView});
            // 
            // hyperlinkBindingSource
            // 
            this.hyperlinkBindingSource.DataSource = typeof(Hyperlink);
            // 
            // hyperlinksGridView
            // 
            this.hyperlinksGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.descriptionGridColumn,
            this.hyperlinkGridColumn});
            this.hyperlinksGridView.GridControl = this.gridControl1;
            this.hyperlinksGridView.Name = "hyperlinksGridView";
            this.hyperlinksGridView.OptionsView.ShowGroupPanel = false;
            // 
            // descriptionGridColumn
            // 
            this.descriptionGridColumn.Caption = "Description";
            this.descriptionGridColumn.ColumnEdit = this.repositoryItemTextEdit1;
            this.descriptionGridColumn.FieldName = "Description";
            this.descriptionGridColumn.MinWidth = 25;
            this.descriptionGridColumn.Name = "descriptionGridColumn";
            this.descriptionGridColumn.Visible = true;
            this.descriptionGridColumn.VisibleIndex = 0;
            this.descriptionGridColumn.Width = 94;
            // 
            // repositoryItemTextEdit1
            // 
            this.repositoryItemTextEdit1.AutoHeight = false;
            this.repositoryItemTextEdit1.MaxLength = 100;
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // hyperlinkGridColumn
            // 
            this.hyperlinkGridColumn.Caption = "Hyperlink";
            this.hyperlinkGridColumn.ColumnEdit = this.repositoryItemHyperLinkEdit1;
            this.hyperlinkGridColumn.FieldName = "Link";
            this.hyperlinkGridColumn.MinWidth = 25;
            this.hyperlinkGridColumn.Name = "hyperlinkGridColumn";
            this.hyperlinkGridColumn.Visible = true;
            this.hyperlinkGridColumn.VisibleIndex = 1;
            this.hyperlinkGridColumn.Width = 94;
            // 
            // repositoryItemHyperLinkEdit1
            // 
            this.repositoryItemHyperLinkEdit1.AutoHeight = false;
            this.repositoryItemHyperLinkEdit1.BrowserWindowStyle = System.Diagnostics.ProcessWindowStyle.Maximized;
            this.repositoryItemHyperLinkEdit1.LinkColor = System.Drawing.Color.Purple;
            this.repositoryItemHyperLinkEdit1.Name = "repositoryItemHyperLinkEdit1";
            this.repositoryItemHyperLinkEdit1.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.RepositoryItemHyperLinkEdit1_OpenLink);
            this.repositoryItemHyperLinkEdit1.Click += new System.EventHandler(this.RepositoryItemHyperLinkEdit1_Click);
            this.repositoryItemHyperLinkEdit1.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            // 
            // saveButton
            // 
            this.saveButton.Location = new System.Drawing.Point(504, 262);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(82, 23);
            this.saveButton.TabIndex = 3;
            this.saveButton.Text = "Save";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // HyperlinksDashboardWidgetControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.clearHyperlinksButton);
            this.Controls.Add(this.addButton);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "HyperlinksDashboardWidgetControl";
            this.Size = new System.Drawing.Size(697, 347);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hyperlinkBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hyperlinksGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemHyperLinkEdit1)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button addButton;
        private System.Windows.Forms.Button clearHyperlinksButton;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView hyperlinksGridView;
        private DevExpress.XtraGrid.Columns.GridColumn descriptionGridColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn hyperlinkGridColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit repositoryItemHyperLinkEdit1;
        private System.Windows.Forms.BindingSource hyperlinkBindingSource;
        private System.Windows.Forms.Button saveButton;
    }
}
