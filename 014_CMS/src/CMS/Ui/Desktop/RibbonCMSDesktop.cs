using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress.UIElements;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;

namespace CMS.Ui.Desktop
{
    /// <summary>
    /// The CAB shell's main window (ShellApplication's shell): a ribbon with its application menu, header toolbar
    /// and status bar, and a dock manager. Built by the root work item before the modules load, it registers
    /// the UI extension sites and the docking workspace that the modules add to; ShellApplication adds the MDI
    /// and modal window workspaces on it.
    /// </summary>
    public class RibbonCMSDesktop : RibbonForm
    {
        private readonly RibbonControl ribbon = new RibbonControl();
        private readonly ApplicationMenu applicationMenu = new ApplicationMenu();
        private readonly RibbonStatusBar statusBar = new RibbonStatusBar { Dock = DockStyle.Bottom };
        private readonly BarSubItem connectionStatusItem = new BarSubItem { Caption = "Connection" };
        private readonly DockManager dockManager = new DockManager();

        [InjectionConstructor]
        public RibbonCMSDesktop([ServiceDependency] WorkItem workItem)
        {
            Text = "IxmeVex";
            WindowState = FormWindowState.Maximized;
            IsMdiContainer = true;
            applicationMenu.Ribbon = ribbon;
            statusBar.Ribbon = ribbon;
            ribbon.StatusBar = statusBar;
            Controls.Add(statusBar);
            Controls.Add(ribbon);
            dockManager.Form = this;
            ribbon.Items.Add(connectionStatusItem);
            statusBar.ItemLinks.Add(connectionStatusItem);

            workItem.UIExtensionSites.RegisterSite(UIExtensionSiteNames.MainMenu, new RibbonPageCollectionUIAdapter(ribbon.Pages));
            workItem.UIExtensionSites.RegisterSite(UIExtensionSiteNames.ApplicationMenu, new BarLinksCollectionUIAdapter(applicationMenu.ItemLinks, ribbon.Items));
            workItem.UIExtensionSites.RegisterSite(UIExtensionSiteNames.HeaderToolbar, new BarLinksCollectionUIAdapter(ribbon.PageHeaderItemLinks, ribbon.Items));
            workItem.UIExtensionSites.RegisterSite(UIExtensionSiteNames.ConnectionStatusMenu, new BarLinksCollectionUIAdapter(connectionStatusItem.ItemLinks, ribbon.Items));
            workItem.UIExtensionSites.RegisterSite(UIExtensionSiteNames.MainStatus, new RibbonStatusBarUIAdapter(statusBar));
            workItem.Workspaces.Add(new DockingWorkspace(dockManager), WorkspaceNames.ShellDockingWorkspace);
        }

        /// <summary>The shell's ribbon, which the MDI workspace shows each view's pages and status items on.</summary>
        public RibbonControl Ribbon
        {
            get { return ribbon; }
        }
    }
}
