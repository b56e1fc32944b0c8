/*
 * Gathers the trust ledger statement filter choices from the editors into one
 * PrintTrustLedgerFilterCriteria object and passes it to the SearchBarView search pipeline. The
 * constructor ties each filter editor's enabled state to its check box and sets defaults. OnLoad
 * runs once: it fills the status list, starts the division and template loads in the background,
 * and registers the matter and employee selectors. OnSearchClick copies every control value into
 * the criteria, keeps dates inside the SQL datetime range, supplies paging if none was given, and
 * then defers to the base class, which reads the same object through SearchCriteria.
 */
using Task = System.Threading.Tasks.Task;
namespace LANBEREX.SmartClient.Accounting.Views
{
    using LANBEREX.SmartClient.Infrastructure.Library.Views;
    using SelbeRa.Accounting.Resources;
    using System;
    using Task = System.Threading.Tasks.Task;
    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.SmartParts;
    using System.Collections.Generic;
    using System.Data.SqlTypes;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using WebService.ServiceContracts;
    using LANBEREX.Infrastructure.Domain;
    using LANBEREX.Infrastructure.Interface;
    using LANBEREX.Infrastructure.Interface.Services;
    using LANBEREX.Infrastructure.Library.DataTypes;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using BusinessCore.Views;
    using LANBEREX.BusinessCore.Interface.Constants;
    using BusinessCore.BusinessEntities;
    using SmartClient.Infrastructure.Interface.BusinessEntities;
    using LANBEREX.SmartClient.Infrastructure.Interface;
    using LANBEREX.SmartClient.Infrastructure.Interface.Commands;
    using LANBEREX.SmartClient.Infrastructure.Interface.Services;

    [SmartPart]
    public partial class PrintTrustLedgerFilterView : SearchBarView
    {
        /// <summary>
        /// One instance is created and reused for every search. OnSearchClick reassigns each field
        /// it touches on every call, so a filter that is switched off is cleared rather than kept
        /// from an earlier search.
        /// </summary>
        private PrintTrustLedgerFilterCriteria criteria;

        public PrintTrustLedgerFilterView()
        {
            this.InitializeComponent();
            this.criteria = new PrintTrustLedgerFilterCriteria();

            // set control state based on criteria.
            this.lastPrintedBeforeDateEdit.DataBindings.Add("Enabled", this.lastPrintedBeforeCheckEdit, "Checked");
            // Binding Enabled to Checked keeps each editor live only while its check box is
            // ticked. The two last-printed check boxes share radio group 1, so only one of these
            // dates can be active at a time.
            this.lastPrintedOnDateEdit.DataBindings.Add("Enabled", this.lastPrintedOnCheckEdit, "Checked");
            this.periodStartDateEdit.DataBindings.Add("Enabled", this.periodCheckEdit, "Checked");
            this.periodEndDateEdit.DataBindings.Add("Enabled", this.periodCheckEdit, "Checked");
            this.clientNameContainingTextBox.DataBindings.Add("Enabled", this.clientNameContainingCheckBox, "Checked");

            this.matterButtonEdit.DataBindings.Add("Enabled", this.matterCheckEdit, "Checked");
            this.responsibleButtonEdit.DataBindings.Add("Enabled", this.responsibleCheckEdit, "Checked");
            this.actingButtonEdit.DataBindings.Add("Enabled", this.actingCheckEdit, "Checked");
            this.matterCreatedBeforeDateEdit.DataBindings.Add("Enabled", this.matterCreatedBeforeCheckEdit, "Checked");
            
            // This default pairs with the designer, where the "issued before" radio starts
            // checked, so the initial search filters on statements last issued before today.
            this.lastPrintedBeforeDateEdit.DateTime = DateTime.Today;

            // Captions come from resources and replace the designer text.
            this.actingCheckEdit.Properties.Caption = UIResources.ActingPerson + ":";
            this.responsibleCheckEdit.Properties.Caption = UIResources.ResponsiblePerson + ":";
        }

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IReportRegistryService ReportRegistry { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            // Returning before base.OnLoad stops a second load from re-adding the selectors to the
            // WorkItem and resetting the status selection.
            if (this.HasLoaded)
            {
                return;
            }

			base.OnLoad(e);

            // populate the status combobox
            var statuses = EnumUtils.ToBindingList<MatterStatusType, MatterStatusTypeInfo>();
            this.statusBindingSource.DataSource = statuses;
            // Joining every InternalValue checks all statuses by default. For example, three
            // statuses with values v1, v2, v3 give the edit value "v1,v2,v3".
            this.statusesCheckedComboBox.SetEditValue(String.Join(",", statuses.Select(st => st.InternalValue)));

            // Both loaders are async void. OnLoad continues as soon as each one reaches its first
            // await, so their data arrives later on the UI thread.
            this.LoadDivisions();
            this.LoadStatementTemplates();

            // setup matter selector
            MatterSelector matterSelector = new MatterSelector(this.matterButtonEdit);
            // Each selector wraps its button edit and is added to the work item's items alongside
            // this view.
            this.WorkItem.Items.Add(matterSelector);

            // acting selector
            EmployeeSelector actingSelector = new EmployeeSelector(this.actingButtonEdit);
            this.WorkItem.Items.Add(actingSelector);

            // responsible selector
            EmployeeSelector responsibleSelector = new EmployeeSelector(this.responsibleButtonEdit);
            this.WorkItem.Items.Add(responsibleSelector);
        }

