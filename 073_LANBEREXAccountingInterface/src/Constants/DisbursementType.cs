using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
    /// <summary>
    /// Indicates the type of disbursement.
    /// </summary>
    public enum DisbursementType
    {
        /// <summary>
        /// An actual disbursement that was incurred.
        /// </summary>
        [EnumInfo("Incurred Disbursement")]
        Disbursement = 1,

        /// <summary>
        /// An anticipated disbursement.        
        /// </summary>
        [EnumInfo("Anticipated Disbursement")]
        AnticipatedDisbursement,

        /// <summary>
        /// A contingent disbursement.
        /// </summary>
        [EnumInfo("Contingent Disbursement")]
        ContingentDisbursement,

        /// <summary>
        /// Office expense.
        /// </summary>
        [EnumInfo("Office Expense")]
        OfficeExpense,

        /// <summary>
        /// A purchase's disbursement (107's purchase screen searches these for its lines; 5 is
        /// DisbursementSet's JointAndSeveral, which a set refuses).
        /// </summary>
        [EnumInfo("Purchase")]
        Purchase = 6,
        // 107's office work item controller pays a waived disbursement from its division's office
        // journal; the office payment takes a standing disbursement's supplier from the disbursement
        [EnumInfo("Waiver")]
        Waiver,
        [EnumInfo("Standing")]
        Standing
    }
}
