/*
 * Two marker options, one for each item class, that carry only a dash-wrapped Name, an empty Class
 * and IsHeader set to true. They have no calculation of their own.
 */
namespace CMS.Settlement.Client.DataTypes
{
    public class ApportionableHeader : ASettlementAdjustmentOption
    {
        public override string Name
        {
            get { return "-Apportionable-"; }
        }

        public override string Class
        {
            get { return string.Empty; }
        }
        public override bool IsHeader
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Returns the item unchanged, so describing a header leaves its Description as it was.
        /// </summary>
        protected override ConveyancingAdjustmentItem SetDescription(ConveyancingAdjustmentItem item)
        {
            return item;
        }
    }
    public class NonApportionableHeader : ASettlementAdjustmentOption
    {
        public override string Name
        {
            get { return "-Non Apportionable-"; }
        }

        public override string Class
        {
            get { return string.Empty; }
        }

        public override bool IsHeader
        {
            get
            {
                return true;
            }
        }

        protected override ConveyancingAdjustmentItem SetDescription(ConveyancingAdjustmentItem item)
        {
            return item;
        }
    }
}
