using System.ComponentModel;
using System.Windows.Forms;

namespace IxmeVex.Accounting.Ireland.Client
{
    public class RibbonContribution : DevExpress.XtraEditors.XtraUserControl
    {
        private System.ComponentModel.IContainer components = null;

        public RibbonContribution()
        {
            this.InitializeComponent();
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RibbonContribution));
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.ledesWIPBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.officeRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.deftRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbonControl1
            // 
            this.ribbonControl1.ApplicationButtonText = null;
            this.ribbonControl1.ExpandCollapseItem.Id = 0;
            this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl1.ExpandCollapseItem,
            this.ledesWIPBarButton});
            this.ribbonControl1.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl1.MaxItemId = 1;
            this.ribbonControl1.Name = "ribbonControl1";
            this.ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.officeRibbonPage});
            this.ribbonControl1.Size = new System.Drawing.Size(414, 116);
            this.ribbonControl1.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            // 
            // ledesWIPBarButton
            // 
            this.ledesWIPBarButton.Caption = "Busylamp WIP";
            this.ledesWIPBarButton.Id = 0;
            this.ledesWIPBarButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("ledesWIPBarButton.ImageOptions.Image")));
            this.ledesWIPBarButton.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("ledesWIPBarButton.ImageOptions.LargeImage")));
            this.ledesWIPBarButton.Name = "ledesWIPBarButton";
            this.ledesWIPBarButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)
                        | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText));
            // 
            // officeRibbonPage
            // 
            this.officeRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.deftRibbonPageGroup});
            this.officeRibbonPage.MergeOrder = 300;
            this.officeRibbonPage.Name = "officeRibbonPage";
            this.officeRibbonPage.Text = "Office";
            // 
            // deftRibbonPageGroup
            // 
            this.deftRibbonPageGroup.ItemLinks.Add(this.ledesWIPBarButton);
            this.deftRibbonPageGroup.Name = "deftRibbonPageGroup";
            toolTipTitleItem1.Text = "Busylamp WIP";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "Busylamp WIP";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.deftRibbonPageGroup.SuperTip = superToolTip1;
            this.deftRibbonPageGroup.Text = "Busylamp";

            // 
            // RibbonContribution
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.ribbonControl1);
            this.Name = "RibbonContribution";
            this.Size = new System.Drawing.Size(414, 244);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
        internal DevExpress.XtraBars.BarButtonItem ledesWIPBarButton;
        internal DevExpress.XtraBars.Ribbon.RibbonPage officeRibbonPage;
        internal DevExpress.XtraBars.Ribbon.RibbonPageGroup deftRibbonPageGroup;
    }
}
