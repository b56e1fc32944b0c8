/*
 * Builds the filter bar for printing client statements and turns its controls into a
 * PrintStatementSearchCriteria. The constructor sets a current-month invoice date range, ties each
 * filter editor's Enabled state to its check box, and restores saved aging periods. OnLoad fills
 * the division, statement-template and credit-controller pickers, the first two from background
 * tasks whose results are applied on the UI thread. FillCriteria copies the control state into the
 * criteria each time SearchCriteria is read or Search is clicked, so the criteria object only
 * reflects the screen as of the last fill.
 */
namespace LANBEREX.SmartClient.Accounting.Views
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Dynamic;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Threading.Tasks;

    using AutoMapper;

    using LANBEREX.Infrastructure.Interface;
    using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
    using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
    using LANBEREX.SmartClient.Infrastructure.Library;
    using LANBEREX.SmartClient.Infrastructure.Library.Views;
    using LANBEREX.WebService.ServiceContracts;
    using LANBEREX.WebService.ServiceContracts.DataTypes;

    using SelbeRa.Accounting.Resources;

    using Microsoft.Practices.CompositeUI;

    using BusinessCoreSvc = LANBEREX.SmartClient.BusinessCore.Interface.Services;
    using InfrastructureSvc = LANBEREX.SmartClient.Infrastructure.Interface.Services;
    using LANBEREX.Infrastructure.Interface.Configuration;

    public partial class PrintStatementSearchBarView : SearchBarView
    {
        /// <summary>
        /// Single criteria instance created in the constructor; it is the binding source's data and
        /// the object that the SearchCriteria getter refills and returns each time.
        /// </summary>
        private PrintStatementSearchCriteria searchCriteria;
        /// <summary>
        /// Assigned by OnApplyMySettings and never null afterwards; the constructor reads it right
        /// after that call.
        /// </summary>
        private PrintClientStatementConfig _config;
        /// <summary>
        /// Credit controllers loaded in OnLoad; FillCriteria maps the combo box's chosen name back
        /// to an ID through this list.
        /// </summary>
        private List<EmployeeSimpleAggregate> controllers = new List<EmployeeSimpleAggregate>();
        
        public PrintStatementSearchBarView()
        {
            this.InitializeComponent();

            // Defaults the invoice range to the whole current month, for example 1 to 29 February
            // in a leap year, taking the day count from GregorianCalendar.
            this.searchCriteria = new PrintStatementSearchCriteria()
                                      {
                                          ShowClosedInvoices = false,
                                          InvoiceMinDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1, 0, 0, 0, DateTimeKind.Local),
                                          InvoiceMaxDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, new System.Globalization.GregorianCalendar().GetDaysInMonth(DateTime.Today.Year, DateTime.Today.Month), 0, 0, 0, DateTimeKind.Local)
                                      };

            this.criteriaBindingSource.DataSource = this.searchCriteria;
            this.invoiceDateFromDateEdit.EditValue = this.searchCriteria.InvoiceMinDate;
            this.invoiceDateToDateEdit.EditValue = this.searchCriteria.InvoiceMaxDate;

            // Each of these bindings makes an editor's Enabled follow its check box, so unchecking
            // a filter greys out its input.
            this.invoiceDatePanelControl1.DataBindings.Add("Enabled", this.outstandingInvoicesCheckBox, "Checked");
            this.clientNameContainingTextBox.DataBindings.Add("Enabled", this.clientNameContainingCheckBox, "Checked");
            this.lastStatementDateEdit.DataBindings.Add("Enabled", this.lastStatementCheckBox, "Checked");
            this.divisionLookUpEdit.DataBindings.Add("Enabled", this.divisionCheckEdit, "Checked");
            this.responsibleButtonEdit.DataBindings.Add("Enabled", this.responsibleCheckEdit, "Checked");
            this.actingButtonEdit.DataBindings.Add("Enabled", this.actingCheckEdit, "Checked");
            // Reverse direction: the check box is the bound control and the date editor's Enabled
            // is the source, updated on each change, so checking the box enables the date.
            this.debtorsAsAtCheckEdit.DataBindings.Add("Checked", this.debtorsAsAtDateEdit, "Enabled", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            this.creditControllerComboBoxEdit.DataBindings.Add("Enabled", this.creditControllerCheckEdit, "Checked");

            // Must run before the reads below, which dereference _config.
            this.OnApplyMySettings();
            // A null saved value leaves the designer default in the spin edit (7, 30 or 60).
            if (this._config.DateRange1 != null)
            {
                this.dateRange1SpinEdit.Value = this._config.DateRange1.Value;
            }

            if (this._config.DateRange2 != null)
            {
                this.dateRange2SpinEdit.Value = this._config.DateRange2.Value;
            }

            if (this._config.DateRange3 != null)
            {
                this.dateRange3SpinEdit.Value = this._config.DateRange3.Value;
            }

            // Setting Checked fires dateRangeCheckEdit_CheckedChanged, which enables the three
            // spin edits that the designer leaves disabled.
            this.dateRangeCheckEdit.Checked = this._config.DateRangeSelected;

            this.actingCheckEdit.Properties.Caption = UIResources.ActingPerson + ":";
            this.responsibleCheckEdit.Properties.Caption = UIResources.ResponsiblePerson + ":";
        }

        #region MySettings
        /// <summary>
        /// Per-view settings saved and reloaded through GetViewConfig and SaveViewConfig; only the
        /// DataMember properties are in the contract.
        /// </summary>
        [DataContract]
        private class PrintClientStatementConfig : BaseConfig
        {
            /// <summary>
            /// A new instance starts with aging periods 7, 30 and 60 days and DateRangeSelected
            /// false.
            /// </summary>
            public PrintClientStatementConfig()
            {
                int dateRange1 = 7;
                int dateRange2 = 30;
                int dateRange3 = 60;
                
                this.DateRange1 = dateRange1;
                this.DateRange2 = dateRange2;
                this.DateRange3 = dateRange3;
                
            }

            [DataMember]
            public bool DateRangeSelected { get; set; }

            [DataMember]
            public decimal? DateRange1 { get; set; }

            [DataMember]
            public decimal? DateRange2 { get; set; }

            [DataMember]
            public decimal? DateRange3 { get; set; }
        }

        /// <summary>
        /// Falls back to a fresh default config when no stored one is returned.
        /// </summary>
        private void OnApplyMySettings()
        {
            this._config = this.GetViewConfig<PrintClientStatementConfig>();
            if (this._config == null)
            {
                this._config = new PrintClientStatementConfig();
            }
        }

        /// <summary>
        /// Copies the three spin values and the aging check box into _config, then persists it with
        /// SaveViewConfig.
        /// </summary>
        private void OnSaveMySettings()
        {
            this._config.DateRange1 = this.dateRange1SpinEdit.Value;
            this._config.DateRange2 = this.dateRange2SpinEdit.Value;
            this._config.DateRange3 = this.dateRange3SpinEdit.Value;
            this._config.DateRangeSelected = this.dateRangeCheckEdit.Checked;

            this.SaveViewConfig(this._config);
        }

        #endregion

        protected override void OnLoad(EventArgs e)
        {
            // Returns before base.OnLoad on repeat loads, so the lookups and the selectors below
            // are set up only once.
            if (this.HasLoaded)
            {
                return;
            }

            base.OnLoad(e);

            // Load search parameters. 
            IList<LANBEREX.Infrastructure.Domain.Division> divisions = null;

            // Divisions are fetched off the UI thread; the continuation runs on the UI
            // synchronization context so it can touch controls.
            Task.Factory.StartNew(
                () =>
                {
                    divisions = BusinessCoreClientService.FindDivisions();
                }).ContinueWith(
                    t =>
                    {
                        // On failure the division list is left empty and the lookup keeps its
                        // "(Show All Divisions)" null text.
                        if (t.IsFaulted)
                        {
                            return;
                        }

                        this.divisionBindingSource.DataSource = divisions;
                        // This preselects the first division, or null when the list is empty.
                        // FillCriteria only uses EditValue when it is a Division instance.
                        this.divisionLookUpEdit.EditValue = divisions.FirstOrDefault();
                    },
                    TaskScheduler.FromCurrentSynchronizationContext());

            IList<ReportVariationInfo> statementTemplates = null;
            Task.Factory.StartNew(
                () =>
                {
                    var reports = ReportRegistry.FindReports("report://LANBEREX.SmartClient.Accounting/ClientStatement");
                    // Drops the "Global" variation and wraps each remaining report as a
                    // ReportVariationInfo for the lookup.
                    statementTemplates = reports.Where(ri => ri.Variation != "Global" )
                                .Select(ri => new ReportVariationInfo("report://LANBEREX.SmartClient.Accounting/ClientStatement"){ Name = ri.DisplayName, Variation = ri.Variation, Description = ri.Description })
                                .ToList();
                    // Adds the standard entry first, with the empty Guid string as its Variation,
                    // the lookup's ValueMember.
                    statementTemplates.Insert(0, new ReportVariationInfo("report://LANBEREX.SmartClient.Accounting/ClientStatement") { Name = "Standard Template", Variation = Guid.Empty.ToString() });
                }).ContinueWith(
                    t =>
                    {
                        this.invoiceTemplatesBindingSource.DataSource = statementTemplates;
                        // Selects the standard entry by its Variation value, since the lookup
                        // matches EditValue against ValueMember.
                        this.templateLookUpEdit.EditValue = Guid.Empty.ToString();
                    },
                    TaskScheduler.FromCurrentSynchronizationContext());

            // Load Credit Controllers
            this.controllers = BusinessCoreService.FindEmployeesByCriteria(new EmployeeSearchCriteria() { IsCreditController = true }, new PageInfo(0, 200)).ToList();

            // Each EmployeeSelector is given a button edit and registered in the WorkItem;
            // FillCriteria expects a FormattedEmployee as that editor's EditValue.
            LANBEREX.SmartClient.BusinessCore.Views.EmployeeSelector selector = new LANBEREX.SmartClient.BusinessCore.Views.EmployeeSelector(this.actingButtonEdit);
            this.WorkItem.Items.Add(selector);
            LANBEREX.SmartClient.BusinessCore.Views.EmployeeSelector selector1 = new LANBEREX.SmartClient.BusinessCore.Views.EmployeeSelector(this.responsibleButtonEdit);
            this.WorkItem.Items.Add(selector1);

            // The combo box holds only names, so two controllers with the same PreferredName
            // cannot be told apart and the first in the list wins.
            var creditControllerList = this.controllers.Select(c => c.EntityAggregate.Entity.PreferredName).ToList();
            this.creditControllerComboBoxEdit.Properties.Items.AddRange(creditControllerList);
        }

        [ServiceDependency]
        public BusinessCoreSvc.IBusinessCoreClientService BusinessCoreClientService { get; set; }

        [ServiceDependency]
        public InfrastructureSvc.IReportRegistryService ReportRegistry { get; set; }

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        /// <summary>
        /// Reading this property runs FillCriteria, so it can throw when the aging periods are out
        /// of order.
        /// </summary>
        public override Infrastructure.Interface.SearchCriteria SearchCriteria
        {
            get
            {
                this.FillCriteria(this.searchCriteria);

                return this.searchCriteria;
            }
        }

        /// <summary>
        /// A matter overrides the client argument with matter.Client; a null value leaves its label
        /// at "-". The panel is raised over the search controls it overlaps.
        /// </summary>
        public void SetContext(FormattedClient client, FormattedMatter matter)
        {
            if (matter != null)
            {
                this.contextMatterValueLabel.Text = string.Format("[{0}] {1}", matter.MatterNumber, matter.Details);
                client = matter.Client;
            }

            if (client != null)
            {
                this.contextClientValueLabel.Text = client.FullName;
            }

            this.contextPanelControl.BringToFront();
            this.contextPanelControl.Visible = true;
        }

        /// <summary>
        /// Clears the name text when the filter is switched off so stale text does not remain in
        /// the disabled box.
        /// </summary>
        private void clientNameContainingCheckBox_CheckedChanged( object sender, EventArgs e )
        {
            if ( !this.clientNameContainingCheckBox.Checked )
                this.clientNameContainingTextBox.Text = null;
        }

        private void lastStatementCheckBox_CheckedChanged( object sender, EventArgs e )
        {
            if ( !this.lastStatementCheckBox.Checked )
                this.lastStatementDateEdit.EditValue = null;
        }

        /// <summary>
        /// With includeAllOutstandingCheckEdit_CheckedChanged this keeps the two options exclusive:
        /// checking one unchecks the other, and unchecking this one clears the stored invoice
        /// dates.
        /// </summary>
        private void outstandingInvoicesCheckBox_CheckedChanged( object sender, EventArgs e )
        {
            if ( !this.outstandingInvoicesCheckBox.Checked )
            {
                this.searchCriteria.InvoiceMaxDate = null;
                this.searchCriteria.InvoiceMinDate = null;
            }
            else
            {
                this.includeAllOutstandingCheckEdit.Checked = false;
            }
        }

        private void includeAllOutstandingCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            if (this.includeAllOutstandingCheckEdit.Checked)
            {
                this.outstandingInvoicesCheckBox.Checked = false;
            }
        }

        /// <summary>
        /// Enables the three aging spin edits only while aging periods are selected.
        /// </summary>
        private void dateRangeCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            if (this.dateRangeCheckEdit.Checked)
            {
                this.dateRange1SpinEdit.Enabled = true;
                this.dateRange2SpinEdit.Enabled = true;
                this.dateRange3SpinEdit.Enabled = true;
            }
            else
            {
                this.dateRange1SpinEdit.Enabled = false;
                this.dateRange2SpinEdit.Enabled = false;
                this.dateRange3SpinEdit.Enabled = false;
            }
        }

        /// <summary>
        /// Assumes the event carries a PrintStatementSearchCriteria; any other type makes the cast
        /// throw before the base search runs.
        /// </summary>
        protected override void OnSearchClick(SearchEventArgs e)
        {
            PrintStatementSearchCriteria criteria = (PrintStatementSearchCriteria)e.SearchCriteria;
            this.FillCriteria(criteria);

            base.OnSearchClick(e);
        }

        private void FillCriteria(PrintStatementSearchCriteria criteria)
        {
            // The division applies only when its box is checked and EditValue is a Division, so
            // the null selection means no division filter.
            LANBEREX.Infrastructure.Domain.Division div = this.divisionLookUpEdit.EditValue as LANBEREX.Infrastructure.Domain.Division;
            criteria.DivisionID = this.divisionCheckEdit.Checked && div != null ? div.DivisionID : new long?();
            criteria.ShowClosedInvoices = this.showClosedInvoicesCheckBox.Checked;
            criteria.IncludeAllOpenInvoices = this.includeAllOutstandingCheckEdit.Checked;
            // Takes the date editor's full DateTime value; the invoice range below keeps only the
            // date part.
            criteria.LastStatementSentBefore = this.lastStatementCheckBox.Checked ? this.lastStatementDateEdit.DateTime : new DateTime?();
            criteria.ClientName = this.clientNameContainingCheckBox.Checked ? this.clientNameContainingTextBox.Text.Trim() : null;

            // Both invoice bounds are set only for the "Show only invoices dated" option and
            // cleared otherwise.
            if (this.outstandingInvoicesCheckBox.Checked)
            {
                criteria.InvoiceMaxDate = this.invoiceDateToDateEdit.DateTime.Date;
                criteria.InvoiceMinDate = this.invoiceDateFromDateEdit.DateTime.Date;
            }
            else
            {
                criteria.InvoiceMaxDate = null;
                criteria.InvoiceMinDate = null;
            }

            // The employee filters apply only when the box is checked and the editor holds a
            // FormattedEmployee; otherwise the ID is null.
            this.searchCriteria.ResponsiblePersonID =
                this.responsibleCheckEdit.Checked && this.responsibleButtonEdit.EditValue is FormattedEmployee
                    ?
                      ((FormattedEmployee)this.responsibleButtonEdit.EditValue).EmployeeID
                    : null;
            this.searchCriteria.ActingPersonID =
                this.actingCheckEdit.Checked && this.actingButtonEdit.EditValue is FormattedEmployee
                    ? ((FormattedEmployee)this.actingButtonEdit.EditValue).EmployeeID
                    : null;
            DateTime? debtorsAsAt = null;
            if (this.debtorsAsAtCheckEdit.Checked)
            {
                debtorsAsAt = this.debtorsAsAtDateEdit.DateTime;
                criteria.DebtorsAsAt = debtorsAsAt;
            }
            else
            {
                criteria.DebtorsAsAt = null;
            }
            
            int[] agingPeriods = null;
            if (this.dateRangeCheckEdit.Checked)
            {
                int dateRange1 = (int)this.dateRange1SpinEdit.Value;
                int dateRange2 = (int)this.dateRange2SpinEdit.Value;
                int dateRange3 = (int)this.dateRange3SpinEdit.Value;
                // Requires strictly increasing periods: 7, 30, 60 passes, while 30, 30, 60 throws
                // and the exception leaves FillCriteria.
                if (dateRange1 < dateRange2 && dateRange2 < dateRange3)
                {
                    agingPeriods = new int[] { dateRange1, dateRange2, dateRange3 };
                }
                else
                {
                    throw new ArgumentException("Age range in not in ascending order", "original");
                }
                criteria.AgingPeriods = agingPeriods;
            }
            else
            {
                criteria.AgingPeriods = null;
            }

            // With no template selected, StatementTemplateID keeps its previous value instead of
            // being cleared.
            if (this.templateLookUpEdit.EditValue != null)
            {
                criteria.StatementTemplateID = this.templateLookUpEdit.EditValue as string;
            }

            long? controllerId = null;
            if (this.creditControllerCheckEdit.Checked && this.creditControllerComboBoxEdit.EditValue != null)
            {
                // Finds the first controller whose PreferredName equals the selected item; no
                // match gives a null ID.
                controllerId = this.controllers.Where(c => c.EntityAggregate.Entity.PreferredName == (string)this.creditControllerComboBoxEdit.SelectedItem).FirstOrDefault()?.EntityAggregate.Entity.EntityID;
            }
            
            criteria.CreditControllerID = controllerId;
        }
    }
}
