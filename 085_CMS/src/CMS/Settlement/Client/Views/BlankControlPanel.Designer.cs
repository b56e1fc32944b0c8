namespace CMS.Settlement.Client.Views
{
    partial class BlankControlPanel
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
            this.blankGroupControl = new DevExpress.XtraEditors.GroupControl();
            ((System.ComponentModel.ISupportInitialize)(this.blankGroupControl)).BeginInit();
            this.SuspendLayout();
            // 
            // blankGroupControl
            // 
            this.blankGroupControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.blankGroupControl.Location = new System.Drawing.Point(0, 0);
            this.blankGroupControl.Name = "blankGroupControl";
            this.blankGroupControl.Size = new System.Drawing.Size(531, 367);
            this.blankGroupControl.TabIndex = 41;
            // 
            // BlankControlPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.blankGroupControl);
            this.Name = "BlankControlPanel";
            this.Size = new System.Drawing.Size(531, 367);
            ((System.ComponentModel.ISupportInitialize)(this.blankGroupControl)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl blankGroupControl;

    }
}
