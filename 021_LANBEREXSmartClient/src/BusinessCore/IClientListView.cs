/*
 * Defines the client list view contract on top of IItemListView. It receives a paged list of
 * formatted clients, and it is notified when a single client is committed.
 */
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.SmartClient.BusinessCore
{
    public interface IClientListView : IItemListView
    {
		#region Krypton
        void OnUpdateView(IPagedList<FormattedClient> clients);
        void OnClientCommitted(FormattedClient client);
		#endregion
    }
}
