/*
 * Opens a client search result for the chosen action. For explorer and properties, the client's
 * account menu command is force-clicked when AccountsExplorerMenuFactory has one. Otherwise
 * explorer opens the document explorer for the result id, and properties opens the client through
 * DataDrivenUiUtil. Location shows the result in the search panel's hierarchy. Other action types
 * do nothing.
 */
using CMS.Business.DataDriven;
using CMS.Ui.Forms;
using CMS.Ui.DataDriven;
using CMS.Ui.Archive.Beta;
using CMS.Ui.Navigator;

namespace CMS.Search
{
    public class ClientSearchOpenAction : ISearchResultOpenAction
    {
        public void Execute(IDDInfoDescriptor oid, SearchResultOpenActionType actionType)
        {
            // Null when the descriptor is not a client descriptor; the document explorer and
            // location branches use oid itself.
            IClientInfoDescriptor client = oid as IClientInfoDescriptor;

            switch (actionType)
            {
                case SearchResultOpenActionType.EXPLORER:
                    if (AccountsExplorerMenuFactory.Instance.HasMenuCommand)
                    {
                        AccountsExplorerMenuFactory.Instance.GetAccountMenuCommand(client).OnForceClick();
                    }
                    else
                    {
                        DocumentExplorerForm.ShowInstance(oid.ID);
                    }
                    break;
                case SearchResultOpenActionType.LOCATION:
                    ListSearchNavigatorPage.Instance.SearchPanel.ShowInHierarchy(oid);
                    break;
                case SearchResultOpenActionType.PROPERTIES:
                    if (AccountsExplorerMenuFactory.Instance.HasMenuCommand)
                    {
                        AccountsExplorerMenuFactory.Instance.GetAccountMenuCommand(client).OnForceClick();
                    }
                    else
                    {
                        DataDrivenUiUtil.OpenClient(client);
                    }
                    break;
            }
        }
    }
}
