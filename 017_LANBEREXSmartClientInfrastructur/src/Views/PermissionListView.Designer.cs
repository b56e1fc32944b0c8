using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;

namespace LANBEREX.SmartClient.Infrastructure.Module.Views
{
    partial class PermissionListView
    {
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
            this.permissionsTreeList = new DevExpress.XtraTreeList.TreeList();
            this.colName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colDescription = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.permissionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.selectedCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.permissionInfoPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.customisePanelControl = new DevExpress.XtraEditors.PanelControl();
            this.descriptionMemoEdit = new DevExpress.XtraEditors.MemoEdit();
            this.permissionNameLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.addPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.removePermissionsButton = new DevExpress.XtraEditors.SimpleButton();
            this.addPermissionsButton = new DevExpress.XtraEditors.SimpleButton();
            this.selectPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.selectButton = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.permissionsTreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.permissionsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.permissionInfoPanelControl)).BeginInit();
            this.permissionInfoPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.customisePanelControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.descriptionMemoEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.addPanelControl)).BeginInit();
            this.addPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.selectPanelControl)).BeginInit();
            this.selectPanelControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // permissionsTreeList
            // 
            this.permissionsTreeList.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.permissionsTreeList.Appearance.EvenRow.Options.UseBackColor = true;
            this.permissionsTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colName,
            this.colDescription});
            this.permissionsTreeList.Cursor = System.Windows.Forms.Cursors.Default;
            this.permissionsTreeList.DataSource = this.permissionsBindingSource;
            this.permissionsTreeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.permissionsTreeList.Location = new System.Drawing.Point(3, 3);
            this.permissionsTreeList.Name = "permissionsTreeList";
            this.permissionsTreeList.OptionsMenu.EnableNodeMenu = false;
            this.permissionsTreeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.permissionsTreeList.OptionsSelection.MultiSelect = true;
            this.permissionsTreeList.OptionsSelection.UseIndicatorForSelection = true;
            this.permissionsTreeList.OptionsView.EnableAppearanceEvenRow = true;
            this.permissionsTreeList.OptionsView.ShowIndicator = false;
            this.permissionsTreeList.OptionsView.ShowVertLines = false;
            this.permissionsTreeList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.selectedCheckEdit});
            this.permissionsTreeList.Size = new System.Drawing.Size(777, 103);
            this.permissionsTreeList.TabIndex = 0;
            this.permissionsTreeList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeList1_FocusedNodeChanged);
            // 
            // colName
            // 
            this.colName.Caption = "Permission";
            this.colName.FieldName = "DisplayName";
            this.colName.Name = "colName";
            this.colName.OptionsColumn.AllowEdit = false;
            this.colName.OptionsColumn.AllowFocus = false;
            this.colName.OptionsColumn.ReadOnly = true;
            this.colName.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.colName.Visible = true;
            this.colName.VisibleIndex = 0;
            this.colName.Width = 228;
            // 
            // colDescription
            // 
            this.colDescription.FieldName = "Description";
            this.colDescription.Name = "colDescription";
            this.colDescription.OptionsColumn.AllowEdit = false;
            this.colDescription.OptionsColumn.AllowFocus = false;
            this.colDescription.OptionsColumn.ReadOnly = true;
            this.colDescription.Visible = true;
            this.colDescription.VisibleIndex = 1;
            this.colDescription.Width = 276;
            // 
            // permissionsBindingSource
            // 
            this.permissionsBindingSource.DataSource = typeof(UIBDPrincipalPermission);
            // 
            // selectedCheckEdit
            // 
            this.selectedCheckEdit.AutoHeight = false;
            this.selectedCheckEdit.Name = "selectedCheckEdit";
            this.selectedCheckEdit.CheckedChanged += new System.EventHandler(this.selectedCheckEdit_CheckedChanged);
            // 
            // permissionInfoPanelControl
            // 
            this.permissionInfoPanelControl.Controls.Add(this.customisePanelControl);
            this.permissionInfoPanelControl.Controls.Add(this.descriptionMemoEdit);
            this.permissionInfoPanelControl.Controls.Add(this.permissionNameLabelControl);
            this.permissionInfoPanelControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.permissionInfoPanelControl.Location = new System.Drawing.Point(3, 106);
            this.permissionInfoPanelControl.MinimumSize = new System.Drawing.Size(0, 89);
            this.permissionInfoPanelControl.Name = "permissionInfoPanelControl";
            this.permissionInfoPanelControl.Size = new System.Drawing.Size(777, 206);
            this.permissionInfoPanelControl.TabIndex = 1;
            // 
            // customisePanelControl
            // 
            this.customisePanelControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.customisePanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.customisePanelControl.Location = new System.Drawing.Point(237, 27);
            this.customisePanelControl.Name = "customisePanelControl";
            this.customisePanelControl.Size = new System.Drawing.Size(535, 170);
            this.customisePanelControl.TabIndex = 3;
            // 
            // descriptionMemoEdit
            // 
            this.descriptionMemoEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.descriptionMemoEdit.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.permissionsBindingSource, "Description", true));
            this.descriptionMemoEdit.Location = new System.Drawing.Point(6, 27);
            this.descriptionMemoEdit.Name = "descriptionMemoEdit";
            this.descriptionMemoEdit.Properties.ReadOnly = true;
            this.descriptionMemoEdit.Size = new System.Drawing.Size(225, 170);
            this.descriptionMemoEdit.TabIndex = 2;
            // 
            // permissionNameLabelControl
            // 
            this.permissionNameLabelControl.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.permissionNameLabelControl.Appearance.Options.UseFont = true;
            this.permissionNameLabelControl.Appearance.Options.UseTextOptions = true;
            this.permissionNameLabelControl.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.permissionNameLabelControl.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.permissionNameLabelControl.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.permissionNameLabelControl.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.permissionsBindingSource, "DisplayName", true));
            this.permissionNameLabelControl.Location = new System.Drawing.Point(6, 5);
            this.permissionNameLabelControl.Name = "permissionNameLabelControl";
            this.permissionNameLabelControl.Size = new System.Drawing.Size(560, 16);
            this.permissionNameLabelControl.TabIndex = 0;
            this.permissionNameLabelControl.Text = "Permission Name";
            // 
            // addPanelControl
            // 
            this.addPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.addPanelControl.Controls.Add(this.removePermissionsButton);
            this.addPanelControl.Controls.Add(this.addPermissionsButton);
            this.addPanelControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.addPanelControl.Location = new System.Drawing.Point(3, 354);
            this.addPanelControl.Name = "addPanelControl";
            this.addPanelControl.Size = new System.Drawing.Size(777, 43);
            this.addPanelControl.TabIndex = 2;
            // 
            // removePermissionsButton
            // 
            this.removePermissionsButton.Location = new System.Drawing.Point(121, 6);
            this.removePermissionsButton.Name = "removePermissionsButton";
            this.removePermissionsButton.Size = new System.Drawing.Size(110, 23);
            this.removePermissionsButton.TabIndex = 4;
            this.removePermissionsButton.Text = "Remove Permission";
            this.removePermissionsButton.Click += new System.EventHandler(this.removePermissionsButton_Click);
            // 
            // addPermissionsButton
            // 
            this.addPermissionsButton.Location = new System.Drawing.Point(5, 6);
            this.addPermissionsButton.Name = "addPermissionsButton";
            this.addPermissionsButton.Size = new System.Drawing.Size(110, 23);
            this.addPermissionsButton.TabIndex = 3;
            this.addPermissionsButton.Text = "Add Permissions...";
            this.addPermissionsButton.Click += new System.EventHandler(this.addPermissionsButton_Click);
            // 
            // selectPanelControl
            // 
            this.selectPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.selectPanelControl.Controls.Add(this.cancelButton);
            this.selectPanelControl.Controls.Add(this.selectButton);
            this.selectPanelControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.selectPanelControl.Location = new System.Drawing.Point(3, 312);
            this.selectPanelControl.Name = "selectPanelControl";
            this.selectPanelControl.Size = new System.Drawing.Size(777, 42);
            this.selectPanelControl.TabIndex = 3;
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(91, 6);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(80, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // selectButton
            // 
            this.selectButton.Location = new System.Drawing.Point(5, 6);
            this.selectButton.Name = "selectButton";
            this.selectButton.Size = new System.Drawing.Size(80, 23);
            this.selectButton.TabIndex = 3;
            this.selectButton.Text = "Select";
            this.selectButton.Click += new System.EventHandler(this.selectButton_Click);
            // 
            // PermissionListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.permissionsTreeList);
            this.Controls.Add(this.permissionInfoPanelControl);
            this.Controls.Add(this.selectPanelControl);
            this.Controls.Add(this.addPanelControl);
            this.Name = "PermissionListView";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(783, 400);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.permissionsTreeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.permissionsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.permissionInfoPanelControl)).EndInit();
            this.permissionInfoPanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.customisePanelControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.descriptionMemoEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.addPanelControl)).EndInit();
            this.addPanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.selectPanelControl)).EndInit();
            this.selectPanelControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region Private Member Variables

        private IContainer components;

        private TreeList permissionsTreeList;
        private PanelControl permissionInfoPanelControl;
        private BindingSource permissionsBindingSource;
        private TreeListColumn colName;
        private TreeListColumn colDescription;
        private LabelControl permissionNameLabelControl;
        private MemoEdit descriptionMemoEdit;
        private PanelControl customisePanelControl;
        private PanelControl addPanelControl;
        private SimpleButton removePermissionsButton;
        private SimpleButton addPermissionsButton;
        private RepositoryItemCheckEdit selectedCheckEdit;
        private PanelControl selectPanelControl;
        private SimpleButton selectButton;
        private SimpleButton cancelButton;

        #endregion
    }
}
