/*
 * Fills the issue-invoice work item's TargetInvoices with MatterInvoiceAggregate entries for each
 * way the wizard can be opened. OnViewSet caches the work item, so the view must be set before any
 * SetContextMode call. One overload starts a new invoice on a single matter and refuses a second
 * draft unless configuration allows it. Another wraps existing invoices for editing or
 * distribution. The third builds one composite prototype from existing invoices.
 */
using System;
using System.ComponentModel;
using System.Linq;
using LANBEREX.Accounting.Interface;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.Threading;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Constants;
using LANBEREX.SmartClient.Accounting.WorkItems;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using System.Collections.Generic;
using LANBEREX.Infrastructure.Library.DataTypes;
using System.Windows.Forms;
using PageInfo = LANBEREX.Infrastructure.Interface.PageInfo;
using LANBEREX.BusinessCore.Interface.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class IssueInvoiceViewPresenter : BaseInvoicingPresenter<IIssueInvoiceView>
    {
        private IssueInvoiceWorkItem invoiceWorkItem;

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        protected override void OnViewSet()
        {
            base.OnViewSet();

            // A direct cast. The cached work item is used by every SetContextMode overload.
            invoiceWorkItem = (IssueInvoiceWorkItem)WorkItem;
        }

        public void OnViewClose()
        {
            CloseView();
        }

        /// <summary>
        /// Returns true only when a draft exists, multiple drafts are not allowed and the user
        /// declines to edit it. Every other path returns false.
        /// </summary>
        public bool SetContextMode(FormattedMatter matter, InvoiceAction action)
        {
            var isContinue = false;
            // Looks up draft invoices on the matter to apply the one-draft rule.
            var searchInvoices = AccountingService.FindInvoicesByCriteria(new LANBEREX.WebService.ServiceContracts.DataTypes.InvoiceSearchCriteria
            {
                MatterID = matter.MatterID,
                InvoiceStatus = new[] { InvoiceStatusType.Draft, InvoiceStatusType.Draft }
            }, new PageInfo());
            var draftInvoicesOnMatter = searchInvoices.Select(ivs => EntityTranslatorService.Translate<FormattedInvoice>(ivs)).ToArray();
            // For example, one existing draft with AllowMultipleMatterDraftInvoices false leads to
            // the prompt. No drafts, or the setting true, adds a new target.
            if (draftInvoicesOnMatter.Length == 0 || AccountingConfig.AllowMultipleMatterDraftInvoices)
            {
                // Re-reads the matter as an invoiceable summary. If the search finds nothing, the
                // passed matter is used instead.
                var matters = new BindingList<SummarisedFormattedMatter>(AccountingService.FindInvoiceableMatters(new MatterSearchCriteria { MatterID = matter.MatterID }
                    , new InvoiceItemSearchCriteria(), new PageInfo(), false).Select(ma => new SummarisedFormattedMatter(EntityTranslatorService.Translate<Matter>(ma.Matter))).ToList());
                var accMatter = AccountingService.GetAccountingMatter(matter.MatterID);
                // The template falls back from the accounting matter, to the client (null-safe
                // here), to the configured default, to Guid.Empty. The matter's discount becomes
                // the group discount.
                invoiceWorkItem.TargetInvoices.Add(new MatterInvoiceAggregate()
                {
                    AccountingMatter = matters.Count > 0 ? matters.First() : matter,
                    InvoiceTemplateID = accMatter.InvoiceTemplateID.HasValue ? accMatter.InvoiceTemplateID.GetValueOrDefault() : (matter.Client?.InvoiceTemplateID.HasValue == true ? matter.Client.InvoiceTemplateID.GetValueOrDefault() : (AccountingConfig.DefaultInvoiceTemplate.HasValue ? AccountingConfig.DefaultInvoiceTemplate.GetValueOrDefault() : Guid.Empty)),
                    InvoiceGroupDiscountID = accMatter.DiscountID,
                    CreateBlankInvoice = action == InvoiceAction.BlankSingleIssue,
                    CreateDisbursementOnlyInvoice = action == InvoiceAction.IssueDisbursementOnlyInvoice
                });
            }
            else
            {
                if (ShowMessageDialog("You cannot create multiple draft invoices on a matter. Would you like to edit the existing draft invoice?",
                        "Create Draft Invoice", MessageBoxIcon.Warning, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // Calls this presenter's invoice overload directly, so the existing drafts are
                    // added as Edit targets without changing the view's page list.
                    SetContextMode(draftInvoicesOnMatter, InvoiceAction.Edit);
                }
                else
                {
                    isContinue = true;
                }
            }
            return isContinue;
        }

        /// <summary>
        /// Adds one target per invoice, keeping its matter, its billing period and the invoice
        /// itself as the prototype.
        /// </summary>
        public void SetContextMode(IList<FormattedInvoice> invoices, InvoiceAction action, bool reload = false, bool inPlaceEdit = false)
        {
            foreach (var targetInvoice in invoices)
            {
                var target = invoiceWorkItem.TargetInvoices;
                // An invoice with ID 0 gets no finalized copy. Distribute marks the target as
                // created and ready to distribute; any other action marks it as pending creation
                // and pending distribution.
                target.Add(new MatterInvoiceAggregate()
                {
                    AccountingMatter = targetInvoice.Matter,
                    Report = null,
                    PrototypeInvoice = targetInvoice,
                    FinalizedInvoice = targetInvoice.InvoiceID == 0 ? null : targetInvoice,
                    IsFullInvoiceLoaded = false,
                    InPlaceEdit = inPlaceEdit,
                    BillingPeriodStart = targetInvoice.BillingPeriodStart,
                    BillingPeriodEnd = targetInvoice.BillingPeriodEnd,
                    InvoiceProcessStatus = action == InvoiceAction.Distribute ? InvoiceProcessStatusTypes.Created : InvoiceProcessStatusTypes.PendingCreation,
                    DistributionProcessStatus = action == InvoiceAction.Distribute ? DistributionProcessStatus.ReadyToDistribute : DistributionProcessStatus.PendingDistribution
                });
            }
        }

        /// <summary>
        /// Asks the service to merge the given invoices into one composite prototype for the
        /// matter. It is added as a single target, using the same template fallback as the other
        /// overloads.
        /// </summary>
        public void SetContextMode(FormattedMatter matter, IList<FormattedInvoice> invoices, InvoiceAction action)
        {
            var target = invoiceWorkItem.TargetInvoices;
            var duplicateAggregate = AccountingService.MakePrototypeCompositeInvoiceFromExisting(matter.MatterID, invoices.Select(iv => iv.InvoiceID).ToArray());
            var accMatter = AccountingService.GetAccountingMatter(matter.MatterID);
            target.Add(new MatterInvoiceAggregate()
            {
                AccountingMatter = matter,
                InvoiceTemplateID = accMatter.InvoiceTemplateID.HasValue ? accMatter.InvoiceTemplateID.GetValueOrDefault() : (matter.Client?.InvoiceTemplateID.HasValue == true ? matter.Client.InvoiceTemplateID.GetValueOrDefault() : (AccountingConfig.DefaultInvoiceTemplate.HasValue ? AccountingConfig.DefaultInvoiceTemplate.GetValueOrDefault() : Guid.Empty)),
                PrototypeInvoice = EntityTranslatorService.Translate<FormattedInvoice>(duplicateAggregate)
            });
        }
    }
}
