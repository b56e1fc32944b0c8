using System.Collections;
using System.Collections.Generic;

namespace CMS.Business.Security
{
    /// <summary>
    ///     Interface for user user role data session
    /// </summary>
    public interface IUserUserRoleDataSession
    {
        /// <summary>
        ///     Create a user id and user role id pair
        /// </summary>
        /// <param name="userID">user id</param>
        /// <param name="userRoleID">user role id</param>
        void Create(int userID, int userRoleID);

        /// <summary>
        ///     Delete a user id and user role id pair
        /// </summary>
        /// <param name="userID">user id</param>
        /// <param name="userRoleID">user role id</param>
        void Delete(int userID, int userRoleID);

        /// <summary>
        ///     Delete any items which refer to the specified user
        /// </summary>
        /// <param name="userID">user id</param>
        void DeleteByUserID(int userID);

        /// <summary>
        ///     Delete any items which refer to the specified user role
        /// </summary>
        /// <param name="userRoleID">user role id</param>
        void DeleteByUserRoleID(int userRoleID);

        /// <summary>
        ///     Find all the user role ids associated with the specified user
        /// </summary>
        /// <param name="userID">user id</param>
        /// <returns>list of user role ids</returns>
        ArrayList FindByUserID(int userID);

        /// <summary>
        ///     Find all the user ids associated with the specified user role
        /// </summary>
        /// <param name="userRoleID">user role id</param>
        /// <returns>list of user ids</returns>
        List<int> FindByUserRoleID(int userRoleID);
    }
}
