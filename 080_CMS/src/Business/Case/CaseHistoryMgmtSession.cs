using CMS.Business.DataDriven.Case;
using CMS.Business.FollowUp;
using CMS.Business.Notification;
using CMS.Business.Util;
using CMS.Data.Case;
using System;
using System.Collections;

namespace CMS.Business.Case
{
	/// <summary>
	/// Session for interactions with case history objects.
	/// </summary>
	public class CaseHistoryMgmtSession : AMgmtSession, IFollowUpMgmtSession, ICaseHistoryMgmtSession, IActivityMgmtSession
	{
		/// <summary>
		/// Notification instance.
		/// </summary>
		NotificationMgmtSession notificationSession = null;

		#region Construction

		/// <summary>
		/// Constructor.
		/// </summary>
		public CaseHistoryMgmtSession() : base()
		{
		}
		#endregion

		#region AMgmtSession overrides
		/// <summary>
		/// Name of component.
		/// </summary>
		public override string Name
		{
			get { return "CaseHistoryMgmtSession"; }
		}
		/// <summary>
		/// Initialized components.
		/// </summary>
		/// <returns></returns>
		public override bool ComponentStartupPhase2()
		{
			// Until this runs the field is null, and AddCaseHistory, SetFollowUp and
			// RemoveFollowUp all fire events through it, so they rely on startup phase 2 having
			// completed.
			notificationSession = (NotificationMgmtSession)SessionResolver.Resolve(typeof(NotificationMgmtSession), "NotificationMgmtSession");
			return true;
		}
		#endregion

		#region ICaseHistoryMgmtSession Members
		/// <summary>
		/// Adds to case history.
		/// </summary>
		/// <param name="historyInfo">Case history.</param>
		public int AddCaseHistory( CaseHistoryInfo historyInfo)
		{
			// Only the add path throws on a null argument; the update and remove paths log and
			// return without effect.
			if( historyInfo == null)
			{
				CMSLogger.Logger.Error("A valid Case History reference must be supplied.");
				throw new System.ArgumentNullException();
			}

			try
			{
				int id = CMS.Data.Case.CaseHistoryDataSession.Instance.Create(historyInfo);
				// The event is fired only after Create returns. If firing throws, the caller still
				// gets -1 even though Create already succeeded.
				notificationSession.Fire(
					new ObjectEventArgs(NotificationClass.CASE, NotificationType.CREATE, historyInfo, historyInfo.User.ID));
				return id;
			}
			catch( Exception exc) 
			{
				CMSLogger.Logger.Error(exc);
				// Callers detect any failure by the -1 result, since the exception is logged and
				// not rethrown.
				return -1;
			}
		}

		/// <summary>
		/// Updates the case history.
		/// </summary>
		/// <param name="historyInfo">Case history.</param>
		public void UpdateCaseHistory( CaseHistoryInfo historyInfo)
		{
			if( historyInfo == null)
			{
				CMSLogger.Logger.Error("A valid Case History reference must be supplied.");
				return;
			}

			try
			{
				CMS.Data.Case.CaseHistoryDataSession.Instance.Update(historyInfo);
			}
			catch( Exception exc)
			{
				CMSLogger.Logger.Error(exc);
			}
		}

		/// <summary>
		/// Deletes case history.
		/// </summary>
		/// <param name="noteInfo">Case history.</param>
		public void RemoveCaseHistory(CaseHistoryInfo noteInfo)
		{
			if( noteInfo == null)
			{
				CMSLogger.Logger.Warn("CaseHistoryMgmtSession: A valid noteInfo reference must be supplied.");
				return;
			}

			try
			{
				CMS.Data.Case.CaseHistoryDataSession.Instance.Delete(noteInfo);
			}
			catch( Exception exc)
			{
				CMSLogger.Logger.Error(exc);
			}
		}

		/// <summary>
		/// Deletes all case history for a particular case.
		/// </summary>
		/// <param name="caseInfo">Case.</param>
		public void RemoveCaseHistory(ICaseInfo caseInfo)
		{
			if( caseInfo == null)
			{
				CMSLogger.Logger.Warn("CaseHistoryMgmtSession: A valid caseInfo reference must be supplied.");
				return;
			}

			try
			{
				CMS.Data.Case.CaseHistoryDataSession.Instance.Delete(caseInfo);
			}
			catch( Exception exc)
			{
				CMSLogger.Logger.Error(exc);
			}
		}

		/// <summary>
		/// Deletes all case history for a particular user.
		/// </summary>
		/// <param name="userInfo">User.</param>
		public void RemoveCaseHistory(CMS.Business.User.IUserInfo userInfo)
		{
			if( userInfo == null)
			{
				CMSLogger.Logger.Warn("CaseHistoryMgmtSession: A valid User reference must be supplied.");
				return;
			}

			try
			{
				CMS.Data.Case.CaseHistoryDataSession.Instance.Delete(userInfo);
			}
			catch( Exception exc)
			{
				CMSLogger.Logger.Error(exc);
			}
		}

