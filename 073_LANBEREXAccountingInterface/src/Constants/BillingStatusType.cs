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
	}
}
