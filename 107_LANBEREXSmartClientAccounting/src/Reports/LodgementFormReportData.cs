/*
 * Carries one UILodgement value as report data through a single public settable property.
 */
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Reports
{
    public class LodgementFormReportData
    {
        public LodgementFormReportData()
        {
        }

        public UILodgement Lodgement { get; set; }

    }
}
