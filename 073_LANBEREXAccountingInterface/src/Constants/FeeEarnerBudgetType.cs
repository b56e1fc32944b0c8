using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
    /// <summary>
    /// The type of fee earner budget.
    /// </summary>
    public enum FeeEarnerBudgetType
    {
        /// <summary>
        /// A chargeable value target.
        /// </summary>
        [EnumInfo("Chargeable Amount")]
        ChargeableTarget = 0,

        /// <summary>
        /// A non-chargeable value target.
        /// </summary>
        [EnumInfo("Non-Chargeable Amount")]
        NonChargeableTarget = 1,

        /// <summary>
        /// A fees billed target.
        /// </summary>
        [EnumInfo("Billing Amount")]
        BillingTarget = 2,

        /// <summary>
        /// A fees collected target.
        /// </summary>
        [EnumInfo("Collection Amount")]
        CollectionTarget = 3,

        /// <summary>
        /// A chargeable hours target.
        /// </summary>
        [EnumInfo("Chargeable Hours")]
        ChargeableTargetHours = 4,

        /// <summary>
        /// Leave days.
        /// </summary>
        [EnumInfo("Leave Days")]
        LeaveDays = 5,

        /// <summary>
        /// The cost per hour.
        /// </summary>
        [EnumInfo("Cost Per Hour")]
        CostPerHour = 6
    }
}
