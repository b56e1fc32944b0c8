/*
 * View that edits an access-controlled resource, given the resource and a Type argument. It raises
 * ACLCommitted with the resulting UIResourceACL.
 */
using System;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Infrastructure.Interface.Views
{
    public interface IACLConfigView
    {
        void EditResource(IAccessControlledResource resource, Type opsEnum);
        event EventHandler<EventArgs<UIResourceACL>> ACLCommitted;
    }
}
