using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
namespace NorveVia.Forms
{
    partial class UserOrGroupEditorForm
    {
        private System.ComponentModel.IContainer components = null;

        private LookUpEdit SecurityEntityLookUpEdit;
        private LabelControl SecurityEntityLabel;
        private Button cancelButton;
        private Button selectButton;
        private BindingSource securityEntityAggregateBindingSource;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SecurityEntityLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.securityEntityAggregateBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.SecurityEntityLabel = new DevExpress.XtraEditors.LabelControl();
            this.cancelButton = new System.Windows.Forms.Button();
            this.selectButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.SecurityEntityLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.securityEntityAggregateBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // SecurityEntityLookUpEdit
            // 
            this.SecurityEntityLookUpEdit.Location = new System.Drawing.Point(176, 26);
            this.SecurityEntityLookUpEdit.Name = "SecurityEntityLookUpEdit";
            this.SecurityEntityLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.SecurityEntityLookUpEdit.Properties.DataSource = this.securityEntityAggregateBindingSource;
            this.SecurityEntityLookUpEdit.Properties.ValueMember = "Name";
            this.SecurityEntityLookUpEdit.Size = new System.Drawing.Size(312, 26);
            this.SecurityEntityLookUpEdit.TabIndex = 0;
            // 
            // securityEntityAggregateBindingSource
            // 
            this.securityEntityAggregateBindingSource.DataSource = typeof(CMS.Business.Workflow.Requests.SecurityEntityWorkflowAggregate);
            // 
            // SecurityEntityLabel
            // 
            this.SecurityEntityLabel.Location = new System.Drawing.Point(30, 29);
            this.SecurityEntityLabel.Name = "SecurityEntityLabel";
            this.SecurityEntityLabel.Size = new System.Drawing.Size(118, 19);
            this.SecurityEntityLabel.TabIndex = 1;
            this.SecurityEntityLabel.Text = "Security Entities:";
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(371, 81);
            this.cancelButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(112, 35);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // selectButton
            // 
            this.selectButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.selectButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.selectButton.Location = new System.Drawing.Point(239, 81);
            this.selectButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.selectButton.Name = "selectButton";
            this.selectButton.Size = new System.Drawing.Size(112, 35);
            this.selectButton.TabIndex = 5;
            this.selectButton.Text = "Select";
            this.selectButton.UseVisualStyleBackColor = true;
            this.selectButton.Click += new System.EventHandler(this.selectButton_Click);
            // 
            // UserOrGroupEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(496, 130);
            this.Controls.Add(this.selectButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.SecurityEntityLabel);
            this.Controls.Add(this.SecurityEntityLookUpEdit);
            this.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.Name = "UserOrGroupEditorForm";
            this.Text = "IxmeVex - User Group Selector";
            ((System.ComponentModel.ISupportInitialize)(this.SecurityEntityLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.securityEntityAggregateBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
