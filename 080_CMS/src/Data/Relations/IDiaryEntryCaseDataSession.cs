/*
 * Declares storage for links between diary entries and cases. A single link can be removed, or
 * every link for an entry or for a case, and lookups work in both directions.
 */
using System.Collections;

namespace CMS.Data.Relations
{
	public interface IDiaryEntryCaseDataSession
	{
		void Create(int diaryEntryID, int caseID);
		void Delete(int diaryEntryID, int caseID);
		void DeleteByDiaryEntryID(int diaryEntryID);
		void DeleteByCaseID(int caseID);
		ArrayList FindCasesByDiaryEntryID(int diaryEntryID);
		ArrayList FindDiaryEntriesByCaseID(int caseID);
	}//End of IDiaryEntryCaseDataSession
}//End of namespace
