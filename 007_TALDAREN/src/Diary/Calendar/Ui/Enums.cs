/*
 * Defines the three permission levels offered by the permissions combo. PermissionsComboItem shows
 * a level's Description text and expands the level into cumulative View, Edit and Share flags.
 */
using System;
using System.ComponentModel;

namespace CMS.Diary.Calendar.Ui
{
    public enum PermissionsType
    {
        [Description("View")]
        View,
        [Description("Edit")]
        Edit,
        [Description("Share")]
        Share
    }

    public class PermissionsComboItem
    {
        public PermissionsType PermissionType { get; private set; }

        public PermissionsComboItem(PermissionsType permissionType)
        {
            PermissionType = permissionType;
        }

        public override string ToString()
        {
            return CMS.Util.EnumUtil.GetDescription(PermissionType);
        }

        /// <summary>
        /// View is true for every level, Edit for Edit and Share, and Share only for Share. For
        /// example, Edit gives View true, Edit true and Share false.
        /// </summary>
        public Boolean View
        {
            get
            {
                return (PermissionType == PermissionsType.View || PermissionType == PermissionsType.Edit || PermissionType == PermissionsType.Share);
            }
        }

        public Boolean Edit
        {
            get
            {
                return (PermissionType == PermissionsType.Edit || PermissionType == PermissionsType.Share);
            }
        }

        public Boolean Share
        {
            get
            {
                return (PermissionType == PermissionsType.Share);
            }
        }
    }
}
