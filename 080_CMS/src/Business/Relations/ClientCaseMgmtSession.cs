using System;
using System.Collections;
using System.Collections.Generic;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Exceptions;
using CMS.Business.Util;
using CMS.Data.Case;
using CMS.Data.Relations;
using CMS.Business.Notification;
using CMS.Business.Security.Shared; 

namespace CMS.Business.Relations
{
	/// <summary>
	/// Business layer class for client Case management.
	/// </summary>
	public class ClientCaseMgmtSession : AMgmtSession
	{
		#region members
		/// <summary>
		/// Data access layer session variable for Cases.
		/// </summary>
		private CaseDataSession caseDataSession = null;

		protected NotificationMgmtSession notificationConnection = null;
		#endregion

		#region Constructors/Destructors
		/// <summary>
		/// Default constructor.
		/// </summary>
		public ClientCaseMgmtSession() { }
		#endregion

		#region CMS Object overrides
		/// <summary>Gets the name of the session.</summary>
		/// <value>String</value>
		public override string Name 
		{
			get { return "ClientCaseMgmtSession";}
		}

		/// <summary>
		/// This method is called by the CMS Server when the Client Case Manager is starting up.
		/// </summary>
		public override bool ComponentStartupPhase2()
		{
			// Both references are taken in phase 2, so the Get methods must not run before then.
			caseDataSession = CaseDataSession.Instance;
			this.notificationConnection = (NotificationMgmtSession)SessionResolver.Resolve(typeof(NotificationMgmtSession), "NotificationMgmtSession");
			return true;
		}
		#endregion


		#region Get Clients
		/// <summary>
		/// Gets a list of all Clients which have cases that match the specified Medical Record.
		/// </summary>
		/// <param name="category">The category by which the search is made.</param>
		/// <returns><see cref="ClientIterator"/></returns>
		public ClientIterator GetClients(string category)
		{
			try
			{
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
				// The read check runs before any data is loaded. NotAuthorizedException passes out
				// unchanged; every other failure is logged and wrapped in CMSException without the
				// inner exception.
				RoleController.Instance.Check("Clients", new string[]{"READ"}, logonContext.UserId);
			
				// All cases are loaded and filtered in memory by an exact, case-sensitive category
				// comparison. A case with a null Category throws here and ends the whole call.
				ArrayList cases = caseDataSession.FindAll();
				Hashtable clientHash = new Hashtable();
				foreach (CaseInfo caseInfo in cases) 
				{
					if (caseInfo.Category.Equals(category) && !clientHash.ContainsKey(caseInfo.ClientId)) 
					{
						IClientInfo thisClient = ClientMgmtSession.Session.GetClientByID(caseInfo.ClientId);
						if (thisClient == null) 
						{
							// A client that cannot be loaded is not remembered, so it is looked up
							// again for each of its other cases.
							continue;
						}
						clientHash.Add(caseInfo.ClientId, thisClient);
					}
				}
				// Hashtable order is unspecified, so the clients come back in no set order.
				return new ClientIterator((new ArrayList(clientHash.Values)));
			}
			catch (NotAuthorizedException)
			{
				throw;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMSException("Failed to GetClients in ClientCaseMgmtSession");
			}
		}
		#endregion

		#region GetClientDescriptors
		/// <summary>
		/// Gets a list of all Client Descriptors which have cases that match the specified Medical Record.
		/// This method has an exact category not wildcard mathching.
		/// </summary>
		/// <param name="category">The category by which the search is made.</param>
		/// <returns>List of <see cref="IClientInfoDescriptor"/>s</returns>
		public List<IClientInfoDescriptor> GetClientDescriptors(string category)
		{
			// A null or empty category throws ArgumentNullException before the permission check,
			// and it is not wrapped.
			if (string.IsNullOrEmpty(category)) throw new ArgumentNullException();
			try
			{
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Clients", new string[]{"READ"}, logonContext.UserId);

				ArrayList relations = caseDataSession.FindAll();
				List<int> clientIDs = new List<int>();
				foreach (CaseInfo caseInfo in relations) 
				{
					// Null cases, cases without a client and cases with a null category are logged
					// and skipped rather than failing the call.
					if (caseInfo == null)
					{
						CMSLogger.Logger.Warn("CaseInfo cannot be null");
					}
					else if (caseInfo.ClientId == InfoBase.INVALID_ID)
					{
						CMSLogger.Logger.Warn("CaseInfo client cannot be null for case-" + caseInfo.ID);
					}
					else if (caseInfo.Category == null)
					{
						CMSLogger.Logger.Warn("CaseInfo category cannot be null for case-" + caseInfo.ID);
					}
					else
					{
						int id = caseInfo.ClientId;
						if (!clientIDs.Contains(id) && caseInfo.Category.Equals(category))
						{
							clientIDs.Add(id);
						}
					}
				}
				return ClientMgmtSession.Session.GetClientDescriptors(clientIDs);
			}
			catch (NotAuthorizedException)
			{
				throw;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMSException("Failed to GetClientDescriptors in ClientCaseMgmtSession");
			}
		}

