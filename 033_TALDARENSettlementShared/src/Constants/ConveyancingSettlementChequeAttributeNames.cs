/*
 * Holds the attribute names of a settlement cheque; Payable To, Amount, Description, Balance and
 * ChequeID match the adjustment-item names exactly.
 */
namespace CMS.Settlement.Shared.Constants
{
    public class ConveyancingSettlementChequeAttributeNames
    {
        public const string ID = "ID";
        public const string FKID = "FKID";
        public const string ChequeSource = "Cheque Source";
        public const string PayableFrom = "Payable From";
        public const string ChequeType = "Cheque Type";
        public const string PayableTo = "Payable To";
        public const string Amount = "Amount";
        public const string Description = "Description";
        public const string Balance = "Balance";
        /// <summary>
        /// The value keeps a lower-case "from"; SystemCheque and ChequeID below have no spaces.
        /// </summary>
        public const string ExcludeFromTotal = "Exclude from Total";
        public const string ChequeID = "ChequeID";
        public const string SystemCheque = "SystemCheque";
    }
}
