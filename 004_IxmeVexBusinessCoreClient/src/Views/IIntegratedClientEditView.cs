/*
 * Contract for a client view that is opened to create, edit or view a client. The caller pushes
 * refreshed client and alert data into it and learns of committed clients through ClientCommitted.
 */
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using CMS.Business.DataDriven;
using IxmeVex.Jalravel.Interface.Services;
using System;

namespace IxmeVex.BusinessCore.Client.Views
{
    public interface IIntegratedClientEditView
    {
        void CreateClient();
        void EditClient(long c1ClientId, IClientInfoDescriptor oeClientDes);
        void ViewClient(int c1ClientId, IClientInfoDescriptor oeClientDes);
        event EventHandler<LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<FormattedClient>> ClientCommitted;

        void OnUpdateData(FormattedClient client, IClientInfoDescriptor clientDes);
        void UpdateAlert(AlertResult result, string empty);
    }
}
