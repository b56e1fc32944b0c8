namespace CMS.Ui.DataDriven.Forms
{
    partial class DataDrivenThirdPartyPanel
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
            this.fillPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // fillPanel
            // 
            this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillPanel.Location = new System.Drawing.Point(0, 0);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new System.Drawing.Size(403, 370);
            this.fillPanel.TabIndex = 0;
            // 
            // DataDrivenThirdPartyPanel
            // 
            this.Controls.Add(this.fillPanel);
            this.Name = "DataDrivenThirdPartyPanel";
            this.Size = new System.Drawing.Size(403, 370);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel fillPanel;
    }
}
