/*
 * Presenter for the accounts home view; OnViewReady runs the base handler, and OnCloseView calls
 * the base CloseView.
 */
namespace LANBEREX.SmartClient.Accounting
{
	public class AccountsHomeViewPresenter : BaseAccountingPresenter<IAccountsHomeView>
	{
		public AccountsHomeViewPresenter()
		{
		}

		public override void OnViewReady()
		{
			base.OnViewReady();
		}

		public override void OnCloseView()
		{
			base.CloseView();
		}
	}
}
