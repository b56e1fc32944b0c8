/*
 * Defines the contract for a ribbon tab page view that shows matter cover data, extending
 * IRibbonTabPageView. Data reaches the view through two UpdateData overloads: one takes nine
 * separate lists, the other a single formatted accounting matter.
 */
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using System.Collections.Generic;

namespace IxmeVex.Accounting.Client.Views
{
    public interface IMatterCoverView : IRibbonTabPageView
    {
        /// <summary>
        /// Takes nine lists with fully qualified types, including amount summaries, an aged invoice
        /// summary as name-value pairs, debtor plans, rate sets, cost centres, invoice templates,
        /// discounts and labels.
        /// </summary>
        void UpdateData(System.Collections.Generic.IList<LANBEREX.SmartClient.Accounting.Views.AmountSummaryItem> matterSummaryItems,
            System.Collections.Generic.IList<LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.NameValuePair> invoiceAgedSummary,
            System.Collections.Generic.IList<LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatterPropertyValue> matterPropertyValues,
            System.Collections.Generic.IList<SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UIDebtorPlan> debtorPlans,
            System.Collections.Generic.IList<SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UIRateSet> rateSets,
            System.Collections.Generic.IList<SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UICostCentre> costCentres,
            System.Collections.Generic.IList<LANBEREX.SmartClient.Accounting.Views.ReportVariationInfo> invoiceTemplates,
            System.Collections.Generic.IList<LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedDiscount> discounts,
             System.Collections.Generic.IList<SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UILabel> labels);


        /// <summary>
        /// Commit takes no arguments and returns nothing.
        /// </summary>
        void Commit();
        /// <summary>
        /// Overload resolution separates this from the nine-list UpdateData by its single
        /// parameter.
        /// </summary>
        void UpdateData(FormattedAccountingMatter formattedAccountingMatter);
        /// <summary>
        /// Takes a FormattedMatter rather than a FormattedAccountingMatter.
        /// </summary>
        void SetContextMode(FormattedMatter formattedMatter);
        /// <summary>
        /// Has both a getter and a setter, so callers can read and change whether the page counts
        /// as active.
        /// </summary>
        bool IsPageActive { get; set; }

    }
}
