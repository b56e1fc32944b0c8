/*
 * Runs three GST-related reports through one shared controller. Each subclass differs only in the
 * parameter form it creates. The base class builds the report under the configured report name,
 * reads criteria from whichever form it was given, and then chooses the service call and the
 * display path by testing the runtime type of the constructed report. Criteria and results are
 * held in fields between steps, and results are stored as object. Execute and DisplayReport must
 * therefore pick the same branch for the casts in DisplayReport to succeed.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Aspose.Cells;
using DevExpress.XtraReports.UI;
using Microsoft.Practices.CompositeUI;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using SelbeRa.SmartClient.Accounting.Report.Reports;
using SelbeRa.SmartClient.Accounting.Report.Views;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes.Reports;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using LANBEREX.Accounting.Interface.Constants;

namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
    #region ConsolidatedTaxReportController

    /// <summary>
    /// The consolidated tax report reuses the supply list parameter form, so its criteria come
    /// through the supply branch of PrepareCriteria.
    /// </summary>
    public class ConsolidatedTaxReportController : GSTReportController
    {
        protected override ReportParameterView ConstructParameterView()
        {
            return WorkItem.SmartParts.AddNew<GSTSupplyListReportParameterView>();
        }
    }

    #endregion


    #region GSTSuppliesReportController

    public class GSTSuppliesReportController : GSTReportController
    {
        protected override ReportParameterView ConstructParameterView()
        {
            return WorkItem.SmartParts.AddNew<GSTSupplyListReportParameterView>();
        }
    }

    #endregion


    #region GSTAcquisitionReportController

    /// <summary>
    /// This is the only subclass here whose form takes the acquisition branch in PrepareCriteria.
    /// </summary>
    public class GSTAcquisitionsReportController : GSTReportController
    {
        protected override ReportParameterView ConstructParameterView()
        {
            return WorkItem.SmartParts.AddNew<GSTAcquisitionListReportParameterView>();
        }
    }

    #endregion


    #region GSTReportController

    public abstract class GSTReportController : XtraReportController
    {
        private ReportParameterView _view;
        private XtraReport _report;
        private GSTReportingCriteria _criteria;
        /// <summary>
        /// Holds one of three result types depending on the report; DisplayReport casts it back to
        /// the type that matches the report.
        /// </summary>
        private Object _results;

        /// <summary>
        /// Called only once per controller, from ParameterView, so each subclass's form is created
        /// a single time.
        /// </summary>
        protected abstract ReportParameterView ConstructParameterView();

        public override object ParameterView
        {
            get 
            {
                if (_view == null)
                {
                    _view = ConstructParameterView();
                }  
                return _view; 
            }
        }

        public override void ConstructReport(ReportContext context)
        {
            // Built as the base report type; the actual report class depends on the report name
            // and decides which branches Execute and DisplayReport take.
            _report = this.ConstructReport<XtraReport>(this.ReportInfo.ReportName);
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            bool success = false;

            if (_view.ValidateChildren())
            {
                // Any form that is not a supply list form is cast to the acquisition form, so a
                // new form type must be added here before it can be used.
                if (_view is GSTSupplyListReportParameterView)
                {
                    _criteria = ((GSTSupplyListReportParameterView)_view).GetCriteria();
                }
                else
                {
                    _criteria = ((GSTAcquisitionListReportParameterView)_view).GetCriteria();
                }

                success = true;
            }

            return success;
        }

        public override void Execute(ReportContext context, CancellationToken cancellationToken)
        {
            // The first matching type check wins. If the report matches none of the three types,
            // the previous results are kept unchanged.
            if (_report is GSTSupplyListReport)
            {
                _results = AccountingService.GetGSTSupplyListReport(_criteria);
            }
            else if (_report is ConsolidatedTaxReport)
            {
                _results = AccountingService.GetConsolidatedTaxReport(_criteria);
            }
            else if (_report is GSTAcquisitionListReport)
            {
                _results = AccountingService.GetGSTAcquisitionListReport(_criteria);
            }
        }

        public override object Report
        {
            get { return _report; }
        }

        /// <summary>
        /// Each branch repeats the type test from Execute, passes the stored criteria together with
        /// the typed results, and calls CreateDocument after SetData so the pages are built from
        /// the new data.
        /// </summary>
        public override void DisplayReport(ReportContext context)
        {
            if (_report is GSTSupplyListReport)
            {
                GSTSupplyListReport rpt = (GSTSupplyListReport)_report;
                rpt.SetData(_criteria, (GSTSupplyListData)_results);
                rpt.CreateDocument();
            }
            else if (_report is ConsolidatedTaxReport)
            {
                ConsolidatedTaxReport rpt = (ConsolidatedTaxReport)_report;
                // Consolidated results are wrapped in a UI data object before they reach the
                // report; the other two result types are passed as they are.
                rpt.SetData(_criteria, new UIConsolidatedTaxReportData((ConsolidatedTaxReportData)_results));
                rpt.CreateDocument();
            }
            else if (_report is GSTAcquisitionListReport)
            {
                GSTAcquisitionListReport rpt = (GSTAcquisitionListReport)_report;
                rpt.SetData(_criteria, (GSTAcquisitionListData)_results);
                rpt.CreateDocument();
            }
        }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }
    }

    #endregion
}
