/*
 * Stores and reads element data source text by key through ElementDataSourcePersistence. The
 * session is resolved by name once and cached by a static accessor. Every Set saves first and then
 * fires an update notification.
 */
using System;

using CMS.Config;
using CMS.Data;
using CMS.Data.Elements;
using CMS.Business.Util;
using CMS.Business.Exceptions;
using CMS.Business.Notification;
using CMS.Business.Security.Shared;

namespace CMS.Business.Elements
{
	/// <summary>
	/// ElementDataSourceSessionSingleton
	/// </summary>
	public class ElementDataSourceMgmtSessionSingleton
	{
		private static ElementDataSourceMgmtSession instance;
		
		public static ElementDataSourceMgmtSession Instance
		{
			get
			{
				// The session is resolved on first access only; later calls return the cached
				// object.
				if (instance == null)
				{
					try
					{
						instance = SessionResolver.Resolve<ElementDataSourceMgmtSession>("ElementsDataSourceMgmtSession");
					}
					catch(Exception caught)
					{
						// A resolution failure surfaces as CMSException carrying only the original
						// message.
						throw new CMSException(caught.Message);
					}
				}
				return instance;
			}
		}
	} // class ElementDataSourceMgmtSessionSingleton
	
	/// <summary>
	/// Summary description for ElementDatasourceSession.
	/// </summary>
	public class ElementDataSourceMgmtSession : AMgmtSession
	{
		public override string Name
		{
			get
			{
				return "ElementsDataSourceMgmtSession";
			}
		}

		public string Get(string dataSourceKey)
		{
			return ElementDataSourcePersistence.Instance.Find(dataSourceKey);
		}

		public void Set(string dataSourceKey, string dataSourceElements)
		{
			ElementDataSourcePersistence.Instance.Save(dataSourceKey, dataSourceElements);

			// The event carries the key, the new value and the logged-on user's ID. A failure in
			// Save throws before any notification is sent.
			NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs("DataSourceElements", NotificationType.UPDATE, new string[] { dataSourceKey, dataSourceElements }, UserLogonContextHelper.LogonContext.UserId));
		}
	} // class ElementDataSourceMgmtSession
} // CMS.Business.Elements
