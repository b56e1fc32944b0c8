/*
 * Drives the lodgement edit view: it holds the lodgement being edited and pushes it to the view
 * once lookups are loaded. OnViewReady starts loading state, type and journal lookups, and
 * CreateNew and Modify await that task before calling OnUpdateData, so OnViewReady must run first.
 * Saves and state changes go through the base presenter. Each result replaces the held lodgement
 * and is announced on a global LodgementCommitted topic, except when a commit callback is
 * supplied, in which case Commit hands it the update without saving.
 */
using System;
using System.Linq;
using System.Resources;
using System.Threading.Tasks;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using LANBEREX.Infrastructure.Library;
using Task = System.Threading.Tasks.Task;
using UILodgement = SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UILodgement;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class LodgementEditViewPresenter : BaseLodgementViewPresenter<ILodgementEditView>
    {
        /// <summary>
        /// The lodgement currently shown; replaced by each reload so later operations act on the
        /// saved copy.
        /// </summary>
        private UILodgement _lodgement;
        /// <summary>
        /// Set in OnViewReady. Awaiting it while still null would throw a NullReferenceException.
        /// </summary>
        private Task _lookupLoad;
        /// <summary>
        /// When set, Commit defers saving to the owner of this callback.
        /// </summary>
        private Action<LodgementUpdate> _onCommit;

        public async Task CreateNew(UILodgement lodgement, Action<LodgementUpdate> onCommit)
        {
            Guard.ArgumentNotNull(WorkItem, "WorkItem");
            // A null lodgement starts a blank one with an empty payment, whose method id is then
            // 0.
            _lodgement = lodgement ?? new UILodgement(WorkItem) { Payment = new FormattedPayment() };
            _onCommit = onCommit;

            // A lodgement with no payment method defaults to the first CashPayment method the
            // service returns. If there is none, the method stays unset.
            if (_lodgement.Payment.PaymentMethodID == 0)
            {
                var paymentMethod = await Task.Run(
                    () => AccountingService.FindPaymentMethods()
                        .Where(pm => pm.PaymentMethodType == (short)PaymentMethodType.CashPayment)
                        .FirstOrDefault());
                if (paymentMethod != null)
                {
                    _lodgement.Payment.PaymentMethod = paymentMethod;
                }
            }

            // Waits so the view's lookup lists are filled before the data bound to them arrives.
            await _lookupLoad;

            View.OnUpdateData(_lodgement);
        }

        public override void OnViewReady()
        {
            base.OnViewReady();

            _lookupLoad = LoadLookUp();
        }

        private async Task LoadLookUp()
        {
            // Captured before the background query, so the lookups go to this view instance.
            var view = View;

            var status = EnumUtils.ToBindingList<LodgementState, LodgementStateInfo>();
            var type = EnumUtils.ToBindingList<LodgementType, LodgementTypeInfo>();
            var journals = await Task.Run(
                () => AccountingService.FindJournals()
                    .Select(j => new FormattedJournal(EntityTranslatorService.Translate<Journal>(j))).ToList());

            view.OnUpdateLookUps(status, type, journals);
        }

        public async Task Commit()
        {
            // Runs first so a new StorageID is inside Inner before the update is built from it.
            UpdateAttachments();
            if (_onCommit != null)
            {
                var update = new LodgementUpdate
                {
                    Action = _lodgement.LodgementID == 0 ? LodgementUpdateType.Create : LodgementUpdateType.Update,
                    LodgementID = _lodgement.LodgementID,
                    Lodgement = _lodgement.Inner,
                    Payment = _lodgement.Payment.Inner
                };
                _onCommit(update);
            }
            else
            {
                OnLodgementUpdated(await Commit(_lodgement));
            }
        }

        private void UpdateAttachments()
        {
            var storageId = View.GetAttachments();
            // A blank storage id keeps the existing StorageID rather than clearing it.
            if (!string.IsNullOrWhiteSpace(storageId))
            {
                _lodgement.Inner.StorageID = storageId;
            }
        }

        public async Task Modify(long lodgementId)
        {
            _lodgement = await Load(lodgementId);

            await _lookupLoad;

            View.OnUpdateData(_lodgement);
        }

        public async Task Lodge()
        {
            OnLodgementUpdated(await Lodge(_lodgement));
            OnCloseView();
        }

        public async Task ReLodge()
        {
            OnLodgementUpdated(await ReLodge(_lodgement));
            OnCloseView();
        }

        public async Task Process(AccountingEvent aEvent)
        {
            // A Journal lodgement with no event, or any lodgement that CanPost rejects, goes
            // through the type-specific catalog action. Otherwise the lodgement is processed
            // directly.
            if ((aEvent == null && _lodgement.Type == (short)LodgementType.Journal) || !_lodgement.CanPost())
            {
                AdvancedProcess();
            }
            else
            {
                OnLodgementUpdated(await Process(_lodgement, aEvent));
                OnCloseView();
            }
        }

        public void AdvancedProcess()
        {
            Complete(_lodgement, async aEvent =>
            {
                // The result of this completion is passed to OnLodgementUpdated, so the
                // committed event is fired on this path.
                OnLodgementUpdated(await Process(_lodgement, aEvent));
                CloseView();
            });
        }

        private void OnLodgementUpdated(UILodgement lodgement)
        {
            // The stored copy is replaced first, so the event carries the reloaded inner entity.
            _lodgement = lodgement;
            WorkItem.EventTopics["event://LANBEREX.Accounting.LodgementCommitted"].Fire(this,
                new LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<LANBEREX.Infrastructure.Domain.Lodgement>(_lodgement.Inner),
                null, PublicationScope.Global);
        }
    }
}
