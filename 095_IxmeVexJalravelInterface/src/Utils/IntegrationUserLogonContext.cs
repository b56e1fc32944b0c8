/*
 * Logs a user on through the CMS user management session and keeps the resulting UserLogonContext
 * in a single, lazily created instance. Later code can read the context back and impersonate with
 * it on proxy calls. Establish must run before Context is read, because Context throws until then.
 * Each later Establish replaces the stored context.
 */
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using System;

namespace IxmeVex.Jalravel.Interface.Utils
{
    /// <summary>
    /// Creates a CMS UserLogonContext for the integration user.
    /// </summary>
    public class IntegrationUserLogonContext
    {
        #region Constructor

        /// <summary>
        /// Private constructor. Really no need for anything: you can simply call the Logon method on this class
        /// </summary>
        private IntegrationUserLogonContext()
        { }

        #endregion

        #region Methods

        /// <summary>
        /// Creates an instance of the UserLogonContext (in our installation, the Integration user,
        /// but this can easily be any other user). This can then be used to impersonate on subsequent proxy calls.
        /// </summary>
        /// <example>
        /// IntegrationUserLogonContext.Instance.Establish("IntegrationUsername", "IntegrationPassword");
        /// UserLogonContext context = IntegrationUserLogonContext.Instance.Context;
        /// // from now on you can use context.Impersonate() if you need to make proxy calls (as the user context itself is lost after the first call)
        /// </example>
        /// <param name="username">The username</param>
        /// <param name="password">The password (clear text)</param>
        public UserLogonContext Establish(string username, string password)
        {
            // The logon passes this machine's name and the class name along with the credentials.
            // Any failure while resolving the session or logging on propagates and leaves the
            // previous context in place.
            CMS.Business.User.ILogonContext context =
                CMS.Business.Util.SessionResolver.Resolve<CMS.Business.User.IUserMgmtSession>("UserMgmtSession").Logon(
                    username, password,
                System.Environment.MachineName, nameof(IntegrationUserLogonContext));

            // Only the name, session id and user id from the logon result are copied in, together
            // with an empty role list and a fixed "Integration" string.
            _logonContext = new UserLogonContext(
                new UserLogonIdentity(context.UserInfo.Name, context.SessionId, context.UserInfo.ID), 
                new string[] { },
                "Integration");

            return _logonContext;
        }

        #endregion

        #region Properties

        private static IntegrationUserLogonContext _instance;
        /// <summary>
        /// Instance of this class
        /// </summary>
        public static IntegrationUserLogonContext Instance
        {
            get
            {
                // The instance is created on first access and reused afterwards, so every caller
                // shares the same stored context.
                if (_instance == null)
                {
                    _instance = new IntegrationUserLogonContext();
                }
                return _instance;
            }
        }

        private UserLogonContext _logonContext;
        /// <summary>
        /// The established user logon context
        /// </summary>
        public UserLogonContext Context
        {
            get
            {
                // This is null exactly until the first successful Establish.
                if (_logonContext == null)
                {
                    throw new Exception("Integration user logon context not established yet. Call Establish(username, password) first");
                }
                return _logonContext;
            }
        }

        #endregion
    }

}
