/*
 * Presenter for an interest calculation view that passes interest calculation, cost-recovery
 * lookups and interest posting to the Irish accounting service. Each method catches any exception,
 * shows its message in an error box titled after the operation, and logs it. The two lookups then
 * return an empty list, so the view gets an empty result instead of an exception. ApplyInterest
 * first reads account IDs from global configuration and finds the matter's accounting division to
 * get the journal IDs it needs.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.Constants;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using VallaVel;
using Microsoft.Practices.CompositeUI;
using IxmeVex.Accounting.Ireland.Interface;
using IxmeVex.Accounting.Ireland.Interface.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace IxmeVex.Accounting.Ireland.Client.Views.Interest
{
    public class InterestCalculationViewPresenter : BaseAccountingPresenter<InterestCalculationView>
    {
        [ServiceDependency]
        public IIrishAccountingService irishAccountingService;
        [ServiceDependency]
        public IAccountingService accountingService;
        [ServiceDependency]
        public IConfigurationService configurationService;
        [ServiceDependency]
        public IEntityTranslatorService entityTranslatorService;

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        internal List<InterestCalculated> CalculateInterest(long matterID, out List<LedgerEntry> ledgerEntries, DateTime from, DateTime to)
        {
            // Set before the try so the out parameter holds an empty list if the configuration
            // read throws before the service call.
            ledgerEntries = new List<LedgerEntry>();
            try
            {
                double interestMinimis;
                Double.TryParse(configurationService.GetConfig(ConfigScopeType.GlobalScope, "config://SelbeRa/Accounting/InterestMinimis", "Global").ConfigData, out interestMinimis);
                return (irishAccountingService.CalculateMatterTrustInterestPayable(matterID, out ledgerEntries, from, to));
            }
            catch (Exception calculateInterestPayable)
            {
                // The view cannot tell a failed calculation from one that found nothing, because
                // both give an empty list.
                this.MessageBoxService.Show(calculateInterestPayable.Message, "Calculate Interest", MessageBoxButtons.OK, MessageBoxIcon.Error);
                CMS.Business.Util.CMSLogger.Logger.Error(calculateInterestPayable);
                return new List<InterestCalculated>();
            }
        }
        /// <summary>
        /// Returns the service's cost-recovery work item entries for the matter; null dates are
        /// passed on unchanged.
        /// </summary>
        internal List<WorkItemEntry> NegativeInterestPosted(int matterID, DateTime? from = null, DateTime? to = null)
        {
            try
            {
                return irishAccountingService.GetCostRecoveryWorkItemEntries(matterID, from, to);
            }
            catch (Exception exception)
            {
                this.MessageBoxService.Show(exception.Message, "Negative Interest Posted", MessageBoxButtons.OK, MessageBoxIcon.Error);
                CMS.Business.Util.CMSLogger.Logger.Error(exception);
                return new List<WorkItemEntry>();
            }
        }

        internal void ApplyInterest(List<InterestCalculated> interestCalculated, decimal interestAmountBox, long matterID, DateTime from, DateTime to)
        {
            try
            {
                var sourceAccount = configurationService.GetConfig(ConfigScopeType.GlobalScope, "config://SelbeRa/Accounting/InterestTransferSourceAccountId", "Global");
                // A missing configuration entry gives -1. An entry whose text is not an integer
                // makes Int32.Parse throw, so the catch runs and nothing is posted.
                int sourceAccountId = sourceAccount != null ? Int32.Parse(sourceAccount.ConfigData) : -1;
                var targetAccount = configurationService.GetConfig(ConfigScopeType.GlobalScope ,"config://SelbeRa/Accounting/InterestTransferTargetAccountId", "Global");
                int targetAccountId = targetAccount != null ? Int32.Parse(targetAccount.ConfigData) : -1;

                var matter = irishAccountingService.GetMatterById(matterID);
                int divisionId = (int)matter.DivisionID;

                var intNominal = configurationService.GetConfig(ConfigScopeType.GlobalScope ,"config://SelbeRa/Accounting/InterestNominalAccountId", "Global");
                int intNominalID = intNominal != null ? Int32.Parse(intNominal.ConfigData) : -1;
                // Translates every accounting division and keeps the first whose DivisionID
                // matches the matter's. If none matches, division is null, and the dereference
                // below throws into the catch.
                FormattedAccountingDivision division = accountingService.FindAccountingDivisions()
                    .Select(ag => new FormattedAccountingDivision(this.entityTranslatorService.Translate<AccountingDivision>(ag)))
                    .Where(d => d.DivisionID == divisionId).FirstOrDefault();
                // A failure here is only shown and logged; the caller gets no return value or
                // exception to show that posting failed.
                irishAccountingService.ApplyInterest(interestCalculated, interestAmountBox, matterID, sourceAccountId, targetAccountId, intNominalID, (int)division.OfficeJournalID, (int)division.TrustJournalID, from, to);
            }
            catch (Exception exception)
            {
                this.MessageBoxService.Show(exception.Message, "Apply Interest", MessageBoxButtons.OK, MessageBoxIcon.Error);
                CMS.Business.Util.CMSLogger.Logger.Error(exception);
            }
        }
    }
}
