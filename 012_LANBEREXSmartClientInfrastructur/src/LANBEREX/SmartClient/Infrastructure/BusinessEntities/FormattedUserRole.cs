/*
 * Wraps a user role for display. It adds a serializable IsInRole flag, which is false unless the
 * second constructor sets it, and exposes the wrapped role's name read-only.
 */
using System.Runtime.Serialization;

using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Infrastructure.BusinessEntities {
    [DataContract]
    public class FormattedUserRole : UserRoleDecorator {

        public FormattedUserRole(UserRole inner)
            : base(inner)
            {
        }


        public FormattedUserRole(UserRole inner, bool isInRole)
            : base(inner) {
            IsInRole = isInRole;
        }


        public string RoleName {
            get { return Role.RoleName;  }
        }


        [DataMember]
        public bool IsInRole {
            get;
            set;
        }
    }
}
