/*
 * Gathers the parameters for a missing-timesheet report: a date range from two date editors and an
 * include-inactive flag. On load the range is preset to the last fourteen days up to today.
 * ValidateChildren adds a date-range error to the base validation, and GetCriteria turns the
 * editors' values into a MissingTimesheetReportCriteria, so it should run only after validation
 * succeeds.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Library.DataTypes;

using LANBEREX.WebService.ServiceContracts;

namespace SelbeRa.SmartClient.Accounting.Report.Views
{
    [SmartPart]
    public partial class MissingTimesheetReportParameterView : ReportParameterView
    {
        #region Public constructors
        
        /// <summary>
        /// Initializes a new instance of the <see cref="MissingTimesheetReportParameterView"/> class.
        /// </summary>
        public MissingTimesheetReportParameterView() : base()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
        }
        
        #endregion
        
        #region Protected interfaces

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Example: if today is the 20th, the range starts on the 6th and ends on the 20th.
            this.minDateEdit.DateTime = DateTime.Today.AddDays(-14);
            this.maxDateEdit.DateTime = DateTime.Today;
        }

        public override bool ValidateChildren()
        {
            // Clears errors left from an earlier attempt so only current problems are shown.
            ErrorProvider.ClearErrors();
            // The base result is kept so the date check below can only add a failure, never undo
            // one.
            bool valid = base.ValidateChildren();

            // The error is attached to the period label, not to either editor.
            if (this.minDateEdit.EditValue == null || this.maxDateEdit.EditValue == null)
            {
                this.ErrorProvider.SetError(this.labelControl4, "Please specify a date range");
                valid = false;
            }

            return valid;
        }

        #endregion

        #region Public interface

        /// <summary>
        /// Requires both editors to hold a date, since a null EditValue cannot be unboxed to
        /// DateTime.
        /// </summary>
        public MissingTimesheetReportCriteria GetCriteria()
        {
            Range<DateTime> assessmentPeriod = new Range<DateTime>(
                (DateTime)this.minDateEdit.EditValue, (DateTime)this.maxDateEdit.EditValue);

            return new MissingTimesheetReportCriteria()
            {
                AssessmentPeriod = assessmentPeriod,
                IncludeInactive = this.includeInactiveCheckEdit.Checked,
            };
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// IBusinessCoreService instance.
        /// </summary>
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }
        
        /// <summary>
        /// IAccountingService instance
        /// </summary>
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        #endregion
    }
}
