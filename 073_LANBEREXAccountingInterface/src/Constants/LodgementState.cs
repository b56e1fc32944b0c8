using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{

    /// <summary>
    /// The phase in its life that the lodgement is in.
    /// </summary>
    public enum LodgementState
    {

        /// <summary>
        /// Lodgement has been receipted and is in the office to be banked.
        /// </summary>
        [EnumInfo("Received")]
        Received,

        /// <summary>
        /// Lodgement has been banked.
        /// </summary>
        [EnumInfo("Banked")]
        Banked,

        /// <summary>
        /// Lodgement has been given to an external party to finish processing.
        /// </summary>
        [EnumInfo("Lodged")]
        Lodged,

        /// <summary>
        /// Lodgement has been processed/considered as finalized.
        /// </summary>
        [EnumInfo("Processed")]
        Processed,
        // 107's lodgement list and editor: a lodgement awaiting authorisation, one sent back to be
        // put right, one not approved, and one to be lodged again
        [EnumInfo("Needs Authorisation")]
        Needs_Authorisation = 4,
        [EnumInfo("Pending Rectification")]
        Pending_Rectification = 5,
        [EnumInfo("Not Approved")]
        NotApproved = 6,
        [EnumInfo("Re-Lodge")]
        ReLodge = 7
    }
}
