/*
 * Declares the link contract between diary entries and documents: add or remove one pair, remove
 * every link for an entry or a document, and list either side.
 */
using System.Collections;

namespace CMS.Data.Relations
{
	public interface IDiaryEntryDocumentDataSession
	{
		void Create(int diaryEntryID, int documentID);
		void Delete(int diaryEntryID, int documentID);
		void DeleteByDiaryEntryID(int diaryEntryID);
		void DeleteByDocumentID(int documentID);
		ArrayList FindDocumentsByDiaryEntryID(int diaryEntryID);
		ArrayList FindDiaryEntriesByDocumentID(int documentID);
	}//End of IDiaryEntryDocumentDataSession
}//End of namespace
