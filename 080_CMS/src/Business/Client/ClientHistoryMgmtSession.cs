using System;
using System.Collections;
using System.Collections.Generic;

using CMS.Business.Client;
using CMS.Business.FollowUp;
using CMS.Business.Exceptions;
using CMS.Business.DataDriven;
using CMS.Business.Notification;
using CMS.Business.Util;
using CMS.Data.Client;
using CMS.Data.FollowUp;

namespace CMS.Business.Client
{
	/// <summary>
	/// Summary description for ClientHistoryMgmtSession.
	/// </summary>
	public class ClientHistoryMgmtSession: AMgmtSession, IFollowUpMgmtSession, IClientHistoryMgmtSession, IActivityMgmtSession
	{
		/// <summary>
		/// Access to the ClientHistory Data Service.
		/// </summary>
		protected ClientHistoryDataSession clientHistoryDataSession = null;
		
		/// <summary>
		/// Resolved in ComponentStartupPhase2, not at construction. Until then any Fire call meets
		/// a null reference, which the callers below catch and log.
		/// </summary>
		private NotificationMgmtSession notificationSession = null;

		/// <summary>
		/// Creates a new instance of the ClientHistory Manager App Session.
		/// </summary>
		public ClientHistoryMgmtSession() {}
		
		/// <summary>Gets the name of the session.</summary>
		/// <value>String</value>
		public override string Name 
		{
			get { return "ClientHistoryMgmtSession";}
		}
		
		/// <summary>
		/// Initializes the Session
		/// </summary>
		public override bool ComponentStartupPhase1() 
		{
			// Phase 1 only takes the data session. The notification session is resolved in phase
			// 2.
			clientHistoryDataSession = ClientHistoryDataSession.Instance;
			return true;
		}

		public override bool ComponentStartupPhase2() 
		{
			notificationSession = (NotificationMgmtSession)SessionResolver.Resolve(typeof(NotificationMgmtSession), "NotificationMgmtSession");
			return true;
		}

		/// <summary>
		/// Gets a ClientHistory By History Id.
		/// </summary>
		/// <param name="historyId">ClientHistory Id</param>
		/// <returns>ClientHistoryInfo</returns>
		public IClientHistoryInfo GetClientHistoryByHistoryId(int historyId) 
		{
			try 
			{
				return clientHistoryDataSession.FindByHistoryId(historyId);
			} 
			catch (Exception ex)
			{
				string message = "Failed to retrieve client history by history id " + historyId;
				CMSLogger.Logger.Error(message, ex);
				throw new CMSException(message, ex); 
			}
		}

