/*
 * Serializable settings for reaching iManage: endpoint, host, client credentials and admin
 * account; callers decrypt AdminPassword before using it in a token request.
 */
using System;

namespace iManage.Jalravel.Interface
{
	[Serializable]
	public class iManageConfig
	{
		public string Endpoint { get; set; }

		public string HostName { get; set; }

		public string ClientId { get; set; }

		public string ClientSecret { get; set; }

		public string AdminUser { get; set; }

		public string AdminPassword { get; set; }
	}
}
