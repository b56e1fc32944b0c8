/*
 * Wraps system verification report data in a read-only decorator and runs a DevExpress report
 * through a controller. The flow starts when the ParameterView property creates the parameter
 * view. PrepareCriteria then validates that view and captures its criteria. Execute passes those
 * criteria to the Irish accounting service and keeps the returned data and a fixed title in
 * fields. DisplayReport hands both to the report built by ConstructReport and creates the
 * document. The order matters: the view must exist before PrepareCriteria, criteria must be set
 * before Execute, and ConstructReport and Execute must both run before DisplayReport.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Threading;

using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.BusinessCore.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;

using DevExpress.XtraReports.UI;

using Microsoft.Practices.CompositeUI;

using IxmeVex.Accounting.Ireland.Client.Views;
using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using IxmeVex.Accounting.Ireland.Interface.Services;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    /// <summary>
    /// Exposes the wrapped data's figures as read-only properties, so the report can bind to this
    /// object instead of the service type.
    /// </summary>
    public class UISystemVerificationReportData : Decorator<SystemVerificationReportData>
    {
        /// <summary>
        /// Set only in OnDecorate; every getter reads it, so the getters depend on OnDecorate
        /// having received the wrapped instance.
        /// </summary>
        private SystemVerificationReportData _inner;

        public UISystemVerificationReportData( SystemVerificationReportData inner )
            : base( inner )
        {
        }

        /// <summary>
        /// Hook that receives the wrapped instance from the Decorator base. It stores the instance
        /// for the pass-through getters.
        /// </summary>
        protected override void OnDecorate( SystemVerificationReportData inner )
        {
            _inner = inner;
        }

        /// <summary>
        /// Each property, including the Nominal and Aged pairs, returns the inner value unchanged;
        /// no totals or differences are computed here.
        /// </summary>
        public decimal Disbursements
        {
            get { return _inner.Disbursements; }
        }

        public decimal DisbursementsAged
        {
            get { return _inner.DisbursementsAged; }
        }

        public decimal DebtorsNominal
        {
            get { return _inner.DebtorsNominal; }
        }

        public decimal DebtorsAged
        {
            get { return _inner.DebtorsAged; }
        }

        public decimal MatterCreditsNominal
        {
            get { return _inner.MatterCreditsNominal; }
        }

        public decimal MatterCreditsAged
        {
            get { return _inner.MatterCreditsAged; }
        }
        public decimal OfficeBalanceAged
        {
            get { return _inner.OfficeBalanceAged; }
        }

        public decimal ClientBalanceNominal
        {
            get { return _inner.ClientBalanceNominal; }
        }

        public decimal ClientBalanceAged
        {
            get { return _inner.ClientBalanceAged; }
        }
        public decimal ClientBalanceClientControlNominal
        {
            get { return _inner.ClientBalanceClientControlNominal; }
        }

        public decimal ClientBalanceClientControlAged
        {
            get { return _inner.ClientBalanceClientControlAged; }
        }

        public decimal ClientDepositNominal
        {
            get { return _inner.ClientDepositNominal; }
        }

        public decimal ClientDepositAged
        {
            get { return _inner.ClientDepositAged; }
        }

        public decimal ClientDepositControlNominal
        {
            get { return _inner.ClientDepositControlNominal; }
        }

        public decimal ClientDepositControlAged
        {
            get { return _inner.ClientDepositControlAged; }
        }

        public decimal TradeCreditorsNominal
        {
            get { return _inner.TradeCreditorsNominal; }
        }

        public decimal TradeCreditorsAged
        {
            get { return _inner.TradeCreditorsAged; }
        }

        public decimal SupplierCreditsNominal
        {
            get { return _inner.SupplierCreditsNominal; }
        }

        public decimal SupplierCreditsAged
        {
            get { return _inner.SupplierCreditsAged; }
        }
    }

    public class SystemVerificationReportController : XtraReportController
    {
        #region Field
        protected SystemVerificationReport _report;

        private String reportTitle;
        private SystemVerificationReportData reportData;
        /// <summary>
        /// Stays null until ParameterView is first read; OnPrepareCriteria dereferences it, so that
        /// property must be read first.
        /// </summary>
        private SystemVerificationReportParameterView _view = null;
        #endregion
        #region Properties
        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }
        [ServiceDependency]
        public IIrishAccountingService IrishAccountingService { get; set; }
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }
        public override Object ParameterView
        {
            get
            {
                // Adds the view to the WorkItem's SmartParts on first access. Later reads return
                // the same instance, keeping the values the user entered.
                if (_view == null) _view = WorkItem.SmartParts.AddNew<SystemVerificationReportParameterView>();

                return _view;
            }
        }

        /// <summary>
        /// Written only by OnPrepareCriteria after successful validation, and read by OnExecute.
        /// </summary>
        private IrishMattersReportCriteria criteria;

        #endregion

        #region IXtraReportController methods
        public override void ConstructReport( ReportContext context )
        {
            // Passes the configured report name to the generic base helper; the result is used by
            // DisplayReport and the Report property.
            _report = ConstructReport<SystemVerificationReport>( ReportInfo.ReportName );
        }


        public override void DisplayReport( ReportContext context )
        {
            // Uses the title and data stored by Execute. If Execute has not run, both are still
            // null.
            _report.SetData( reportTitle, reportData );
            _report.CreateDocument();
        }

        public override bool PrepareCriteria( ReportContext context )
        {
            return OnPrepareCriteria( context );
        }

        public override void Execute( ReportContext context, CancellationToken cancellationToken )
        {
            // Fills the controller's fields through the out parameters. The cancellation token is
            // not passed on.
            OnExecute( out reportTitle, out reportData);
        }

        protected void OnExecute( out String reportTitle, out SystemVerificationReportData reportData )
        {
            reportTitle = "System Verification Report";
            // Get Data from Accounting Service
            reportData = IrishAccountingService.GetSystemVerificationReportData( criteria );
        }

        protected bool OnPrepareCriteria( ReportContext context )
        {
            // If any child control fails validation, this returns false and the earlier criteria
            // stay in place.
            if ( _view.ValidateChildren() )
            {
                criteria = _view.GetCriteria();

                return true;
            }

            return false;
        }

        public override Object Report
        {
            get { return _report; }
        }
        #endregion
    }
}
