namespace CMS.Ui.Forms.Risk.Render
{
    partial class RiskQuestionTypeRenderer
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
            this._answerComboBox = new System.Windows.Forms.ComboBox();
            this.ddLabel = new System.Windows.Forms.Label();
            this._additionalObjectButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _answerComboBox
            // 
            this._answerComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._answerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._answerComboBox.Location = new System.Drawing.Point(93, 3);
            this._answerComboBox.Name = "comboBox";
            this._answerComboBox.Size = new System.Drawing.Size(180, 21);
            this._answerComboBox.TabIndex = 0;
            // 
            // _additionalObjectButton
            // 
            this._additionalObjectButton.Location = new System.Drawing.Point(485, 3);
            this._additionalObjectButton.Name = "_additionalObjectButton";
            this._additionalObjectButton.Size = new System.Drawing.Size(28, 23);
            this._additionalObjectButton.TabIndex = 3;
            this._additionalObjectButton.Text = "...";
            this._additionalObjectButton.UseVisualStyleBackColor = true;
            // 
            // ddLabel
            // 
            this.ddLabel.AutoSize = true;
            this.ddLabel.Location = new System.Drawing.Point(8, 3);
            this.ddLabel.Name = "label";
            this.ddLabel.Size = new System.Drawing.Size(100, 32);
            this.ddLabel.TabIndex = 2;
            this.ddLabel.Text = "Label Text";
            this.ddLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // RiskQuestionTypeRenderer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._additionalObjectButton);
            this.Controls.Add(this._answerComboBox);
            this.Controls.Add(this.ddLabel);
            this.Name = "ComboTypeRenderer";
            this.Size = new System.Drawing.Size(276, 32);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
