/*
 * Explorer contract that takes global search targets as lookups. It reacts to change notifications
 * for a client or a matter through two UpdateData overloads and refreshes its starred clients on
 * request.
 */
using System;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;
using System.Collections.Generic;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    /// <summary>
    /// The view that is used as an explorer of the client practice.
    /// </summary>
    public interface IPracticeExplorerView
    {
        //-------------------------------------------------------------------------------------------

        #region Action Methods

        void UpdateLookUp(IList<GlobalSearchTarget> searchTargets);

        void UpdateData(ChangedEventArgs<Client> clientChange);
        void UpdateData(ChangedEventArgs<Matter> matterChange);

        void UpdateStarredClients();

        #endregion
    }
}
