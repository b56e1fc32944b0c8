/*
 * Declares the client-side accounting contract. It covers lookups of task types, disbursement
 * categories, divisions, suppliers, billing grades, tax codes, account categories, payment methods
 * and countries, and reads and saves of the accounting and office surcharge configuration. It also
 * covers matter summaries and billing plans, and a check on whether work item entries may be
 * posted to a matter.
 */
using System.Collections.Generic;
using System.Drawing;
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;

namespace LANBEREX.SmartClient.Accounting.Interface.Services
{
    /// <summary>
    /// The accounting client service provides a layer of local functionality on top of the interaction with
    /// accounting service provider instance.
    /// </summary>
    public interface IAccountingClientService
    {
        IList<FormattedTaskType> FindTaskTypes();

        FormattedTaskType GetTaskTypeByID(long taskTypeId);

        IList<FormattedDisbursementCategory> FindDisbursementCategories();

        AccountingDivision GetDivisionByID(long divisionId);

        AccountingDivision GetDivisionByJournalID(long journalId);

        UIMatterAccountSummary GetMatterSummary(long matterId);

        /// <summary>
        /// Overload of GetMatterSummary that adds a reload flag to the matter ID.
        /// </summary>
        UIMatterAccountSummary GetMatterSummary(long matterId, bool reload);

        IList<MatterBillingStage> GetMatterBillingPlan(long matterID);
        /// <summary>
        /// Both IDs are nullable, so a caller may pass neither, and the result is a single
        /// UIMatterBillingStage whose ChildStages can carry nested stages rather than a list.
        /// </summary>
        UIMatterBillingStage FindBillingStages(long? matterId, long? currentStageId, BillingPlanActivityType activityType);
        /// <summary>
        /// Get an instance of a supplier based on its ID.
        /// </summary>
        FormattedSupplier GetSupplierByID(long supplierId);

        AccountingConfig GetAccountingConfig();

        OfficeSurchargeConfig GetOfficeSurchargeConfig();

        IList<TaxCodeDefinition> FindTaxCodeDefinitions();

        void SaveAccountingConfig(AccountingConfig config);

        /// <summary>
        /// Pairs with GetOfficeSurchargeConfig, as SaveAccountingConfig pairs with
        /// GetAccountingConfig.
        /// </summary>
        void SaveOfficeSurchargeConfig(OfficeSurchargeConfig config);

        IList<AccountCategory> FindAccountCategories();

        IList<PaymentMethod> FindPaymentMethods();

        CountryData FindCountries();

        Image GetImageForFileName(string filename);

        bool WorkItemEntryPostingIsPermitted(long matterID);

        /// <summary>
        /// The includeDeleted flag is the only filter the caller passes for billing grades.
        /// </summary>
        IList<FormattedBillingGrade> FindBillingGrades(bool includeDeleted);
    }
}
