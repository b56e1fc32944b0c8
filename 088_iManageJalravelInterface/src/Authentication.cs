/*
 * Gets access tokens from the iManage token endpoint by posting a form-encoded grant. GetAuth
 * sends a password grant and RefreshAuth sends a refresh-token grant. Each stores the configured
 * host name in the shared static _hostname before calling RequestAuthorization, which reads it for
 * the Host header and the request URI, so that assignment must come first. Failures never throw:
 * the innermost exception message is appended to the caller's errors string, and an AuthResult
 * with empty strings is returned.
 */
using CMS.Business.Util;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace iManage.Jalravel.Interface
{
	public class AuthResult
	{
		public string user_name { get; set; } = string.Empty;

		public string access_token { get; set; } = string.Empty;

		public string refresh_token { get; set; } = string.Empty;

		public string token_type { get; set; } = string.Empty;

		public int expires_in { get; set; }
	}

	public class iManageAuthRequest
	{
		public string username { get; set; }
		public string password { get; set; }
		public string clientid { get; set; }
		public string clientsecret { get; set; }
	}

	public static class iManageAuthentication
	{
		/// <summary>
		/// Written by GetAuth and RefreshAuth just before each request, and read by
		/// RequestAuthorization for both the Host header and the token URI.
		/// </summary>
		public static string _hostname;

		public static AuthResult GetAuth(iManageConfig config, string username, string password, ref string errors)
		{
			_hostname = config.HostName;

			return RequestAuthorization(ref errors,
				("username", username),
				("password", password),
				("grant_type", "password"),
				("client_id", config.ClientId),
				("client_secret", config.ClientSecret));
		}

		public static AuthResult RefreshAuth(iManageConfig config, string refreshToken, ref string errors)
		{
			_hostname = config.HostName;

			return RequestAuthorization(ref errors,
				("grant_type", "refresh_token"),
				("refresh_token", refreshToken),
				("client_id", config.ClientId),
				("client_secret", config.ClientSecret));
		}

		/// <summary>
		/// Each tuple becomes one form field, in the order given.
		/// </summary>
		private static AuthResult RequestAuthorization(ref string errors, params (string, string)[] kvs)
		{
			try
			{
				using (var client = new HttpClient())
				{
					var grant = new List<KeyValuePair<string, string>>(kvs.Select((kv) => new KeyValuePair<string, string>(kv.Item1, kv.Item2)));

					client.DefaultRequestHeaders.Add("host", _hostname);

					var response = client.PostAsync(GARVARO.Integrations.iManageCloud.iManageCloudClient.BuildTokenRequestUri(_hostname, true), new FormUrlEncodedContent(grant)).Result;

					CMSLogger.Logger.Info("IManage.RequestAuthorization: " + response.StatusCode);
					ImanageLoggerHelper.Instance.LogInfo("IManage.RequestAuthorization: " + response.StatusCode);

					// The body is deserialized whatever the status code; properties absent from
					// the JSON keep their empty-string initial values.
					return JsonConvert.DeserializeObject<AuthResult>(response.Content.ReadAsStringAsync().Result);
				}
			}
			catch (Exception ex)
			{
				// Unwraps to the innermost exception, for example the network error inside the
				// AggregateException thrown by .Result, so only its message reaches errors.
				while(ex.InnerException != null)
				{
					ex = ex.InnerException;
				}

				errors += ex.Message +"\n";
			}

			// Reached only after an exception; callers detect failure by testing access_token for
			// emptiness.
			return new AuthResult();
		}
	}
}
