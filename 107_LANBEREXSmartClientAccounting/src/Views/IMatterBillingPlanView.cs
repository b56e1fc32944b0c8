/*
 * Contract for a ribbon tab page showing a matter's billing plan. The matter, a single root stage,
 * the editor lookups and the summary rows each arrive through their own call.
 */
using System.Collections.Generic;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using SelbeRa.SmartClient.Accounting.Interface;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IMatterBillingPlanView : IRibbonTabPageView
    {
        void OnUpdateData(UIMatterBillingStage rootStage);

        /// <summary>
        /// All lookups arrive in one call. jobTitleCostings maps string keys to decimal amounts and
        /// is passed separately from the jobTitles array. The last argument is an array of report
        /// descriptors, not a list.
        /// </summary>
        void OnUpdateLookUp(IList<UIBillingPlan> plans,
                            Dictionary<string, decimal> jobTitleCostings, string[] jobTitles,
                            IList<LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedBillingGrade> billingGrades,
                            IList<LANBEREX.Accounting.Interface.Constants.BillingPlanActivityTypeInfo> activityTypes,
                            IList<LANBEREX.Infrastructure.Domain.DisbursementCategory> disbursementCategories,
                            ReportInfo[] invoiceTemplates);

        void SetMatter(FormattedMatter matter);

        /// <summary>
        /// Summary rows come in through a call separate from OnUpdateData, so the plan and its
        /// summary can be pushed at different times.
        /// </summary>
        void SetSummaryData(IList<FormattedMatterBillingPlanRow> stagedBillingReportData);
    }
}
