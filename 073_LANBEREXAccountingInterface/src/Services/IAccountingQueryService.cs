using System.Collections.Generic;
using LANBEREX.Accounting.Interface.AccountingEvents;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Services
{
    /// <summary>
    /// Read-only queries over accounting data; both overloads of FindApplyInterestTargets take the
    /// same ApplyInterestTargetCriteria, and the PageInfo overload returns one page as an
    /// IPagedList instead of the whole sequence.
    /// </summary>
    public interface IAccountingQueryService
    {
        /// <summary>
        /// Returns a list of <see cref="ApplyInterestTarget"/> from the specified <see cref="ApplyInterestTargetCriteria"/>. 
        /// </summary>
        /// <param name="criteria"></param>
        /// <returns></returns>
        IEnumerable<ApplyInterestTarget> FindApplyInterestTargets(ApplyInterestTargetCriteria criteria);

        /// <summary>
        /// Returns a paginated list from the list of <see cref="ApplyInterestTarget"/> using the specified <see cref="ApplyInterestTargetCriteria"/> and <see cref="PageInfo"/>.
        /// </summary>
        IPagedList<ApplyInterestTarget> FindApplyInterestTargets(ApplyInterestTargetCriteria criteria, PageInfo pageInfo);

    }
}
