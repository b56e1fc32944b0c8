namespace CMS.Ui.Forms.Risk
{
    partial class RiskWillsAndDeedsListControl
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
            this.topPanel = new System.Windows.Forms.Panel();
            this._cboFilter = new System.Windows.Forms.ComboBox();
            this._lblFilter = new System.Windows.Forms.Label();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.fillPanel = new System.Windows.Forms.Panel();
            this.topPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // topPanel
            // 
            this.topPanel.Controls.Add(this._cboFilter);
            this.topPanel.Controls.Add(this._lblFilter);
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(577, 34);
            this.topPanel.TabIndex = 0;
            // 
            // _cboFilter
            // 
            this._cboFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboFilter.FormattingEnabled = true;
            this._cboFilter.Location = new System.Drawing.Point(73, 6);
            this._cboFilter.Name = "_cboFilter";
            this._cboFilter.Size = new System.Drawing.Size(207, 21);
            this._cboFilter.TabIndex = 1;
            // 
            // _lblFilter
            // 
            this._lblFilter.AutoSize = true;
            this._lblFilter.Location = new System.Drawing.Point(16, 9);
            this._lblFilter.Name = "_lblFilter";
            this._lblFilter.Size = new System.Drawing.Size(39, 13);
            this._lblFilter.TabIndex = 0;
            this._lblFilter.Text = "Cases:";
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 34);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(577, 3);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // fillPanel
            // 
            this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillPanel.Location = new System.Drawing.Point(0, 37);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new System.Drawing.Size(577, 370);
            this.fillPanel.TabIndex = 2;
            // 
            // RiskWillsAndDeedsListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.fillPanel);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.topPanel);
            this.Name = "RiskWillsAndDeedsListControl";
            this.Size = new System.Drawing.Size(577, 407);
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel topPanel;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Panel fillPanel;
        private System.Windows.Forms.Label _lblFilter;
        private System.Windows.Forms.ComboBox _cboFilter;

    }
}
