/*
 * Extends PermissionInfo with a display name, a description and an optional configuration view
 * type, so the permission can be shown in the UI.
 */
using System;
using LANBEREX.Infrastructure.Interface.Services;
namespace LANBEREX.SmartClient.Infrastructure.Interface.Services
{
    public class UIPermissionInfo : PermissionInfo
    {
        /// <summary>
        /// Reuses displayName as the description; for example, ("Export", "Export data", t) gets
        /// Description "Export data".
        /// </summary>
        public UIPermissionInfo(string permissionName, string displayName, Type permissionType)
            : this(permissionName, displayName, displayName, permissionType)
        { }

        public UIPermissionInfo(string permissionName, string displayName, string description, Type permissionType)
            : base(permissionName, permissionType )
        {
            this.DisplayName = displayName;
            this.Description = description;
        }

        public Type ConfigView
        {
            get;
            set;
        }
        public string DisplayName { get; private set; }
        public string Description { get; private set; }
    }
}
