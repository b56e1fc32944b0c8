namespace CMS.Ui.Brief
{
    partial class BriefFolderCreationForm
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BriefFolderCreationForm));
            this._txtBox = new System.Windows.Forms.TextBox();
            this._buttonControl = new CMS.Ui.Controls.Dialog.CMSButtonControl();
            this.SuspendLayout();
            // 
            // _txtBox
            // 
            this._txtBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._txtBox.Location = new System.Drawing.Point(12, 12);
            this._txtBox.Name = "_txtBox";
            this._txtBox.Size = new System.Drawing.Size(381, 20);
            this._txtBox.TabIndex = 0;
            // 
            // _buttonControl
            // 
            this._buttonControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._buttonControl.BackColor = System.Drawing.SystemColors.Control;
            this._buttonControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._buttonControl.Location = new System.Drawing.Point(1, 43);
            this._buttonControl.Margin = new System.Windows.Forms.Padding(0);
            this._buttonControl.Name = "_buttonControl";
            this._buttonControl.Size = new System.Drawing.Size(404, 30);
            this._buttonControl.TabIndex = 1;
            // 
            // BriefFolderCreationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(405, 82);
            this.Controls.Add(this._buttonControl);
            this.Controls.Add(this._txtBox);
            this.Icon = CMS.Ui.Forms.Properties.Resources.App;
            this.Name = "BriefFolderCreationForm";
            this.Text = "BriefFolderCreationForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox _txtBox;
        private CMS.Ui.Controls.Dialog.CMSButtonControl _buttonControl;
    }
}
