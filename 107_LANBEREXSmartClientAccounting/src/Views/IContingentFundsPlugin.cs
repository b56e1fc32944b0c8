/*
 * Plugin contract that returns a decimal amount for a matter id and requisition id, using the
 * accounting service passed in.
 */
using LANBEREX.WebService.ServiceContracts;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IContingentFundsPlugin
    {
        decimal GetContingentFunds(long matterId, long chequeRquisitionId, IAccountingService accountingService);
    }
}
