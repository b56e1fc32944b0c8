/*
 * Serializable relation between a user ID and a case descriptor, under model ID
 * "oe.usercaserelation". The inherited ID starts at 0.
 */
using System;

using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Case;
using CMS.Business.DataDriven;

namespace CMS.Business.Relations
{
    /// <summary>
    /// Info object for UserCaseMgmtSession
    /// </summary>
    [Serializable()]
    public class UserCaseRelationInfo : InfoBase
    {

        private int userID = -1;
        private ICaseInfoDescriptor caseDes = null;

        public UserCaseRelationInfo()
            : base(0, String.Empty)
        {
            // Nothing to do
        }


        public UserCaseRelationInfo(int userID, ICaseInfoDescriptor caseDes)
            : base(0, String.Empty)
        {
            this.UserID = userID;
            // This assigns the field directly, not through the Case setter, so the relation's ID
            // stays 0 and does not take the descriptor's ID.
            this.caseDes = caseDes;
        }

        public override string ModelId => "oe.usercaserelation";

        public int UserID
        {
            get
            {
                return userID;
            }
            set
            {
                userID = value;
            }
        }

        public ICaseInfoDescriptor Case
        {
            get
            {
                return caseDes;
            }
            set
            {
                caseDes = value;
                // Setting Case to null stores null and then throws here when ID is read.
                this.ID = caseDes.ID;
            }
        }
    }
}
