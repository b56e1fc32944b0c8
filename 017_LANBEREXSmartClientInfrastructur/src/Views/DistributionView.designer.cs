using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LANBEREX.SmartClient.Infrastructure.Module.Views
{
	partial class DistributionView
	{
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        private DevExpress.XtraEditors.GroupControl distroMethodGroupControl;
        private FolderBrowserDialog folderBrowserDialog1;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider;
        private BindingSource distroMethodBindingSource;
        private TableLayoutPanel tableLayoutPanel1;
        private PrintDialog printDialog;
        private DevExpress.XtraEditors.CheckedListBoxControl distroMethodCheckedList;
        private DevExpress.XtraEditors.PanelControl configPanelControl;

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.distroMethodGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.configPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.distroMethodCheckedList = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.distroMethodBindingSource = new System.Windows.Forms.BindingSource();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.dxErrorProvider = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.printDialog = new System.Windows.Forms.PrintDialog();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.distroMethodGroupControl)).BeginInit();
            this.distroMethodGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.configPanelControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.distroMethodCheckedList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.distroMethodBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // distroMethodGroupControl
            // 
            this.distroMethodGroupControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.distroMethodGroupControl.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.distroMethodGroupControl.AppearanceCaption.Options.UseFont = true;
            this.distroMethodGroupControl.Controls.Add(this.configPanelControl);
            this.distroMethodGroupControl.Controls.Add(this.distroMethodCheckedList);
            this.distroMethodGroupControl.Location = new System.Drawing.Point(3, 3);
            this.distroMethodGroupControl.Name = "distroMethodGroupControl";
            this.distroMethodGroupControl.Size = new System.Drawing.Size(644, 140);
            this.distroMethodGroupControl.TabIndex = 15;
            this.distroMethodGroupControl.Text = "Distribute Documents By:";
            // 
            // configPanelControl
            // 
            this.configPanelControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.configPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.configPanelControl.Location = new System.Drawing.Point(164, 24);
            this.configPanelControl.Name = "configPanelControl";
            this.configPanelControl.Size = new System.Drawing.Size(475, 111);
            this.configPanelControl.TabIndex = 15;
            // 
            // distroMethodCheckedList
            // 
            this.distroMethodCheckedList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.distroMethodCheckedList.DataSource = this.distroMethodBindingSource;
            this.distroMethodCheckedList.DisplayMember = "DisplayName";
            this.distroMethodCheckedList.Location = new System.Drawing.Point(5, 24);
            this.distroMethodCheckedList.Name = "distroMethodCheckedList";
            this.distroMethodCheckedList.Size = new System.Drawing.Size(153, 111);
            this.distroMethodCheckedList.TabIndex = 14;
            this.distroMethodCheckedList.SelectedIndexChanged += new System.EventHandler(this.distroMethodCheckedList_SelectedIndexChanged);
            // 
            // distroMethodBindingSource
            // 
            this.distroMethodBindingSource.DataSource = typeof(LANBEREX.SmartClient.Infrastructure.Module.Views.DistributionView.UIDistributor);
            // 
            // dxErrorProvider
            // 
            this.dxErrorProvider.ContainerControl = this;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.distroMethodGroupControl, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(650, 146);
            this.tableLayoutPanel1.TabIndex = 16;
            // 
            // printDialog
            // 
            this.printDialog.UseEXDialog = true;
            // 
            // DistributionView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "DistributionView";
            this.Size = new System.Drawing.Size(650, 146);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.distroMethodGroupControl)).EndInit();
            this.distroMethodGroupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.configPanelControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.distroMethodCheckedList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.distroMethodBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

		#endregion
    }
}
