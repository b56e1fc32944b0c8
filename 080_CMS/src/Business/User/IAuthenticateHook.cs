/*
 * Declares paired callbacks, one before and one after, for creating, updating and deleting users,
 * roles and user groups, and for logon and logoff. Each callback takes only the affected user,
 * role or group info and returns nothing.
 */
namespace CMS.Business.User
{
	public interface IAuthenticateHook
	{
		/// <summary>
		/// Every hook is void and receives only the info object. Any state an implementation wants
		/// to carry from a Pre call to its matching Post call must therefore be kept by the
		/// implementation itself.
		/// </summary>
		void PreCreateUserHook(IUserInfo userInfo);
		void PostCreateUserHook(IUserInfo userInfo);
		void PreUpdateUserHook(IUserInfo userInfo);
		void PostUpdateUserHook(IUserInfo userInfo);
		void PreDeleteUserHook(IUserInfo userInfo);
		void PostDeleteUserHook(IUserInfo userInfo);
		void PreCreateRoleHook(IUserRoleInfo userRole);
		void PostCreateRoleHook(IUserRoleInfo userRole);
		void PreUpdateRoleHook(IUserRoleInfo userRole);
		void PostUpdateRoleHook(IUserRoleInfo userRole);
		void PreDeleteRoleHook(IUserRoleInfo userRole);
		void PostDeleteRoleHook(IUserRoleInfo userRole);
		void PreLogonHook(IUserInfo userInfo);
		void PostLogonHook(IUserInfo userInfo);
		void PreLogoffHook(IUserInfo userInfo);
		void PostLogoffHook(IUserInfo userInfo);
		void PreCreateUserGroupHook(IUserGroupInfo userGroupInfo);
		void PostCreateUserGroupHook(IUserGroupInfo userGroupInfo);
		void PreUpdateUserGroupHook(IUserGroupInfo userGroupInfo);
		void PostUpdateUserGroupHook(IUserGroupInfo userGroupInfo);
		void PreDeleteUserGroupHook(IUserGroupInfo userGroupInfo);
		void PostDeleteUserGroupHook(IUserGroupInfo userGroupInfo);
	}//End of IAuthenticateHook
}//End of namespace
