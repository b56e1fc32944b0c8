namespace LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls
{
    partial class MatterLabelFilterComponent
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
            this.matterLabelsCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.matterLabelsCheckedComboBoxEdit = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.matterLabelsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.operatorComboBox = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.matterLabelsCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterLabelsCheckedComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterLabelsBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // matterLabelsCheckEdit
            // 
            this.matterLabelsCheckEdit.Location = new System.Drawing.Point(2, 0);
            this.matterLabelsCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.matterLabelsCheckEdit.Name = "matterLabelsCheckEdit";
            this.matterLabelsCheckEdit.Properties.Caption = "Matter Labels (incl.)";
            this.matterLabelsCheckEdit.Size = new System.Drawing.Size(123, 20);
            this.matterLabelsCheckEdit.TabIndex = 1;
            this.matterLabelsCheckEdit.CheckedChanged += new System.EventHandler(this.matterLabelsCheckEdit_CheckedChanged);
            // 
            // matterLabelsCheckedComboBoxEdit
            // 
            this.matterLabelsCheckedComboBoxEdit.EditValue = "";
            this.matterLabelsCheckedComboBoxEdit.Location = new System.Drawing.Point(130, 1);
            this.matterLabelsCheckedComboBoxEdit.Name = "matterLabelsCheckedComboBoxEdit";
            this.matterLabelsCheckedComboBoxEdit.Properties.AllowMultiSelect = true;
            this.matterLabelsCheckedComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)});
            this.matterLabelsCheckedComboBoxEdit.Properties.DataSource = this.matterLabelsBindingSource;
            this.matterLabelsCheckedComboBoxEdit.Properties.DisplayMember = "Name";
            this.matterLabelsCheckedComboBoxEdit.Properties.ReadOnly = true;
            this.matterLabelsCheckedComboBoxEdit.Properties.ValueMember = "LabelID";
            this.matterLabelsCheckedComboBoxEdit.Size = new System.Drawing.Size(135, 20);
            this.matterLabelsCheckedComboBoxEdit.TabIndex = 2;
            this.matterLabelsCheckedComboBoxEdit.EditValueChanged += new System.EventHandler(this.MatterLabelsCheckedComboBoxEdit_EditValueChanged);
            // 
            // matterLabelsBindingSource
            // 
            this.matterLabelsBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Label);
            // 
            // operatorComboBox
            // 
            this.operatorComboBox.FormattingEnabled = true;
            this.operatorComboBox.Location = new System.Drawing.Point(283, 1);
            this.operatorComboBox.Name = "operatorComboBox";
            this.operatorComboBox.Size = new System.Drawing.Size(57, 21);
            this.operatorComboBox.TabIndex = 3;
            this.operatorComboBox.SelectedIndexChanged += new System.EventHandler(this.operatorComboBox_SelectedIndexChanged);
            // 
            // MatterLabelFilterComponent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.matterLabelsCheckEdit);
            this.Controls.Add(this.matterLabelsCheckedComboBoxEdit);
            this.Controls.Add(this.operatorComboBox);
            this.Name = "MatterLabelFilterComponent";
            this.Size = new System.Drawing.Size(352, 25);
            ((System.ComponentModel.ISupportInitialize)(this.matterLabelsCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterLabelsCheckedComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterLabelsBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private DevExpress.XtraEditors.CheckedComboBoxEdit matterLabelsCheckedComboBoxEdit;
        private System.Windows.Forms.BindingSource matterLabelsBindingSource;
        private DevExpress.XtraEditors.CheckEdit matterLabelsCheckEdit;
        private System.Windows.Forms.ComboBox operatorComboBox;
    }
}
