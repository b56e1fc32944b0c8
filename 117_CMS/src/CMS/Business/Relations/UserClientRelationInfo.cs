/*
 * Links a user id to a client id. Each setter recomputes the inherited ID as the bitwise OR of the
 * two values.
 */
using System;
using CMS.Business.Util;

namespace CMS.Business.Relations {
    [Serializable]
    public class UserClientRelationInfo : InfoBase {
        private int userID = -1;
        private int clientID = INVALID_ID;

        public UserClientRelationInfo() : base(INVALID_ID, string.Empty) {
        }

        public UserClientRelationInfo(int userID, int clientID) : base(INVALID_ID, string.Empty) {
            UserID = userID;
            ClientID = clientID;
        }

        public int UserID {
            get => userID;
            set {
                this.userID = value;
                // For example, user 4 and client 1 give ID 4|1 = 5. The constructor sets ClientID
                // second, so ID covers both values only after that step.
                this.ID = this.userID | this.clientID;
            }
        }

        public int ClientID {
            get => clientID;
            set {
                this.clientID = value;
                this.ID = this.userID | this.clientID;
            }
        }

        public override string ModelId {
            get => "oe.userclient";
        }
    }
}
