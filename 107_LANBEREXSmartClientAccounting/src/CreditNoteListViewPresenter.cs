/*
 * Runs credit note searches on a background task and passes the results to the view. The search
 * criteria is narrowed to the matter last received from the matter-changed event. Reload repeats
 * the last criteria, or runs an empty default criteria if no search has happened yet. The print
 * methods pass an id to a named catalog action.
 */
using System;
using System.Collections.Generic;
using LANBEREX.SmartClient.Infrastructure.Library;
using Microsoft.Practices.CompositeUI.EventBroker;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.BusinessCore.Interface.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.BusinessCore.Services;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.Services;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;

namespace LANBEREX.SmartClient.Accounting
{
    public class CreditNoteListViewPresenter : BaseAccountingPresenter<Views.CreditNoteListView>
    {
        #region Overrides
        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        public override void OnCloseView()
        {
            CloseView();
        }
        #endregion Overrides
        #region Privates
        #endregion Privates

        #region Properties

        public void LoadDefaultData(PageInfo pageInfo)
        {
            var criteria = new Views.CreditNoteSearchCriteria();
            FindBySearchCriteria(criteria, this.currentPage);
        }
        #endregion Properties
        #region EventHandlerss   
        /// <summary>
        /// Only stores the matter. It is applied to the criteria on the next search and does not
        /// start a search itself.
        /// </summary>
        [EventSubscription("BusinessCore.MatterEditMatterChanged")]
        public void OnMatterChanged(object sender, EventArgs<FormattedMatter> e)
        {
            this.matter = e.Data;
        }
        #endregion EventHandlerss

        #region GeneralMethodss

        private FormattedMatter matter;
        private IList<LANBEREX.Infrastructure.Domain.CreditNote> creditNotes;
        private Views.CreditNoteSearchCriteria criteria;
        /// <summary>
        /// Stops searches from overlapping. A call that arrives during a fetch is dropped, but its
        /// criteria has already been stored, so a later Reload uses it.
        /// </summary>
        private bool _reloadingInProgress;

        private PageInfo currentPage = new PageInfo(0, 200);

        public async System.Threading.Tasks.Task FindBySearchCriteria(Views.CreditNoteSearchCriteria criteria, PageInfo pageInfo)
        {
            this.criteria = criteria;
            if (this.matter != null)
                this.criteria.MatterID = (this.matter).MatterID;

            if (_reloadingInProgress) return;

            _reloadingInProgress = true;

            try
            {
                // The service call runs on a thread-pool task so the caller is not blocked while
                // it waits.
                await System.Threading.Tasks.Task.Run(() =>
                {
                    this.creditNotes = this.AccountingService.FindCreditNotesByCriteria(criteria.GetServiceCriteria());
                });

                // The flag is cleared on both paths, so one failed search does not block later
                // ones. Errors are published on the global ShowErrorMessage topic instead of being
                // thrown.
                _reloadingInProgress = false;
                this.View.UpdateView(this.creditNotes);
            }
            catch (System.Exception ex)
            {
                _reloadingInProgress = false;
                this.WorkItem.EventTopics["E:Infrastructure.Interface.ShowErrorMessage"].Fire(this, new EventArgs<System.Exception>(ex), null, PublicationScope.Global);
            }
        }

        public void Reload()
        {
            if (criteria == null)
            {
                LoadDefaultData(currentPage);
                return;
            }

            FindBySearchCriteria(this.criteria, this.currentPage);
        }
        #endregion GeneralMethodss

        #region PublicMehods
        /// <summary>
        /// Builds a target carrying the id and runs the named print action in this WorkItem.
        /// </summary>
        public void PrintInvoice(long invoiceId)
        {
            PrintInvoiceTarget onTarget = new PrintInvoiceTarget { InvoiceID = invoiceId };
            ActionCatalog.Execute("O:Accounting.PrintInvoice", this.WorkItem, this, onTarget);
        }

        internal void PrintCreditNote(long creditNoteID)
        {
            PrintCreditNoteTarget onTarget = new PrintCreditNoteTarget { CreditNoteID = creditNoteID };
            ActionCatalog.Execute("O:Accounting.PrintCreditNote", this.WorkItem, this, onTarget);
        }
        #endregion PublicMehods
    }
}
