/*
 * Builds an iManage Cloud API client that carries either the signed-in user's token or the admin
 * token. GetClient rereads the library and integration-account name from configuration on each
 * call, and uses the admin token when the logged-on user is that integration account. For admin,
 * it turns to TryToGetAdminTokenFromRefreshToken when no token is cached or when building the
 * client fails. That helper rebuilds an iManageConfig from configuration, tries a refresh-token
 * grant and then a password grant with the decrypted password, and stores any new token pair in
 * the management session.
 */
using CMS.Business.Security.Shared;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Config;
using iManage.Jalravel.Interface;
using iManage.Jalravel.Interface.Consts;
using GARVARO.Integrations.iManageCloud;
using GARVARO.Integrations.iManageCloud.Domain;
using System;

namespace iManage.Jalravel.Interface
{
	public static class iManageClientManager
	{
		/// <summary>
		/// Read once when the class is first used, unlike the library and integration user name,
		/// which GetClient rereads on every call.
		/// </summary>
		internal static string _apiEndpointUri = CMSConfigurationSettings.GetConfigString(iManageConfigurationKeys.IMANAGE_ENDPOINT, string.Empty);
		/// <summary>
		/// "Active" holds only until the first GetClient call replaces it with the configured
		/// value, which is null when the key is absent.
		/// </summary>
		internal static string _library = "Active";

		private const string C1IntegrationServiceUserName = "ixmevex.evlalin.integration.username";
		internal static string _integrationUserName = "integration-service-account";

		public const string AppName = "IxmeVex";

		public static string Library { get { return _library; } }

		/// <summary>
		/// Returns null for a non-admin caller whose build fails. For admin, a failed retry build
		/// throws to the caller, because the retry sits outside the try.
		/// </summary>
		public static IiManageCloudClient GetClient(bool admin = false)
		{
			var mgmtSession = SessionResolver.Resolve<IiManageInterface>("iManageMgmtSession");

			_library = CMSConfigurationSettings.GetConfigString(iManageConfigurationKeys.IMANAGE_LIBRARY, null);

			var token = string.Empty;
			_integrationUserName = CMSConfigurationSettings.GetConfigString(C1IntegrationServiceUserName, "integration-service-account");
			var mgmtSessionUser = SessionResolver.Resolve<IUserMgmtSession>("UserMgmtSession");
			var integrationServiceAccountUser = mgmtSessionUser.GetUserByName(_integrationUserName);
			// Forces admin mode when the logged-on user is the integration account, even when the
			// caller passed false.
			if (integrationServiceAccountUser.ID == UserLogonContextHelper.LogonContext.UserId)
			{
				admin = true;
			}

			IiManageCloudClient client = null;
			token = admin ? mgmtSession.GetAdminUseriManageToken() : mgmtSession.GetUseriManageToken();
			// Only a null token starts the refresh path, and only for admin; an empty string, or a
			// null user token, goes to the builder as is.
			if (token == null)
			{
				if (admin)
				{
					token = TryToGetAdminTokenFromRefreshToken(mgmtSession);
				}
			}


			try
			{

				// Build is waited on through Result, so its failures arrive as the
				// AggregateException caught below.
				client = new iManageCloudClient.Builder(options =>
				{
					options.AutoToken = token;
					options.ApiEndpointUri = _apiEndpointUri;
					options.Library = _library;
				}).Build().Result;
			}
			catch (AggregateException aggEx)
			{
				CMSLogger.Logger.Error(aggEx);
				ImanageLoggerHelper.Instance.LogError(aggEx);

				foreach (Exception ex in aggEx.InnerExceptions)
				{
					CMSLogger.Logger.Error(ex);
					ImanageLoggerHelper.Instance.LogError(ex);
				}

				if (admin)
				{
					token = TryToGetAdminTokenFromRefreshToken(mgmtSession);

					client = new iManageCloudClient.Builder(options =>
					{
						options.AutoToken = token;
						options.ApiEndpointUri = _apiEndpointUri;
						options.Library = _library;
					}).Build().Result;
				}

			}

			return client;
		}

