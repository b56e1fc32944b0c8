/*
 * Client accounting tab contract. SetContextClient sets the client, and a single OnUpdateData call
 * delivers matter amount summaries, invoice name-value pairs, and lookups for cost centres, debtor
 * plans, rate sets, invoice templates, labels and auto-billing schedules. Commit takes no
 * arguments.
 */
using System.Collections.Generic;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IClientAccountingView
    {
        void SetContextClient(FormattedClient client);
        void Commit();
        void OnUpdateData(IList<AmountSummaryItem> matterSummaryItems, IList<NameValuePair> invoiceSummaryItems,
            IList<UICostCentre> costCentres, IList<UIDebtorPlan> debtorPlans,
            IList<UIRateSet> rateSets, IList<ReportVariationInfo> invoiceTemplates, IList<UILabel> labels,
            IList<LANBEREX.Infrastructure.Domain.AutoBillingSchedule> autoBillingSchedules);
    }
}
