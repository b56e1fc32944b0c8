/*
 * Declares storage for call log records: create, update and delete, lookup by one id or a list of
 * ids, and queries by user, status, attachment monikers, day or date range. Most queries return
 * untyped ArrayLists, and a few return typed lists or dictionaries. Create takes the record by
 * ref, so an implementation may replace the caller's reference.
 */
using CMS.Business.CallLog;
using CMS.Business.FollowUp;
using CMS.Business.User;
using System;
using System.Collections;
using System.Collections.Generic;

namespace CMS.Data.CallLog
{
	public interface ICallLogDataSession
	{
		void RunAttachmentUpgrade();

		void Create( ref CallLogInfo callLogInfo );
		void Delete( int callLogID );
		void Update( CallLogInfo callLogInfo );
		Business.DataDriven.ICallLogInfoDescriptor GetDescriptor( int id );
		CallLogInfo FindByPrimaryKey( int id );
		List<CallLogInfo> FindByPrimaryKeys(List<int> ids );
		/// <summary>
		/// Returns a dictionary from int to DateTime for the records tied to the given descriptor.
		/// </summary>
		Dictionary<int, DateTime> GetCallLogActivities(Business.DataDriven.IDDInfoDescriptor infoDes);
		ArrayList FindByUser( IUserInfo user );
		ArrayList FindByUserAndStatus( IUserInfo userInfo, Business.CallLog.CallLogStatus status );
		ArrayList FindByInfos( List<string> attachmentMonikers );
		ArrayList FindByDay(DateTime day);
		List<DateTime> GetCallLogDates(IUserInfo userInfo, DateTime from, DateTime to);
		ArrayList FindByDate(DateTime from, DateTime to);
		ArrayList FindByDate(IUserInfo userInfo, DateTime from, DateTime to);
		/// <summary>
		/// Unlike the other FindByDate overloads, this one also takes a status to ignore.
		/// </summary>
		ArrayList FindByDate(IUserInfo userInfo, DateTime from, DateTime to, CallLogStatus ignoreStatus);
		ArrayList FindAll();
		ArrayList FindCallLogFollowUps(IUserInfo userInfo, DateTime start, DateTime end);
		/// <summary>
		/// Reports its outcome as a bool instead of returning the stored follow-up.
		/// </summary>
		bool SetFollowUp(IFollowUpInfo followUpInfo);
	}
}
