/*
 * Declares storage for dictation records. Create, Update and Delete all take the record by ref.
 * Finders select by id, creator, user, completed records for a user, or completed records older
 * than a cut-off date.
 */
using System;
using System.Collections;
using CMS.Business.Dictation;

namespace CMS.Data.Dictation
{
	public interface IDictationDataSession
	{
		void Create( ref DictationInfo dictationInfo );
		void Update( ref DictationInfo dictationInfo );
		void Delete( ref DictationInfo dictationInfo );
		
		DictationInfo FindByPrimaryKey( int id );
		ArrayList FindByCreatorID( int creatorID );
		ArrayList FindByUserID( int userID );
		ArrayList FindCompletedByUserID( int userID );
		/// <summary>
		/// The cut-off date is the only bound; there is no start date.
		/// </summary>
		ArrayList GetAllCompletedDictationsOlderThan( DateTime cutOffDate );
		ArrayList FindAll();
	}//End of IDictationDataSession
}//End of namespace
