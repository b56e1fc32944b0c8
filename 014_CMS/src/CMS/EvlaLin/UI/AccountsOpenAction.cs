/*
 * Opens the accounts-side edit view for a client or matter descriptor. Execute maps the local ID
 * to the accounts ID through the integration service and raises a missing-data fault when there is
 * no mapping. It then runs the matching catalog action on the module's work item. Matters are also
 * added to the recently-used list and announced as an opened case. A descriptor of any other kind
 * matches neither branch, so only the cursor changes.
 */
using LANBEREX.Infrastructure.Domain.Exceptions;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using CMS.Business.DataDriven;
using CMS.Business.Notification;
using CMS.Ui.Forms;
using CMS.Ui.Notification;
using IxmeVex.BusinessCore.Client.Interface.DataTypes;
using IxmeVex.Jalravel.Interface.Services;
using System.Windows.Forms;

namespace CMS.EvlaLin.UI
{
    public class AccountsOpenAction : IAccountsOpenAction
    {
        /// <summary>
        /// Each of these services is looked up again on every access from Module.WorkItem, so the
        /// Module constructor must have run before any of them is read.
        /// </summary>
        private IIntegrationService IntegrationService => Module.WorkItem.Services.Get<IIntegrationService>();

        private IActionCatalogService ActionCatalog => Module.WorkItem.Services.Get<IActionCatalogService>();

        private IMessageBoxService MessageBoxService => Module.WorkItem.Services.Get<IMessageBoxService>();

        public void Execute(IDDInfoDescriptor infoDes)
        {
            Cursor.Current = Cursors.WaitCursor;

            if (infoDes is CMS.Business.DataDriven.IClientInfoDescriptor)
            {
                var devId = IntegrationService.GetEvlaLinID("Client", infoDes.ID);
                // A null result means the client has no accounts counterpart, and the fault is
                // thrown before any view opens.
                if (devId == null)
                    throw FaultUtils.CreateFaultException(new MissingDataFault(string.Format("I cannot open this Client: it is not setup in the accounts database. (OEClientID[{0}])", infoDes.ID)));

                ActionCatalog.Execute("O:BusinessCore.EditClient", Module.WorkItem, this, new ClientEditWorkItemArgs
                {
                    C1ClientID = devId.Value
                });
            }
            else if (infoDes is CMS.Business.DataDriven.ICaseInfoDescriptor)
            {
                var devId = IntegrationService.GetEvlaLinID("Matter", infoDes.ID);
                if (devId == null)
                    throw FaultUtils.CreateFaultException(new MissingDataFault(string.Format("I cannot open this Matter: it is not setup in the accounts database. (OECaseID[{0}])", infoDes.ID)));

                var args = new MatterEditWorkItemArgs
                {
                    C1MatterID = devId.Value,
                    OEMatterID = infoDes.ID,
                    OEMatterInfoDesc = infoDes as ICaseInfoDescriptor
                };

                ActionCatalog.Execute("O:BusinessCore.EditMatter", Module.WorkItem, this, args);

                // The recent-list and notification steps run only after the edit action has been
                // executed, so an exception from Execute skips them both.
                CaseRecentlyUsedSingleton.Instance.Manager.Add(infoDes as ICaseInfoDescriptor);
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.OPEN_CASE, NotificationType.CREATE, infoDes));

            }

            Cursor.Current = Cursors.Default;
        }
    }
}
