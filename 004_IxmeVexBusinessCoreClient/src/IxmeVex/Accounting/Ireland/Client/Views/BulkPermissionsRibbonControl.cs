/*
 * Puts one ribbon button on a page that the ribbon host merges, and makes that button open the
 * bulk permissions screen at most once. The first click creates a named child work item that holds
 * the view and shows the view in the main workspace. Later clicks reactivate that work item while
 * it still exists. The view's disposal disposes the work item, so the two live and end together.
 */
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace IxmeVex.Accounting.Ireland.Client.Views
{
    /// <summary>
    /// The Management page's "Bulk Permissions" group (the modules merge its page into the "ManagementRibbonGroups"
    /// site for administrators): its button opens the bulk permissions screen (BulkPermissionsView) in its own work
    /// item, or brings the open one forward.
    /// </summary>
    [SmartPart]
    public class BulkPermissionsRibbonControl : BaseView
    {
        /// <summary>
        /// The Contains check and AddNew both use this key, so every click looks for the same child
        /// work item.
        /// </summary>
        private const string BulkPermissionsWorkItem = "workitem://BusinessCore/BulkPermissions";

        private readonly RibbonControl ribbonControl = new RibbonControl();
        public RibbonPage bulkPermissionsRibbonPage = new RibbonPage { Name = "bulkPermissionsRibbonPage", Text = "Management", MergeOrder = 500 };
        public RibbonPageGroup bulkPermissionsRibbonPageGroup = new RibbonPageGroup { Name = "bulkPermissionsRibbonPageGroup", Text = "Bulk Permissions", ShowCaptionButton = false };
        public BarButtonItem bulkPermissionsBarButtonItem = new BarButtonItem { Name = "bulkPermissionsBarButtonItem", Caption = "Bulk\nPermissions", Id = 1 };

        public BulkPermissionsRibbonControl()
        {
            this.bulkPermissionsBarButtonItem.ItemClick += (s, e) => this.ShowBulkPermissions();
            // The item is registered in the ribbon's Items and also linked into the group, which
            // holds only a link to it.
            this.ribbonControl.Items.Add(this.bulkPermissionsBarButtonItem);
            this.bulkPermissionsRibbonPageGroup.ItemLinks.Add(this.bulkPermissionsBarButtonItem);
            this.bulkPermissionsRibbonPage.Groups.Add(this.bulkPermissionsRibbonPageGroup);
            this.ribbonControl.Pages.Add(this.bulkPermissionsRibbonPage);
            this.Controls.Add(this.ribbonControl);
        }

        private void ShowBulkPermissions()
        {
            if (this.WorkItem.WorkItems.Contains(BulkPermissionsWorkItem))
            {
                this.WorkItem.WorkItems[BulkPermissionsWorkItem].Activate();
                return;
            }
            // The work item is created under this control's work item, so the key only has to be
            // unique among that work item's children.
            var workItem = this.WorkItem.WorkItems.AddNew<WorkItem>(BulkPermissionsWorkItem);
            var view = workItem.SmartParts.AddNew<BulkPermissionsView>();
            view.Disposed += (s, e) => workItem.Dispose();
            workItem.Workspaces["MainWorkspace"].Show(view, new RibbonWindowSmartPartInfo { Title = "Bulk Permissions" });
            workItem.Run();
        }
    }
}
