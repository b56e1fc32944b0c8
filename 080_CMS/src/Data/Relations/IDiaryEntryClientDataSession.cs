/*
 * Declares the same link contract for diary entries and clients: create and delete one pair, clear
 * by either id, and find the ids on either side.
 */
using System.Collections;

namespace CMS.Data.Relations
{
	public interface IDiaryEntryClientDataSession
	{
		void Create(int diaryEntryID, int clientID);
		void Delete(int diaryEntryID, int clientID);
		void DeleteByDiaryEntryID(int diaryEntryID);
		void DeleteByClientID(int clientID);
		ArrayList FindClientsByDiaryEntryID(int diaryEntryID);
		ArrayList FindDiaryEntriesByClientID(int clientID);
	}//End of IDiaryEntryClientDataSession
}//End of namespace
