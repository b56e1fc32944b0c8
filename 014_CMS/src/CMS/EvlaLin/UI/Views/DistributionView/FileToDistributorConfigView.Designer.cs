namespace CMS.EvlaLin.UI.Views.DistributionView
{
    using static CMS.EvlaLin.UI.Services.FileToDistributor;
    using CMS.Business.Util;
    using LANBEREX.Infrastructure.Library.Configuration;
    using LANBEREX.Infrastructure.Domain.Constants;
    using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
    using LANBEREX.SmartClient.BusinessCore.Interface.Services;
    using LANBEREX.SmartClient.Infrastructure.Interface.Services;
    using LANBEREX.SmartClient.Infrastructure.Library.Views;
    using LANBEREX.SmartClient.Infrastructure.Module.Constants;
    using LANBEREX.WebService.ServiceContracts;
    using IxmeVex.Jalravel.Interface.Config;
    using IxmeVex.Jalravel.Interface.Constants;
    using DevExpress.Data;
    using DevExpress.XtraEditors;
    using Microsoft.Practices.CompositeUI.SmartParts;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    partial class FileToDistributorConfigView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.folderNameTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.descriptionLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.folderNameTextEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // folderNameTextEdit
            // 
            this.folderNameTextEdit.EditValue = "";
            this.folderNameTextEdit.Location = new System.Drawing.Point(78, 3);
            this.folderNameTextEdit.Name = "folderNameTextEdit";
            this.folderNameTextEdit.Properties.ReadOnly = true;
            this.folderNameTextEdit.Size = new System.Drawing.Size(161, 20);
            this.folderNameTextEdit.TabIndex = 3;
            // 
            // descriptionLabelControl
            // 
            this.descriptionLabelControl.Location = new System.Drawing.Point(248, 6);
            this.descriptionLabelControl.Name = "descriptionLabelControl";
            this.descriptionLabelControl.Size = new System.Drawing.Size(63, 13);
            this.descriptionLabelControl.TabIndex = 4;
            this.descriptionLabelControl.Text = "labelControl1";
            this.descriptionLabelControl.Visible = false;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(3, 6);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(62, 13);
            this.labelControl1.TabIndex = 5;
            this.labelControl1.Text = "File to Folder";
            // 
            // FileToDistributorConfigView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.descriptionLabelControl);
            this.Controls.Add(this.folderNameTextEdit);
            this.Name = "FileToDistributorConfigView";
            this.Size = new System.Drawing.Size(515, 37);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.folderNameTextEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.TextEdit folderNameTextEdit;
        private DevExpress.XtraEditors.LabelControl descriptionLabelControl;
        private DevExpress.XtraEditors.LabelControl labelControl1;
    }
}