        private async void LoadDivisions()
        {
            // The service call runs on a thread pool thread. The continuation resumes on the UI
            // thread, where the binding source is then updated.
            Division[] divisions = await Task.Run(() => this.BusinessCoreService.FindDivisions(null));
            // Prepending a null entry gives the lookup an empty first row that shows "(Show All
            // Divisions)". Clearing EditValue selects it, and OnSearchClick then sends a null
            // DivisionID.
            this.divisionBindingSource.DataSource = new Division[1].Concat(divisions).ToList();
            this.divisionLookUpEdit.EditValue = null;
        }

        private async void LoadStatementTemplates()
        {
            IList<ReportVariationInfo> reportVariationInfos = null;
            var raw = await Task.Run(() => this.ReportRegistry.FindReports("report://Accounting/TrustLedgerStatement"));
            // The "Global" variation is excluded, and the rest are mapped to ReportVariationInfo
            // under the same report key.
            reportVariationInfos = raw
                .Where(sv => sv.Variation != "Global")
                .Select(ri => new ReportVariationInfo("report://Accounting/TrustLedgerStatement")
                {
                    Name = ri.DisplayName,
                    Variation = ri.Variation,
                    Description = ri.Description
                }).ToList();

            // A fixed "Standard Template" entry with an empty-Guid variation is always placed
            // first, even when the service returns no variations.
            reportVariationInfos.Insert(0, new ReportVariationInfo("report://Accounting/TrustLedgerStatement") { Name = "Standard Template", Variation = Guid.Empty.ToString()});
            this.templatesBindingSource.DataSource = reportVariationInfos;
        }

