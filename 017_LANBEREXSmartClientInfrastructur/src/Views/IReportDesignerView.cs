using System.IO;
using DevExpress.XtraReports.UI;

namespace LANBEREX.SmartClient.Infrastructure.Module.Views
{
    /// <summary>
    /// 报表设计器视图接口。
    /// </summary>
    public interface IReportDesignerView
    {
        /// <summary>
        /// 执行打开外部或者默认报表的操作。
        /// </summary>
        /// <param name="reportName">报表名称, 如果为空，则打开空的报表.</param>
        void OpenReport(string reportName);

        /// <summary>
        /// 执行打开外部报表的操作.
        /// </summary>
        /// <param name="reportName">报表名称，如果为空，则打开空报表.</param>
        /// <param name="report">进行覆盖报表样式的报表流.</param>
        void OpenReport(string reportName, Stream report);

        /// <summary>
        /// 执行打开外部报表的操作.
        /// </summary>
        /// <param name="report">进行覆盖报表样式的报表.</param>
        void OpenReport(DevExpress.XtraReports.UI.XtraReport report);

        /// <summary>
        /// 执行更新报表的操作。
        /// </summary>
        /// <param name="report">报表流.</param>
        void UpdateReport(Stream report);

        /// <summary>
        /// Occurs when the designer accepts the changes made to the report being designed.
        /// </summary>
        event ChangesAcceptedEventHandler ChangesAccepted;
    }
}
