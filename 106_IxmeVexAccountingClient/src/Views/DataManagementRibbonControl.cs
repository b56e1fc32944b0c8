/*
 * Builds a ribbon page titled Management whose Data Management dropdown opens a popup menu with
 * logical and permanent matter deletion items. Both items call one method, with a flag choosing
 * the deletion mode. That method has the user pick a case report, passes the report to the
 * deletion form, and shows the form maximized in the desktop MDI parent only when matters were
 * found.
 */
using LANBEREX.Infrastructure.Resources;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using CMS.Ui.Forms.Case;
using CMS.Ui.Reports.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using Microsoft.Practices.CompositeUI.SmartParts;
using System.ComponentModel;
using System.Windows.Forms;
using CMS.Ui.Desktop;

namespace IxmeVex.Accounting.Client.Views
{
    [SmartPart]
    public class DataManagementRibbonControl : LANBEREX.SmartClient.Infrastructure.Library.Views.BaseView, IDataManagementRibbonControl, IRibbonTabPageView
    {
        private System.ComponentModel.IContainer components = null;

		#region Control Variables
		internal RibbonControl ribbonControl;
		private PopupMenu dataManagementPopupMenu;
		public RibbonPage dataManagementRibbonPage;
		public BarButtonItem dataManagementBarButtonItem;
        public BarButtonItem logicalMatterDeletionBarButtonItem;
		public BarButtonItem permanentMatterDeletionBarButtonItem;
		public RibbonPageGroup dataManagementRibbonPageGroup;
		#endregion

		public DataManagementRibbonControl() => this.InitializeComponent();

		/// <summary>
		/// Returns null, so no check item is supplied for this tab.
		/// </summary>
		public BarCheckItem TabBarItem => null;

		public void OnPageActivate()
		{
		}

		public void OnPageDeactivate()
		{
		}

		public void OnPageLoad()
		{
		}

		#region Control Event
		private void LogicalMatterDeletionBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			ShowMatterDeletionForm(false);
		}

