/*
 * Presents the transit register for one matter: the broker event for a changed matter stores it
 * and shows it on the view, and loading then asks the accounting service for that matter's transit
 * entries. The results are wrapped for display and sent to the view with the returned balance.
 * Loading depends on a matter having first arrived through the event.
 */
using Microsoft.Practices.CompositeUI.EventBroker;
using System;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using System.Linq;
using System.ComponentModel;
using System.Collections.Generic;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class MatterTransitRegisterViewPresenter : BaseAccountingPresenter<IMatterTransitRegisterView>
    {
        /// <summary>
        /// Set only by OnMatterChanged, and LoadData reads its MatterID, so the event must arrive
        /// before any load.
        /// </summary>
        private FormattedMatter matter;
        private IList<FormattedTransitEntry> transitEntries;

        protected override void OnViewSet()
        {
            base.OnViewSet();
        }

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        [EventSubscription("BusinessCore.MatterEditMatterChanged")]
        public void OnMatterChanged(object sender, EventArgs<FormattedMatter> e)
        {
            matter = e.Data;
            View.UpdateView(matter);
        }

        public void LoadDefaultData()
        {
            LoadData(null, null, false, false);
        }

        public void LoadData(DateTime? minDateTime, DateTime? maxDateTime, Boolean hidePaidEntries, Boolean hideUnpaidEntries)
        {
            // A MatterID of zero skips the service call, leaving the view and any previously
            // loaded entries unchanged.
            if (matter.MatterID == 0) return;

            var matterTransitEntriesResponse = AccountingService.FindMatterTransitEntries(matter.MatterID, minDateTime, maxDateTime, hidePaidEntries, hideUnpaidEntries);

            transitEntries = new BindingList<FormattedTransitEntry>(matterTransitEntriesResponse.TransitEntries.Select(te => new FormattedTransitEntry(te)).ToList());

            View.UpdateView(transitEntries, matterTransitEntriesResponse.Balance);
        }
    }
}
