/*
 * Holds the attribute names for a mortgagee record: its loan details plus the ID and FKID names
 * that the other attribute classes also use.
 */
namespace CMS.Settlement.Shared.Constants
{
    public class ConveyancingMortgageeAttributeNames
    {
        public const string ID = "ID";
        public const string FKID = "FKID";
        public const string Mortgagee = "Mortgagee";
        public const string ContactName = "Contact Name";
        public const string LoanNumber = "Loan Number";
        public const string LoanAmount = "Loan Amount";
    }
}
