/*
 * Event arguments for a client about to be committed, passing the existing and the updated domain
 * Client, in that order, to the ChangingEventArgs base.
 */
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;

namespace LANBEREX.WebService.ServiceContracts.BusinessCore.Events
{
    using LANBEREX.Infrastructure.Domain;

    #region class ClientCommittingEventArgs
    public class ClientCommittingEventArgs : ChangingEventArgs<Client>
    {
        public ClientCommittingEventArgs(Client existing, Client updated) : base(existing, updated) { }
}
    #endregion
}
