namespace IxmeVex.Accounting.Ireland.Client
{
    partial class TrustInterestTransferRibbonContribution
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
            ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            interestClientTransferBarButton = new DevExpress.XtraBars.BarButtonItem();
            calculateAllMatterInterestButtonItem = new DevExpress.XtraBars.BarButtonItem();
            officeRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            calcInterestRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            ((System.ComponentModel.ISupportInitialize)ribbonControl1).BeginInit();
            SuspendLayout();
            // 
            // ribbonControl1
            // 
            ribbonControl1.ApplicationButtonText = null;
            ribbonControl1.EmptyAreaImageOptions.ImagePadding = new System.Windows.Forms.Padding(24);
            ribbonControl1.ExpandCollapseItem.Id = 0;
            ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] { ribbonControl1.ExpandCollapseItem, ribbonControl1.SearchEditItem, interestClientTransferBarButton, calculateAllMatterInterestButtonItem });
            ribbonControl1.Location = new System.Drawing.Point(0, 0);
            ribbonControl1.MaxItemId = 2;
            ribbonControl1.Name = "ribbonControl1";
            ribbonControl1.OptionsMenuMinWidth = 264;
            ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] { officeRibbonPage });
            ribbonControl1.Size = new System.Drawing.Size(414, 126);
            ribbonControl1.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            // 
            // interestClientTransferBarButton
            // 
            interestClientTransferBarButton.Caption = "Interest Trust Transfer";
            interestClientTransferBarButton.Id = 0;
            interestClientTransferBarButton.ImageOptions.Image = Properties.Resources.convert_16x16;
            interestClientTransferBarButton.ImageOptions.LargeImage = Properties.Resources.convert_32x32;
            interestClientTransferBarButton.Name = "interestClientTransferBarButton";
            interestClientTransferBarButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            // 
            // calculateAllMatterInterestButtonItem
            // 
            calculateAllMatterInterestButtonItem.Caption = "Calculate All Matters Interest";
            calculateAllMatterInterestButtonItem.Id = 1;
            calculateAllMatterInterestButtonItem.ImageOptions.Image = Properties.Resources.calculatenow_16x164;
            calculateAllMatterInterestButtonItem.ImageOptions.LargeImage = Properties.Resources.calculatenow_32x324;
            calculateAllMatterInterestButtonItem.Name = "calculateAllMatterInterestButtonItem";
            // 
            // officeRibbonPage
            // 
            officeRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] { calcInterestRibbonPageGroup });
            officeRibbonPage.MergeOrder = 300;
            officeRibbonPage.Name = "officeRibbonPage";
            officeRibbonPage.Text = "Trust";
            // 
            // calcInterestRibbonPageGroup
            // 
            calcInterestRibbonPageGroup.ItemLinks.Add(calculateAllMatterInterestButtonItem);
            calcInterestRibbonPageGroup.MergeOrder = 900;
            calcInterestRibbonPageGroup.Name = "calcInterestRibbonPageGroup";
            calcInterestRibbonPageGroup.Text = "Trust Interest";
            // 
            // TrustInterestTransferRibbonContribution
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            Controls.Add(ribbonControl1);
            Name = "TrustInterestTransferRibbonContribution";
            Size = new System.Drawing.Size(414, 244);
            ((System.ComponentModel.ISupportInitialize)ribbonControl1).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion

        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
        internal DevExpress.XtraBars.BarButtonItem interestClientTransferBarButton;
        internal DevExpress.XtraBars.Ribbon.RibbonPageGroup calcInterestRibbonPageGroup;
        internal DevExpress.XtraBars.Ribbon.RibbonPage officeRibbonPage;
        internal DevExpress.XtraBars.BarButtonItem calculateAllMatterInterestButtonItem;
    }
}
