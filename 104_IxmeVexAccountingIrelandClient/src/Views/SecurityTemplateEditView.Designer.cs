namespace IxmeVex.Accounting.Ireland.Client.Views {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using DevExpress.XtraTab;

    public partial class SecurityTemplateEditView {
        private IContainer components = null;
        private SimpleButton commitButton;
        private SimpleButton cancelButton;
        private XtraTabPage detailsTabPage;
        private LabelControl typeLabelControl;
        private LabelControl descriptionLabelControl;
        private LabelControl nameLabelControl;
        private XtraTabControl xtraTabControl1;
        private ComboBoxEdit typeComboBoxEdit;
        private MemoEdit descriptionMemoEdit;
        private TextEdit nameTextEdit;
        private SimpleButton permissionsButton;
        private CheckEdit removableCheckEdit;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent() {
            this.commitButton = new DevExpress.XtraEditors.SimpleButton();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.detailsTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.removableCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.permissionsButton = new DevExpress.XtraEditors.SimpleButton();
            this.nameTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.descriptionMemoEdit = new DevExpress.XtraEditors.MemoEdit();
            this.typeComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.typeLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.descriptionLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.nameLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            this.detailsTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.removableCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nameTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.descriptionMemoEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.typeComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // commitButton
            // 
            this.commitButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.commitButton.Location = new System.Drawing.Point(346, 219);
            this.commitButton.Name = "commitButton";
            this.commitButton.Size = new System.Drawing.Size(75, 23);
            this.commitButton.TabIndex = 1;
            this.commitButton.Text = "Save";
            this.commitButton.Click += new System.EventHandler(this.commitButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.Location = new System.Drawing.Point(427, 219);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // detailsTabPage
            // 
            this.detailsTabPage.Controls.Add(this.removableCheckEdit);
            this.detailsTabPage.Controls.Add(this.permissionsButton);
            this.detailsTabPage.Controls.Add(this.nameTextEdit);
            this.detailsTabPage.Controls.Add(this.descriptionMemoEdit);
            this.detailsTabPage.Controls.Add(this.typeComboBoxEdit);
            this.detailsTabPage.Controls.Add(this.typeLabelControl);
            this.detailsTabPage.Controls.Add(this.descriptionLabelControl);
            this.detailsTabPage.Controls.Add(this.nameLabelControl);
            this.detailsTabPage.Name = "detailsTabPage";
            this.detailsTabPage.Size = new System.Drawing.Size(505, 211);
            this.detailsTabPage.Text = "Security Template";
            // 
            // removableCheckEdit
            // 
            this.removableCheckEdit.Location = new System.Drawing.Point(89, 145);
            this.removableCheckEdit.Name = "removableCheckEdit";
            this.removableCheckEdit.Properties.Caption = "Removable?";
            this.removableCheckEdit.Size = new System.Drawing.Size(87, 20);
            this.removableCheckEdit.TabIndex = 6;
            // 
            // permissionsButton
            // 
            this.permissionsButton.Location = new System.Drawing.Point(365, 174);
            this.permissionsButton.Name = "permissionsButton";
            this.permissionsButton.Size = new System.Drawing.Size(113, 23);
            this.permissionsButton.TabIndex = 7;
            this.permissionsButton.Text = "Permissions...";
            this.permissionsButton.Click += new System.EventHandler(this.permissionsButton_Click);
            // 
            // nameTextEdit
            // 
            this.ValidationProvider.SetIconAlignment(this.nameTextEdit, System.Windows.Forms.ErrorIconAlignment.MiddleRight);
            this.ErrorProvider.SetIconAlignment(this.nameTextEdit, System.Windows.Forms.ErrorIconAlignment.MiddleRight);
            this.nameTextEdit.Location = new System.Drawing.Point(89, 10);
            this.nameTextEdit.Name = "nameTextEdit";
            this.nameTextEdit.Size = new System.Drawing.Size(389, 20);
            this.nameTextEdit.TabIndex = 1;
            this.nameTextEdit.EditValueChanged += new System.EventHandler(this.NameTextEdit_EditValueChanged);
            this.nameTextEdit.Properties.Leave += new System.EventHandler(this.nameTextEdit_Properties_Leave);
            // 
            // descriptionMemoEdit
            // 
            this.descriptionMemoEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.descriptionMemoEdit.Location = new System.Drawing.Point(89, 36);
            this.descriptionMemoEdit.Name = "descriptionMemoEdit";
            this.descriptionMemoEdit.Size = new System.Drawing.Size(389, 76);
            this.descriptionMemoEdit.TabIndex = 3;
            // 
            // typeComboBoxEdit
            // 
            this.typeComboBoxEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.ValidationProvider.SetIconAlignment(this.typeComboBoxEdit, System.Windows.Forms.ErrorIconAlignment.MiddleRight);
            this.ErrorProvider.SetIconAlignment(this.typeComboBoxEdit, System.Windows.Forms.ErrorIconAlignment.MiddleRight);
            this.typeComboBoxEdit.Location = new System.Drawing.Point(89, 118);
            this.typeComboBoxEdit.Name = "typeComboBoxEdit";
            this.typeComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.typeComboBoxEdit.Properties.Items.AddRange(new object[] {
            "Client",
            "Matter"});
            this.typeComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.typeComboBoxEdit.Size = new System.Drawing.Size(389, 20);
            this.typeComboBoxEdit.TabIndex = 5;
            this.typeComboBoxEdit.Properties.SelectedValueChanged += new System.EventHandler(this.typeComboBoxEdit_Properties_SelectedValueChanged);
            this.typeComboBoxEdit.Properties.Leave += new System.EventHandler(this.typeComboBoxEdit_Properties_Leave);
            // 
            // typeLabelControl
            // 
            this.typeLabelControl.Location = new System.Drawing.Point(19, 121);
            this.typeLabelControl.Name = "typeLabelControl";
            this.typeLabelControl.Size = new System.Drawing.Size(28, 13);
            this.typeLabelControl.TabIndex = 4;
            this.typeLabelControl.Text = "Type:";
            // 
            // descriptionLabelControl
            // 
            this.descriptionLabelControl.Location = new System.Drawing.Point(19, 37);
            this.descriptionLabelControl.Name = "descriptionLabelControl";
            this.descriptionLabelControl.Size = new System.Drawing.Size(57, 13);
            this.descriptionLabelControl.TabIndex = 2;
            this.descriptionLabelControl.Text = "Description:";
            // 
            // nameLabelControl
            // 
            this.nameLabelControl.Location = new System.Drawing.Point(19, 13);
            this.nameLabelControl.Name = "nameLabelControl";
            this.nameLabelControl.Size = new System.Drawing.Size(31, 13);
            this.nameLabelControl.TabIndex = 0;
            this.nameLabelControl.Text = "Name:";
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.xtraTabControl1.Location = new System.Drawing.Point(3, 3);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.detailsTabPage;
            this.xtraTabControl1.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
            this.xtraTabControl1.Size = new System.Drawing.Size(507, 213);
            this.xtraTabControl1.TabIndex = 0;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.detailsTabPage});
            // 
            // SecurityTemplateEditView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.xtraTabControl1);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.commitButton);
            this.MinimumSize = new System.Drawing.Size(513, 220);
            this.Name = "SecurityTemplateEditView";
            this.Size = new System.Drawing.Size(513, 248);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            this.detailsTabPage.ResumeLayout(false);
            this.detailsTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.removableCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nameTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.descriptionMemoEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.typeComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
