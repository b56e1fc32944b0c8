/*
 * Presenter for the trust interest transfer view. When the view is attached, it fills the view's
 * lookup with the accounting divisions. It hands printing of the transfer list to a
 * TrustInterestTransferController.
 */
using LANBEREX.BusinessCore.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Accounting;
using System.Linq;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI;
using SelbeRa.SmartClient.Accounting.Report.Reports;
using IxmeVex.Accounting.Ireland.Client.Controllers;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace IxmeVex.Accounting.Ireland.Client.Views.Interest
{
    public class TrustInterestTransferPresenter : BaseAccountingPresenter<ITrustInterestTransferView>
    {
        protected override void OnViewSet()
        {
            base.OnViewSet();
            // Each division returned by the service is translated to an AccountingDivision and
            // wrapped in a FormattedAccountingDivision before the whole list goes to the view.
            var divisions = AccountingService.FindAccountingDivisions()
                .Select(ag => new FormattedAccountingDivision(EntityTranslatorService.Translate<AccountingDivision>(ag))).ToList();
            View.UpdateLookUp(divisions);
        }

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        public override void OnCloseView()
        {
            CloseView();
        }

        /// <summary>
        /// prints the list of clients who are qualified to have the transfer.
        /// </summary>
        public void PrintTransferList(InterestCalculationReportData reportData)
        {
            // Every call adds a new ControlledWorkItem under this work item and uses its
            // controller; the second argument to PrintTransferList is always null here.
            var controller = WorkItem.WorkItems.AddNew<ControlledWorkItem<TrustInterestTransferController>>().Controller;
            controller.PrintTransferList(reportData, null);
        }
    }
}
