using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.DataTypes
{

    /// <summary>
    /// Represents the Access type filters used in Object Permission Report.
    /// </summary>
    public enum ObjectPermissionReportAccessType
    {

        /// <summary>
        /// Access Allowed only.
        /// </summary>
        [EnumInfo("Only Access Allowed")]
        Allowed = 0,

        /// <summary>
        /// Access Denied only.
        /// </summary>
        [EnumInfo("Only Access Denied")]
        Denied = 1,

        /// <summary>
        /// Both Allowed and Denied.
        /// </summary>
        [EnumInfo("Both Access Allowed and Denied")]
        Both = 2
    }
}
