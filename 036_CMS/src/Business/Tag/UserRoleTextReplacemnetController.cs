/*
 * Adds three tags for a user role under the given context: its name, its description and its unit
 * cost as text. Example: context "Owner" gives OwnerRole, OwnerRoleDescription and
 * OwnerRoleUnitCost. An info that is not an IUserRoleInfo returns false and adds nothing.
 */
using CMS.Business.DataDriven;
using CMS.Business.Tag;
using CMS.Business.User;
using CMS.Business.Util;
using System;

namespace CMS.Business.Tag {
    public class UserRoleTextReplacemnetController : TextReplacementControllerBase, ITextReplacementController    {
        public UserRoleTextReplacemnetController() {
        }

        public bool Convert(TextReplacementState state, IInfo info, string context, OneToManyReplacementAlignment alignment, ref TextReplacementObject textReplacementObject) {
            IUserRoleInfo userRoleInfo = info as IUserRoleInfo;
            if (userRoleInfo == null) {
                return false;
            }
            TextReplacementLogUtil.Debug(string.Format("UserRole Convert({0})", info.ID));
            InfoLite sourceObject = InfoLite.Instance(userRoleInfo);

            textReplacementObject.Add(new TextReplacement(sourceObject, context, string.Format("{0}Role", context), userRoleInfo.Name));
            textReplacementObject.Add(new TextReplacement(sourceObject, context, string.Format("{0}RoleDescription", context), userRoleInfo.Description));
            // Unit cost goes through ToString, so its text follows that type's default formatting.
            textReplacementObject.Add(new TextReplacement(sourceObject, context, string.Format("{0}RoleUnitCost", context), userRoleInfo.UnitCost.ToString()));

            return true;
        }
    }
}
