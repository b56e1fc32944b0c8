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
        SlavedTimeEntry,
        // another version's entry types that 107's time entry screens name, with no counterpart here:
        // an adjustment needs units alone (the list presenter's validation)
        [EnumInfo("Adjustment")]
        Adjustment = 5,
        // file notes and quantum entries carry no rate (the list view); a break (the flyout)
        [EnumInfo("File Note")]
        FileNote = 6,
        [EnumInfo("Break")]
        Break = 7,
        [EnumInfo("Quantum")]
        Quantum = 8,
        // the list view lets these choose a billing stage or an itemised button
        [EnumInfo("Percentage Estimate Based")]
        PercentageEstimateBased = 9,
        [EnumInfo("Itemised Block")]
        ItemisedBlock = 10,
        // a task type's item type for timed and itemised entries alike (the flyout's task type filter)
        [EnumInfo("Both")]
        Both = 11
    }
}
