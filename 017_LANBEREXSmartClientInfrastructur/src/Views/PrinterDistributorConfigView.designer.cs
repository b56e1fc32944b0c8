using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LANBEREX.SmartClient.Infrastructure.Module.Views
{
	partial class PrinterDistributorConfigView
	{
        #region Private Fields

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        private PrintDialog printDialog;
        private DevExpress.XtraEditors.SimpleButton printOptionsButton;
        private DevExpress.XtraEditors.ImageComboBoxEdit printerComboBox;
        private DevExpress.XtraEditors.LabelControl labelControl2;

        #endregion

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.printDialog = new System.Windows.Forms.PrintDialog();
            this.printOptionsButton = new DevExpress.XtraEditors.SimpleButton();
            this.printerComboBox = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printerComboBox.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // printDialog
            // 
            this.printDialog.UseEXDialog = true;
            // 
            // printOptionsButton
            // 
            this.printOptionsButton.Location = new System.Drawing.Point(226, 1);
            this.printOptionsButton.Name = "printOptionsButton";
            this.printOptionsButton.Size = new System.Drawing.Size(75, 23);
            this.printOptionsButton.TabIndex = 5;
            this.printOptionsButton.Text = "Options...";
            this.printOptionsButton.Click += new System.EventHandler(this.printOptionsButton_Click);
            // 
            // printerComboBox
            // 
            this.printerComboBox.Location = new System.Drawing.Point(68, 3);
            this.printerComboBox.Name = "printerComboBox";
            this.printerComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.DropDown)});
            this.printerComboBox.Size = new System.Drawing.Size(152, 20);
            this.printerComboBox.TabIndex = 4;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(3, 6);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(36, 13);
            this.labelControl2.TabIndex = 0;
            this.labelControl2.Text = "Printer:";
            // 
            // PrinterDistributorConfigView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.printOptionsButton);
            this.Controls.Add(this.printerComboBox);
            this.Controls.Add(this.labelControl2);
            this.MinimumSize = new System.Drawing.Size(325, 37);
            this.Name = "PrinterDistributorConfigView";
            this.Size = new System.Drawing.Size(325, 37);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printerComboBox.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

		#endregion


        #region Implementation of IDistributorConfigUI
        bool IDistributorConfigUI.Validate()
        {
            return base.Validate();
        }
        #endregion
    }
}
