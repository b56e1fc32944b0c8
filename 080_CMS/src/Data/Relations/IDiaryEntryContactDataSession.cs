/*
 * Declares the link contract between diary entries and contacts: single-pair create and delete,
 * bulk removal keyed on either id, and lookups from each side.
 */
using System.Collections;

namespace CMS.Data.Relations
{
	public interface IDiaryEntryContactDataSession
	{
		void Create(int diaryEntryID, int contactID);
		void Delete(int diaryEntryID, int contactID);
		void DeleteByDiaryEntryID(int diaryEntryID);
		void DeleteByContactID(int contactID);
		ArrayList FindContactsByDiaryEntryID(int diaryEntryID);
		ArrayList FindDiaryEntriesByContactID(int contactID);
	}//End of IDiaryEntryContactDataSession
}//End of namespace