		/// <summary>
		/// Add a client history. 
		/// </summary>
		/// <param name="clientHistoryInfo">ClientHistoryInfo</param>
		public void AddClientHistory(IClientHistoryInfo clientHistoryInfo) 
		{
			// Null input and a missing data session are logged as warnings and return quietly, so
			// the caller gets no error either way.
			if (clientHistoryInfo == null) 
			{
				CMSLogger.Logger.Warn("ClientHistoryMgmtSession: A valid Client History reference must be supplied.");
				return;
			}
			
			if(clientHistoryDataSession==null) 
			{
				CMSLogger.Logger.Warn("ClientHistoryMgmtSession: The Client History Data session is null.");
				return;
			}
				
			try 
			{
				// Call create on the client History Data session, sending clientHistoryInfo as the parameter.
				clientHistoryDataSession.Create(clientHistoryInfo);
				// The notification goes out only after Create returns. Any exception from either
				// step is logged and swallowed, so a failed Fire leaves the entry stored with no
				// notification, and the caller is not told.
				this.notificationSession.Fire(new ObjectEventArgs(NotificationClass.CLIENTAUDIT, NotificationType.CREATE, clientHistoryInfo, clientHistoryInfo.UserId));
			}
			catch (Exception ex) 
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		/// <summary>
		/// Remove a client history.
		/// </summary>
		/// <param name="clientInfo">ClientInfo</param>
		public void RemoveClientHistory(IClientInfo clientInfo) 
		{
			if(clientInfo == null) 
			{
				CMSLogger.Logger.Warn("ClientHistoryMgmtSession: A valid clientInfo reference must be supplied.");
				return;
			}

			if(clientHistoryDataSession==null) 
			{
				CMSLogger.Logger.Warn("ClientHistoryMgmtSession: The Client History Data session is null.");
				return;
			}
				
			try 
			{
				// Call delete on the client History Data session, sending clientInfo as the parameter.
				clientHistoryDataSession.Delete(clientInfo);
			}
			catch (Exception ex) 
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		/// <summary>
		/// Remove a client history given the user.
		/// </summary>
		/// <param name="userInfo">UserInfo</param>
		public void RemoveClientHistory(CMS.Business.User.IUserInfo userInfo) 
		{
			if(userInfo == null) 
			{
				CMSLogger.Logger.Warn("ClientHistoryMgmtSession: A valid User reference must be supplied.");
				return;
			}

			if(clientHistoryDataSession==null) 
			{
				CMSLogger.Logger.Warn("ClientHistoryMgmtSession: The Client History Data session is null.");
				return;
			}
				
			try 
			{
				// Call delete on the client History Data session, sending userInfo as the parameter.
				clientHistoryDataSession.Delete(userInfo);
			}
			catch (Exception ex) 
			{
				CMSLogger.Logger.Error(ex);
			}
		}
	
		/// <summary>
		/// Gets the Client History by client id.
		/// </summary>
		/// <param name="clientId">ID</param>
		/// <returns>ClientHistoryIterator</returns>
		public ClientHistoryIterator GetClientHistory(int clientId) 
		{
			// Returns null, not an empty iterator, when the data session is missing or the lookup
			// fails, so callers must check for null.
			if (clientHistoryDataSession == null) 
			{
				CMSLogger.Logger.Warn("ClientHistoryMgmtSession: The Client History Data reference is null.");
				return null;
			}

			try
			{
				ArrayList clientHistoryList = clientHistoryDataSession.FindByClientID(clientId);
				// Sorted in memory with ClientHistoryComparer, which orders by Timestamp.
				clientHistoryList.Sort(new ClientHistoryComparer());
				return new ClientHistoryIterator(clientHistoryList);
			}
			catch (Exception ex) 
			{
				CMSLogger.Logger.Error(ex);
				return null;
			}
		}


		/// <summary>
		/// Get the complete client history for the current view.
		/// </summary>
		/// <param name="userId">int</param>
		/// <returns>ClientHistoryIterator</returns>
		public ClientHistoryIterator GetClientHistoryByUser(int userId) 
		{
			if (clientHistoryDataSession == null) 
			{
				CMSLogger.Logger.Warn("ClientHistoryMgmtSession: The Client History Data reference is null.");
				return null;
			}

			try 
			{
				ArrayList clientHistoryList = clientHistoryDataSession.FindByUserID(userId);
				clientHistoryList.Sort(new ClientHistoryComparer());
				return new ClientHistoryIterator(clientHistoryList);
			}
			catch (Exception ex) 
			{
				CMSLogger.Logger.Error(ex);
				return null;
			}
		}

		/// <summary>
		/// Get the complete client history for the current view for a date range
		/// </summary>
		/// <param name="userId">int</param>
		/// <param name="from">DateTime</param>
		/// <param name="to">DateTime</param>
		/// <returns>ClientHistoryIterator</returns>
		public ClientHistoryIterator GetClientHistory(int userId, DateTime from, DateTime to) 
		{
			if (clientHistoryDataSession == null) 
			{
				CMSLogger.Logger.Warn("ClientHistoryMgmtSession: The Client History Data reference is null.");
				return null;
			}

			try 
			{
				ArrayList clientHistoryList = clientHistoryDataSession.FindByUserID(userId, from, to);
				clientHistoryList.Sort(new ClientHistoryComparer());
				return new ClientHistoryIterator(clientHistoryList);
			}
			catch (Exception ex) 
			{
				CMSLogger.Logger.Error(ex);
				return null;
			}
		}

		/// <summary>
		/// Only client history entries are accepted; any other follow-up kind returns false without
		/// touching the data. The Note notification goes out only when the data session reports
		/// success. A failure while firing it is also caught, so false can come back after the
		/// follow-up was stored.
		/// </summary>
		public bool SetFollowUp(IFollowUpInfo followUpInfo, CMS.Business.User.IUserInfo userInfo)
		{
			try
			{
				if (!(followUpInfo is IClientHistoryInfo))
				{
					return false;
				}

				// The data session returns an object. The cast unboxes it and, if it is not a
				// bool, throws into the catch below.
				bool results = ClientHistoryDataSession.Instance.SetFollowUp(followUpInfo);

				if (results) { this.notificationSession.Fire(new ObjectEventArgs(NotificationClass.CLIENTAUDIT, NotificationType.UPDATE, followUpInfo, userInfo.ID)); }

				return results;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				return false;
			}
		}

		/// <summary>
		/// Removal goes through FollowUpDataSession, while SetFollowUp writes through
		/// ClientHistoryDataSession. Both fire an UPDATE notification on success.
		/// </summary>
		public bool RemoveFollowUp(IFollowUpInfo followUpInfo, CMS.Business.User.IUserInfo userInfo) 
		{
			try 
			{
				if (!(followUpInfo is IClientHistoryInfo))
				{
					return false;
				}

				bool results = FollowUpDataSession.Instance.Delete(followUpInfo);
				if (results) { this.notificationSession.Fire(new ObjectEventArgs(NotificationClass.CLIENTAUDIT, NotificationType.UPDATE,followUpInfo, userInfo.ID)); }

				return results;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				return false;
			}
		}

		/// <summary>
		/// Loads the user's history entries between start and end, then keeps those that IsActive
		/// reports active for the same user and range. Every element must be an IFollowUpInfo, or
		/// the foreach cast throws. Errors are rethrown as CMSException without the original
		/// exception attached.
		/// </summary>
		public FollowUpIterator GetFollowUps(CMS.Business.User.IUserInfo userInfo, DateTime start, DateTime end) 
		{
			try 
			{
				ArrayList followUpList = ClientHistoryDataSession.Instance.FindByUserID(
					userInfo.ID, start, end);
                // Explicitly create the list as an ArrayList so it is compatible with the 
                // constructor of FollowUpIterator (passing a List<IFollowUpInfo>) throws an exception
                ArrayList activeFollowUps = new ArrayList();
				foreach (IFollowUpInfo followUp in followUpList) 
				{
					if (followUp.IsActive(userInfo, start, end)) 
					{
						activeFollowUps.Add(followUp);
					}
				}
				return new FollowUpIterator(activeFollowUps);
			} 
			catch (Exception ex) 
			{
				CMSLogger.Logger.Error(ex);
				throw new CMSException("Failed to get Follow ups");
			}
		}

		public Dictionary<int, DateTime> GetActivityItems(IDDInfoDescriptor infoDes)
		{
			return ClientHistoryDataSession.Instance.GetClientHistoryActivities(infoDes);
		}
		
		/// <summary>
		/// Each returned item must be a ClientHistoryInfo, or the foreach cast throws, and nothing
		/// here catches it.
		/// </summary>
		public List<IInfo> GetActivityItems(List<int> ids)
		{
			List<IInfo> clientHistoryList = new List<IInfo>();
			foreach (ClientHistoryInfo ch in ClientHistoryDataSession.Instance.FindByHistoryIds(ids))
			{
				clientHistoryList.Add(ch);
			}
			return clientHistoryList;
		}

	}

	/// <summary>
	/// ClientHistoryComparer class
	/// </summary>
	public class ClientHistoryComparer: IComparer
	{
		/// <summary>
		/// Compares two <see cref="IClientHistoryInfo"/> objects to determine which is greater
		/// </summary>
		/// <param name="a"><see cref="CMS.Business.Client.IClientHistoryInfo"/> object</param>
		/// <param name="b"><see cref="CMS.Business.Client.IClientHistoryInfo"/> object</param>
		/// <returns>The difference</returns>
		public int Compare(object a, object b)
		{
			//Convert to IClientHistoryInfo for comparison

			IClientHistoryInfo clientA = a as IClientHistoryInfo;
			IClientHistoryInfo clientB = b as IClientHistoryInfo;
			
			// Entries compare by Timestamp; ClientId is an int, so it is never null. Both arguments
			// must be IClientHistoryInfo, or the as-cast yields null and the property access throws.
			int res = 0;
			if (clientA.ClientId != null)
			{
				if (clientB.ClientId != null)
				{
					res =  clientA.Timestamp.CompareTo(clientB.Timestamp);
				}
				else
					res =  -1;
			}
			else 
				res =  1;

			return res;
		}
	}

	/// <summary>
	/// Iterator for Client History.
	/// </summary>
	public class ClientHistoryIterator : IteratorBase 
	{
		/// <summary>
		/// ClientHistoryIterator constructor
		/// </summary>
		/// <param name="objects"></param>
		public ClientHistoryIterator(System.Collections.ArrayList objects) : base(objects) {}
	}
}
