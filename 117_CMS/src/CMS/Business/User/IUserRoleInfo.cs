/*
 * A user role: an IInfo with a description and an integer unit cost, and it can be cloned.
 */
using CMS.Business.Util;
using System;

namespace CMS.Business.User
{
    public interface IUserRoleInfo : IInfo, ICloneable
    {
        string Description { get; set; }
        int UnitCost { get; set; }
    }
}
