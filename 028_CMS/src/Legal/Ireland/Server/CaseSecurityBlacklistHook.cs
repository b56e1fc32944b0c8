/*
 * Implements a server CRUD hook in which only PostCreateHook does work. After a record is created,
 * it reads a semicolon-separated list of user IDs from configuration and adds each one to the
 * record's ACL blacklist. An ID is skipped when it is already blacklisted or is the creating user,
 * and all IDs are skipped when the creator is on a second, exclusion list. Permissions are read
 * and written through the resolved ACL session, with one save made as the Admin user. Every hook
 * returns true, including when the work fails.
 */
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Security;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CMS.Legal.Ireland.Server
{
    public class CaseSecurityBlacklistHook : IDDServerCrudHook
    {
        public bool PostArchiveHook(IDataDrivenInfo ddInfo, CMS.Business.User.IUserInfo userInfo)
        {
            return true;
        }

        public bool PostCreateHook(IDataDrivenInfo ddInfo, CMS.Business.User.IUserInfo userInfo)
        {
            try
            {
                CMSLogger.Logger.Info("Running CaseSecurityBlacklistHook");
                // Both settings default to empty, which gives empty lists. RemoveEmptyEntries
                // drops stray separators, so "3;;4;" gives 3 and 4. A non-numeric entry makes
                // int.Parse throw, and because this happens before SetPermissions, no permission
                // changes.
                var ids = CMS.Config.CMSConfigurationSettings.GetConfigString("cms.case.security.hook.blacklist.users", string.Empty).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList().ConvertAll(x => int.Parse(x));
                var createdby_exclude = CMS.Config.CMSConfigurationSettings.GetConfigString("cms.case.security.hook.blacklist.createdby.exclude", string.Empty).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList().ConvertAll(x => int.Parse(x));

                var svc = SessionResolver.Resolve<IACLSecurityMgmtSession>("ACLSecurityMgmtSession");
                CasePermissions perms = null;
                // The out parameter fills perms, which is changed in place below and written back
                // only when save is set.
                svc.GetPermissions(new DataDrivenInfoDescriptor(ddInfo, false), out perms);
                // The Admin user's ID, not the creator's, is passed to SetPermissions as the user
                // making the change.
                var user = CMS.Business.User.UserMgmtSingleton.Session.GetUserByName("Admin");
                bool save = false;
                foreach (var id in ids)
                {
                    // The exclusion test does not depend on id. Example: with IDs "5;7", creator 7
                    // and 5 already blacklisted, 5 and 7 are both skipped, save stays false and
                    // nothing is written.
                    if ((perms.Blacklisted != null && perms.Blacklisted.Contains(id)) || userInfo.ID == id || createdby_exclude.Contains(userInfo.ID))
                    {
                        CMSLogger.Logger.Info("CaseSecurityBlacklistHook continue");
                        continue;
                    }
                    if (perms.Blacklisted == null)
                        perms.Blacklisted = new List<int>();
                    // A whitelist holding -1 is created only when none exists, so an existing
                    // whitelist is left as it is.
                    if (perms.Whitelisted == null)
                    {
                        perms.Whitelisted = new List<int>();
                        perms.Whitelisted.Add(-1);
                    }
                    perms.Blacklisted.Add(id);
                    save = true;
                }
                // One write covers all added IDs; when none were added, the stored permissions are
                // not touched.
                if (save)
                {
                    svc.SetPermissions(new DataDrivenInfoDescriptor(ddInfo, false), perms, user.ID);
                    CMSLogger.Logger.Info("CaseSecurityBlacklistHook saving");
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, and the hook still returns true.
                CMSLogger.Logger.Error(ex);
            }

            return true;
        }

        public bool PostDeleteHook(IDataDrivenInfo ddInfo, CMS.Business.User.IUserInfo userInfo)
        {
            return true;
        }

        public bool PostReactivateHook(IDataDrivenInfo ddInfo, CMS.Business.User.IUserInfo userInfo)
        {
            return true;
        }

        public bool PostUpdateHook(IDataDrivenInfo ddInfo, CMS.Business.User.IUserInfo userInfo)
        {
            return true;
        }

        public bool PreArchiveHook(IDataDrivenInfo ddInfo, CMS.Business.User.IUserInfo userInfo)
        {
            return true;
        }

        public bool PreCreateHook(IDataDrivenInfo ddInfo, CMS.Business.User.IUserInfo userInfo)
        {
            return true;
        }

        public bool PreDeleteHook(IDataDrivenInfo ddInfo, CMS.Business.User.IUserInfo userInfo)
        {
            return true;
        }

        public bool PreReactivateHook(IDataDrivenInfo ddInfo, CMS.Business.User.IUserInfo userInfo)
        {
            return true;
        }

        public bool PreUpdateHook(IDataDrivenInfo ddInfo, CMS.Business.User.IUserInfo userInfo)
        {
            return true;
        }
    }

}