		/// <summary>
		/// Gets a list of all Client Descriptors which have cases that match the specified Medical Record and User.
		/// This method has an exact category not wildcard mathching.
		/// </summary>
		/// <param name="category">The category by which the search is made.</param>
		/// <param name="userId">Filter based on user.</param>
		/// <returns>List of <see cref="IClientInfoDescriptor"/>s</returns>
		public List<IClientInfoDescriptor> GetClientDescriptors(string category, int userId)
		{
			try
			{
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
				// The permission is checked for the logged-on user. userId only filters the result
				// and need not be the same user.
				RoleController.Instance.Check("Clients", new string[]{"READ"}, logonContext.UserId);
			
				List<IClientInfoDescriptor> clientDescriptors = new List<IClientInfoDescriptor>();

				List<IClientInfoDescriptor> userClientIds = UserClientDataSession.Instance.FindClientDescriptorsForUserID(userId);

				ArrayList relations = caseDataSession.FindAll();
				Hashtable clientHash = new Hashtable();
				foreach (CaseInfo c in relations)
				{
					int cId = c.ClientId; //assumes is not null (1:1 relationship in the DB)

					// Clients already added are skipped through clientHash. Results follow case
					// order, not the order of the user's descriptors.
					if ((clientHash.ContainsKey(cId)) || !(c.Category.Equals(category)))
            				continue;

					foreach (IClientInfoDescriptor uci in userClientIds)
					{
						if (uci.ID == cId)
						{
							// If the user's descriptor list holds the same ID twice, the second
							// Add throws and the call fails with CMSException.
							clientHash.Add(cId, cId);
							clientDescriptors.Add(uci);
						}
					}
				}

				return clientDescriptors;
			}
			catch (NotAuthorizedException) { throw; }
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMSException("Failed to GetClientDescriptors in ClientCaseMgmtSession");
			}
		}


		/// <summary>
		/// Gets a list of all Client Descriptors which have cases that match the specified list of models.
		/// This method performs wildcard mathching. e.g. snf would match snf/*, but snf* will match snf and snf2.
		/// </summary>
		/// <param name="modelList">the list of models to match cases to.</param>
		/// <returns>list of client descriptions</returns>
		public List<IClientInfoDescriptor> GetClientDescriptorsForModels(List<IDataDrivenCaseModel> modelList)
		{
			try
			{
				UserLogonContext logonContext = UserLogonContextHelper.LogonContext;
				RoleController.Instance.Check("Clients", new string[]{"READ"}, logonContext.UserId);

				List<int> clientIDs = new List<int>();
				// Model matching, including wildcards, happens in the data session. Here the
				// client ids are only de-duplicated, keeping first-seen order.
				ArrayList cases = caseDataSession.FindAllCasesForModels(modelList);
				Hashtable idHash = new Hashtable();
				foreach (CaseInfo caseInfo in cases)
				{
					int id = caseInfo.ClientId; //assumes is not null (1:1 relationship in the DB)
					if (idHash.ContainsKey(id)) continue;
					idHash.Add(id, id);
					clientIDs.Add(id);
				}
				return ClientMgmtSession.Session.GetClientDescriptors(clientIDs);
			}
			catch (NotAuthorizedException)
			{
				throw;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMSException("Failed to GetClientDescriptors in ClientCaseMgmtSession");
			}
		}
		#endregion
	}
}
