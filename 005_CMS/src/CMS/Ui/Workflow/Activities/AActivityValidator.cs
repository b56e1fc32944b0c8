/*
 * Checks whether a role name matches a role returned by the user-management session, comparing
 * names exactly and case-sensitively and returning true at the first match; no roles or no match
 * gives false.
 */
using CMS.Business.User;
using CMS.Business.Util;
using System.Collections;
using System.Workflow.ComponentModel.Compiler;

namespace CMS.Ui.Workflow.Activities
{
	public class AActivityValidator : ActivityValidator
	{
        public bool IsValidRole(string role)
        {
            UserMgmtSession mSession = SessionResolver.Resolve(typeof(UserMgmtSession), "UserMgmtSession") as UserMgmtSession;
            ArrayList roles = IteratorUtil.GetAllAndRelease(mSession.GetAllUserRoles());

            foreach (UserRoleInfo rInfo in roles)
            {
                if (rInfo.Name.Equals(role))
                {
                    return true;
                }
            }

            return false;
        }   
	}
}
