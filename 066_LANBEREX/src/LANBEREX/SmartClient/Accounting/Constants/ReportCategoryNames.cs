/*
 * Defines report category strings whose EnumInfo attribute text matches each value; Trust and
 * Office also name a DisplayNameKey entry in the SelbeRa.Accounting resources.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Accounting.Constants
{
    public class ReportCategoryNames : LANBEREX.SmartClient.Infrastructure.Interface.Constants.ReportCategoryNames
    {
		[EnumInfo("Performance")]
		public const string Performance		= "Performance";
        
		[EnumInfo("Sales")]
		public const string Sales		= "Sales";
        
        [EnumInfo("Purchase")]
        public const string Purchase = "Purchase";

        [EnumInfo("Trust", DisplayNameKey = "SelbeRa.Accounting.Resources::UIResources.TrustAccount")]
        public const string Trust = "Trust";

        [EnumInfo("Office", DisplayNameKey = "SelbeRa.Accounting.Resources::UIResources.OfficeAccount")]
        public const string Office = "Office";
    }
}
