using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.DataTypes
{

    /// <summary>
    /// Represent the operation filter in Object Permission Report.
    /// </summary>
    public enum ObjectPermissionReportOperation
    {

        /// <summary>
        /// View.
        /// </summary>
        [EnumInfo("View")]
        View = 1,

        /// <summary>
        /// Modify.
        /// </summary>
        [EnumInfo("Modify")]
        Modify = 2,

        /// <summary>
        /// Delete.
        /// </summary>
        [EnumInfo("Delete")]
        Delete = 4
    }
}
