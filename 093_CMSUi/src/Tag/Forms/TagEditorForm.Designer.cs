using System.Drawing;
using System.Windows.Forms;

namespace CMS.Ui.Tag.Forms
{
    partial class TagEditorForm
    {
        private TagEditorControl _tagControl;
        private Button _btnApplyTemplate;

        private System.ComponentModel.IContainer components = null;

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
            this._tagControl = new TagEditorControl();
            this._btnApplyTemplate = new Button();
            this.dialogPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // titlePanel
            // 
            this.titlePanel.Size = new Size(451, 72);
            // 
            // buttonControl
            // 
            this.buttonControl.Location = new Point(0, 430);
            this.buttonControl.Size = new Size(451, 55);
            // 
            // dialogPanel
            // 
            this.dialogPanel.Controls.Add(this._btnApplyTemplate);
            this.dialogPanel.Controls.Add(this._tagControl);
            this.dialogPanel.Padding = new Padding(3);
            this.dialogPanel.Size = new Size(451, 358);
            // 
            // _tagControl
            // 
            this._tagControl.Dock = DockStyle.Fill;
            this._tagControl.Location = new Point(3, 3);
            this._tagControl.Margin = new Padding(0);
            this._tagControl.Name = "_tagControl";
            this._tagControl.NameText = "";
            this._tagControl.Size = new Size(445, 352);
            this._tagControl.TabIndex = 0;
            this._tagControl.ValueText = "";
            // 
            // _btnApplyTemplate
            // 
            this._btnApplyTemplate.Location = new Point(12, 329);
            this._btnApplyTemplate.Name = "button1";
            this._btnApplyTemplate.Size = new Size(115, 23);
            this._btnApplyTemplate.TabIndex = 1;
            this._btnApplyTemplate.Text = "Apply Tag Template";
            this._btnApplyTemplate.UseVisualStyleBackColor = true;
            this._btnApplyTemplate.Click += new System.EventHandler(this.OnApplyTemplate);
            // 
            // TagEditorForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(451, 485);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.MinimizeBox = false;
            this.Name = "TagEditorForm";
            this.Text = "Evolve Tag Editor";
            this.dialogPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
