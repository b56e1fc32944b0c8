/*
 * Holds the attribute names of a property lot record; the folio name keeps its brackets, as "Folio
 * Identifier(s)".
 */
namespace CMS.Settlement.Shared.Constants
{
    public class ConveyancingPropertyLotAttributeNames
    {
        public const string ID = "ID";
        public const string FKID = "FKID";
        public const string Lot = "Lot";
        public const string Plan = "Plan";
        public const string PlanNumber = "Plan Number";
        public const string FolioIdentifiers = "Folio Identifier(s)";
    }
}
