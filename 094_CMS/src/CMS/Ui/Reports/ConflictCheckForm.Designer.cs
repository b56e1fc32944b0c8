namespace CMS.Ui.Reports
{
    partial class ConflictCheckForm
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
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblMultiCheck = new System.Windows.Forms.Label();
            this.btnMultiSelect = new System.Windows.Forms.Button();
            this.lblSelectedFile = new System.Windows.Forms.Label();
            this.lblOutputDir = new System.Windows.Forms.Label();
            this.dialogPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // titlePanel
            // 
            this.titlePanel.Description = "Please enter the name of the entity you wish to run the conflict check against or" +
    " select a spreadsheet cotaining a list of names in Column A";
            this.titlePanel.Size = new System.Drawing.Size(557, 72);
            this.titlePanel.Title = "Conflict Check";
            // 
            // buttonControl
            // 
            this.buttonControl.Location = new System.Drawing.Point(0, 213);
            this.buttonControl.Size = new System.Drawing.Size(557, 55);
            // 
            // dialogPanel
            // 
            this.dialogPanel.Controls.Add(this.lblOutputDir);
            this.dialogPanel.Controls.Add(this.lblSelectedFile);
            this.dialogPanel.Controls.Add(this.btnMultiSelect);
            this.dialogPanel.Controls.Add(this.lblMultiCheck);
            this.dialogPanel.Controls.Add(this.txtName);
            this.dialogPanel.Controls.Add(this.lblName);
            this.dialogPanel.Size = new System.Drawing.Size(557, 141);
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(22, 22);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(35, 13);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Name";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(72, 19);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(414, 20);
            this.txtName.TabIndex = 1;
            // 
            // lblMultiCheck
            // 
            this.lblMultiCheck.AutoSize = true;
            this.lblMultiCheck.Location = new System.Drawing.Point(25, 59);
            this.lblMultiCheck.Name = "lblMultiCheck";
            this.lblMultiCheck.Size = new System.Drawing.Size(381, 13);
            this.lblMultiCheck.TabIndex = 2;
            this.lblMultiCheck.Text = "Check Multiple Names - Select a spreadsheet with the names listed in column A";
            // 
            // btnMultiSelect
            // 
            this.btnMultiSelect.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMultiSelect.Location = new System.Drawing.Point(438, 54);
            this.btnMultiSelect.Name = "btnMultiSelect";
            this.btnMultiSelect.Size = new System.Drawing.Size(48, 23);
            this.btnMultiSelect.TabIndex = 3;
            this.btnMultiSelect.Text = "...";
            this.btnMultiSelect.UseVisualStyleBackColor = true;
            // 
            // lblSelectedFile
            // 
            this.lblSelectedFile.AutoSize = true;
            this.lblSelectedFile.Location = new System.Drawing.Point(25, 94);
            this.lblSelectedFile.Name = "lblSelectedFile";
            this.lblSelectedFile.Size = new System.Drawing.Size(0, 13);
            this.lblSelectedFile.TabIndex = 4;
            // 
            // lblOutputDir
            // 
            this.lblOutputDir.AutoSize = true;
            this.lblOutputDir.Location = new System.Drawing.Point(25, 118);
            this.lblOutputDir.Name = "lblOutputDir";
            this.lblOutputDir.Size = new System.Drawing.Size(0, 13);
            this.lblOutputDir.TabIndex = 5;
            // 
            // ConflictCheckForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(557, 268);
            this.Name = "ConflictCheckForm";
            this.Text = "Conflict Check";
            this.dialogPanel.ResumeLayout(false);
            this.dialogPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Button btnMultiSelect;
        private System.Windows.Forms.Label lblMultiCheck;
        private System.Windows.Forms.Label lblSelectedFile;
        private System.Windows.Forms.Label lblOutputDir;
    }
}
