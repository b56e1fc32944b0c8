/*
 * Declares storage for diary entries: create, update and delete, extra creation and deletion paths
 * for single recipients, and lookup by id. Queries cover a user's entries by date, date range or
 * month, as well as unsynchronised entries, follow-ups and appointment ids. Create and Update take
 * the entry by ref, so the caller's variable may end up pointing at a different instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.User;
using CMS.Business.Diary;

namespace CMS.Data.Diary
{
	public interface IDiaryEntryDataSession
	{
		void Create( ref DiaryEntryInfo diaryEntryInfo );
		/// <summary>
		/// Besides the entry, takes an entry id, a list of original ids and a recipient count.
		/// </summary>
		void CreateForNewRecipient( ref DiaryEntryInfo diaryEntryInfo, int entryID, ArrayList originalIDs, int recipientCount );

		void Delete( int id );
		/// <summary>
		/// Receives the attached cases, clients, contacts and documents as separate typed lists
		/// together with the user ids. This lets one call cover every attachment type for a single
		/// recipient.
		/// </summary>
		void DeleteForRecipient(int infoID, int userID, int linkID, List<ICaseInfoDescriptor> attachedCases, List<IClientInfoDescriptor> attachedClients, List<IDDInfoDescriptor> attachedContacts, List<IDocumentInfoDescriptor> attachedDocuments, int loggedOnUserID );
		
		void Update( ref DiaryEntryInfo diaryEntryInfo );


		IAppointmentInfoDescriptor GetDescriptor( int id );
		DiaryEntryInfo FindByPrimaryKey( int diaryEntryID );
		ArrayList FindAll(IUserInfo userInfo, DateTime date);
		ArrayList FindAll(IUserInfo userInfo, DateTime start, DateTime end);
		ArrayList FindAll(DateTime start, DateTime end);
		/// <summary>
		/// Takes a single date and returns a list of dates.
		/// </summary>
		List<DateTime> FindDatesForMonth(IUserInfo userInfo, DateTime date);
		List<DateTime> FindDatesForMonth(DateTime date);
		ArrayList FindUnSynchronised( int userId, DateTime fromDate );
		ArrayList FindDiaryFollowUps(IUserInfo userInfo, DateTime start, DateTime end);
		List<int> GetAppointmentIDs(int entryIDs);
		int GetDiaryEntryLinkID(int appointmentID);
		List<int> GetAllAppointmentIds();
	}//End of IDiaryEntryDataSession
}//End of namespace
