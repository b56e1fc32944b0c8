/*
 * Loads journals into the journal lookup when the view loads and turns the user's choice into
 * report criteria. OnLoad asks AccountingService for journals, translates each with
 * EntityTranslatorService, wraps it in a FormattedJournal and hands the list to UpdateLookUp.
 * UpdateLookUp binds the list and preselects a journal. GetCriteria then reads the lookup's
 * EditValue. Both services are injected and must be set before OnLoad runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Domain;

namespace SelbeRa.SmartClient.Accounting.Report.Views
{
    [SmartPart]
    public partial class AccountChartReportParameterView : ReportParameterView
    {
        public AccountChartReportParameterView()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            AccountingService.GetAccountingConfig();

            // The journal query gets null as its argument. ToList materialises the result so
            // UpdateLookUp can read Count and index 0.
            UpdateLookUp(
                AccountingService.FindJournals(null).Select(ja => EntityTranslatorService.Translate<Journal>(ja)).Select(
                    jn => new FormattedJournal(jn)).ToList());
        }

        private void UpdateLookUp(IList<FormattedJournal> journals)
        {
            formattedJournalBindingSource.DataSource = journals;
            // With journals whose IDs are 7 and 9, the lookup starts on 7. With no journals it
            // starts on null, and GetCriteria then sends an empty array.
            journalLookupEdit.EditValue = journals.Count > 0 ? journals[0].JournalID : (long?) null;
        }

        public SFPoReportCriteria GetCriteria()
        {
            SFPoReportCriteria criteria = new SFPoReportCriteria();
            // With no journal selected the journal list is empty, so all journals are reported.
            criteria.JournalIDs = journalLookupEdit.EditValue == null ? new long[0] : new[] {(long) journalLookupEdit.EditValue};
            criteria.IncludeAllAccounts = true;

            return criteria;
        }

        [ServiceDependency]
        public IAccountingService AccountingService
        { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }
    }
}
