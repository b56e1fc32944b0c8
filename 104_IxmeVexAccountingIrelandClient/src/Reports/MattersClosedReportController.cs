/*
 * Runs a report of matters closed within a date range. A parameter view, created on first use,
 * collects the criteria; the Irish accounting service fetches the matching data; and the
 * constructed report is bound to that data and rendered. The methods share state through fields,
 * so the code needs ConstructReport and a successful PrepareCriteria before Execute, and Execute
 * before DisplayReport.
 */
using System.Threading;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using IxmeVex.Accounting.Ireland.Interface;
using IxmeVex.Accounting.Ireland.Interface.Services;
using IxmeVex.Accounting.Ireland.Client.Views;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    public class MattersClosedReportController : XtraReportController
	{
		private NewMattersOpenedParameterView _view;
        private MattersClosedReport _report;
        private MattersClosedReportData _data;
        private NewMattersOpenedReportCritera _criteria;

		public override object ParameterView {
			get{
				if(_view == null){
					// The view is created on first access and reused afterwards. The new-matters
					// parameter view is reused here, and its date label is relabelled once at
					// creation.
					_view = WorkItem.SmartParts.AddNew<NewMattersOpenedParameterView>();
                    _view.DateRangeText = "Closed Between";
				}
				
				return _view;	
			}
		}

        public override void ConstructReport(ReportContext context)
		{
			_report = ConstructReport<MattersClosedReport>(ReportInfo.ReportName);
		}

	    /// <summary>
	    /// Constructs a criteria instance based on the user input provided by the parameters display and sets it on the _criteria field.
	    /// </summary>
        public override bool PrepareCriteria(ReportContext context) 
        {
            // If the parameter view was never requested or its input fails validation, this
            // returns false and leaves any earlier criteria in place.
            if (this._view != null && this._view.ValidateChildren()) 
            {
                _criteria = _view.GetCriteria();
                return true;
            }
            return false;
        }
    
        public override void DisplayReport(ReportContext context)
		{
            // Binds the data that Execute stored, then builds the document from it.
            _report.SetData(_data);
            _report.CreateDocument();
		}
    
        public override void Execute(ReportContext context, CancellationToken cancellationToken)
		{
			// Uses the criteria that PrepareCriteria last stored.
			_data = IrishAccountingService.GetMattersClosedReport(_criteria);               
		}
    
		public override object Report {
			get {
				return _report;
			}
		}
		/// <summary>
        /// Translator Service
        /// </summary>
        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        /// <summary>
        /// Accounting Service
        /// </summary>
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        /// <summary>
        /// Irish Accounting Service
        /// </summary>
        [ServiceDependency]
        public IIrishAccountingService IrishAccountingService { get; set; }
    }
}
