using IxmeVex.Infrastructure.Interface.Constants;

namespace IxmeVex.Infrastructure.Client
{
    partial class RibbonContributions
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl;
        public DevExpress.XtraBars.Ribbon.RibbonPage homeRibbonPage;
        public DevExpress.XtraBars.Ribbon.RibbonPageGroup commonRibbonPageGroup;
        public DevExpress.XtraBars.BarButtonItem scheduledJobsBarButtonItem;
        public DevExpress.XtraBars.BarButtonItem dashboardBarButtonItem;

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
            this.ribbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.scheduledJobsBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.dashboardBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.homeRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.commonRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).BeginInit();
            this.SuspendLayout();

            // 
            // ribbonControl
            // 
            this.ribbonControl.ApplicationButtonText = null;
            this.ribbonControl.ExpandCollapseItem.Id = 0;
            this.ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
			this.ribbonControl.ExpandCollapseItem,
            this.scheduledJobsBarButtonItem,
            this.dashboardBarButtonItem});
            this.ribbonControl.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl.MaxItemId = 3;
            this.ribbonControl.Name = "ribbonControl";
            this.ribbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.homeRibbonPage});
            this.ribbonControl.Size = new System.Drawing.Size(755, 141);
            // 
            // scheduledJobsBarButtonItem
            // 
            this.scheduledJobsBarButtonItem.Caption = "Scheduled Jobs";
            this.scheduledJobsBarButtonItem.Glyph = global::IxmeVex.Infrastructure.Client.Properties.Resources.Schedule_16;
            this.scheduledJobsBarButtonItem.Id = 1;
            this.scheduledJobsBarButtonItem.LargeGlyph = global::IxmeVex.Infrastructure.Client.Properties.Resources.Schedule_32;
            this.scheduledJobsBarButtonItem.Name = "scheduledJobsBarButtonItem";

            // 
            // dashboardBarButtonItem
            // 
            this.dashboardBarButtonItem.Caption = "Dashboard";
            this.dashboardBarButtonItem.Glyph = global::IxmeVex.Infrastructure.Client.Properties.Resources.Dashboard_16;
            this.dashboardBarButtonItem.Id = 2;
            this.dashboardBarButtonItem.LargeGlyph = global::IxmeVex.Infrastructure.Client.Properties.Resources.Dashboard_32;
            this.dashboardBarButtonItem.Name = "dashboardBarButtonItem";

            // 
            // homeRibbonPage
            // 
            this.homeRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.commonRibbonPageGroup});
            this.homeRibbonPage.MergeOrder = 100;
            this.homeRibbonPage.Name = "homeRibbonPage";
            this.homeRibbonPage.Text = "Home";
            // 
            // commonRibbonPageGroup
            // 
            this.commonRibbonPageGroup.ItemLinks.Add(this.dashboardBarButtonItem);
            this.commonRibbonPageGroup.ItemLinks.Add(this.scheduledJobsBarButtonItem);

            this.commonRibbonPageGroup.Name = "commonRibbonPageGroup";
            this.commonRibbonPageGroup.ShowCaptionButton = false;
            this.commonRibbonPageGroup.Text = "Common";
            // 
            // RibbonContributions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.ribbonControl);
            this.Name = "RibbonContributions";
            this.Size = new System.Drawing.Size(755, 420);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }

}
