/*
 * Drives the disbursement edit view. When the view is ready it supplies the tax code and
 * disbursement category lookups. CreateDisbursement or LoadDisbursement fills the shared
 * _disbursement and _matter fields and pushes the record to the view. Commit then picks a save
 * path from the record's type and set membership, re-reads the saved record, broadcasts a change
 * event and closes the view. One of the two fill methods must run before Commit, because Commit
 * reads _disbursement without checking it.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.SmartClient.Accounting.Properties;
using Microsoft.Practices.CompositeUI.EventBroker;
using LANBEREX.Accounting.Library.Expressions;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.Constants;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress;
using Microsoft.Practices.ObjectBuilder;
#endregion
    
namespace LANBEREX.SmartClient.Accounting.Views
{
    public class DisbursementEditViewPresenter : BaseAccountingPresenter<IDisbursementEditView>
    {
        #region Fields

        /// <summary>
        /// Record being edited; replaced by CreateDisbursement or LoadDisbursement and read by
        /// Commit to build the save request.
        /// </summary>
        private FormattedDisbursement _disbursement;

        /// <summary>
        /// Matter of the edited record, taken from the caller on create or from the loaded
        /// disbursement on load.
        /// </summary>
        private FormattedMatter _matter;

        #endregion

        #region Protected Methods

        protected override void OnViewSet()
        {
            base.OnViewSet();
        }

        #endregion

        #region Public Methods

        public override void OnViewReady()
        {
            base.OnViewReady();

            // Categories arrive sorted by name through FindDisbursementCategories below.
            View.OnUpdateLookup(AccountingClientServices.FindTaxCodeDefinitions(),
                FindDisbursementCategories());
        }

        public void CreateDisbursement(FormattedMatter matter)
        {
            IList<TaxCodeDefinition> taxCodeDefinitions = AccountingClientServices.FindTaxCodeDefinitions();
            _matter = matter;
            // A new record starts as an anticipated disbursement dated now, with tax expressions
            // built from the current tax code definitions. Commit treats a DisbursementID of 0 as
            // a new record.
            _disbursement = new FormattedDisbursement(new Disbursement())
            {
                Matter = matter,
                EntryDate = DateTime.Now,
                DisbursementType = (short) DisbursementType.AnticipatedDisbursement,
                TaxExpression = AccountingExpressions.Tax(taxCodeDefinitions),
                TaxComponentExpression = AccountingExpressions.TaxComponent(taxCodeDefinitions)
            };
            View.OnUpdateData(_disbursement);
        }

        public void LoadDisbursement(long disbursementId)
        {
            IList<TaxCodeDefinition> taxCodeDefinitions = AccountingClientServices.FindTaxCodeDefinitions();
            // Fetches the record by ID, translates it to the client entity and attaches the same
            // tax expressions as a new record gets.
            _disbursement =
                new FormattedDisbursement(
                    EntityTranslatorService.Translate<Disbursement>(AccountingService.GetDisbursementByID(disbursementId)))
                {
                    TaxExpression = AccountingExpressions.Tax(taxCodeDefinitions),
                    TaxComponentExpression = AccountingExpressions.TaxComponent(taxCodeDefinitions),
                };
            // The matter comes from the loaded record rather than from a caller.
            _matter = _disbursement.Matter;
            View.OnUpdateData(_disbursement);
        }

        public void Commit()
        {
            // Zero means nothing was saved. If neither branch below matches, no event fires but
            // the view still closes.
            long disbursementId = 0;
            bool isNew = false;

            // Anticipated disbursements outside a set get a full save of every field. SupplierID
            // and MatterID must have values, since Nullable.Value throws InvalidOperationException
            // on null. A missing tax amount is sent as 0, and billing status is forced to
            // billable.
            if (_disbursement.DisbursementType == (short)DisbursementType.AnticipatedDisbursement &&
                (!_disbursement.DisbursementSetID.HasValue))
            {
                // isNew is only set in this branch, so saves through the aggregate path are always
                // reported as Updated.
                isNew = _disbursement.DisbursementID == 0;
                disbursementId = AccountingService.SaveDisbursementAnticipatedDisbursement(
                    new Disbursement
                    {
                        DisbursementID = _disbursement.DisbursementID,
                        DisbursementType = (short)DisbursementType.AnticipatedDisbursement,
                        ReferenceNumber = _disbursement.ReferenceNumber,
                        EntryDate = _disbursement.EntryDate,
                        SupplierID = _disbursement.SupplierID.Value,
                        MatterID = _disbursement.MatterID.Value,
                        Description = _disbursement.Description,
                        Amount = _disbursement.Amount,
                        Tax = _disbursement.Tax.GetValueOrDefault(),
                        TaxCode = _disbursement.TaxCode,
                        BillingTaxCode = _disbursement.BillingTaxCode,
                        BillingStatus = (short)BillingStatusType.Billable,
                        BillingStageID = _disbursement.BillingStageID,
                        DisbursementCategoryID = _disbursement.DisbursementCategoryID,
                        StorageID = _disbursement.StorageID
                    }).DisbursementID;
            }

            else if (_disbursement.DisbursementType == (short)DisbursementType.Disbursement
                     || _disbursement.DisbursementType == (short)DisbursementType.Disbursement
                     || (_disbursement.DisbursementType == (short)DisbursementType.AnticipatedDisbursement &&
                         _disbursement.DisbursementSetID.HasValue))
            {
                // Regular disbursements and anticipated ones already in a set send only matter,
                // description, billing tax code, category, stage and storage. Amount, tax, date
                // and supplier are left unchanged.
                disbursementId = AccountingService.UpdateDisbursementUsingAggregate(
                    new UpdateDisbursementAggregate
                    {
                        DisbursementID = _disbursement.DisbursementID,
                        MatterID = _disbursement.MatterID.Value,
                        Description = _disbursement.Description,
                        BillingTaxCode = _disbursement.BillingTaxCode,
                        DisbursementCategoryID = _disbursement.DisbursementCategoryID,
                        BillingStageID = _disbursement.BillingStageID,
                        StorageID = _disbursement.StorageID
                    });
            }

            if (disbursementId != 0)
            {
                // Re-reads the saved record so the event carries the service's stored state rather
                // than the edited copy.
                Disbursement disbursement =
                    EntityTranslatorService.Translate<Disbursement>(AccountingService.GetDisbursementByID(disbursementId));

                // Global scope lets subscribers outside this work item see the change, for example
                // a list view that needs refreshing.
                WorkItem.EventTopics["event://LANBEREX.Accounting/DisbursementChanged"].
                    Fire(View,
                         new ChangedEventArgs<Disbursement>(
                             isNew ? ChangedEventType.New : ChangedEventType.Updated, disbursement),
                         null, PublicationScope.Global);
            }
            // Runs whether or not a save happened.
            CloseView();
        } 

        #endregion

		#region Public Methods

        public UIMatterBillingStage FindBillingStages(long? matterId, long? currentStageId)
        {
            // Limits the stages to those used for disbursement activity in the matter's billing
            // plan.
            return AccountingClientServices.FindBillingStages(matterId, currentStageId, BillingPlanActivityType.Disbursements);
        } 

		#endregion
 
        #region Public Methods
        

        public IList<FormattedDisbursementCategory> FindDisbursementCategories()
        {
            // ToList materialises the sorted sequence so the view gets a fixed list in name order.
            return AccountingClientServices.FindDisbursementCategories().OrderBy(tt => tt.DisbursementCategoryName)
                .ToList();
        }
        #endregion
    }
}
