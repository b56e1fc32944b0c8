namespace CMS.Ui.Controls.Dialog
{
    partial class CMSTitleForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.titlePanel = new CMS.Ui.Controls.Dialog.CMSTitleControl();
            this.buttonControl = new CMS.Ui.Controls.Dialog.CMSButtonControl();
            this.dialogPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // titlePanel
            // 
            this.titlePanel.BackColor = System.Drawing.SystemColors.Window;
            this.titlePanel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.titlePanel.Description = "Description Text";
            this.titlePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.titlePanel.Location = new System.Drawing.Point(0, 0);
            this.titlePanel.Margin = new System.Windows.Forms.Padding(0);
            this.titlePanel.Name = "titlePanel";
            this.titlePanel.Size = new System.Drawing.Size(540, 72);
            this.titlePanel.TabStop = false;
            this.titlePanel.Title = "Title Text";
            // 
            // buttonControl
            // 
            this.buttonControl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.buttonControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonControl.Location = new System.Drawing.Point(0, 250);
            this.buttonControl.Margin = new System.Windows.Forms.Padding(0);
            this.buttonControl.Name = "buttonControl";
            this.buttonControl.Size = new System.Drawing.Size(540, 55);
            this.buttonControl.TabStop = false;
            // 
            // dialogPanel
            // 
            this.dialogPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dialogPanel.Location = new System.Drawing.Point(0, 72);
            this.dialogPanel.Name = "dialogPanel";
            this.dialogPanel.Size = new System.Drawing.Size(540, 178);
            this.dialogPanel.TabStop = false;
            // 
            // CMSTitleForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(540, 305);
            this.Controls.Add(this.dialogPanel);
            this.Controls.Add(this.buttonControl);
            this.Controls.Add(this.titlePanel);
            this.Name = "CMSTitleForm";
            this.Text = "DiarySyncSummaryForm";
            this.ResumeLayout(false);

        }

        #endregion
        protected CMSTitleControl titlePanel;
        protected CMSButtonControl buttonControl;
        protected System.Windows.Forms.Panel dialogPanel;
    }
}
