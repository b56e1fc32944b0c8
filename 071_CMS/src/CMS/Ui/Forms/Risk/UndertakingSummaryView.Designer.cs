namespace CMS.Ui.Forms.Risk
{
    partial class UndertakingSummaryView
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
            this.undertakingsSummaryListViewPanel = new System.Windows.Forms.Panel();
            this.undertakingsFilterComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // undertakingsSummaryListViewPanel
            // 
            this.undertakingsSummaryListViewPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.undertakingsSummaryListViewPanel.Location = new System.Drawing.Point(3, 30);
            this.undertakingsSummaryListViewPanel.Name = "undertakingsSummaryListViewPanel";
            this.undertakingsSummaryListViewPanel.Size = new System.Drawing.Size(756, 235);
            this.undertakingsSummaryListViewPanel.TabIndex = 0;
            // 
            // undertakingsFilterComboBox
            // 
            this.undertakingsFilterComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.undertakingsFilterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.undertakingsFilterComboBox.FormattingEnabled = true;
            this.undertakingsFilterComboBox.Items.AddRange(new object[] {
            "Complied With",
            "Outstanding",
            "Off"});
            this.undertakingsFilterComboBox.Location = new System.Drawing.Point(626, 3);
            this.undertakingsFilterComboBox.Name = "undertakingsFilterComboBox";
            this.undertakingsFilterComboBox.Size = new System.Drawing.Size(121, 21);
            this.undertakingsFilterComboBox.TabIndex = 1;
            this.undertakingsFilterComboBox.SelectedIndexChanged += new System.EventHandler(this.undertakingsFilterComboBox_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(504, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(95, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Filter Undertakings";
            // 
            // UndertakingSummaryView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.undertakingsFilterComboBox);
            this.Controls.Add(this.undertakingsSummaryListViewPanel);
            this.Name = "UndertakingSummaryView";
            this.Size = new System.Drawing.Size(762, 268);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel undertakingsSummaryListViewPanel;
        private System.Windows.Forms.ComboBox undertakingsFilterComboBox;
        private System.Windows.Forms.Label label1;
    }
}
