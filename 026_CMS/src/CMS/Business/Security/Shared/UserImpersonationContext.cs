using System;
using System.Threading;

namespace CMS.Business.Security.Shared
{
	/// <summary>
	/// Runs the calls inside a using block as another CMS user: the user's logon context is the
	/// thread's principal until the block ends, when the thread's own principal comes back.
	/// </summary>
	public sealed class UserImpersonationContext : IDisposable
	{
		private readonly System.Security.Principal.IPrincipal original;

		public UserImpersonationContext(UserLogonContext principal)
		{
			original = Thread.CurrentPrincipal;
			Thread.CurrentPrincipal = principal;
		}

		public void Dispose()
		{
			Thread.CurrentPrincipal = original;
		}
	}
}
