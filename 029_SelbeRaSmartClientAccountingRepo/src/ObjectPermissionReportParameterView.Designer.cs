namespace SelbeRa.SmartClient.Accounting.Report
{
  partial class ObjectPermissionReportParameterView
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
      this.divisionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.accessTypeComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
      this.accessTypeLabel = new DevExpress.XtraEditors.LabelControl();
      this.objectTypeComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
      this.objectTypeLabel = new DevExpress.XtraEditors.LabelControl();
      ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.accessTypeComboBoxEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.objectTypeComboBoxEdit.Properties)).BeginInit();
      this.SuspendLayout();
      // 
      // divisionsBindingSource
      // 
      this.divisionsBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Division);
      // 
      // accessTypeComboBoxEdit
      // 
      this.accessTypeComboBoxEdit.EditValue = "";
      this.accessTypeComboBoxEdit.Location = new System.Drawing.Point(131, 3);
      this.accessTypeComboBoxEdit.Name = "accessTypeComboBoxEdit";
      this.accessTypeComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.accessTypeComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
      this.accessTypeComboBoxEdit.Size = new System.Drawing.Size(263, 20);
      this.accessTypeComboBoxEdit.TabIndex = 7;
      // 
      // accessTypeLabel
      // 
      this.accessTypeLabel.Location = new System.Drawing.Point(6, 6);
      this.accessTypeLabel.Name = "accessTypeLabel";
      this.accessTypeLabel.Size = new System.Drawing.Size(64, 13);
      this.accessTypeLabel.TabIndex = 0;
      this.accessTypeLabel.Text = "Access Type:";
      // 
      // objectTypeComboBoxEdit
      // 
      this.objectTypeComboBoxEdit.EditValue = "";
      this.objectTypeComboBoxEdit.Location = new System.Drawing.Point(131, 29);
      this.objectTypeComboBoxEdit.Name = "objectTypeComboBoxEdit";
      this.objectTypeComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.objectTypeComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
      this.objectTypeComboBoxEdit.Size = new System.Drawing.Size(263, 20);
      this.objectTypeComboBoxEdit.TabIndex = 7;
      // 
      // objectTypeLabel
      // 
      this.objectTypeLabel.Location = new System.Drawing.Point(6, 32);
      this.objectTypeLabel.Name = "objectTypeLabel";
      this.objectTypeLabel.Size = new System.Drawing.Size(63, 13);
      this.objectTypeLabel.TabIndex = 0;
      this.objectTypeLabel.Text = "Object Type:";
      // 
      // ObjectPermissionReportParameterView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.Controls.Add(this.objectTypeLabel);
      this.Controls.Add(this.accessTypeLabel);
      this.Controls.Add(this.objectTypeComboBoxEdit);
      this.Controls.Add(this.accessTypeComboBoxEdit);
      this.MinimumSize = new System.Drawing.Size(604, 111);
      this.Name = "ObjectPermissionReportParameterView";
      this.Size = new System.Drawing.Size(613, 111);
      ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.accessTypeComboBoxEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.objectTypeComboBoxEdit.Properties)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.BindingSource divisionsBindingSource;
    private DevExpress.XtraEditors.ComboBoxEdit accessTypeComboBoxEdit;
    private DevExpress.XtraEditors.LabelControl accessTypeLabel;
    private DevExpress.XtraEditors.ComboBoxEdit objectTypeComboBoxEdit;
    private DevExpress.XtraEditors.LabelControl objectTypeLabel;
  }
}
