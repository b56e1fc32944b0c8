/*
 * Declares basic storage for person records: create returning the stored record, update, delete by
 * id, lookup by id, and list all.
 */
using System.Collections;
using CMS.Business.Person;

namespace CMS.Data.Person
{
	public interface IPersonDataSession
	{
		PersonInfo Create( PersonInfo person );
		void Delete( int personID );
		void Update( PersonInfo person );
		PersonInfo FindByPrimaryKey( int id );
		ArrayList FindAll();
	}//End of IPersonDataSession
}//End of namespace