		/// <summary>
		/// Gets all case history for a particular case
		/// </summary>
		/// <param name="caseID">Case ID.</param>
		/// <returns>Collection of case histories.</returns>
		public CaseHistoryIterator GetCaseHistory(int caseID) 
		{
			// Only -1 is rejected here. A null result means either this invalid id or a failed
			// lookup, while an empty match still yields an empty iterator.
			if( caseID == -1)
			{
				CMSLogger.Logger.Warn("CaseHistoryMgmtSession: The Case ID is invalid.");
				return null;
			}

			try
			{
				ArrayList objects = CMS.Data.Case.CaseHistoryDataSession.Instance.FindByCaseID(caseID);
				// Sorted in place by case id and then timestamp, with entries that have no case
				// placed last; see CaseHistoryComparer.
				objects.Sort(new CaseHistoryComparer());
				return new CaseHistoryIterator(objects);
			}
			catch( Exception exc)
			{
				CMSLogger.Logger.Error(exc);
				return null;
			}
		}

		/// <summary>
		/// Gets all case history for a particular user.
		/// </summary>
		/// <param name="userInfo">User to find case history for.</param>
		/// <returns>Case histories that user is associated with.</returns>
		public CaseHistoryIterator GetCaseHistory(CMS.Business.User.IUserInfo userInfo)
		{
			if( userInfo == null)
			{
				CMSLogger.Logger.Warn("CaseHistoryMgmtSession: The User reference is null.");
				return null;
			}

			try
			{
				ArrayList objects = CMS.Data.Case.CaseHistoryDataSession.Instance.FindByUserID(userInfo.ID);
				objects.Sort(new CaseHistoryComparer());
				return new CaseHistoryIterator(objects);
			}
			catch( Exception exc)
			{
				CMSLogger.Logger.Error(exc);
				return null;
			}
		}

		/// <summary>
		/// Gets all case history for a particular user.
		/// </summary>
		/// <param name="userInfo">User to find case history for.</param>
		/// <returns>Case histories that user is associated with.</returns>
		public CaseHistoryIterator GetCaseHistory(CMS.Business.User.IUserInfo userInfo, DateTime from, DateTime to)
		{
			if( userInfo == null)
			{
				CMSLogger.Logger.Warn("CaseHistoryMgmtSession: The User reference is null.");
				return null;
			}

			try
			{
				ArrayList objects = CMS.Data.Case.CaseHistoryDataSession.Instance.FindByUserID(userInfo.ID, from, to);
				objects.Sort(new CaseHistoryComparer());
				return new CaseHistoryIterator(objects);
			}
			catch( Exception exc)
			{
				CMSLogger.Logger.Error(exc);
				return null;
			}
		}
		/// <summary>
		/// Gets all case history for a particular start date and operation type.
		/// </summary>
		/// <param name="start">Start Date to filter.</param>
		/// <returns>Case histories for that start date.</returns>
		public CaseHistoryIterator FindOperationAfterDate(DateTime start, string operationType)
		{
			// Null and empty operation types are both rejected with a null result.
			if (String.IsNullOrEmpty(operationType))
			{
				CMSLogger.Logger.Warn("CaseHistoryMgmtSession: The operationType is null.");
				return null;
			}

			try
			{
				ArrayList objects = CMS.Data.Case.CaseHistoryDataSession.Instance.FindOperationAfterDate(start, operationType);
				objects.Sort(new CaseHistoryComparer());
				return new CaseHistoryIterator(objects);
			}
			catch (Exception exc)
			{
				CMSLogger.Logger.Error(exc);
				return null;
			}
		}

		/// <summary>
		/// Unlike the other finders, this one rethrows failures as CMSException instead of
		/// returning null.
		/// </summary>
		public ICaseHistoryInfo FindByHistoryId(int historyId)
		{
			try
			{
				return CaseHistoryDataSession.Instance.FindByHistoryId(historyId);
			}
			catch(Exception exc)
			{
				string msg = "Failed to retrieve case history by history id " + historyId;
				CMSLogger.Logger.Error(msg, exc);
				throw new CMS.Business.Exceptions.CMSException(msg, exc);
			}
		}
		#endregion

