/*
 * Contract for a ribbon tab page summarising a matter's finances. The accounting matter record and
 * a set of summary, aged-invoice and lookup lists arrive through two UpdateData overloads.
 * SetContextMode takes the matter, and Commit is declared here rather than inherited.
 */
using System.Collections.Generic;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IMatterFinancialSummaryView : IRibbonTabPageView
    {
        void Commit();

        void UpdateData(FormattedAccountingMatter formattedAccountingMatter);
        /// <summary>
        /// Six lists arrive in one call. The aged-invoice summary uses generic name/value pairs,
        /// and the invoice templates are report variation descriptors.
        /// </summary>
        void UpdateData(IList<AmountSummaryItem> matterSummaryItems, 
            IList<NameValuePair> invoiceAgedSummary, IList<UIDebtorPlan> debtorPlans, IList<UIRateSet> rateSets, 
            IList<UICostCentre> costCentres, IList<ReportVariationInfo> invoiceTemplates);
        void SetContextMode(FormattedMatter formattedMatter);
    }
}
