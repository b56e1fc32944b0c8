/*
 * Commits a permission change on a data-driven object for one security GUID.
 */
using System;
using CMS.Business.DataDriven;

namespace CMS.EvlaLin.Interface
{
    public interface IUpdatePermissionRequestControl
    {
        bool Commit(IDDInfoDescriptor sourceObject, int action, Guid securityEntity);
    }
}
