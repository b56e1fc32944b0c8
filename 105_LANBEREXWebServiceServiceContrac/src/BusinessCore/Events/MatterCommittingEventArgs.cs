/*
 * Event arguments for a matter about to be committed, passing the existing and the updated domain
 * Matter, in that order, to the ChangingEventArgs base.
 */
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;

namespace LANBEREX.WebService.ServiceContracts.BusinessCore.Events
{
    using LANBEREX.Infrastructure.Domain;


    #region class MatterCommittingEventArgs
    public class MatterCommittingEventArgs : ChangingEventArgs<Matter>
    {
        public MatterCommittingEventArgs(Matter existing, Matter updated) : base(existing, updated) { }
    }
    #endregion
}
