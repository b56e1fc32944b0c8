using CMS.Config;
using CMS.Ui.Desktop;
using CMS.Ui.Diary;
using CMS.Business.Diary;

namespace CMS.Ui.DataDriven.Forms
{
    public partial class DataDrivenControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.dataDrivenBarPanel = new DataDrivenBarPanel();
            this.SuspendLayout();

            this.dataDrivenBarPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataDrivenBarPanel.Location = new System.Drawing.Point(0, 0);
            this.dataDrivenBarPanel.Name = "dataDrivenBarPanel";
            this.dataDrivenBarPanel.Size = new System.Drawing.Size(636, 431);
            this.dataDrivenBarPanel.TabIndex = 0;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(636, 450);
            this.Controls.Add(this.dataDrivenBarPanel);
            this.Name = "DataDrivenForm";
            this.Text = "Wizard";
            this.ResumeLayout(false);
        }
    }
}
