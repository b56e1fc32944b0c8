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
        Cash
    }
}
