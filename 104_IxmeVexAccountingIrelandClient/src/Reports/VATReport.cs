/*
 * Builds a VAT report from accrual-basis tax data. The controller lazily creates a parameter view,
 * reads criteria from it, fetches a consolidated tax report through the Irish accounting service
 * and hands a VATReportUIData to the report for rendering. `_parameter` is set only in
 * PrepareCriteria and `_data` only in Execute, so PrepareCriteria must succeed before Execute, and
 * Execute must run before DisplayReport. `_report` comes from ConstructReport. VATReportUIData
 * splits each entry into an input or output list and totals taxable and tax amounts per tax code
 * display name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using Microsoft.Practices.CompositeUI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using System.Threading;
using IxmeVex.Accounting.Ireland.Interface.Services;
using IxmeVex.Accounting.Ireland.Interface;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{

    public class VATReportController : XtraReportController
    {
        /// <summary>
        /// Created on the first read of ParameterView; PrepareCriteria returns false while it is
        /// still null.
        /// </summary>
        MiverioGSTSupplyListReportParameterView _view;
        VATReport _report;
        OutsourceGSTReportingCriteria _parameter;
        VATReportUIData _data;

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IIrishAccountingService IrishAccountingService { get; set; }

        public override Object ParameterView
        {
            get
            {
                // The view is added to the work item's smart parts only once, and later reads
                // reuse it.
                if(_view == null)
                {
                    _view = WorkItem.SmartParts.AddNew<MiverioGSTSupplyListReportParameterView>();
                }

                try
                {
                    // Runs on every read of ParameterView, so any combo box whose value is "Cash
                    // Basis" is moved to its second item each time the view is requested.
                    foreach (var c in _view.Controls)
                    {
                        if (c is DevExpress.XtraEditors.ComboBoxEdit && ((c as DevExpress.XtraEditors.ComboBoxEdit).EditValue == "Cash Basis"))
                        {
                            (c as DevExpress.XtraEditors.ComboBoxEdit).SelectedIndex = 1;
                        }
                    }
                }
                catch (Exception)
                {
                    // Switching away from cash basis is just a nice-to-have. No big deal if it fails.
                }
                
                return _view;
            }
        }

        public override void ConstructReport(ReportContext context)
        {
            _report = ConstructReport<VATReport>(ReportInfo.ReportName);
        }

        public override Object Report
        {
            get { return _report; }
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            // ValidateChildren runs the view's control validation, and criteria are taken only
            // when that passes.
            if (_view != null && _view.ValidateChildren())
            {
                _parameter = _view.GetCriteria();
                return true;
            }

            return false;
        }

        public override void Execute(ReportContext context, CancellationToken cancellationToken)
        {
            // The same check on `_parameter` keeps cash-basis criteria from reaching the service,
            // even if the combo box switch above did not take effect.
            if (!_parameter.AccrualBasis)
            {
                throw new Exception("This report supports Accrual Basis only");
            }

            // The service call runs on the calling thread, and the cancellation token is not
            // passed on or checked.
            var rawData = IrishAccountingService.GetConsolidatedTaxReport(_parameter);
            _data = new VATReportUIData(rawData, _parameter);
        }

        public override void DisplayReport(ReportContext context)
        {
            // SetData must come before CreateDocument so the document is generated from the data
            // built in Execute.
            _report.SetData(_data);
            _report.CreateDocument();
        }
    }

    /// <summary>
    /// One total row for a VAT code: Taxable is the summed net amount and Amount the summed tax.
    /// </summary>
    public class VATReportSummaryUiData
    {
        public String VATCode { get; set; }
        public Decimal Taxable { get; set; }
        public Decimal Amount { get; set; }
    }

    public class VATReportUIData
    {
        public List<VATReportSummaryUiData> SummaryInputs { get; set; }
        public List<VATReportSummaryUiData> SummaryOutputs { get; set; }
        public List<OutsourceConsolidatedTaxReportDataRow> InputRows { get; set; }
        public List<OutsourceConsolidatedTaxReportDataRow> OutputRows { get; set; }
        public OutsourceGSTReportingCriteria Criteria { get; set; }

        public VATReportUIData(OutsourceConsolidatedTaxReportData taxReportData, OutsourceGSTReportingCriteria criteria)
        {
            Criteria = criteria;
            var summaryInputs = new Dictionary<string, VATReportSummaryUiData>();
            var summaryOutputs = new Dictionary<string, VATReportSummaryUiData>();
            InputRows = new List<OutsourceConsolidatedTaxReportDataRow>();
            OutputRows = new List<OutsourceConsolidatedTaxReportDataRow>();
            // IsSupply sends each entry to exactly one detail list, but the summary step below is
            // independent of it.
            foreach (var row in taxReportData.Entries)
            {
                if (row.IsSupply)
                {
                    OutputRows.Add(row);
                }
                else
                {
                    InputRows.Add(row);
                }

                // Rows with no tax code name and zero acquisition and supply amounts are left out
                // of both summaries, though they remain in the detail lists.
                if (row.TaxCodeName != null || (row.AcquisitionAmount != decimal.Zero) || (row.SupplyAmount != Decimal.Zero))
                {
                    // A null display name is grouped under the empty-string key, so all such rows
                    // share one summary line.
                    var code = row.TaxCodeDisplayName == null ? String.Empty : row.TaxCodeDisplayName;

                    // Each qualifying row updates both summaries, whether or not it is a supply.
                    // For example, a row with code "S", AcquisitionAmount 100, TaxPaid 23 and
                    // SupplyAmount 0 gives an input line S of 100/23 and also creates an output
                    // line S of 0/0.
                    if (summaryInputs.ContainsKey(code))
                    {
                        summaryInputs[code].Taxable += row.AcquisitionAmount;
                        // A null TaxPaid counts as 0, so the row's taxable amount is still added.
                        summaryInputs[code].Amount += row.TaxPaid.HasValue ? row.TaxPaid.Value : 0;
                    }
                    else
                    {
                        summaryInputs.Add(code, new VATReportSummaryUiData
                        {
                            Taxable = row.AcquisitionAmount,
                            Amount = row.TaxPaid.HasValue ? row.TaxPaid.Value : 0,
                            VATCode = code
                        });
                    }

                    if (summaryOutputs.ContainsKey(code))
                    {
                        summaryOutputs[code].Taxable += row.SupplyAmount;
                        // As for inputs, a null TaxCollected adds nothing to the tax total.
                        summaryOutputs[code].Amount += row.TaxCollected.HasValue ? row.TaxCollected.Value : 0;
                    }
                    else
                    {
                        summaryOutputs.Add(code, new VATReportSummaryUiData
                        {
                            Taxable = row.SupplyAmount,
                            Amount = row.TaxCollected.HasValue ? row.TaxCollected.Value : 0,
                            VATCode = code
                        });
                    }
                }
            }

            // The summaries keep the dictionary's value order, and no sorting by code is applied
            // here.
            SummaryInputs = summaryInputs.Values.ToList();
            SummaryOutputs = summaryOutputs.Values.ToList();
        }
    }
}
