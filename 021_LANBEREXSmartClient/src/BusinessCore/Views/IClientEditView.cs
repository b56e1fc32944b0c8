/*
 * Client edit screen contract that can create a client or edit or view one by id. It shows a
 * formatted client with division lookups and raises ClientCommitted carrying the committed client.
 */
using System;
using System.Collections.Generic;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    public interface IClientEditView
    {
        event EventHandler<EventArgs<FormattedClient>> ClientCommitted;

        void CreateClient();
        void EditClient(long clientId);
        void ViewClient(long clientId);

        void UpdateView(FormattedClient formattedClient);
        void UpdateLookUp(IList<Division> divisions);
    }
}
