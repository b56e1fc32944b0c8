using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{

    /// <summary>
    /// Represents the type of a lodgement.
    /// </summary>
    public enum LodgementType
    {

        /// <summary>
        /// Lodgement not related to a specific type.
        /// </summary>
        [EnumInfo("General")]
        General = 0,

        /// <summary>
        /// Lodgement related to redeeming an invoice.
        /// </summary>
        [EnumInfo("Invoice")]
        Invoice,

        /// <summary>
        /// Lodgement related to receipting a credit payment.
        /// </summary>
        [EnumInfo("Matter Funds", DisplayNameKey = "SelbeRa.Accounting.Resources::UIResources.MatterFunds")]
        CreditFunds,

        /// <summary>
        /// Lodgement related to receipting trust funds.
        /// </summary>
        [EnumInfo("Trust Funds", DisplayNameKey = "SelbeRa.Accounting.Resources::UIResources.TrustFunds")]
        Trust,

        /// <summary>
        /// Lodgement related to receipting controlled money deposits.
        /// </summary>
        [EnumInfo("Investment Money")]
        ControlledMoney,
        Deposit,
        ElectronicPayment,
        Cheque,
        Cash,
        // 107's lodgement editor completes a journal lodgement through the entry screen; its list
        // posts money in (office) and transfers in (trust)
        [EnumInfo("Journal")]
        Journal = 9,
        [EnumInfo("Money In")]
        MoneyIn = 10,
        [EnumInfo("Transfer In")]
        InTransfer = 11
    }
}
