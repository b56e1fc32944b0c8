namespace CMS.Oyez.Ui
{
    partial class OyezTagMappingControl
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelMatterType = new System.Windows.Forms.Label();
            this.comboMatterType = new System.Windows.Forms.ComboBox();
            this.buttonExtractTags = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(3, 42);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(614, 417);
            this.panel1.TabIndex = 4;
            // 
            // labelMatterType
            // 
            this.labelMatterType.AutoSize = true;
            this.labelMatterType.Location = new System.Drawing.Point(3, 16);
            this.labelMatterType.Name = "labelMatterType";
            this.labelMatterType.Size = new System.Drawing.Size(64, 13);
            this.labelMatterType.TabIndex = 5;
            this.labelMatterType.Text = "Matter Type";
            // 
            // comboMatterType
            // 
            this.comboMatterType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboMatterType.FormattingEnabled = true;
            this.comboMatterType.Location = new System.Drawing.Point(73, 13);
            this.comboMatterType.Name = "comboMatterType";
            this.comboMatterType.Size = new System.Drawing.Size(333, 21);
            this.comboMatterType.TabIndex = 6;
            // 
            // buttonExtractTags
            // 
            this.buttonExtractTags.Location = new System.Drawing.Point(433, 11);
            this.buttonExtractTags.Name = "buttonExtractTags";
            this.buttonExtractTags.Size = new System.Drawing.Size(184, 23);
            this.buttonExtractTags.TabIndex = 7;
            this.buttonExtractTags.Text = "Extract Tags";
            this.buttonExtractTags.UseVisualStyleBackColor = true;
            this.buttonExtractTags.Click += new System.EventHandler(this.OnExtractTagsClick);
            // 
            // OyezTagMappingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonExtractTags);
            this.Controls.Add(this.comboMatterType);
            this.Controls.Add(this.labelMatterType);
            this.Controls.Add(this.panel1);
            this.Name = "OyezTagMappingControl";
            this.Size = new System.Drawing.Size(645, 473);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelMatterType;
        private System.Windows.Forms.ComboBox comboMatterType;
        private System.Windows.Forms.Button buttonExtractTags;
    }
}
