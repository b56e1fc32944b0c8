/*
 * Builds the paid supplier creditor report. The UI data classes flatten a service result into
 * serializable detail rows and per-nominal-code summary totals. The controller drives the report:
 * it takes criteria from a parameter view, forces paid-only filtering, fetches data from the Irish
 * accounting service and hands it to the report to render. Its methods depend on call order.
 * ParameterView must create the view before PrepareCriteria can succeed, PrepareCriteria sets the
 * criteria that Execute sends, and ConstructReport and Execute must both run before DisplayReport.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using DevExpress.XtraEditors;
using DevExpress.XtraPrinting.BarCode.Native;
using DevExpress.XtraReports.UI;
using Microsoft.Practices.CompositeUI;
using IxmeVex.Accounting.Ireland.Interface;
using IxmeVex.Accounting.Ireland.Interface.Services;
using SelbeRa.SmartClient.Accounting.Interface;
using SelbeRa.SmartClient.Accounting.Report;
using System.Runtime.Serialization;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using DevExpress.Printing.BarCode;
using Microsoft.Practices.CompositeUI.Collections;
using LANBEREX.Infrastructure.Resources;
using LANBEREX.SmartClient.BusinessCore.Interface;
using System.Threading;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraBars.Docking2010.Dialogs;
using DevExpress.XtraBars.Docking2010.Dialogs.Buttons;
using DevExpress.XtraBars.Docking2010.Views.WindowsUI;
using log4net;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    [DataContract]

    public class SupplierCreditorPaidReportUiData
    {
        [DataMember]
        public string DateRange { get; set; }

        [DataMember]
        public string Supplier { get; set; }


        [DataMember]
        public List<SupplierCreditorPaidReportUiDataRow> Rows { get; set; }

        [DataMember]
        public List<SupplierCreditorInvoicedReportUiSummaryDataRow> SummaryRows { get; set; }

        public SupplierCreditorPaidReportUiData(SupplierCreditorPaidReportData disbursementReportData)
        {
            // A null or empty supplier means the report covers every supplier, so the header shows
            // "All".
            Supplier = string.IsNullOrEmpty(disbursementReportData.Supplier) ? "All" : disbursementReportData.Supplier;
            DateRange = disbursementReportData.DateRange;
            Rows = new List<SupplierCreditorPaidReportUiDataRow>();

            // Each service row is copied field by field into a UI row. A null Rows collection
            // would throw here.
            foreach (var row in disbursementReportData.Rows)
            {
                Rows.Add(new SupplierCreditorPaidReportUiDataRow
                {
                    Amount = row.Amount,
                    SupplierRef = row.SupplierRef,
                    ReferenceNumber = row.ReferenceNumber,
                    MatterNumber = row.MatterNumber,
                    Narrative = row.Narrative,
                    Total = row.Total,
                    NominalCode = row.NominalCode,
                    VAT = row.VAT,
                    InvoiceDate = row.InvoiceDate,
                    SupplierName = row.SupplierName,
                    AccountName = row.AccountName
                });
            }

            // Summaries follow the order in which each nominal code first appears. For example,
            // two rows with code 4000, amounts 100 and 50 and VAT 23 and 11.5, become one summary
            // row with Amount 150 and VAT 34.5. AccountName comes from the first row in the group.
            SummaryRows = Rows.GroupBy(x => x.NominalCode)
                .Select(x => new SupplierCreditorInvoicedReportUiSummaryDataRow
                {
                    Amount = x.Sum(y => y.Amount),
                    AccountName = x.First().AccountName,
                    NominalCode = x.Key,
                    Total = x.Sum(y => y.Total),
                    VAT = x.Sum(y => y.VAT)
                }).ToList();
        }
    }

    [DataContract]
    public class SupplierCreditorPaidReportUiDataRow
    {
        [DataMember]
        public string SupplierName { get; set; }

        [DataMember]
        public string NominalCode { get; set; }

        [DataMember]
        public string AccountName { get; set; }

        [DataMember]
        public DateTime? InvoiceDate { get; set; }

        [DataMember]
        public string ReferenceNumber { get; set; }

        [DataMember]
        public string SupplierRef { get; set; }

        [DataMember]
        public string MatterNumber { get; set; }

        [DataMember]
        public string Narrative { get; set; }

        [DataMember]
        public decimal Amount { get; set; }

        [DataMember]
        public decimal VAT { get; set; }

        [DataMember]
        public decimal Total { get; set; }
    }

    [DataContract]
    public class SupplierCreditorPaidReportUiSummaryDataRow
    {
        [DataMember]
        public string NominalCode { get; set; }

        [DataMember]
        public decimal Amount { get; set; }

        [DataMember]
        public decimal VAT { get; set; }

        [DataMember]
        public decimal Total { get; set; }
    }

    /// <summary>
    /// The base report framework calls the overridden members below. Fields hold state between
    /// these calls, so one controller instance carries one run from criteria to display.
    /// </summary>
    public class SupplierCreditorPaidReportController : XtraReportController
    {
        private OutsourcePurchasesReportParameterView _view;
        private OutsourceSupplierCreditorPaidReport _report;
        private DisbursementsReportCriteria _criteria;
        SupplierCreditorPaidReportData _reportData;

        [ServiceDependency]
        public IIrishAccountingService IrishAccountingService { get; set; }
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }
        [ServiceDependency]
        public IReportRegistryService ReportRegistryService { get; set; }

        public override object ParameterView
        {
            get
            {
                // The view is created lazily, once per controller, and added to the work item's
                // smart parts. Later reads return the same instance.
                if (_view == null)
                {
                    _view = WorkItem.SmartParts.AddNew<OutsourcePurchasesReportParameterView>();
                }
                return _view;
            }
        }

        public override void ConstructReport(ReportContext context)
        {
            _report = ConstructReport<OutsourceSupplierCreditorPaidReport>(ReportInfo.ReportName);
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            // Returns false if the view was never created or its validation fails. In either case
            // the previous criteria are left in place.
            if (_view != null && _view.ValidateChildren())
            {
                _criteria = _view.GetCriteria();
                // Paid-only filtering is set here whatever the view returned, so this report never
                // includes unpaid items.
                _criteria.IncludeOnlyIfPaid = true;
                return true;
            }
            return false;
        }

        public override void Execute(ReportContext context, CancellationToken cancellationToken)
        {
            // Stores the result for DisplayReport. It uses the criteria from the last successful
            // PrepareCriteria call.
            _reportData = IrishAccountingService.GetSupplierCreditorPaidReport(_criteria);
        }


        public override void DisplayReport(ReportContext context)
        {
            // Both the criteria and the data are passed so the report can use the chosen filters
            // as well as the rows. CreateDocument must follow SetData so that the report is built
            // from the new data.
            _report.SetData(_criteria,_reportData);
            _report.CreateDocument();
        }

        public override object Report
        {
            // Returns null until ConstructReport has run.
            get { return _report; }
        }
    }
}
