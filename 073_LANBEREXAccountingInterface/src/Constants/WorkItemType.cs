using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
    /// <summary>
    /// Represents the types of work (timed fee, cost recovery, itemized fee and leave) that can be linked to a task.
    /// </summary>
    public enum WorkItemType
    {
        /// <summary>
        /// Time calculated from task duration and party rates.
        /// </summary>
        [EnumInfo("Timed Fee")]
        TimedFee,

        /// <summary>
        /// A direct charge for costs incurred that need to be recovered from the client.
        /// </summary>
        [EnumInfo("Cost Recovery")]
        CostRecovery,

        /// <summary>
        /// A flat fee for a specific service.
        /// </summary>
        [EnumInfo("Itemised Fee")]
        ItemisedFee,

        /// <summary>
        /// A work item that represented a leave taken.
        /// </summary>
        [EnumInfo("Leave")]
        Leave,
        /// <summary>
        /// Time recorded against another entry's work, carrying no total of its own.
        /// </summary>
        [EnumInfo("Slaved Time Entry")]
        SlavedTimeEntry
    }
}
