using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.DataTypes
{

    /// <summary>
    /// Represent the type of context filter in Object Permission Report.
    /// </summary>
    public enum ObjectPermissionReportObjectType
    {

        /// <summary>
        /// Client.
        /// </summary>
        [EnumInfo("Client")]
        Client,

        /// <summary>
        /// Division.
        /// </summary>
        [EnumInfo("Division")]
        Division,

        /// <summary>
        /// Matter.
        /// </summary>
        [EnumInfo("Matter")]
        Matter,

        /// <summary>
        /// Scheduled Job.
        /// </summary>
        [EnumInfo("Scheduled Job")]
        ScheduledJob,

        /// <summary>
        /// Cube Layout.
        /// </summary>
        [EnumInfo("Cube Layout")]
        CubeLayout,

        /// <summary>
        /// Dashboard Layout.
        /// </summary>
        [EnumInfo("Dashboard Layout")]
        DashboardLayout,
        // another version's names that the accounting reports (029) use, with no counterpart here
        CustomObject,
    }
}
