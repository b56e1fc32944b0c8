/*
 * Defines the principal and identity that the security code puts on the thread after logon,
 * carrying the user id, session id and application name. A helper reads them back from
 * Thread.CurrentPrincipal. LogonContext is the strict accessor: it rejects a missing principal or
 * user id -1 and stamps LastPing on each successful read. LoggedOnUserName and LoggedOnUserId
 * return empty or InfoBase.INVALID_ID instead of throwing.
 */
using System;
using System.Threading;
using System.Security.Principal;
using CMS.Business.Util;
using CMS.Business.User;

namespace CMS.Business.Security.Shared
{
	[Serializable]
	public class UserLogonContext : GenericPrincipal
	{
		/// <summary>
		/// UTC ticks of the last successful LogonContext read; 0 until the first one.
		/// </summary>
		long _lastPing = 0;
		string _OAuthToken = null;

		public UserLogonContext(UserLogonIdentity identity, string[] roles, string applicationName)
				: base(identity, roles)
		{
			this.ApplicationName = applicationName;
		}

		public string ApplicationName { get; private set; }
		public int UserId
		{
			get
			{
				// The constructor accepts only a UserLogonIdentity, and GenericPrincipal exposes
				// it as Identity, so this cast finds one.
				return (Identity as UserLogonIdentity).UserId;
			}
		}
		public string SessionId
		{
			get { return (Identity as UserLogonIdentity).SessionId; }
		}

		public long LastPing
		{
			get { return _lastPing; }
			set { _lastPing = value; }
		}

		public string OAuthToken
		{
			get { return _OAuthToken; }
		}

		public override string ToString()
		{
			return string.Format("UserId={0}; SessionId={1}; App={2}", UserId, SessionId, ApplicationName);
		}
	}

	[Serializable]
	public class UserLogonIdentity : GenericIdentity
	{

		public string SessionId { get; private set; }

		public int UserId { get; private set; }

		public string EmailID { get; private set; }

		public UserLogonIdentity(string name, string sessionId, int userId)
				: base(name)
		{
			this.SessionId = sessionId;
			this.UserId = userId;
		}
	}

	public static class UserLogonContextHelper
	{
		private static IUserMgmtSession _userSession = null;

		static UserLogonContextHelper()
		{
			_userSession = SessionResolver.Resolve<IUserMgmtSession>(UserMgmtSessionName.NAME);
		}

		public static string LoggedOnUserName
		{
			get
			{
				try
				{
					IPrincipal principal = Thread.CurrentPrincipal;
					// Any principal type is accepted here, not only UserLogonContext.
					if (principal == null || principal.Identity == null)
					{
						return string.Empty;
					}
					return principal.Identity.Name;
				}
				catch (Exception exception)
				{
					CMSLogger.Logger.Error(exception);
					return string.Empty;
				}
			}
		}

		public static int LoggedOnUserId
		{
			get
			{
				try
				{
					UserLogonContext userContext = Thread.CurrentPrincipal as UserLogonContext;
					if (userContext == null) { return InfoBase.INVALID_ID; }
					return userContext.UserId;
				}
				catch (Exception exception)
				{
					CMSLogger.Logger.Error(exception);
					return InfoBase.INVALID_ID;
				}
			}
		}

		public static UserLogonContext LogonContext
		{
			get
			{
				UserLogonContext context = Thread.CurrentPrincipal as UserLogonContext;
				if (context == null)
				{
					throw new CMS.Business.Exceptions.NotAuthorizedException("User authentication context is null");
				}

				// -1 is the id NoUserLogonContext uses, so its placeholder principal is rejected
				// here.
				if (context.UserId == -1)
				{
					throw new CMS.Business.Exceptions.NotAuthorizedException("User authentication context not found or is not valid. User name is " + context.Identity.Name);
				}

				// Every successful read sets LastPing to the current UTC time in ticks.
				context.LastPing = DateTime.Now.ToUniversalTime().Ticks;
				return context;
			}
		}
	}
}
