/*
 * Report screen contract that lists report descriptions and shows one XtraReport together with its
 * parameter control.
 */
using System.Collections.Generic;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library;
using DevExpress.XtraReports.UI;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    public interface IReportListView
    {
        void SetReports(IList<ReportInfo> reports);

        void SetReport(XtraReport report, ReportParameterView parameterControl);
    }
}
