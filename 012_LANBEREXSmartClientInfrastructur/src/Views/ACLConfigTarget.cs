/*
 * Configures an ACL editing session: the resource, the Type describing its operations, whether
 * editing and security attributes are allowed, the attribute list, and a callback that receives
 * the committed UIResourceACL.
 */
using System;
using System.Collections.Generic;
using LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.Views
{
    public class ACLConfigTarget
    {
        public IAccessControlledResource Resource { get; set; }
        public Type Operations { get; set; }
        public bool AllowEdit = true;
        public List<SecurityAttributeEntry> Attributes = new List<SecurityAttributeEntry>();
        public Action<UIResourceACL> OnCommitted;
        public bool AllowAttributes;
    }
}
