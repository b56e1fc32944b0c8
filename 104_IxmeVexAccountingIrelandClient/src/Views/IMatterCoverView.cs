/*
 * Contract for a ribbon tab page view that shows a matter's cover details. It receives the matter
 * itself, then the summary and lookup lists in one call, and takes its context mode from a
 * formatted matter.
 */
using System.Collections.Generic;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace IxmeVex.Accounting.Ireland.Client.Views
{
    public interface IMatterCoverView : IRibbonTabPageView
    {
        bool IsPageActive { get; set; }

        void Commit();

        void UpdateData(FormattedAccountingMatter formattedAccountingMatter);

        /// <summary>
        /// Takes every supporting list in one call, so adding a list means changing this signature
        /// and every implementer.
        /// </summary>
        void UpdateData(IList<AmountSummaryItem> matterSummaryItems,
                        IList<NameValuePair> invoiceAgedSummary,
                        IList<FormattedMatterPropertyValue> matterPropertyValues,
                        IList<UIDebtorPlan> debtorPlans,
                        IList<UIRateSet> rateSets,
                        IList<UICostCentre> costCentres,
                        IList<ReportVariationInfo> invoiceTemplates,
                        IList<FormattedDiscount> discounts,
                            IList<UILabel> labels);

        void SetContextMode(FormattedMatter formattedMatter);
    }
}
