namespace LANBEREX.SmartClient.Accounting.Views
{
    partial class LabelConfigView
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
            if (disposing && (this.components != null)) {
                this.components.Dispose();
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
            components = new System.ComponentModel.Container();
            labelBindingSource = new System.Windows.Forms.BindingSource(components);
            splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            groupControl2 = new DevExpress.XtraEditors.GroupControl();
            labelTypeGridControl = new DevExpress.XtraGrid.GridControl();
            labelCategoryBindingSource = new System.Windows.Forms.BindingSource(components);
            labelTypeGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            colLabelType = new DevExpress.XtraGrid.Columns.GridColumn();
            groupControl1 = new DevExpress.XtraEditors.GroupControl();
            labelGridControl = new DevExpress.XtraGrid.GridControl();
            labelGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            colName = new DevExpress.XtraGrid.Columns.GridColumn();
            colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            removeDefinitionButton = new DevExpress.XtraEditors.SimpleButton();
            addDefinitionButton = new DevExpress.XtraEditors.SimpleButton();
            colEnabled = new DevExpress.XtraGrid.Columns.GridColumn();
            repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            ((System.ComponentModel.ISupportInitialize)ValidationProvider).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ErrorProvider).BeginInit();
            ((System.ComponentModel.ISupportInitialize)labelBindingSource).BeginInit();
            ((System.ComponentModel.ISupportInitialize)splitContainerControl1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)splitContainerControl1.Panel1).BeginInit();
            splitContainerControl1.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainerControl1.Panel2).BeginInit();
            splitContainerControl1.Panel2.SuspendLayout();
            splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)groupControl2).BeginInit();
            groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)labelTypeGridControl).BeginInit();
            ((System.ComponentModel.ISupportInitialize)labelCategoryBindingSource).BeginInit();
            ((System.ComponentModel.ISupportInitialize)labelTypeGridView).BeginInit();
            ((System.ComponentModel.ISupportInitialize)groupControl1).BeginInit();
            groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)labelGridControl).BeginInit();
            ((System.ComponentModel.ISupportInitialize)labelGridView).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridView2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemCheckEdit1).BeginInit();
            SuspendLayout();
            // 
            // labelBindingSource
            // 
            labelBindingSource.DataSource = typeof(SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UILabel);
            // 
            // splitContainerControl1
            // 
            splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            splitContainerControl1.Name = "splitContainerControl1";
            // 
            // splitContainerControl1.Panel1
            // 
            splitContainerControl1.Panel1.Controls.Add(groupControl2);
            splitContainerControl1.Panel1.Padding = new System.Windows.Forms.Padding(3);
            splitContainerControl1.Panel1.Text = "Panel1";
            // 
            // splitContainerControl1.Panel2
            // 
            splitContainerControl1.Panel2.Controls.Add(groupControl1);
            splitContainerControl1.Panel2.Padding = new System.Windows.Forms.Padding(3);
            splitContainerControl1.Panel2.Text = "Panel2";
            splitContainerControl1.Size = new System.Drawing.Size(566, 443);
            splitContainerControl1.SplitterPosition = 194;
            splitContainerControl1.TabIndex = 5;
            splitContainerControl1.Text = "splitContainerControl1";
            // 
            // groupControl2
            // 
            groupControl2.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            groupControl2.AppearanceCaption.Options.UseFont = true;
            groupControl2.Controls.Add(labelTypeGridControl);
            groupControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            groupControl2.Location = new System.Drawing.Point(3, 3);
            groupControl2.Name = "groupControl2";
            groupControl2.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            groupControl2.Size = new System.Drawing.Size(188, 437);
            groupControl2.TabIndex = 1;
            groupControl2.Text = "Label Type";
            // 
            // labelTypeGridControl
            // 
            labelTypeGridControl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            labelTypeGridControl.DataSource = labelCategoryBindingSource;
            labelTypeGridControl.Location = new System.Drawing.Point(5, 23);
            labelTypeGridControl.MainView = labelTypeGridView;
            labelTypeGridControl.Name = "labelTypeGridControl";
            labelTypeGridControl.ShowOnlyPredefinedDetails = true;
            labelTypeGridControl.Size = new System.Drawing.Size(178, 380);
            labelTypeGridControl.TabIndex = 0;
            labelTypeGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { labelTypeGridView });
            // 
            // labelCategoryBindingSource
            // 
            labelCategoryBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Constants.LabelTypeInfo);
            // 
            // labelTypeGridView
            // 
            labelTypeGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            labelTypeGridView.Appearance.EvenRow.Options.UseBackColor = true;
            labelTypeGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { colLabelType });
            labelTypeGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            labelTypeGridView.GridControl = labelTypeGridControl;
            labelTypeGridView.Name = "labelTypeGridView";
            labelTypeGridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            labelTypeGridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            labelTypeGridView.OptionsBehavior.Editable = false;
            labelTypeGridView.OptionsCustomization.AllowFilter = false;
            labelTypeGridView.OptionsCustomization.AllowGroup = false;
            labelTypeGridView.OptionsCustomization.AllowQuickHideColumns = false;
            labelTypeGridView.OptionsMenu.EnableColumnMenu = false;
            labelTypeGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            labelTypeGridView.OptionsView.EnableAppearanceEvenRow = true;
            labelTypeGridView.OptionsView.ShowColumnHeaders = false;
            labelTypeGridView.OptionsView.ShowGroupPanel = false;
            labelTypeGridView.OptionsView.ShowIndicator = false;
            labelTypeGridView.FocusedRowChanged += labelTypeGridView_FocusedRowChanged;
            // 
            // colLabelType
            // 
            colLabelType.FieldName = "DisplayName";
            colLabelType.Name = "colLabelType";
            colLabelType.Visible = true;
            colLabelType.VisibleIndex = 0;
            // 
            // groupControl1
            // 
            groupControl1.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            groupControl1.AppearanceCaption.Options.UseFont = true;
            groupControl1.Controls.Add(labelGridControl);
            groupControl1.Controls.Add(removeDefinitionButton);
            groupControl1.Controls.Add(addDefinitionButton);
            groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            groupControl1.Location = new System.Drawing.Point(3, 3);
            groupControl1.Name = "groupControl1";
            groupControl1.Size = new System.Drawing.Size(356, 437);
            groupControl1.TabIndex = 5;
            groupControl1.Text = "Label";
            // 
            // labelGridControl
            // 
            labelGridControl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            labelGridControl.DataSource = labelBindingSource;
            labelGridControl.Location = new System.Drawing.Point(5, 23);
            labelGridControl.MainView = labelGridView;
            labelGridControl.Name = "labelGridControl";
            labelGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { repositoryItemCheckEdit1 });
            labelGridControl.ShowOnlyPredefinedDetails = true;
            labelGridControl.Size = new System.Drawing.Size(339, 380);
            labelGridControl.TabIndex = 0;
            labelGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { labelGridView, gridView2 });
            // 
            // labelGridView
            // 
            labelGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            labelGridView.Appearance.EvenRow.Options.UseBackColor = true;
            labelGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { colName, colDescription, colEnabled });
            labelGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            labelGridView.GridControl = labelGridControl;
            labelGridView.Name = "labelGridView";
            labelGridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            labelGridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            labelGridView.OptionsCustomization.AllowFilter = false;
            labelGridView.OptionsCustomization.AllowGroup = false;
            labelGridView.OptionsCustomization.AllowQuickHideColumns = false;
            labelGridView.OptionsMenu.EnableColumnMenu = false;
            labelGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            labelGridView.OptionsView.EnableAppearanceEvenRow = true;
            labelGridView.OptionsView.RowAutoHeight = true;
            labelGridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            labelGridView.OptionsView.ShowGroupPanel = false;
            labelGridView.OptionsView.ShowIndicator = false;
            labelGridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            labelGridView.RowHeight = 21;
            // 
            // colName
            // 
            colName.FieldName = "Name";
            colName.Name = "colName";
            colName.Visible = true;
            colName.VisibleIndex = 0;
            // 
            // colDescription
            // 
            colDescription.FieldName = "Description";
            colDescription.Name = "colDescription";
            colDescription.Visible = true;
            colDescription.VisibleIndex = 1;
            // 
            // gridView2
            // 
            gridView2.GridControl = labelGridControl;
            gridView2.Name = "gridView2";
            // 
            // removeDefinitionButton
            // 
            removeDefinitionButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            removeDefinitionButton.Location = new System.Drawing.Point(86, 410);
            removeDefinitionButton.Name = "removeDefinitionButton";
            removeDefinitionButton.Size = new System.Drawing.Size(75, 23);
            removeDefinitionButton.TabIndex = 2;
            removeDefinitionButton.Text = "Remove";
            removeDefinitionButton.Click += removeDefinitionButton_Click;
            // 
            // addDefinitionButton
            // 
            addDefinitionButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            addDefinitionButton.Location = new System.Drawing.Point(5, 410);
            addDefinitionButton.Name = "addDefinitionButton";
            addDefinitionButton.Size = new System.Drawing.Size(75, 23);
            addDefinitionButton.TabIndex = 1;
            addDefinitionButton.Text = "Add";
            addDefinitionButton.Click += addDefinitionButton_Click;
            // 
            // colEnabled
            // 
            colEnabled.Caption = "Enabled";
            colEnabled.ColumnEdit = repositoryItemCheckEdit1;
            colEnabled.FieldName = "Enabled";
            colEnabled.Name = "colEnabled";
            colEnabled.Visible = true;
            colEnabled.VisibleIndex = 2;
            // 
            // repositoryItemCheckEdit1
            // 
            repositoryItemCheckEdit1.AutoHeight = false;
            repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // LabelConfigView
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            Controls.Add(splitContainerControl1);
            Name = "LabelConfigView";
            Size = new System.Drawing.Size(566, 443);
            ((System.ComponentModel.ISupportInitialize)ValidationProvider).EndInit();
            ((System.ComponentModel.ISupportInitialize)ErrorProvider).EndInit();
            ((System.ComponentModel.ISupportInitialize)labelBindingSource).EndInit();
            ((System.ComponentModel.ISupportInitialize)splitContainerControl1.Panel1).EndInit();
            splitContainerControl1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainerControl1.Panel2).EndInit();
            splitContainerControl1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainerControl1).EndInit();
            splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)groupControl2).EndInit();
            groupControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)labelTypeGridControl).EndInit();
            ((System.ComponentModel.ISupportInitialize)labelCategoryBindingSource).EndInit();
            ((System.ComponentModel.ISupportInitialize)labelTypeGridView).EndInit();
            ((System.ComponentModel.ISupportInitialize)groupControl1).EndInit();
            groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)labelGridControl).EndInit();
            ((System.ComponentModel.ISupportInitialize)labelGridView).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridView2).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemCheckEdit1).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.BindingSource labelBindingSource;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraGrid.GridControl labelTypeGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView labelTypeGridView;
        private DevExpress.XtraGrid.GridControl labelGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView labelGridView;
        private System.Windows.Forms.BindingSource labelCategoryBindingSource;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraGrid.Columns.GridColumn colDescription;
        private DevExpress.XtraEditors.SimpleButton addDefinitionButton;
        private DevExpress.XtraEditors.SimpleButton removeDefinitionButton;
        private DevExpress.XtraGrid.Columns.GridColumn colLabelType;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraGrid.Columns.GridColumn colEnabled;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
    }
}
