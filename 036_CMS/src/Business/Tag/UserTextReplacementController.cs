/*
 * Adds tags for a user: the attributes of the user's data-driven entity plus one Is<Role> flag per
 * role. Each set is emitted under the given context and again with no prefix. The entity is loaded
 * through server persistence or the client session, depending on ExecutionSpace.ServerSide.
 */
using CMS.Business.DataDriven;
using CMS.Business.Tag;
using CMS.Business.User;
using CMS.Business.Util;
using System;
using System.Collections.Generic;

namespace CMS.Business.Tag {
    public class UserTextReplacementController : TextReplacementControllerBase, ITextReplacementController {
        public UserTextReplacementController() {
        }

        public bool Convert(TextReplacementState state, IInfo info, string context, OneToManyReplacementAlignment alignment, ref TextReplacementObject textReplacementObject) {
            IUserInfo userInfo = info as IUserInfo;
            if (userInfo == null) {
                return false;
            } else if (userInfo.ID == InfoBase.INVALID_ID) {
                return true;
            }
            IDataDrivenInfo user = (ExecutionSpace.ServerSide)
                ? DataDrivenEntityPersistence.Instance.FindByPrimaryKey(DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.USER), userInfo.ID, null)
                : EntityUtil.Instance.Session.FindByPrimaryKey(KnownDataDrivenEntities.USER, userInfo.ID);
            if (user == null) {
                return true;
            }
            TextReplacementLogUtil.Debug(string.Format("User Convert({0})", info.ID));

            InfoLite sourceObject = InfoLite.Instance(userInfo);

            // The empty prefix is added only once, so context "" loops a single time. With "Lead",
            // a flag comes out as both LeadIsManager and IsManager.
            List<string> contexts = new List<string>() { context };
            if (!contexts.Contains(string.Empty)) {
                contexts.Add(string.Empty);
            }
            foreach (string cntx in contexts) {
                GetAttributesTextReplacements(state, cntx, alignment, user, state.GetReplacementAttributes(user), textReplacementObject);
                foreach (IUserRoleInfo userRoleInfo in userInfo.UserRoles) {
                    // Spaces are stripped from the role name, so role "Case Manager" gives
                    // IsCaseManager with value "Yes".
                    textReplacementObject.Add(new TextReplacement(sourceObject, cntx, string.Format("{0}Is{1}", cntx, userRoleInfo.Name.Replace(" ", string.Empty)), "Yes"));
                }
            }
            return true;
        }
    }
}