        protected override void OnSearchClick(SearchEventArgs e)
        {
            // set criteria values based on selection.
            Division division = this.divisionLookUpEdit.EditValue as Division;
            this.criteria.DivisionID = division?.DivisionID;

            if (this.periodCheckEdit.Checked)
            {
                // Each bound falls back to null when its date is outside the SQL datetime range.
                // For example, an empty editor whose DateTime is DateTime.MinValue (year 1) is
                // earlier than 1753, which leaves that end of the range open.
                this.criteria.StatementPeriod = new Range<DateTime?>(
                        this.periodStartDateEdit.DateTime >= SqlDateTime.MinValue &&
                        this.periodStartDateEdit.DateTime <= SqlDateTime.MaxValue
                            ? this.periodStartDateEdit.DateTime
                            : null,
                        this.periodEndDateEdit.DateTime >= SqlDateTime.MinValue &&
                        this.periodEndDateEdit.DateTime <= SqlDateTime.MaxValue
                            ? this.periodEndDateEdit.DateTime
                            : null);
            }
            else
            {
                this.criteria.StatementPeriod = null;
            }

            // This reuses the statement period, so it stays null when the period box is unticked,
            // even if this box is ticked.
            this.criteria.LastActivityInPeriod = this.onlyShowAccountInPeriodCheckEdit.Checked ? this.criteria.StatementPeriod : null;
            this.criteria.LastStatementPrintedBefore = this.lastPrintedBeforeCheckEdit.Checked ? this.lastPrintedBeforeDateEdit.DateTime : null;
            // The logic is inverted: ticking "only show ledgers with a balance" sets
            // IncludeZeroBalance to false. The designer ticks it by default.
            this.criteria.IncludeZeroBalance = !this.includeLedgerWithBalanceCheckEdit.Checked;
            this.criteria.LastStatementPrintedOn = this.lastPrintedOnCheckEdit.Checked ? this.lastPrintedOnDateEdit.DateTime : null;
            // Only the end date is checked here. A period with an invalid start but a valid end
            // still gives a balance date.
            this.criteria.BalanceAsAt = this.periodCheckEdit.Checked && this.periodEndDateEdit.DateTime >= SqlDateTime.MinValue
                                                                     && this.periodEndDateEdit.DateTime <= SqlDateTime.MaxValue
                                           ? this.periodEndDateEdit.DateTime
                                           : null;

            // This reads the check state of the list items. With the default all-checked
            // selection, every status is sent.
            this.criteria.MatterStatuses = this.statusesCheckedComboBox.Properties.Items.Cast<CheckedListBoxItem>()
                .Where(li => li.CheckState == CheckState.Checked)
                .Select(li => (MatterStatusType)li.Value).ToArray();

            // Resetting to null first means an unticked box, an empty editor or a value that is
            // not a FormattedMatter all leave no matter filter.
            this.criteria.MatterNumber = null;
            if (this.matterCheckEdit.Checked && this.matterButtonEdit.EditValue != null)
            {
                this.criteria.MatterNumber = (this.matterButtonEdit.EditValue as FormattedMatter)?.MatterNumber;
            }

            this.criteria.ClientName = null;
            // Text that is empty or only whitespace is treated as no client filter.
            if (this.clientNameContainingCheckBox.Checked && !string.IsNullOrWhiteSpace(this.clientNameContainingTextBox.Text))
            {
                this.criteria.ClientName = this.clientNameContainingTextBox.Text;
            }

            this.criteria.ResponsiblePersonID = this.responsibleCheckEdit.Checked ? (this.responsibleButtonEdit.EditValue as FormattedEmployee)?.EmployeeID : null;
            this.criteria.ActingPersonID = this.actingCheckEdit.Checked ? (this.actingButtonEdit.EditValue as FormattedEmployee)?.EmployeeID : null;

            this.criteria.HasBalanceAndUnreportedActivity = this.hasBalanceAndUnreportedCheckEdit.Checked;
            // The editor allows null input, so an empty date casts to a null DateTime?.
            this.criteria.MatterCreatedBefore = this.matterCreatedBeforeCheckEdit.Checked ? (DateTime?)this.matterCreatedBeforeDateEdit.EditValue : null;

            // A caller-supplied PageInfo is kept. Otherwise the search starts at offset 0 with 200
            // rows per page.
            if (e.PageInfo == null)
            {
                // Limiting this view to 200 records per page so that the UI doesn't get bogged down with loads of matters.
                e.PageInfo = new PageInfo(0, 200);
            }
            
            base.OnSearchClick(e);
        }

        /// <summary>
        /// This exposes the same object that OnSearchClick fills, so the base class sees the latest
        /// values.
        /// </summary>
        public override SearchCriteria SearchCriteria => this.criteria;
    }
}
