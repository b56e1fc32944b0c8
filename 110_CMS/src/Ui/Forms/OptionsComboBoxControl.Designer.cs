namespace CMS.Ui.Forms
{
    partial class OptionsComboBoxControl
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
            this.propPanel = new System.Windows.Forms.Panel();
            this.propComboBox = new System.Windows.Forms.ComboBox();
            this.propLabel = new System.Windows.Forms.Label();
            this.propPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // propPanel
            // 
            this.propPanel.Controls.Add(this.propComboBox);
            this.propPanel.Controls.Add(this.propLabel);
            this.propPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.propPanel.Location = new System.Drawing.Point(0, 0);
            this.propPanel.Name = "propPanel";
            this.propPanel.Size = new System.Drawing.Size(511, 25);
            this.propPanel.TabIndex = 0;
            // 
            // propComboBox
            // 
            this.propComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.propComboBox.Location = new System.Drawing.Point(100, 2);
            this.propComboBox.Name = "propComboBox";
            this.propComboBox.Size = new System.Drawing.Size(306, 20);
            this.propComboBox.TabIndex = 1;
            this.propComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // propLabel
            // 
            this.propLabel.AutoSize = true;
            this.propLabel.Location = new System.Drawing.Point(3, 5);
            this.propLabel.Name = "propLabel";
            this.propLabel.Size = new System.Drawing.Size(35, 13);
            this.propLabel.TabIndex = 0;
            this.propLabel.Text = "label1";
            // 
            // OptionsTextControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.propPanel);
            this.Name = "OptionsTextControl";
            this.Size = new System.Drawing.Size(511, 28);
            this.propPanel.ResumeLayout(false);
            this.propPanel.PerformLayout();
            this.ResumeLayout(false);
        }
          
        #endregion

        private System.Windows.Forms.Panel propPanel;
        private System.Windows.Forms.ComboBox propComboBox;
        private System.Windows.Forms.Label propLabel;

    }
}
