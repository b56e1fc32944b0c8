/*
 * Adapts a data-driven record to an access-controlled resource so the ACL editor can work on it.
 * The resource is named by model, name and ID. Its ACL guid is kept in the record's "ACLGuid"
 * field when that field exists, and otherwise in a local field.
 */
using LANBEREX.Infrastructure.Domain;
using CMS.Business.DataDriven;
using System;

namespace CMS.EvlaLin.UI
{
    public class ProtectedDataDrivenInfo : LANBEREX.Infrastructure.Domain.IAccessControlledResource
    {
        private IDataDrivenInfo ddinfo;

        public ProtectedDataDrivenInfo(IDataDrivenInfo ddinfo)
        {
            this.ddinfo = ddinfo;
        }

        private ResourceACL acl;

        private Guid? aclGuid = null;
        public ResourceACL ACL
        {
            get { return acl; }
            set
            {
                // Assigning a new non-null ACL copies its guid into ACLGuid, while assigning null
                // clears acl but keeps the stored guid.
                if (acl != value)
                {
                    acl = value;
                    if (acl != null)
                    {
                        ACLGuid = acl.ACLGuid;
                    }
                }
            }
        }

        public Guid? ACLGuid
        {
            get { return (ddinfo["ACLGuid"] != null) ? (Guid?)ddinfo["ACLGuid"].Value : (aclGuid ?? (aclGuid = new Guid(new byte[16]))); }
            set
            {
                if (ddinfo["ACLGuid"] != null)
                    ddinfo["ACLGuid"].Value = value;
                else
                    aclGuid = value;
            }
        }


        public string ResourceName
        {
            get
            {
                return string.Format("{0} - {1} - {2}", ddinfo.Model.ModelName, ddinfo.Name, ddinfo.ID);
            }
        }
    }
}
