/*
 * Master process session: other processes register their host, port and session names here. The
 * method also returns an admin GenericPrincipal for a named application.
 */
using System.Collections.Generic;
using System.Security.Principal;

namespace CMS.Business.Process
	{
	public interface IMasterProcessMgmtSession : IProcessMgmtSession
		{
		void RegisterServices(string processName, string host, string port, List<string> sessions);
		Dictionary<string,string>	GetRegisteredServices();
		GenericPrincipal			GetAdminUserLogonContext(string applicationName);
		}
	}
