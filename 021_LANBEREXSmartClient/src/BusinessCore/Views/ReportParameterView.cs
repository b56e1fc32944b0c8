/*
 * Base class for report parameter views, plus the event arguments they raise. OnRefreshReport
 * raises RefreshReport with arguments carrying an XtraReport and a data source. The report list
 * view subscribes to it to open that report in its preview.
 */
using System;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

using LANBEREX.SmartClient.Infrastructure.Library.Views;

using LANBEREX.SmartClient.Infrastructure.Interface.Views;

using DevExpress.XtraReports.UI;


namespace LANBEREX.SmartClient.BusinessCore.Views
{
    public class ReportParameterView : BaseView
    {
        #region Methods & Properties

        public virtual void RenderReport()
        {

        }

        public event EventHandler<ReportParameterEventArgs> RefreshReport;

        /// <summary>
        /// Raises the event with a null sender, so handlers must take the report from the
        /// arguments. Nothing happens when there are no subscribers.
        /// </summary>
        public virtual void OnRefreshReport(ReportParameterEventArgs ea)
        {
            if (RefreshReport != null)
            {
                RefreshReport(null, ea);
            }
            
        }


        public virtual XtraReport Report
        {
            get;set;
        }

        #endregion


    }

    public class ReportParameterEventArgs : EventArgs
    {
        public XtraReport Report{get;set;}
        public Object DataSource{get;set;}

        public ReportParameterEventArgs(XtraReport report, object dataSource)
        {
            Report = report;
            DataSource = dataSource;
        }
    }
}
