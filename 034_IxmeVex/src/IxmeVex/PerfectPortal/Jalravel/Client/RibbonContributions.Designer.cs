using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using System.ComponentModel;
using System.Windows.Forms;

namespace IxmeVex.PerfectPortal.Jalravel.Client
{
    internal class RibbonContributions : UserControl
    {
        private IContainer components = null;
        private RibbonControl ribbonControl1;
        private RibbonPageGroup ribbonPageGroup1;
        internal BarButtonItem perfectPortalBarButton;
        internal RibbonPage homeRibbonPage;

		public RibbonContributions()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            SuperToolTip superToolTip1 = new SuperToolTip();
            ToolTipTitleItem toolTipTitleItem2 = new ToolTipTitleItem();
            ToolTipItem toolTipItem2 = new ToolTipItem();
            ribbonControl1 = new RibbonControl();
            perfectPortalBarButton = new BarButtonItem();
            homeRibbonPage = new RibbonPage();
            ribbonPageGroup1 = new RibbonPageGroup();
            ((ISupportInitialize)ribbonControl1).BeginInit();
            SuspendLayout();
            // 
            // ribbonControl1
            // 
            ribbonControl1.ApplicationButtonText = null;
            ribbonControl1.ExpandCollapseItem.Id = 0;
            ribbonControl1.Items.AddRange(new BarItem[] { ribbonControl1.ExpandCollapseItem, ribbonControl1.SearchEditItem, perfectPortalBarButton });
            ribbonControl1.Location = new System.Drawing.Point(0, 0);
            ribbonControl1.MaxItemId = 6;
            ribbonControl1.Name = "ribbonControl1";
            ribbonControl1.Pages.AddRange(new RibbonPage[] { homeRibbonPage });
            ribbonControl1.Size = new System.Drawing.Size(629, 141);
            ribbonControl1.Visible = false;
            // 
            // perfectPortalBarButton
            // 
            perfectPortalBarButton.Caption = "Perfect Portal";
            perfectPortalBarButton.Id = 1;
            perfectPortalBarButton.ImageOptions.Image = Properties.Resources.perfectportal_16;
            perfectPortalBarButton.ImageOptions.LargeImage = Properties.Resources.perfectportal_32; 
            perfectPortalBarButton.Name = "perfectPortalBarButton";
            perfectPortalBarButton.RibbonStyle = RibbonItemStyles.All;
            toolTipTitleItem2.Text = "Perfect Portal View";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = "Allows you to add matters from Perfect Portal.";
            superToolTip1.Items.Add(toolTipTitleItem2);
            superToolTip1.Items.Add(toolTipItem2);
            perfectPortalBarButton.SuperTip = superToolTip1;
            // 
            // homeRibbonPage
            // 
            homeRibbonPage.Groups.AddRange(new RibbonPageGroup[] { ribbonPageGroup1 });
            homeRibbonPage.MergeOrder = 100;
            homeRibbonPage.Name = "homeRibbonPage";
            homeRibbonPage.Text = "Home";
            // 
            // ribbonPageGroup1
            // 
            ribbonPageGroup1.AllowTextClipping = false;
            ribbonPageGroup1.ItemLinks.Add(perfectPortalBarButton, true, "", "", true);
            ribbonPageGroup1.MergeOrder = 11000;
            ribbonPageGroup1.Name = "ribbonPageGroup1";
            ribbonPageGroup1.ShowCaptionButton = false;
            ribbonPageGroup1.Text = "Perfect Portal";
            // 
            // RibbonContributions
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(ribbonControl1);
            Name = "RibbonContributions";
            Size = new System.Drawing.Size(629, 311);
            ((ISupportInitialize)ribbonControl1).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }
	}
}
