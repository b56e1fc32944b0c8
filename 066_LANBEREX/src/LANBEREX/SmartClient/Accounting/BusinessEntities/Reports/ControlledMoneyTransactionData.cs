/*
 * Groups the formatted ledger, matter, transaction and creating employee for a single controlled
 * money transaction, so a report can bind to all four from one object.
 */
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities.Reports
{
    public class ControlledMoneyTransactionData
    {
        public FormattedControlledMoneyLedger ControlledMoneyLedger { get; set; }
        public FormattedMatter Matter { get; set; }
        public FormattedTransaction Transaction { get; set; }
        public FormattedEmployee CreatedBy { get; set; }
    }
}
