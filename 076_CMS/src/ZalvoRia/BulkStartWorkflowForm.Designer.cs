namespace ZalvoRia
{
    partial class BulkStartWorkflowForm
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
            this.panel = new System.Windows.Forms.Panel();
            this.descriptorGridControl = new DevExpress.XtraGrid.GridControl();
            this.infoDescriptorBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.descriptorGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.buttonsPanel = new System.Windows.Forms.Panel();
            this.gridView = new CMS.Ui.DataDriven.Forms.DataDrivenGridView();
            this.colID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.startButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.descriptorGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.infoDescriptorBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.descriptorGridView)).BeginInit();
            this.buttonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel
            // 
            this.panel.Controls.Add(this.descriptorGridControl);
            this.panel.Controls.Add(this.buttonsPanel);
            this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel.Location = new System.Drawing.Point(0, 0);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(800, 450);
            this.panel.TabIndex = 4;
            // 
            // descriptorGridControl
            // 
            this.descriptorGridControl.DataSource = this.infoDescriptorBindingSource;
            this.descriptorGridControl.Location = new System.Drawing.Point(0, 0);
            this.descriptorGridControl.MainView = this.descriptorGridView;
            this.descriptorGridControl.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.descriptorGridControl.Name = "descriptorGridControl";
            this.descriptorGridControl.Size = new System.Drawing.Size(431, 238);
            this.descriptorGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.descriptorGridControl.TabIndex = 0;
            this.descriptorGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.descriptorGridView});
            // 
            // infoDescriptorBindingSource
            // 
            this.infoDescriptorBindingSource.DataSource = typeof(CMS.Business.DataDriven.IDDInfoDescriptor);
            // 
            // colID
            // 
            this.colID.FieldName = "ID";
            this.colID.MinWidth = 30;
            this.colID.Name = "colID";
            this.colID.OptionsColumn.AllowEdit = false;
            this.colID.OptionsColumn.ReadOnly = true;
            this.colID.Visible = true;
            this.colID.VisibleIndex = 1;
            this.colID.Width = 112;
            // 
            // colName
            // 
            this.colName.FieldName = "Name";
            this.colName.MinWidth = 30;
            this.colName.Name = "colName";
            this.colName.OptionsColumn.AllowEdit = false;
            this.colName.OptionsColumn.ReadOnly = true;
            this.colName.Visible = true;
            this.colName.VisibleIndex = 1;
            this.colName.Width = 112;
            // 
            // descriptorGridView
            // 
            this.descriptorGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colID,
            this.colName});
            this.descriptorGridView.GridControl = this.descriptorGridControl;
            this.descriptorGridView.Name = "descriptorGridView";
            this.descriptorGridView.OptionsSelection.MultiSelect = true;
            this.descriptorGridView.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            this.descriptorGridView.Appearance.Row.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.descriptorGridView.OptionsView.ShowGroupPanel = false;
            this.descriptorGridView.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.descriptorGridView_CustomUnboundColumnData);

            // 
            // buttonsPanel
            // 
            this.buttonsPanel.Controls.Add(this.startButton);
            this.buttonsPanel.Controls.Add(this.cancelButton);
            this.buttonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonsPanel.Location = new System.Drawing.Point(0, 372);
            this.buttonsPanel.Name = "buttonsPanel";
            this.buttonsPanel.Size = new System.Drawing.Size(800, 78);
            this.buttonsPanel.TabIndex = 6;
            // 
            // startButton
            // 
            this.startButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.startButton.Location = new System.Drawing.Point(564, 24);
            this.startButton.Name = "startButton";
            this.startButton.Size = new System.Drawing.Size(115, 31);
            this.startButton.TabIndex = 2;
            this.startButton.Text = "Start";
            this.startButton.UseVisualStyleBackColor = true;
            this.startButton.Click += new System.EventHandler(this.OnStartClicked);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.Location = new System.Drawing.Point(699, 24);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(89, 31);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.OnCancelClicked);
            // 
            // BulkStartWorkflowForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.panel);
            this.Name = "BulkStartWorkflowForm";
            this.Text = "{0} - Bulk Start Workflow";
            this.panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.descriptorGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.infoDescriptorBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.descriptorGridView)).EndInit();
            this.buttonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Panel panel;
        private System.Windows.Forms.Panel buttonsPanel;
        private System.Windows.Forms.Button startButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.BindingSource infoDescriptorBindingSource;
        private DevExpress.XtraGrid.GridControl descriptorGridControl;
        private DevExpress.XtraGrid.Columns.GridColumn colID;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private CMS.Ui.DataDriven.Forms.DataDrivenGridView gridView;
        private DevExpress.XtraGrid.Views.Grid.GridView descriptorGridView;
    }
}
