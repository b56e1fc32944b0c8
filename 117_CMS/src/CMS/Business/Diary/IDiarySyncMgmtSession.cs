/*
 * Keeps diary entries in step with an external calendar. Each DiarySyncInfo links a local entry,
 * identified by an int evolveId, to an external entry identified by a string outlookId. The
 * lookups resolve links in either direction. The list methods create links, update them or delete
 * them in batches. The Get/Find methods return, per user, entity kind and start date, the entries
 * that are not yet linked, the links that are dirty, and the links that are due for deletion.
 */
using System;
using System.Collections.Generic;
using CMS.Business.User;
using CMS.Business.Util;

namespace CMS.Business.Diary
	{
	[Serializable]
	public enum DiaryEntity
		{
		REMINDER,
		APPOINTMENT,
		CONTACT,
		/// <summary>
		/// TASK equals REMINDER, which is 0, so a switch cannot have cases for both, and ToString
		/// on 0 may print either name.
		/// </summary>
		TASK = REMINDER // the name the diary sync's task changes give reminders
		}

	public interface IDiarySyncMgmtSession
		{
		bool						Enabled { get; }

		void						UpdateDiarySyncInfo(
										DiarySyncInfo syncInfo
										);

		DiarySyncInfo				GetSyncInfo(int userIOd, int evolveId);
		/// <summary>
		/// This overload finds the link by the external string id, not by the local int id.
		/// </summary>
		DiarySyncInfo				GetSyncInfo(int userId, string outlookId);
		string						GetOutlookId(int evolveId);

		bool						IsCurrentlySynched(int evolveId);
		bool						IsCurrentlySynched(string outlookId);

		DiarySyncIterator			CreateDiarySync(List<DiarySyncInfo> syncInfoList);
		DiarySyncIterator			UpdateSynchronisedDate(List<DiarySyncInfo> syncInfoList);
		DiarySyncIterator			DeleteDiarySync(List<DiarySyncInfo> syncInfoList);

		/// <summary>
		/// Returns raw IInfo items because unsynchronised entries have no sync record yet.
		/// </summary>
		List<IInfo>					GetUnSynchronised(
										int userId, 
										DiaryEntity diaryEntity,
										System.DateTime fromDate);

		List<DiarySyncInfo>			GetDirtySynchronised(
										int userId, 
										DiaryEntity diaryEntity,
										System.DateTime fromDate);

		List<DiarySyncInfo>			FindDiarySyncForDeletion(
										int userId, 
										DiaryEntity diaryEntity,
										System.DateTime fromDate);

		DiarySyncIterator			CreateDiaryEntries(
										Dictionary<DiarySyncInfo, IInfo> refToDiaryEntry,
										IUserInfo userId);

		/// <summary>
		/// Returns a dictionary of the same shape as its input, pairing each sync record with an
		/// entry.
		/// </summary>
		Dictionary<DiarySyncInfo, IInfo>	UpdateDiaryEntries(
												Dictionary<DiarySyncInfo, IInfo> refToDiaryEntry,
												IUserInfo userId);
		}
	}
