/*
 * Collects report parameters on a user control and turns them into an SFPoReportCriteria. On load
 * it fetches the accounting config to default the as-at date and loads general journals into the
 * journal lookup. GetCriteria reads the controls as they are when it is called. Both injected
 * services are used from OnLoad, so they must be set before the control loads.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using LANBEREX.Accounting.Interface.Constants;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace SelbeRa.SmartClient.Accounting.Report.Views
{
    [SmartPart]
    public partial class SFPoReportParameterView : ReportParameterView
    {
        #region [ Setup ]

        /// <summary>
        /// Initializes a new instance of the <see cref="SFPoReportParameterView"/> class.
        /// </summary>
        public SFPoReportParameterView()
        {
            // Must run before the binding below, which needs both closing-entry controls. With
            // OnPropertyChanged, ticking the box enables the cutoff date editor at once.
            InitializeComponent();

            // Bind checkbox to a date interval control
            this.excludeClosingCheckEdit.DataBindings.Add("Checked", this.excludeClosingAfterDateEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
        }

        #endregion
        
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            var config = this.AccountingService.GetAccountingConfig();
            
            // Default to start date of prior year, relative to current period.
            var financialYearStart = new DateTime(DateTime.Today.Year, config.FinancialYearStart.Month, config.FinancialYearStart.Day, 0, 0, 0, DateTimeKind.Local);
            // Example: with a year start of 1 July and today 10 March 2024, 1 July 2024 is still
            // ahead, so this steps back to 1 July 2023. The line after it then sets the as-at date
            // to 1 July 2022.
            if (DateTime.Today < financialYearStart)
            {
                financialYearStart = financialYearStart.AddYears(-1);
            }
            this.pointInTime.DateTime = financialYearStart.AddYears(-1);

            // Only General journals are listed; each is translated to a domain Journal and wrapped
            // for display.
            var journals = this.AccountingService.FindJournals(JournalType.General).Select(ja => this.EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Journal>(ja)).Select(jn => new FormattedJournal(jn)).ToList();
            this.UpdateLookUp(journals);
        }

        /// <summary>
        /// Method to update the journal lookup
        /// </summary>
        /// <param name="journals"></param>
        private void UpdateLookUp(System.Collections.Generic.IList<FormattedJournal> journals)
        {
            this.formattedJournalBindingSource.DataSource = journals;
            // With no journals the lookup is null and shows "[All Journals]", so GetCriteria sends
            // an empty journal ID list.
            this.journalLookupEdit.EditValue = journals.Count > 0 ? journals[0].JournalID : (long?)null;
        }

        public SFPoReportCriteria GetCriteria()
        {
            // Index 0 is "Accrual Basis", the first item in the designer list. An unticked box
            // sends no closing-entry cutoff.
            var criteria = new SFPoReportCriteria()
            {
                JournalIDs = this.journalLookupEdit.EditValue == null ? new long[0] : new[] { (long) this.journalLookupEdit.EditValue },
                PointInTime = this.pointInTime.DateTime,
                AccrualBasis = this.reportMethodComboBoxEdit.SelectedIndex == 0,
                ExcludeClosingEntriesAfter = excludeClosingCheckEdit.Checked ? excludeClosingAfterDateEdit.DateTime : null
            };

            return criteria;
        }

        #region Service dependencies
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }
        #endregion
    }
}
