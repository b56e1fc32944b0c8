/*
 * An XtraReport subclass whose only member is a private MattersReportCriteria field.
 */
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting;
using DevExpress.XtraReports.UI;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    public class HighVolumeMatterListingReport : XtraReport
    {
        private MattersReportCriteria param;
    }
}
