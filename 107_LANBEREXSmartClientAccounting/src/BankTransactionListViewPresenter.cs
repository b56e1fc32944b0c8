/*
 * Presenter for the bank transaction list view, adding nothing beyond its accounting base
 * presenter.
 */
namespace LANBEREX.SmartClient.Accounting
{
    public class BankTransactionListViewPresenter : BaseAccountingPresenter<IBankTransactionListView>
    {
        #region Overrides
        protected override void OnViewSet()
        {
            base.OnViewSet();
        }
        #endregion Overrides
    }
}
