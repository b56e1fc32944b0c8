/*
 * Draws one row with an add icon in a narrow panel on the right and an empty fill panel to its
 * left, and raises AddClicked when the icon is clicked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CMS.Ui.Forms.Search
{
    public class AddNewSearchTermCriterialItemControl : UserControl
    {
        private Panel rightPanel;
        private Panel fillPanel;
        private Label optionLabel;
        private System.ComponentModel.IContainer components = null;

        [field: NonSerialized]
        public event EventHandler AddClicked;
        public AddNewSearchTermCriterialItemControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Wired to the icon label's Click in InitializeComponent; it reports this control as the
        /// sender, not the label.
        /// </summary>
        private void OnOptionClicked(object sender, EventArgs e)
        {
            AddClicked(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.rightPanel = new System.Windows.Forms.Panel();
            this.optionLabel = new System.Windows.Forms.Label();
            this.fillPanel = new System.Windows.Forms.Panel();
            this.rightPanel.SuspendLayout();
            this.SuspendLayout();
            this.rightPanel.Controls.Add(this.optionLabel);
            this.rightPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.rightPanel.Location = new System.Drawing.Point(714, 0);
            this.rightPanel.Name = "rightPanel";
            this.rightPanel.Size = new System.Drawing.Size(27, 26);
            this.rightPanel.TabIndex = 3;
            this.optionLabel.Image = global::CMS.Ui.Forms.Resources.Resources.add;
            this.optionLabel.Location = new System.Drawing.Point(3, 3);
            this.optionLabel.Name = "optionLabel";
            this.optionLabel.Size = new System.Drawing.Size(20, 20);
            this.optionLabel.TabIndex = 0;
            this.optionLabel.Click += new System.EventHandler(this.OnOptionClicked);
            // 
            // fillPanel
            // 
            this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillPanel.Location = new System.Drawing.Point(0, 0);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new System.Drawing.Size(714, 26);
            this.fillPanel.TabIndex = 2;
            // 
            // AddNewSearchTermCriterialItemControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.fillPanel);
            this.Controls.Add(this.rightPanel);
            this.Name = "AddNewSearchTermCriterialItemControl";
            this.Size = new System.Drawing.Size(741, 26);
            this.rightPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
