/*
 * Holds the schema names for the conveyancing adjustment item, settlement cheque, water authority
 * and water rate models, plus ALL_CONVEY_MODELS, a token wrapped in percent signs. The fields are
 * static readonly rather than const, so callers read their values at run time instead of having
 * them copied in at compile time.
 */
namespace CMS.Settlement.Shared.Schema
{
    public static class SchemaConstants
    {
#pragma warning disable SA1311 // Static readonly fields should begin with upper-case letter
        /// <summary>
        /// Convey DB Constants
        /// </summary>
        public static readonly string ALL_CONVEY_MODELS = "%ALL_CONVEY_MODELS%";
        public static readonly string CONVEYANCING_ADJUSTMENT_ITEM = "ConveyancingAdjustmentItem";
        /// <summary>
        /// The purchase's property that holds its adjustment items.
        /// </summary>
        public static readonly string CONVEYANCING_ADJUSTMENT_ITEM_P = "Adjustment Items";
        public static readonly string SETTLEMENT_CHEQUE = "ConveyancingSettlementCheque";
        public static readonly string SETTLEMENT_WATER_AUTHORITY = "SettlementWaterAuthority";
        public static readonly string SETTLEMENT_WATER_RATE_SETS = "SettlementWaterRateSet";
        public static readonly string SETTLEMENT_WATER_RATE = "SettlementWaterRate";
#pragma warning restore SA1311 // Static readonly fields should begin with upper-case letter
    }
}
