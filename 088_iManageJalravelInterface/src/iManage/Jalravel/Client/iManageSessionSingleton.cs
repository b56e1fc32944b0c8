/*
 * Holds the one iManage Work host session shared across the process. Sign-in stores it with
 * SetSession, and the token-renewal thread reads it with GetSession. The session lives in a static
 * field, and GetSession returns null until one has been set.
 */
using iManage.Work.Tools.Host;
using GARVARO.Integrations.iManageCloud.Domain;
using System.Net.Http;

namespace iManage.Jalravel.Client
{
	public class iManageSessionSingleton
	{
		private static readonly object _lock = new object();
		private static IWHostSession2 session = null;
		private static iManageSessionSingleton instance = null;
		private iManageSessionSingleton() { }

		public static iManageSessionSingleton Instance
		{
			get
			{
				if (instance == null)
				{
					lock (_lock)
					{
						// Checked again inside the lock so two threads that both passed the outer
						// check create only one instance.
						if (instance == null)
						{
							instance = new iManageSessionSingleton();
						}
					}
				}

				return instance;
			}
		}

		public void SetSession(WHostSession2 session)
		{
			iManageSessionSingleton.session = session;
		}

		public IWHostSession2 GetSession()
		{
			if (instance != null && session != null)
			{
				return session;
			}

			return null;
		}
	}
}
