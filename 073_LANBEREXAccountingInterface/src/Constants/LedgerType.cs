#region Usings

using System;
using LANBEREX.Infrastructure.Interface;

#endregion

namespace LANBEREX.Accounting.Interface.Constants
{

    /// <summary>
    /// Represents the different types of ledgers in the accounting system.
    /// </summary>
    public enum LedgerType
    {

        /// <summary>
        /// Office ledger
        /// </summary>
        [EnumInfo("Office", DisplayNameKey = "SelbeRa.Accounting.Resources::UIResources.OfficeAccount")]
        Office = 1,

        /// <summary>
        /// Trust ledger.
        /// </summary>
        [EnumInfo("Trust", DisplayNameKey = "SelbeRa.Accounting.Resources::UIResources.TrustAccount")]
        Trust,

        /// <summary>
        /// Supplier ledger.
        /// </summary>
        [EnumInfo("Supplier")]
        Supplier,

        /// <summary>
        /// Represents a ledger for a disbursement.
        /// </summary>
        [EnumInfo("Disbursement")]
        [Obsolete("There is no such thing - it is an Office LedgerEntryType")]
        Disbursement,

        /// <summary>
        /// The ledger for a Controlled Money.
        /// </summary>
        [EnumInfo("Controlled Money")]
        ControlledMoney,

        /// <summary>
        /// The ledger for trust interest.
        /// </summary>
        [EnumInfo("Matter Trust Interest")]
        MatterTrustInterest
    }
}