		private void PermanentMatterDeletionBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			ShowMatterDeletionForm(true);
		}

		private void ShowMatterDeletionForm(bool permanentDeletion) 
		{
			// The deletion form is created first because its FindCaseReports supplies the reports
			// offered in the selection dialog.
			MatterDeletionForm LogicalMatterDeletion = new MatterDeletionForm(permanentDeletion: permanentDeletion);
			ReportSelectionForm reportSelectionForm = new ReportSelectionForm(LogicalMatterDeletion.FindCaseReports(), ReportSelectionForm.ReportTypes.Case);
			// Any result other than OK leaves without showing the deletion form.
			if (reportSelectionForm.ShowDialog() != DialogResult.OK)
				return;
			LogicalMatterDeletion.SetReportData(reportSelectionForm.Report);
			// When the chosen report yields no matters, the form is never shown.
			if (LogicalMatterDeletion.MattersFound)
			{
				// The MDI parent is assigned before Show so the form opens as a child window.
				LogicalMatterDeletion.MdiParent = DesktopMdiParent.Instance.MdiParent;
				LogicalMatterDeletion.WindowState = FormWindowState.Maximized;
				LogicalMatterDeletion.BringToFront();
				LogicalMatterDeletion.Show();
			}
		}
		#endregion

		protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
			var superToolTip = new DevExpress.Utils.SuperToolTip();
			var toolTipTitleItem = new DevExpress.Utils.ToolTipTitleItem();
			var toolTipItem = new DevExpress.Utils.ToolTipItem();
			var superToolTip2 = new DevExpress.Utils.SuperToolTip();
			var toolTipItem2 = new DevExpress.Utils.ToolTipItem();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(DataManagementRibbonControl));
			ribbonControl = new RibbonControl();
			logicalMatterDeletionBarButtonItem = new BarButtonItem();
			permanentMatterDeletionBarButtonItem = new BarButtonItem();
			dataManagementBarButtonItem = new BarButtonItem();
			dataManagementPopupMenu = new PopupMenu(components);
			dataManagementRibbonPage = new RibbonPage();
			dataManagementRibbonPageGroup = new RibbonPageGroup();
			((System.ComponentModel.ISupportInitialize)ValidationProvider).BeginInit();
			((System.ComponentModel.ISupportInitialize)ErrorProvider).BeginInit();
			((System.ComponentModel.ISupportInitialize)ribbonControl).BeginInit();
			((ISupportInitialize)dataManagementPopupMenu).BeginInit();
			SuspendLayout();
			// 
			// ribbonControl
			// 
			ribbonControl.ApplicationButtonText = null;
			ribbonControl.ExpandCollapseItem.Id = 0;
			ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] { ribbonControl.ExpandCollapseItem, ribbonControl.SearchEditItem, logicalMatterDeletionBarButtonItem, permanentMatterDeletionBarButtonItem, dataManagementBarButtonItem });
			ribbonControl.Location = new System.Drawing.Point(0, 0);
			ribbonControl.MaxItemId = 13;
			ribbonControl.Name = "ribbonControl";
			ribbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] { dataManagementRibbonPage });
			ribbonControl.ShowToolbarCustomizeItem = false;
			ribbonControl.Size = new System.Drawing.Size(313, 116);
			ribbonControl.Toolbar.ShowCustomizeItem = false;
			ribbonControl.ToolbarLocation = RibbonQuickAccessToolbarLocation.Hidden;
			// 
			// LogicalMatterDeletionBarButtonItem
			// 
			logicalMatterDeletionBarButtonItem.Caption = "Logical Matter Deletion";
			logicalMatterDeletionBarButtonItem.Id = 11;
			logicalMatterDeletionBarButtonItem.Name = "logicalMatterDeletionBarButtonItem";
			logicalMatterDeletionBarButtonItem.ItemClick += LogicalMatterDeletionBarButtonItem_ItemClick;
			// 
			// permanentMatterDeletionBarButtonItem
			// 
			permanentMatterDeletionBarButtonItem.Caption = "Permanent Matter Deletion";
			permanentMatterDeletionBarButtonItem.Id = 12;
			permanentMatterDeletionBarButtonItem.Name = "permanentMatterDeletionBarButtonItem";
			permanentMatterDeletionBarButtonItem.ItemClick += PermanentMatterDeletionBarButtonItem_ItemClick;
			// 
			// dataManagementBarButtonItem
			// 
			dataManagementBarButtonItem.ActAsDropDown = true;
			dataManagementBarButtonItem.ButtonStyle = BarButtonStyle.DropDown;
			dataManagementBarButtonItem.Caption = "Data\nManagement";
			dataManagementBarButtonItem.DropDownControl = dataManagementPopupMenu;
			dataManagementBarButtonItem.Id = 6;
			dataManagementBarButtonItem.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("dataManagementBarButtonItem.ImageOptions.Image");
			dataManagementBarButtonItem.Name = "dataManagementBarButtonItem";
			dataManagementBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
			// 
			// dataManagementPopupMenu
			// 
			dataManagementPopupMenu.ItemLinks.Add(logicalMatterDeletionBarButtonItem);
			dataManagementPopupMenu.ItemLinks.Add(permanentMatterDeletionBarButtonItem);
			dataManagementPopupMenu.Name = "dataManagementPopupMenu";
			dataManagementPopupMenu.Ribbon = ribbonControl;
			// 
			// dataManagementRibbonPage
			// 
			dataManagementRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] { dataManagementRibbonPageGroup });
			dataManagementRibbonPage.MergeOrder = 500;
			dataManagementRibbonPage.Name = "dataManagementRibbonPage";
			dataManagementRibbonPage.Text = "Management";
			// 
			// dataManagementRibbonPageGroup
			// 
			dataManagementRibbonPageGroup.ItemLinks.Add(dataManagementBarButtonItem);
			dataManagementRibbonPageGroup.Name = "dataManagementRibbonPageGroup";
			dataManagementRibbonPageGroup.ShowCaptionButton = false;
			dataManagementRibbonPageGroup.Text = "Data Management";
			// 
			// DataManagementRibbonControl
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			Controls.Add(ribbonControl);
			Name = "DataManagementRibbonControl";
			((ISupportInitialize)ValidationProvider).EndInit();
			((ISupportInitialize)ErrorProvider).EndInit();
			((ISupportInitialize)ribbonControl).EndInit();
			((ISupportInitialize)dataManagementPopupMenu).EndInit();
			ResumeLayout(false);
			PerformLayout();
            
        }
    }
}
