using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
    /// <summary>
    /// The type of journal that the ledger entry should be added to.
    /// </summary>
    public enum JournalType
    {
        /// <summary>
        /// Office Account.
        /// </summary>
        [EnumInfo("Office", DisplayNameKey = "SelbeRa.Accounting.Resources::UIResources.OfficeAccount")]
        Office,

        /// <summary>
        /// Trust Account.
        /// </summary>
        [EnumInfo("Trust", DisplayNameKey = "SelbeRa.Accounting.Resources::UIResources.TrustAccount")]
        Trust,

        /// <summary>
        /// Controlled Money.
        /// </summary>
        [EnumInfo("Controlled Money")]
        ControlledMoney,

        /// <summary>
        /// General.
        /// </summary>
        [EnumInfo("General")]
        General,

        /// <summary>
        /// Credit Control; 060's JournalUtils.GetAccountTypeMapping gives its four account roles.
        /// </summary>
        [EnumInfo("Credit Control")]
        CreditControl
    }
}
