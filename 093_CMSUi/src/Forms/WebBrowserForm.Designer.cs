using System;
using System.Drawing;
using System.Windows.Forms;

namespace CMS.Ui.Forms
{
    partial class WebBrowserForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WebBrowserForm));
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.webBrowserToolStripBackButton = new System.Windows.Forms.ToolStripButton();
            this.webBrowserToolStripForwardButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.webBrowserToolStripUrlLabel = new System.Windows.Forms.ToolStripLabel();
            this.webBrowserToolStripUrlTextBox = new System.Windows.Forms.ToolStripTextBox();
            this.webBrowserToolStripGoButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.webBrowserToolStripRefreshButton = new System.Windows.Forms.ToolStripButton();
            this.webBrowserToolStripStopButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.webBrowserToolStripExternalBrowserButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusProgressLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusWebpageStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripContainer3 = new System.Windows.Forms.ToolStripContainer();
            this.toolStripContainer2 = new System.Windows.Forms.ToolStripContainer();
            this.toolStrip1.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.toolStripContainer3.SuspendLayout();
            this.toolStripContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // webBrowser
            // 
            this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser.Location = new System.Drawing.Point(0, 0);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.Size = new System.Drawing.Size(949, 519);
            this.webBrowser.TabIndex = 0;
            this.webBrowser.Url = new System.Uri("", System.UriKind.Relative);
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.SystemColors.Control;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.webBrowserToolStripBackButton,
            this.webBrowserToolStripForwardButton,
            this.toolStripSeparator1,
            this.webBrowserToolStripUrlLabel,
            this.webBrowserToolStripUrlTextBox,
            this.webBrowserToolStripGoButton,
            this.toolStripSeparator2,
            this.webBrowserToolStripRefreshButton,
            this.webBrowserToolStripStopButton,
            this.toolStripSeparator3,
            this.webBrowserToolStripExternalBrowserButton});
            this.toolStrip1.Location = new System.Drawing.Point(3, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Padding = new System.Windows.Forms.Padding(5);
            this.toolStrip1.Size = new System.Drawing.Size(812, 33);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // webBrowserToolStripBackButton
            // 
            this.webBrowserToolStripBackButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.webBrowserToolStripBackButton.Image = ((System.Drawing.Image)(resources.GetObject("webBrowserToolStripBackButton.Image")));
            this.webBrowserToolStripBackButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.webBrowserToolStripBackButton.Name = "webBrowserToolStripBackButton";
            this.webBrowserToolStripBackButton.Size = new System.Drawing.Size(36, 20);
            this.webBrowserToolStripBackButton.Text = "Back";
            this.webBrowserToolStripBackButton.Click += new System.EventHandler(this.webBrowserToolStripBackButton_Click);
            // 
            // webBrowserToolStripForwardButton
            // 
            this.webBrowserToolStripForwardButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.webBrowserToolStripForwardButton.Image = ((System.Drawing.Image)(resources.GetObject("webBrowserToolStripForwardButton.Image")));
            this.webBrowserToolStripForwardButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.webBrowserToolStripForwardButton.Name = "webBrowserToolStripForwardButton";
            this.webBrowserToolStripForwardButton.Size = new System.Drawing.Size(54, 20);
            this.webBrowserToolStripForwardButton.Text = "Forward";
            this.webBrowserToolStripForwardButton.Click += new System.EventHandler(this.webBrowserToolStripForwardButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 23);
            // 
            // webBrowserToolStripUrlLabel
            // 
            this.webBrowserToolStripUrlLabel.Name = "webBrowserToolStripUrlLabel";
            this.webBrowserToolStripUrlLabel.Size = new System.Drawing.Size(31, 20);
            this.webBrowserToolStripUrlLabel.Text = "URL:";
            // 
            // webBrowserToolStripUrlTextBox
            // 
            this.webBrowserToolStripUrlTextBox.Name = "webBrowserToolStripUrlTextBox";
            this.webBrowserToolStripUrlTextBox.Size = new System.Drawing.Size(400, 23);
            this.webBrowserToolStripUrlTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.webBrowserToolStripUrlTextBox_KeyDown);
            // 
            // webBrowserToolStripGoButton
            // 
            this.webBrowserToolStripGoButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.webBrowserToolStripGoButton.Image = ((System.Drawing.Image)(resources.GetObject("webBrowserToolStripGoButton.Image")));
            this.webBrowserToolStripGoButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.webBrowserToolStripGoButton.Name = "webBrowserToolStripGoButton";
            this.webBrowserToolStripGoButton.Size = new System.Drawing.Size(26, 20);
            this.webBrowserToolStripGoButton.Text = "Go";
            this.webBrowserToolStripGoButton.Click += new System.EventHandler(this.webBrowserToolStripGoButton_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 23);
            // 
            // webBrowserToolStripRefreshButton
            // 
            this.webBrowserToolStripRefreshButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.webBrowserToolStripRefreshButton.Image = ((System.Drawing.Image)(resources.GetObject("webBrowserToolStripRefreshButton.Image")));
            this.webBrowserToolStripRefreshButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.webBrowserToolStripRefreshButton.Name = "webBrowserToolStripRefreshButton";
            this.webBrowserToolStripRefreshButton.Size = new System.Drawing.Size(50, 20);
            this.webBrowserToolStripRefreshButton.Text = "Refresh";
            this.webBrowserToolStripRefreshButton.Click += new System.EventHandler(this.webBrowserToolStripRefreshButton_Click);
            // 
            // webBrowserToolStripStopButton
            // 
            this.webBrowserToolStripStopButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.webBrowserToolStripStopButton.Image = ((System.Drawing.Image)(resources.GetObject("webBrowserToolStripStopButton.Image")));
            this.webBrowserToolStripStopButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.webBrowserToolStripStopButton.Name = "webBrowserToolStripStopButton";
            this.webBrowserToolStripStopButton.Size = new System.Drawing.Size(35, 20);
            this.webBrowserToolStripStopButton.Text = "Stop";
            this.webBrowserToolStripStopButton.Click += new System.EventHandler(this.webBrowserToolStripStopButton_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 23);
            // 
            // webBrowserToolStripExternalBrowserButton
            // 
            this.webBrowserToolStripExternalBrowserButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.webBrowserToolStripExternalBrowserButton.Image = ((System.Drawing.Image)(resources.GetObject("webBrowserToolStripExternalBrowserButton.Image")));
            this.webBrowserToolStripExternalBrowserButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.webBrowserToolStripExternalBrowserButton.Name = "webBrowserToolStripExternalBrowserButton";
            this.webBrowserToolStripExternalBrowserButton.Size = new System.Drawing.Size(139, 20);
            this.webBrowserToolStripExternalBrowserButton.Text = "Launch External Browser";
            this.webBrowserToolStripExternalBrowserButton.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.BottomToolStripPanel
            // 
            this.toolStripContainer1.BottomToolStripPanelVisible = false;
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.AutoScroll = true;
            this.toolStripContainer1.ContentPanel.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripContainer1.ContentPanel.Controls.Add(this.webBrowser);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.statusStrip1);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.toolStripContainer3);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(949, 541);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(949, 574);
            this.toolStripContainer1.TabIndex = 2;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
            this.toolStripContainer1.TopToolStripPanel.Margin = new System.Windows.Forms.Padding(5);
            this.toolStripContainer1.TopToolStripPanel.Padding = new System.Windows.Forms.Padding(5);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusProgressLabel,
            this.toolStripProgressBar,
            this.toolStripStatusWebpageStatusLabel});
            this.statusStrip1.Location = new System.Drawing.Point(0, 519);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(949, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusProgressLabel
            // 
            this.toolStripStatusProgressLabel.Name = "toolStripStatusProgressLabel";
            this.toolStripStatusProgressLabel.Size = new System.Drawing.Size(55, 17);
            this.toolStripStatusProgressLabel.Text = "Progress ";
            // 
            // toolStripProgressBar
            // 
            this.toolStripProgressBar.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripProgressBar.Name = "toolStripProgressBar";
            this.toolStripProgressBar.Size = new System.Drawing.Size(100, 16);
            // 
            // toolStripStatusWebpageStatusLabel
            // 
            this.toolStripStatusWebpageStatusLabel.Name = "toolStripStatusWebpageStatusLabel";
            this.toolStripStatusWebpageStatusLabel.Size = new System.Drawing.Size(39, 17);
            this.toolStripStatusWebpageStatusLabel.Text = "Status";
            // 
            // toolStripContainer3
            // 
            // 
            // toolStripContainer3.ContentPanel
            // 
            this.toolStripContainer3.ContentPanel.Size = new System.Drawing.Size(895, 175);
            this.toolStripContainer3.Location = new System.Drawing.Point(44, 60);
            this.toolStripContainer3.Name = "toolStripContainer3";
            this.toolStripContainer3.RightToolStripPanelVisible = false;
            this.toolStripContainer3.Size = new System.Drawing.Size(895, 175);
            this.toolStripContainer3.TabIndex = 4;
            this.toolStripContainer3.Text = "toolStripContainer3";
            this.toolStripContainer3.TopToolStripPanelVisible = false;
            // 
            // toolStripContainer2
            // 
            // 
            // toolStripContainer2.BottomToolStripPanel
            // 
            this.toolStripContainer2.BottomToolStripPanelVisible = false;
            // 
            // toolStripContainer2.ContentPanel
            // 
            this.toolStripContainer2.ContentPanel.Size = new System.Drawing.Size(808, 150);
            this.toolStripContainer2.LeftToolStripPanelVisible = false;
            this.toolStripContainer2.Location = new System.Drawing.Point(134, 112);
            this.toolStripContainer2.Name = "toolStripContainer2";
            this.toolStripContainer2.RightToolStripPanelVisible = false;
            this.toolStripContainer2.Size = new System.Drawing.Size(808, 175);
            this.toolStripContainer2.TabIndex = 3;
            this.toolStripContainer2.Text = "toolStripContainer2";
            // 
            // WebBrowserForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScroll = true;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(949, 574);
            this.Controls.Add(this.toolStripContainer1);
            this.Controls.Add(this.toolStripContainer2);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Name = "WebBrowserForm";
            this.Text = "Browser";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.ContentPanel.PerformLayout();
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.toolStripContainer3.ResumeLayout(false);
            this.toolStripContainer3.PerformLayout();
            this.toolStripContainer2.ResumeLayout(false);
            this.toolStripContainer2.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
        private System.Windows.Forms.WebBrowser webBrowser;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton webBrowserToolStripBackButton;
        private System.Windows.Forms.ToolStripButton webBrowserToolStripForwardButton;
        private System.Windows.Forms.ToolStripLabel webBrowserToolStripUrlLabel;
        private System.Windows.Forms.ToolStripTextBox webBrowserToolStripUrlTextBox;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private ToolStripButton webBrowserToolStripGoButton;
        private ToolStripButton webBrowserToolStripExternalBrowserButton;
        private ToolStripSeparator toolStripSeparator2;
        private StatusStrip statusStrip1;
        private ToolStripProgressBar toolStripProgressBar;
        private ToolStripStatusLabel toolStripStatusWebpageStatusLabel;
        private ToolStripContainer toolStripContainer3;
        private ToolStripContainer toolStripContainer2;
        private ToolStripStatusLabel toolStripStatusProgressLabel;
        private ToolStripButton webBrowserToolStripRefreshButton;
        private ToolStripButton webBrowserToolStripStopButton;
        private ToolStripSeparator toolStripSeparator3;
    }
}
