/*
 * Declares storage for users. Create takes the user by ref and returns a bool, ValidateDatabase
 * also returns a bool, and users can be found by id, name or email id.
 */
using System.Collections;
using CMS.Business.User;

namespace CMS.Data.User
{
	public interface IUserDataSession
	{
		bool Create( ref IUserInfo userInfo );
		bool ValidateDatabase();
		void Delete(int userID);
		void Update( IUserInfo user );


		IUserInfo FindByPrimaryKey(int id);
		IUserInfo FindByName( string name );
		IUserInfo FindByEmailID( string emailID );
		ArrayList FindAll();
	}
}
