namespace LANBEREX.SmartClient.Accounting
{
	/// <summary>
	/// The accounts home view, as its presenter knows it.
	/// </summary>
	public interface IAccountsHomeView
	{
	}
}
