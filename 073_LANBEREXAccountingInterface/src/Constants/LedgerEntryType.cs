#region Usings

using System;
using LANBEREX.Infrastructure.Interface;

#endregion

namespace LANBEREX.Accounting.Interface.Constants
{

    /// <summary>
    /// Represents the type of transaction. Could be related to General or Invoicing.
    /// </summary>
    [Flags]
    public enum LedgerEntryType
    {

        /// <summary>
        /// Invoicing related.
        /// </summary>
        [EnumInfo("Invoicing")]
        Invoicing = 1,

        /// <summary>
        /// Credit Funds related.
        /// </summary>
        [EnumInfo("Client Funds")]
        CreditFunds = 2,

        /// <summary>
        /// Disbursement related.
        /// </summary>
        [EnumInfo("Disbursement")]
        Disbursement = 4,

        /// <summary>
        /// General related.
        /// </summary>
        [EnumInfo("General")]
        General = 8,

        /// <summary>
        /// Credit note related.
        /// </summary>
        [EnumInfo("Credit Note")]
        CreditNote = 16,

        /// <summary>
        /// Describes the ledger entry/post as being historical.
        /// </summary>
        [EnumInfo("Historical")]
        Historical = 32,

        // the Irish consolidated matter ledger view (104) styles interest posting rows by it
        [EnumInfo("Interest Posting")]
        InterestPosting = 64
    }
}
