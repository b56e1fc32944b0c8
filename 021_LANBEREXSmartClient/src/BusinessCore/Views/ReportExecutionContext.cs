using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    /// <summary>
    /// A report of the report browser with the controller that runs it: each run of the report
    /// makes a new controller from the report's controller type.
    /// </summary>
    public class ReportExecutionContext
    {
        public ReportExecutionContext(ReportInfo reportInfo)
        {
            ReportInfo = reportInfo;
        }

        public ReportInfo ReportInfo { get; private set; }

        public IReportController Controller { get; private set; }

        public void CreateController()
        {
            Controller = ReportInfo.MakeController();
        }
    }
}
