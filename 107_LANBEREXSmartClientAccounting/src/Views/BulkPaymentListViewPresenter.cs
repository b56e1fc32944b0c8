/*
 * Lists disbursements for bulk payment: once the view is ready, the search criteria are set to
 * unpaid payments, and searches load translated service results into the view. FindByCriteria with
 * arguments runs the query through ExecuteAsync and passes the result to the view in the
 * completion callback. A flag drops requests that overlap a running search. The parameterless
 * overload yields results page by page, and both paths go through DoFindTransactions and the
 * shared criteria field.
 */
#region Using Directives

using System.Collections.Generic;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.Threading;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using DevExpress.XtraEditors;
using PagedList = LANBEREX.Infrastructure.Interface.PagedList<SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.FormattedDisbursementSet>;

#endregion

namespace LANBEREX.SmartClient.Accounting.Views
{
	public class BulkPaymentListViewPresenter : BaseAccountingPresenter<BulkPaymentListView>
	{
		#region Lifecycle

		protected override void OnViewSet()
		{
			base.OnViewSet();
		}

		public override void OnViewReady()
		{
			base.OnViewReady();

			LoadDefaultData();
		}

		public void OnViewClose()
		{
			CloseView();
		}

		public void LoadDefaultData()
		{
			DisbursementSearchCriteria criteria = new DisbursementSearchCriteria();
			criteria.PaymentStatusType = new[]
			                             {LANBEREX.Accounting.Interface.Constants.PaymentStatusType.Unpaid};
			this.criteria = criteria;
		}

		#endregion

		private PagedList _disbursementBindingList;
		private bool _reloadingInProgress;
		private DisbursementSearchCriteria criteria;


		public void FindByCriteria(DisbursementSearchCriteria criteria, PageInfo pageInfo)
		{
			// While a search is running, this call does nothing; the flag is cleared only in the
			// completion callback or when scheduling throws.
			if (_reloadingInProgress)
			{
				return;
			}

			_reloadingInProgress = true;

			try
			{
				ExecuteAsync(args =>
				             	{
				             		_disbursementBindingList = DoFindTransactions(criteria, pageInfo);
				             	},
				             args =>
				             	{
				             		View.OnUpdateData(_disbursementBindingList);

				             		_reloadingInProgress = false;
				             	},
				             null);
			}
			catch (System.Exception ex)
			{
				_reloadingInProgress = false;

				throw ex;
			}
			this.criteria = criteria;
		}

		private PagedList DoFindTransactions(DisbursementSearchCriteria _criteria, PageInfo pageInfo)
		{
			// The argument is replaced by the criteria field, so the search uses whatever
			// LoadDefaultData or an earlier FindByCriteria call stored there.
			_criteria = criteria;

            var criteriaUsed = _criteria.GetServiceCriteria();

            var result = AccountingService.FindPurchasesByCriteria(criteriaUsed, new PageInfo());
			

			return PagedListBuilder.Build(result,
			                              ma => EntityTranslatorService.Translate<FormattedDisbursementSet>(ma));
		}

		public IEnumerable<FormattedDisbursementSet> FindByCriteria()
		{
			// Each page request re-runs the search, and the identity selector copies the already
			// translated items into a new paged list.
			return
				new PagedEnumerable<FormattedDisbursementSet>(
					pageInfo =>
					PagedListBuilder.Build(DoFindTransactions(criteria, pageInfo), i=>i));
		}
	}
}
