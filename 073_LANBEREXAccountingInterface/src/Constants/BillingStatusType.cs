using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
    /// <summary>
    /// These types must equal the BillingStatusType Table
    /// </summary>
    public enum BillingStatusType
    {
        /// <summary>
        /// Drafted 4 comes after Billed 3 as a value.
        /// </summary>
        [EnumInfo("Non-Billable")]
        NonBillable = 0,
        [EnumInfo("Billable")]
        Billable = 1,
        [EnumInfo("Write Off")]
        WriteOff = 2,
        [EnumInfo("Billed")]
        Billed = 3,
		[EnumInfo("Drafted")]
		Drafted = 4,
        // another version's names that the accounting reports (029) use, with no counterpart here
        NoChargingCitizens = 5,
        // a disbursement billed in part; 107's MatterDisbursementView enables its write-off, credit and payment on it
        [EnumInfo("Part Billed")]
        PartBilled = 6,
        // another version's billing states that 107's time entry screens name, with no counterpart here:
        // a new entry starts uncaptured; a matter's entries are listed uncaptured, pending or billable
        [EnumInfo("Uncaptured")]
        UnCaptured = 7,
        [EnumInfo("Pending")]
        Pending = 8,
        // the flyout deletes entries marked as billed; the list view's batch change offers delete and withhold
        [EnumInfo("Mark As Billed")]
        MarkAsBilled = 9,
        [EnumInfo("Withhold")]
        Withhold = 10,
        [EnumInfo("Delete")]
        Delete = 11,
        // the list view's default filter lists refused and fixed-fee entries; the prompt offers task completed
        [EnumInfo("Refused")]
        Refused = 12,
        [EnumInfo("Fixed Fee")]
        FixedFee = 13,
        [EnumInfo("Task Completed")]
        TaskCompleted = 14,
        // every billing status at once; 107's bank transaction import leaves it out of its choices
        [EnumInfo("All")]
        AllType = 15,
	}
}
