/*
 * Runs when the module loads. It registers services (none yet) and, unless running as the
 * scheduler service, adds a Perfect Portal ribbon button. The button is added only if the
 * management session reports that Perfect Portal is integrated. The button's page is merged into
 * the root work item's "LawyerHomeGroups", and the button is wired to the ManagePerfectPortal
 * command.
 */
using System;
using Microsoft.Practices.CompositeUI;
using LANBEREX.SmartClient.Infrastructure.Library;
using CMS.Business.Util;
using CMS.PerfectPortal.Jalravel.Interface;

namespace IxmeVex.PerfectPortal.Jalravel.Client
{
    public class ModuleController : LANBEREX.SmartClient.Infrastructure.Library.ModuleController
    {
        public override void Run()
        {
            RegisterServices();

            if (!IsSchedulerService)
            {
                //we only want to extend the user interface if not running as a service
                ExtendMenu();
            }
        }

        private void RegisterServices()
        {

        }

        private void ExtendMenu()
        {
            try
            {
                if (PerfectPortalMgmtSession.IsPerfectPortalIntegrated())
                {
                    RibbonContributions controller;

                    controller = WorkItem.SmartParts.AddNew<RibbonContributions>();
                    LANBEREX.SmartClient.Infrastructure.Library.ModuleController.RegisterAndExtendMenu(WorkItem.RootWorkItem,
                                "LawyerHomeGroups", controller.homeRibbonPage);

                    // Binding ItemClick to this command name sends clicks to
                    // Module.OnManageRequests, which handles the same name.
                    WorkItem.Commands["IxmeVex.PerfectPortal.Interface.Constants.ManagePerfectPortal"].AddInvoker(controller.perfectPortalBarButton, "ItemClick");
                }
            }
            catch (Exception ex) 
            {
                // Any exception is logged and swallowed, so the shell still starts, just without
                // the button.
                CMSLogger.Logger.Error("Cannot contact PerfectPortalMgmtSession", ex);
            }
        }

        private IPerfectPortalMgmtSession PerfectPortalMgmtSession
        {
            get
            {
                // Each get calls SessionResolver.Resolve with the interface type and this
                // registration name.
                return (IPerfectPortalMgmtSession)SessionResolver.Resolve(typeof(IPerfectPortalMgmtSession), 
                                                "PefectPortalMgmtSession");
            }
        }
    }
}
