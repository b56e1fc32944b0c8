/*
 * Opens the activity view for a client or matter descriptor. The "cms.matter.activity.tab" setting
 * is read on every Run and defaults to false when absent. It chooses between the accounts edit
 * view, opened on its "Activity Explorer" tab, and the local ActivityForm. On the accounts path
 * the local ID is first mapped to an accounts ID, and a missing-data fault is raised when no
 * mapping exists. For matters, both paths then add the case to the recently-used list and raise an
 * open-case notification, while clients get neither step.
 */
using LANBEREX.Infrastructure.Domain.Exceptions;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.Notification;
using CMS.Config;
using CMS.Ui.Case.Digest;
using CMS.Ui.Forms;
using CMS.Ui.Notification;
using Microsoft.Practices.CompositeUI;
using IxmeVex.BusinessCore.Client.Interface.DataTypes;
using IxmeVex.Jalravel.Interface.Services;
using System.Windows.Forms;

namespace CMS.EvlaLin.UI
{
    public class IntegratedActivityExplorerAction : IActivityExplorerAction
    {
        private IIntegrationService IntegrationService =>
            Module.WorkItem.Services.Get<IIntegrationService>();

        private IActionCatalogService ActionCatalog =>
            Module.WorkItem.Services.Get<IActionCatalogService>();

        private IMessageBoxService MessageBoxService =>
            Module.WorkItem.Services.Get<IMessageBoxService>();

        public void Run(IDDInfoDescriptor infoDes)
        {
            
            // Despite its name, the flag decides the path for clients as well as matters.
            bool useCoreActivities = CMSConfigurationSettings.GetConfigBoolean("cms.matter.activity.tab", false);

            if (infoDes is CMS.Business.DataDriven.IClientInfoDescriptor)
            {
                if (useCoreActivities)
                {
                    var devId = IntegrationService.GetEvlaLinID("Client", infoDes.ID);
                    // Null means the client has no accounts record, and throwing here stops Run
                    // before the edit action is started.
                    if (devId == null)
                        throw FaultUtils.CreateFaultException(new MissingDataFault(string.Format("Cannot open this Client: it is not setup in the accounts database. (OEClientID[{0}])", infoDes.ID)));

                    ActionCatalog.Execute("O:BusinessCore.EditClient", Module.WorkItem, this, new ClientEditWorkItemArgs
                    {
                        C1ClientID = devId.Value,
                        SelectedTab = "Activity Explorer"
                    });
                }
                else
                {
                    // The local path needs no ID mapping, so a client that is missing from the
                    // accounts database still opens here.
                    ActivityForm.ShowInstance(infoDes);
                }
            }
            else if (infoDes is CMS.Business.DataDriven.ICaseInfoDescriptor)
            {
                if (useCoreActivities)
                {
                    var devId = IntegrationService.GetEvlaLinID("Matter", infoDes.ID);
                    if (devId == null)
                        throw FaultUtils.CreateFaultException(new MissingDataFault(string.Format("Cannot open this Matter: it is not setup in the accounts database. (OECaseID[{0}])", infoDes.ID)));

                    var args = new MatterEditWorkItemArgs
                    {
                        C1MatterID = devId.Value,
                        OEMatterID = infoDes.ID,
                        OEMatterInfoDesc = infoDes as ICaseInfoDescriptor,
                        SelectedTab = "Activity Explorer"
                    };

                    ActionCatalog.Execute("O:BusinessCore.EditMatter", Module.WorkItem, this, args);

                    // This runs after the edit action, so an exception from Execute leaves the
                    // case out of the recent list and unannounced.
                    CaseRecentlyUsedSingleton.Instance.Manager.Add(infoDes as ICaseInfoDescriptor);
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.OPEN_CASE, NotificationType.CREATE, infoDes));

                }
                else
                {
                    // The local form path records and announces the case in the same way as the
                    // accounts path.
                    ActivityForm.ShowInstance(infoDes);

                    CaseRecentlyUsedSingleton.Instance.Manager.Add(infoDes as ICaseInfoDescriptor);
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.OPEN_CASE, NotificationType.CREATE, infoDes));
                }
            }
        }
    }
}
