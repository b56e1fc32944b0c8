using System.Collections;
using System.Collections.Generic;
using CMS.Business.User;
using CMS.Business.Util;
using System.Data.SqlClient;
using CMS.Business.Security;

namespace CMS.Business.Security.Data
{
	/// <summary>
	/// Data access for user roles.
	/// </summary>
	public interface IUserRoleDataSession
	{
		/// <summary>
		/// Executes the "insert userRoleInfo" command using the provided data
		/// </summary>
		/// <param name="userRoleInfo">the user role</param>
		void Create(ref IUserRoleInfo userRoleInfo);

		/// <summary>
		/// Deletes the user role with the matching id
		/// </summary>
		/// <param name="userRoleID">the id of the user role to delete</param>
		void Delete(int userRoleID);

		/// <summary>
		/// Executes the "update userRoleInfo" command using the provided data
		/// </summary>
		/// <param name="userRoleInfo">the user role</param>
		void Update(ref IUserRoleInfo userRoleInfo);

		/// <summary>
		/// Returns the user role with the matching id, or null if there is none.
		/// </summary>
		UserRoleInfo FindByPrimaryKey(int userRoleID);

		/// <summary>
		/// ReturnS all user role as an array list
		/// </summary>
		ArrayList FindAll();

		/// <summary>
		/// Returns the ids of users linked to the role; an empty list when there are none.
		/// </summary>
		List<int> GetUsersForRole(int userRoleId);
	}
}