		/// <summary>
		/// Returns an empty string when no grant yields both an access and a refresh token.
		/// </summary>
		private static string TryToGetAdminTokenFromRefreshToken(IiManageInterface iManageMgmtSession)
		{
			var output = string.Empty;
			var token = string.Empty;

			var imaConfig = new iManageConfig()
			{
				Endpoint = CMSConfigurationSettings.GetConfigString(iManageConfigurationKeys.IMANAGE_ENDPOINT, string.Empty),
				HostName = CMSConfigurationSettings.GetConfigString(iManageConfigurationKeys.IMANAGE_HOSTANME, string.Empty),
				ClientId = CMSConfigurationSettings.GetConfigString(iManageConfigurationKeys.IMANAGE_CLIENTID, string.Empty),
				ClientSecret = CMSConfigurationSettings.GetConfigString(iManageConfigurationKeys.IMANAGE_SECRET, string.Empty),
				AdminUser = CMSConfigurationSettings.GetConfigString(iManageConfigurationKeys.IMANAGE_ADMINUSER, string.Empty),
				AdminPassword = CMSConfigurationSettings.GetConfigString(iManageConfigurationKeys.IMANAGE_ADMINPASSWORD, string.Empty)
			};

			var refreshToken = iManageMgmtSession.GetAdminUseriManageRefreshToken();

			// JIRA (EVOLVE-39946) User need to login with password if refresh-token is null;
			if (refreshToken == null)
			{
				imaConfig.AdminUser = imaConfig.AdminUser != string.Empty ? imaConfig.AdminUser : string.Empty;

				// Configuration stores the password encrypted, so it is decrypted before the
				// password grant.
				imaConfig.AdminPassword = imaConfig.AdminPassword != string.Empty ? iManageMgmtSession.Decrypt(imaConfig.AdminPassword) : string.Empty;

				var user = iManageAuthentication.GetAuth(imaConfig, imaConfig.AdminUser, imaConfig.AdminPassword, ref output);

				if (!string.IsNullOrEmpty(user.access_token) && !string.IsNullOrEmpty(user.refresh_token))
				{
					token = user.access_token;
					var admintokenRefreshToken = user.refresh_token;
					iManageMgmtSession.UpdateAdminUseriManageToken(token, admintokenRefreshToken, user.expires_in);
					ImanageLoggerHelper.Instance.LogInfo("Token updated");
					return token;
				}
			}

			// Reached when a refresh token is stored, or when the first password grant did not
			// return both tokens; in that case the refresh is attempted with a null token.
			AuthResult iManageAdminAuthResult = iManageAuthentication.RefreshAuth(imaConfig, refreshToken, ref output);

			// A failed refresh leaves access_token empty, which triggers the password grant with
			// the decrypted configured password.
			if (string.IsNullOrEmpty(iManageAdminAuthResult.access_token))
			{
				imaConfig.AdminUser = imaConfig.AdminUser != string.Empty ? imaConfig.AdminUser : string.Empty;

				imaConfig.AdminPassword = imaConfig.AdminPassword != string.Empty ? iManageMgmtSession.Decrypt(imaConfig.AdminPassword) : string.Empty;

				iManageAdminAuthResult = iManageAuthentication.GetAuth(imaConfig, imaConfig.AdminUser, imaConfig.AdminPassword, ref output);
			}

			// Both tokens are needed to update the store; a response with an access token but no
			// refresh token leaves the stored pair unchanged and returns an empty string.
			if (!string.IsNullOrEmpty(iManageAdminAuthResult.access_token) && !string.IsNullOrEmpty(iManageAdminAuthResult.refresh_token))
			{
				token = iManageAdminAuthResult.access_token;
				var admintokenRefreshToken = iManageAdminAuthResult.refresh_token;
				iManageMgmtSession.UpdateAdminUseriManageToken(token, admintokenRefreshToken, iManageAdminAuthResult.expires_in);
			}

			return token;
		}
	}
}
