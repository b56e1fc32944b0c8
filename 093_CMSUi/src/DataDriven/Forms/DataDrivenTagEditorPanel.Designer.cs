namespace CMS.Ui.DataDriven.Forms
{
    partial class DataDrivenTagEditorPanel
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
            this.tagEditorControl1 = new CMS.Ui.Tag.Forms.TagEditorControl();
            this.SuspendLayout();
            // 
            // tagEditorControl1
            // 
            this.tagEditorControl1.AutoScroll = true;
            this.tagEditorControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tagEditorControl1.Location = new System.Drawing.Point(0, 0);
            this.tagEditorControl1.Name = "tagEditorControl1";
            this.tagEditorControl1.NameText = "";
            this.tagEditorControl1.Size = new System.Drawing.Size(443, 360);
            this.tagEditorControl1.TabIndex = 0;
            this.tagEditorControl1.ValueText = "";
            // 
            // DataDrivenTagEditorPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tagEditorControl1);
            this.Name = "DataDrivenTagEditorPanel";
            this.Size = new System.Drawing.Size(443, 360);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
