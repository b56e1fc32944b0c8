namespace IxmeVex.CloudServices.OnRamp.LocalServices.Client.Views
{
    partial class MatterDashboardView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.webBrowser_Dashboard = new System.Windows.Forms.WebBrowser();
            this.refreshButton = new DevExpress.XtraEditors.SimpleButton();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // webBrowser_Dashboard
            // 
            this.webBrowser_Dashboard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser_Dashboard.Location = new System.Drawing.Point(2, 2);
            this.webBrowser_Dashboard.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser_Dashboard.Name = "webBrowser_Dashboard";
            this.webBrowser_Dashboard.Size = new System.Drawing.Size(736, 457);
            this.webBrowser_Dashboard.TabIndex = 0;
            // 
            // refreshButton
            // 
            this.refreshButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.refreshButton.Image = global::LANBEREX.Infrastructure.Resources.IconResources.Refresh_16;
            this.refreshButton.Location = new System.Drawing.Point(645, 5);
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.Size = new System.Drawing.Size(98, 23);
            this.refreshButton.TabIndex = 1;
            this.refreshButton.Text = "Refresh";
            this.refreshButton.Click += new System.EventHandler(this.refreshButton_Click);
            // 
            // panelControl1
            // 
            this.panelControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelControl1.Controls.Add(this.webBrowser_Dashboard);
            this.panelControl1.Location = new System.Drawing.Point(3, 32);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(740, 461);
            this.panelControl1.TabIndex = 2;
            // 
            // MatterDashboardView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.refreshButton);
            this.Name = "MatterDashboardView";
            this.Size = new System.Drawing.Size(746, 496);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.WebBrowser webBrowser_Dashboard;
        private DevExpress.XtraEditors.SimpleButton refreshButton;
        private DevExpress.XtraEditors.PanelControl panelControl1;
    }
}
