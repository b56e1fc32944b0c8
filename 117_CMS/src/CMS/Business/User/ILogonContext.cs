namespace CMS.Business.User
	{
	/// <summary>
	/// Summary description for ILogonContext.
	/// </summary>
	public interface ILogonContext
		{
		string			SessionId { get; }
		/// <summary>
		/// The context pairs one session id with one user.
		/// </summary>
		IUserInfo		UserInfo { get; }
		}
	}
