/*
 * Fetches interest rate bands from the accounting service off the UI thread, wraps them in a
 * change-tracking list and hands that list to the view. LoadData stores the criteria that later
 * reloads reuse. Commit sends the list's updates and deletions, then reloads, which replaces the
 * list with fresh data.
 */
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;

namespace IxmeVex.Accounting.Ireland.Client.Views.Interest
{
    public class InterestRateBandListViewPresenter : BaseAccountingPresenter<IInterestRateBandListView>
    {
        private ItemTrackingList<FormattedInterestRateBand> _rateDefinitions;
        private LANBEREX.Accounting.Interface.DataTypes.InterestRateBandCriteria _criteria;

        public void LoadData(LANBEREX.Accounting.Interface.DataTypes.InterestRateBandCriteria criteria)
        {
            // The criteria are kept so that the reload after Commit repeats the same query.
            this._criteria = criteria;
            this.ReloadData();
        }

        /// <summary>
        /// The method is async void, so callers do not wait. The await resumes on the captured
        /// context, so OnUpdateData runs on the UI thread when started from it. Service failures
        /// surface only as the message box.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public async void ReloadData()
        {
            try
            {
                await System.Threading.Tasks.Task.Run(() =>
                    {
                        _rateDefinitions = GetInterestRateBands(this._criteria);
                    });

                this.View.OnUpdateData(_rateDefinitions);
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Concat("Error retrieving interest rates: ", ex.Message), "Interest Rates", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        public ItemTrackingList<FormattedInterestRateBand> GetInterestRateBands(InterestRateBandCriteria criteria)
        {
            // Each domain band is wrapped in a FormattedInterestRateBand, and the tracking list
            // records edits for Commit.
            var rds= this.AccountingService.FindInterestRateBands(criteria);
            return new ItemTrackingList<FormattedInterestRateBand>(rds.Select(rd=> new FormattedInterestRateBand(rd)).ToList());
        }

        public void Commit()
        {
            // Until the first load finishes, Commit does nothing.
            if (_rateDefinitions!=null)
            {
                // Updates are sent as inner domain objects and deletions as IDs only. For example,
                // editing one row and deleting two sends one band and two IDs.
                AccountingService.SaveInterestRateBands(this._rateDefinitions.GetChanges(LANBEREX.Infrastructure.Interface.Constants.EntityChangeType.Updates).Select(frd => frd.Inner).ToArray(),
                                                        this._rateDefinitions.GetChanges(LANBEREX.Infrastructure.Interface.Constants.EntityChangeType.Deletes).Select(frd => frd.InterestRateBandID).ToArray());
                this.ReloadData();
            }
        }

        [ServiceDependency]
        public IxmeVex.Accounting.Ireland.Interface.Services.IIrishAccountingService IrishAccountingService { get; set; }
    }
}
