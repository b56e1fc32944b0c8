/*
 * Drives the supplier creditor invoiced report through staged calls: a lazily created parameter
 * view supplies criteria, the Irish accounting service supplies the data, and the constructed
 * report renders it. The stages share state only through fields, so PrepareCriteria must succeed
 * before Execute, which passes _criteria to the service, and ConstructReport must run before
 * DisplayReport, which calls into _report.
 */
using System.Threading;
using Microsoft.Practices.CompositeUI;
using IxmeVex.Accounting.Ireland.Interface;
using IxmeVex.Accounting.Ireland.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using System;
using System.Collections.Generic;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    public class SupplierCreditorInvoicedReportController : XtraReportController
    {
        private OutsourcePurchasesReportParameterView _view;
        private OutsourceSupplierCreditorInvoicedReport _report;
        private LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.DisbursementsReportCriteria _criteria;
        private SupplierCreditorInvoicedReportData _reportData;
        private Dictionary<string, DateTime> _invoiceDates;

        public override object ParameterView
        {
            // Creates the view in the work item's smart parts on first access and reuses it
            // afterwards, so later calls read the same instance the user filled in.
            get { return _view ?? (_view = WorkItem.SmartParts.AddNew<OutsourcePurchasesReportParameterView>()); }
        }

        public override void ConstructReport(ReportContext context)
        {
            _report = ConstructReport<OutsourceSupplierCreditorInvoicedReport>(ReportInfo.ReportName);
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            // Returns false without touching _criteria when the view was never requested through
            // ParameterView or its controls fail validation, leaving any earlier criteria in
            // place.
            if (_view != null && _view.ValidateChildren())
            {
                _criteria = _view.GetCriteria();
                // Both flags are forced on whatever the view returned.
                _criteria.IncludeJournalEntries = true;
                _criteria.IncludeBillingStatus = true;

                return true;
            }

            return false;
        }

        public override void Execute(ReportContext context, CancellationToken cancellationToken)
        {
            _reportData = IrishAccountingService.GetSupplierCreditorInvoicedReport(_criteria);
            _invoiceDates = IrishAccountingService.GetInvoiceDates();
        }

        public override void DisplayReport(ReportContext context)
        {
            // Data is handed over before CreateDocument so the document is built from the fetched
            // rows.
            _report.SetData(_criteria, _reportData);
            _report.CreateDocument();
        }

        public override object Report
        {
            get { return _report; }
        }

        [ServiceDependency]
        public IIrishAccountingService IrishAccountingService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IReportRegistryService ReportRegistryService { get; set; }
    }
}
