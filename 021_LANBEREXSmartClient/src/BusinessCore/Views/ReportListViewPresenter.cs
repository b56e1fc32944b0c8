/*
 * Supplies the report list view with its reports. When the view is set, it takes the registry's
 * reports flagged ShowInReportBrowser, keeps those whose ReportPermission for the report name is
 * granted, sorts them by display name and passes them to View.SetReports.
 */
using System.Data;
using System.Linq;

using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

using LANBEREX.Infrastructure.Library.Security;
using LANBEREX.Infrastructure.Security;



namespace LANBEREX.SmartClient.BusinessCore.Views
{
    public class ReportListViewPresenter : BaseBusinessCorePresenter<IReportListView>
    {
        public ReportListViewPresenter()
        {
            // don't really need anything here
        }

        protected override void OnViewSet()
        {
            base.OnViewSet();

            // ToArray materializes the registry's results before the permission checks, and each
            // report builds its own ReportPermission.
            var reportPermitted = ReportRegistryService.FindReports().Where(rp => rp.ShowInReportBrowser)
                                                                     .ToArray()
                                                                     .Where(ri => new ReportPermission(ri.ReportName).IsGranted())
                                                                     .OrderBy(rp => rp.DisplayName).ToList();

            View.SetReports(reportPermitted);
        }

        public void RenderReport( ReportInfo reportInfo )
        {
           
          
        }

    }
}
