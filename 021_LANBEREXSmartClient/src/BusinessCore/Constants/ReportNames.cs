/*
 * Adds report name keys to the inherited ones; the controllers below pass PaperDocumentListReport
 * and TransitMoneyListReport to ConstructReport to select their layouts.
 */
using LANBEREX.SmartClient.BusinessCore.Interface.Constants;

namespace LANBEREX.SmartClient.BusinessCore.Constants
{
    public class ReportNames : LANBEREX.SmartClient.BusinessCore.Interface.Constants.ReportNames
    {
        public const string TaskListReport = "BusinessCore/TaskListReport";

        public const string PaperDocumentListReport = "PaperDocumentListReport";

        public const string TransitMoneyListReport = "TransitMoneyListReport";

        public const string SafeCustodyCoversheetReport = "SafeCustodyCoversheetReport";
    }
}
