/*
 * Describes a user field stored through the user factory and rendered by the user combo renderer.
 * Its sample is the logged-on user's record, and an allowed-roles property plus a separator go
 * ahead of the base property list.
 */
using CMS.Business.Security.Shared;
using CMS.Business.User;
using System;
using System.Collections.Generic;

namespace CMS.Ui.Forms.DataDriven.Forms.DataTypes
{
    internal class UserAttributeType : AAttributeType
    {
        public UserAttributeType() : base("User")
        {

        }

        public override object SampleData
        {
            get
            {
                // Looks up the logged-on user through the session singleton on every read, so the
                // sample follows the current logon and returns whatever that lookup gives.
                return UserMgmtSingleton.Session.GetUserByID(UserLogonContextHelper.LoggedOnUserId);
            }
        }

        public override String SqlClass
        {
            get
            {
                return "CMS.Business.DataDriven.Persistence.UserSqlTypeFactory,CMSDataDrivenServerLibrary";
            }
        }

        public override String UiClass
        {
            get
            {
                return "CMS.Ui.DataDriven.Render.UserComboTypeRenderer";
            }
        }

        public override List<APropertyListItem> Properties
        {
            get
            {
                // The allowed-roles item and a separator come before the full base list.
                List<APropertyListItem> proplist = new List<APropertyListItem>()
                {
                    new AllowedUserRolesProperty(),
                    new SeparatorPropertyItem()
                };
                proplist.AddRange(base.Properties);

                return proplist;
            }
        }

        
    }
}