		#region IFollowUpMgmtSession Members
		/// <summary>
		/// Sets follow up on case history.
		/// </summary>
		/// <param name="followUpInfo">Followup.</param>
		/// <param name="userInfo">User.</param>
		/// <returns>True on success.</returns>
		public bool SetFollowUp(IFollowUpInfo followUpInfo, CMS.Business.User.IUserInfo userInfo)
		{
			// Follow-ups that are not case history entries are refused with false and nothing is
			// logged.
			if(!(followUpInfo is CMS.Business.DataDriven.Case.CaseHistoryInfo))
				return false;
			
			// An entry still carrying the -1 id is refused before the data layer is called.
			if( followUpInfo.ID == -1)
				return false;

			try
			{
				// The Edit event is fired and userInfo is read only when the data layer reports
				// success.
				bool success = CaseHistoryDataSession.Instance.SetFollowUp(followUpInfo);
				if( success)
				{
					notificationSession.Fire(new 
						ObjectEventArgs(NotificationClass.CASE, NotificationType.UPDATE, followUpInfo, userInfo.ID));
				}
				return success;
			}
			catch( Exception exc)
			{
				CMSLogger.Logger.Error(exc);
				return false;
			}
		}

		/// <summary>
		/// Remove follow up.
		/// </summary>
		/// <param name="followUpInfo">Followup.</param>
		/// <param name="userInfo">User.</param>
		/// <returns>True on success.</returns>
		public bool RemoveFollowUp(IFollowUpInfo followUpInfo, CMS.Business.User.IUserInfo userInfo)
		{
			if(!(followUpInfo is CMS.Business.DataDriven.Case.CaseHistoryInfo))
				return false;

			try
			{
				// Removal goes through the follow-up data session. Unlike SetFollowUp, there is no
				// -1 id check first.
				bool success = CMS.Data.FollowUp.FollowUpDataSession.Instance.Delete(followUpInfo);
				if( success)
				{
					notificationSession.Fire(new 
						ObjectEventArgs(NotificationClass.CASE, NotificationType.UPDATE, followUpInfo, userInfo.ID));
				}
				return success;
			}
			catch( Exception exc)
			{
				CMSLogger.Logger.Error(exc);
				return false;
			}
		}

		/// <summary>
		/// Gets followups for a given user.
		/// </summary>
		/// <param name="userInfo">User.</param>
		/// <param name="start">Start.</param>
		/// <param name="end">End.</param>
		/// <returns></returns>
		public FollowUpIterator GetFollowUps(CMS.Business.User.IUserInfo userInfo, DateTime start, DateTime end)
		{
			try
			{
				// All of the user's history is loaded, and start and end are applied only in
				// memory through IsActive.
				ArrayList objs = CaseHistoryDataSession.Instance.FindByUserID(userInfo.ID);
				ArrayList followUpObjs = new ArrayList();

				foreach( IFollowUpInfo followUp in objs)
				{
					if( followUp.IsActive(userInfo, start, end))
					{
						followUpObjs.Add(followUp);
					}
				}

				return new FollowUpIterator(followUpObjs);
			}
			catch( Exception exc)
			{
				CMSLogger.Logger.Error(exc);
				// The thrown exception carries only a fixed message, so the original error is kept
				// only in the log.
				throw new CMS.Business.Exceptions.CMSException("Failed to get followups");
			}
		}

		#endregion

		#region IActivityMgmtSession Members

		public System.Collections.Generic.Dictionary<int, DateTime> GetActivityItems(CMS.Business.DataDriven.IDDInfoDescriptor infoDes)
		{
			return CaseHistoryDataSession.Instance.GetCaseHistoryActivities(infoDes);
		}

		public System.Collections.Generic.List<IInfo> GetActivityItems(System.Collections.Generic.List<int> ids)
		{
			System.Collections.Generic.List<IInfo> followUpObjects = new System.Collections.Generic.List<IInfo>();
			foreach(ICaseHistoryInfo obj in CaseHistoryDataSession.Instance.FindByHistoryIds(ids))
			{
				// This cast requires every result of FindByHistoryIds to be a CaseHistoryInfo; any
				// other ICaseHistoryInfo throws here.
				CaseHistoryInfo history = (CaseHistoryInfo)obj;

				IFollowUpInfo followUp = history;
				// Because followUp is the same reference as history, this skips only null entries
				// in the result.
				if( followUp == null)
					continue;

				// Follow-up fields are overwritten from the stored follow-up matched by history id
				// and model id. When none is found, the entry is still returned with its own
				// values.
				IFollowUpInfo fullFollowUp = CMS.Data.FollowUp.FollowUpDataSession.Instance.GetFollowUpByID(history.ID, history.ModelId);
				if( fullFollowUp != null)
				{
					followUp.FollowUp = fullFollowUp.FollowUp;
					followUp.FollowUpDueDate = fullFollowUp.FollowUpDueDate;
					followUp.FollowUpNote = fullFollowUp.FollowUpNote;
					followUp.FollowUpUserID = fullFollowUp.FollowUpUserID;
					followUp.FollowUpReminder = fullFollowUp.FollowUpReminder;
				}
				followUpObjects.Add(history);
			}

			return followUpObjects;
		}
		#endregion
	}
}
