namespace CMS.Ui.Forms
{
    partial class OptionsTextControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._propPanel = new System.Windows.Forms.Panel();
            this._propTextBox = new System.Windows.Forms.TextBox();
            this._propLabel = new System.Windows.Forms.Label();
            this._propPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // propPanel
            // 
            this._propPanel.Controls.Add(this._propTextBox);
            this._propPanel.Controls.Add(this._propLabel);
            this._propPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._propPanel.Location = new System.Drawing.Point(0, 0);
            this._propPanel.Name = "_propPanel";
            this._propPanel.Size = new System.Drawing.Size(511, 25);
            this._propPanel.TabIndex = 0;
            // 
            // propTextBox
            // 
            this._propTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._propTextBox.Location = new System.Drawing.Point(202, 2);
            this._propTextBox.Name = "_propTextBox";
            this._propTextBox.Size = new System.Drawing.Size(306, 20);
            this._propTextBox.TabIndex = 1;
            // 
            // propLabel
            // 
            this._propLabel.AutoSize = true;
            this._propLabel.Location = new System.Drawing.Point(3, 5);
            this._propLabel.Name = "_propLabel";
            this._propLabel.Size = new System.Drawing.Size(35, 13);
            this._propLabel.TabIndex = 0;
            this._propLabel.Text = "label1";
            // 
            // OptionsTextControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._propPanel);
            this.Name = "OptionsTextControl";
            this.Size = new System.Drawing.Size(511, 28);
            this._propPanel.ResumeLayout(false);
            this._propPanel.PerformLayout();
            this.ResumeLayout(false);
        }
          
        #endregion

        private System.Windows.Forms.Panel _propPanel;
        private System.Windows.Forms.TextBox _propTextBox;
        private System.Windows.Forms.Label _propLabel;

    }
}
