/*
 * Declares storage for dictation history entries: adding one, deleting by user id, and reading
 * entries by user, by user within a date range, or by dictation id as a typed list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CMS.Business.Dictation;

namespace CMS.Data.Dictation
{
	public interface IDictationHistoryDataSession
	{
		void Create( DictationHistoryInfo dictationHistory );
		void Delete( int userID );
		ArrayList FindByUserID( int userID );
		ArrayList FindByUserID( int userID, DateTime from, DateTime to );
		List<DictationHistoryInfo> FindByDictationID(int dictationId);
	}//End of IDictationHistoryDataSession
}//End of namespace
