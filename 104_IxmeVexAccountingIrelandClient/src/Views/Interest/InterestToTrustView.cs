/*
 * Calculates trust interest for matters under an interest-paying policy and lists the results so
 * that chosen rows can be moved into a selection that is validated, totalled and posted. A search
 * recalculates every applicable matter through the presenter's accounting services, filters the
 * results by a minimum amount read from configuration, and hands them to the presenter, which
 * returns rows through OnUpdateSearchResult. The calculated list, the bank and nominal account IDs
 * read during that same pass, and the selection list set through OnUpdateData are held in fields.
 * Posting, detail dialogs and transfer building all read those fields, so a search must run before
 * any of them is used. Grid layouts for both tabs are saved to, and restored from, a per-view
 * configuration object.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Infrastructure.Library;
using IxmeVex.Accounting.Ireland.Client.DataTypes;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using LANBEREX.Accounting.Interface.DataTypes;
using DevExpress.XtraEditors.Repository;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using Microsoft.Practices.CompositeUI.Collections;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.BusinessCore.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Accounting.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.Infrastructure.Domain;
using System.Drawing;
using LANBEREX.Infrastructure.Domain.Constants;
using IxmeVex.Accounting.Ireland.Client;
using IxmeVex.Accounting.Ireland.Client.Reports;
using IxmeVex.Accounting.Ireland.Interface;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.Infrastructure.Interface.Configuration;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface.EventArgs;

namespace IxmeVex.Accounting.Ireland.Client.Views.Interest
{
    [SmartPart]
    public partial class InterestToTrustView : ItemListView, ITrustOfficeTransferSmartPart
    {
        /// <summary>
        /// Set through the Presenter property, which also points the presenter back at this view.
        /// </summary>
        private InterestToTrustViewPresenter _presenter;
        /// <summary>
        /// Search results from the presenter; null until the first OnUpdateSearchResult, so
        /// deselection checks it before adding rows back.
        /// </summary>
        private ItemTrackingList<UITrustInterestTarget> _results;
        /// <summary>
        /// Selection list bound to the post grid; set by OnUpdateData and read by validation,
        /// totals and transfer building.
        /// </summary>
        private ItemTrackingList<UITrustInterestTarget> _selection;
        /// <summary>
        /// Filled by each search and passed whole to Post and ViewInterestDetails, so it reflects
        /// the last search, not the current selection.
        /// </summary>
        private List<MatterInterest> matterInterestCalculated;

        /// <summary>
        /// The three account IDs are filled from global settings during each interest calculation
        /// and are -1 when a setting is absent.
        /// </summary>
        private int officeBankAccountID;
        private int clientBankAccountId;
        private int bankChargesAccountID;

        /// <summary>
        /// Created in OnApplySettings, so OnSaveSettings relies on that having run first.
        /// </summary>
        TrustToOfficeViewConfig _config;
        public InterestToTrustView()
        {
            // Designer setup must come first because every line below reads the controls it
            // creates.
            InitializeComponent();

            // Kept hidden until the post tab is shown; see xtraTabControl1_SelectedPageChanged.
            autoApplyButton.Visible = false;
            // Overwrites the designer captions so that both tabs show live counts from the start.
            selectedTabPage.Text = string.Format("To Post ({0})", selectionBindingSource.Count);
            searchTabPage.Text = string.Format("Calculated ({0})", itemBindingSource.Count);

            selectionBindingSource.ListChanged += new ListChangedEventHandler(selectionBindingSource_ListChanged);
            itemBindingSource.ListChanged += new ListChangedEventHandler(itemBindingSource_ListChanged);

            // Hands the two grids to the base list view, which drives selection and deselection
            // between them.
            ItemXtraGridView = searchGridView;
            SelectionXtraGridView = selectedGridView;

            colMatterTrustBalance.Caption = colMatterTrustBalance1.Caption = SelbeRa.Accounting.Resources.UIResources.TrustBalance;
            colClearedBalance.Caption = colClearedBalance1.Caption = SelbeRa.Accounting.Resources.UIResources.ClearedTrustBalance;
            // The same resource format string is applied to the trust and cleared balance columns
            // of both grids.
            colMatterTrustBalance.DisplayFormat.FormatString = colMatterTrustBalance1.DisplayFormat.FormatString = colMatterTrustBalance.DisplayFormat.FormatString = colClearedBalance.DisplayFormat.FormatString = colClearedBalance1.DisplayFormat.FormatString = SelbeRa.Accounting.Resources.FormatResources.CurrencyCreditPositive;

            colActingPerson.Caption = SelbeRa.Accounting.Resources.UIResources.ActingPerson;
            colActingPerson1.Caption = SelbeRa.Accounting.Resources.UIResources.ActingPerson;
            colResponsiblePerson.Caption = SelbeRa.Accounting.Resources.UIResources.ResponsiblePerson;
            colResponsiblePerson1.Caption = SelbeRa.Accounting.Resources.UIResources.ResponsiblePerson;
        }

        /// <summary>
        /// Keeps the post tab caption, filter text and bold font in step with the selection count;
        /// the tab turns bold once the count is above 0.
        /// </summary>
        void selectionBindingSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            selectedTabPage.Text = string.Format("To Post ({0})", selectionBindingSource.Count);
            SetFilterDescription(string.Format("{0} items selected.", selectionBindingSource.Count));
            selectedTabPage.Appearance.Font = new Font(selectedTabPage.Appearance.Font, (selectionBindingSource.Count > 0) ? FontStyle.Bold : FontStyle.Regular);
        }

        /// <summary>
        /// Keeps the calculated tab caption in step with the number of result rows.
        /// </summary>
        void itemBindingSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            searchTabPage.Text = string.Format("Calculated ({0})", itemBindingSource.Count);
        }

        /// <summary>
        /// The attribute has the framework create a new presenter on build-up; the setter then
        /// links it back to this view.
        /// </summary>
        [CreateNew]
        public InterestToTrustViewPresenter Presenter
        {
            get { return _presenter; }
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        /// <summary>
        /// Falls back to an empty config when none is stored, so later saves always have an object
        /// to fill.
        /// </summary>
        protected override void OnApplySettings()
        {
            _config = GetViewConfig<TrustToOfficeViewConfig>();

            if (_config == null)
            {
                _config = new TrustToOfficeViewConfig();
            }
        }

        /// <summary>
        /// Serialises the current layouts of both grids into the config as byte arrays before
        /// saving it.
        /// </summary>
        protected override void OnSaveSettings()
        {
            MemoryStream msCurrentView = new MemoryStream();
            selectedGridView.SaveLayoutToStream(msCurrentView);
            MemoryStream msCalculatedView = new MemoryStream();
            searchGridView.SaveLayoutToStream(msCalculatedView);
            _config.SelectionViewLayout = msCurrentView.ToArray();
            _config.SearchViewLayout = msCalculatedView.ToArray();

            SaveViewConfig(_config);
        }


        /// <summary>
        /// Adds a search bar through the presenter's work item, restores saved layouts and then
        /// tells the presenter the view is ready.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            TrustInterestMatterSearchBarView searchBar = _presenter.WorkItem.SmartParts.AddNew<TrustInterestMatterSearchBarView>();
            SearchBar = searchBar;
            searchBar.AdvancedOptionsVisible = false;

            ShowBottomButtons = true;

            // Holding Shift while the view opens skips the restore, leaving the designer layouts
            // in place.
            if (!DesignMode && Control.ModifierKeys != Keys.Shift && _config != null)
            {
                // Each restore is wrapped on its own, so a stored layout that cannot be read
                // leaves only that grid at its default.
                try { selectedGridView.RestoreLayoutFromStream(new MemoryStream(_config.SelectionViewLayout)); }
                catch { }

                try { searchGridView.RestoreLayoutFromStream(new MemoryStream(_config.SearchViewLayout)); }
                catch { }
            }


            // Called last, after the search bar and layouts are in place.
            _presenter.OnViewReady();
        }

        internal void ActivatePage()
        {

        }

        internal void DeactivatePage()
        {

        }

        /// <summary>
        /// Every search recalculates interest for all applicable matters before the presenter
        /// builds the page of rows.
        /// </summary>
        protected override void OnPerformSearch(LANBEREX.SmartClient.Infrastructure.Library.Views.SearchEventArgs e)
        {
            matterInterestCalculated = this.CalculateAllMatterInterest();
            _presenter.FindMatters(matterInterestCalculated, e.PageInfo);
        }

        /// <summary>
        /// Returns one MatterInterest per matter whose interest meets the configured minimum; it
        /// returns an empty list, after a stop message, when the minimum setting is absent.
        /// </summary>
        public List<MatterInterest> CalculateAllMatterInterest()
        {
            /// matters with an interest paying policy
            IEnumerable<MatterAndDivisionID> mattersWithHistory = this._presenter.IrishAccountingService.GetInterestApplicableMatters();

            List<MatterInterest> matterInterestCalculated = new List<MatterInterest>();

            /// get interest ABA Account Id
            ConfigurationSetting clientBankAcc = _presenter.ConfigurationService.GetConfig(ConfigScopeType.Global, "config://SelbeRa/Accounting/InterestTransferSourceAccountId", "Global", null);
            // A setting whose data is not an integer makes int.Parse throw, which ends the whole
            // calculation.
            officeBankAccountID = clientBankAcc != null ? int.Parse(clientBankAcc.ConfigData) : -1;

            /// get client Bank Account Id
            ConfigurationSetting targetBankAcc = _presenter.ConfigurationService.GetConfig(ConfigScopeType.Global, "config://SelbeRa/Accounting/InterestTransferTargetAccountId", "Global", null);
            clientBankAccountId = targetBankAcc != null ? int.Parse(targetBankAcc.ConfigData) : -1;

            //Bank Account Id for fees arising
            ConfigurationSetting bankChargesAcc = _presenter.ConfigurationService.GetConfig(ConfigScopeType.Global, "config://SelbeRa/Accounting/InterestNominalAccountId", "Global", null);
            bankChargesAccountID = bankChargesAcc != null ? int.Parse(bankChargesAcc.ConfigData) : -1;

            /// minimis
            ConfigurationSetting minimis = _presenter.ConfigurationService.GetConfig(ConfigScopeType.Global, "config://SelbeRa/Accounting/InterestMinimis", "Global", null);
            if (minimis == null)
            {
                _presenter.MessageBoxService.Show("Cannot calculate interest as the minimis is not set.", "Interest Calculation", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button2);
                return matterInterestCalculated;
            }
            // If the setting data does not parse, minimisAmount stays 0, so any matter with
            // calculated interest passes the threshold.
            decimal.TryParse(minimis.ConfigData, out decimal minimisAmount);

            List<LedgerEntry> generatedLedgerEntries = new List<LedgerEntry>();
            List<LedgerEntry> ledgerEntries = new List<LedgerEntry>();

            // the matter bands, kept under target type 1 as the interest rate band views save them
            InterestRateBand[] interestRateBands = _presenter.AccountingService.FindInterestRateBands(new InterestRateBandCriteria() { TargetType = 1 });
            // Each matter is calculated over its trust ledger from DateTime.MinValue up to now
            // using the bands fetched once above.
            foreach (MatterAndDivisionID matterID in mattersWithHistory)
            {
                long divisionID = matterID.DivisionID;
                // The division is fetched per matter and wrapped for the MatterInterest record.
                FormattedAccountingDivision formattedAccountingDivision = new FormattedAccountingDivision(_presenter.AccountingClientServices.GetDivisionByID(divisionID));
                List<InterestCalculated> interestCalculated = _presenter.IrishAccountingService.CalculateMatterTrustInterestPayable(matterID.MatterID, out generatedLedgerEntries, DateTime.MinValue, DateTime.Now, matterID.TrustLedgerID, interestRateBands);

                // Matters need both calculated interest lines and generated ledger entries to be
                // considered.
                if (generatedLedgerEntries.Any() && interestCalculated.Any())
                {
                    // For example, with a minimum of 5.00, lines of 2.10 and 3.40 total 5.50 and
                    // are kept, while a total of 4.90 is dropped.
                    if (interestCalculated.Sum(iv => iv.InterestAmount) >= minimisAmount)
                    {
                        // Duplicate ledger entries with the same UniqueID collapse to the first
                        // one.
                        generatedLedgerEntries = generatedLedgerEntries.GroupBy(p => p.UniqueID).Select(f => f.FirstOrDefault()).ToList();

                        // The earliest interest check date starts the window for cost recovery
                        // entries.
                        DateTime fromDate = interestCalculated.Min(ic => ic.CheckDate);

                        /// get cost recovery entries
                        List<WorkItemEntry> costRecoveries = this._presenter.IrishAccountingService.GetCostRecoveryWorkItemEntries(matterID.MatterID, fromDate, DateTime.Now);
                        // The fee is the interest total plus the totals of the cost recovery
                        // entries; a matter whose sum comes to 0 is not added.
                        decimal? costRecoveryFee = interestCalculated.Sum(ic => ic.InterestAmount) + costRecoveries.Sum(nw => nw.Total);
                        if (costRecoveryFee != null && costRecoveryFee != 0)
                        {
                            MatterInterest matterInterest = new MatterInterest(matterID.MatterID, formattedAccountingDivision, generatedLedgerEntries, interestCalculated, costRecoveryFee, ledgerEntries, costRecoveries, fromDate, DateTime.Now);
                            matterInterestCalculated.Add(matterInterest);
                        }
                    }
                }
            }
            return matterInterestCalculated;
        }

        /// <summary>
        /// Moves each committed row into the selection and removes the selected rows from the
        /// calculated grid.
        /// </summary>
        protected override void OnItemSelectionCommit(LANBEREX.SmartClient.Infrastructure.Interface.SelectEventArgs e)
        {
            foreach (UITrustInterestTarget item in e.SelectedItems.Cast<UITrustInterestTarget>())
            {
                _selection.Add(item);
                searchGridView.DeleteSelectedRows();
            }
        }

        /// <summary>
        /// Reverses a selection: rows leave the post grid and go back into the results when a
        /// result list exists.
        /// </summary>
        protected override void OnItemDeselect(SelectEventArgs e)
        {
            foreach (UITrustInterestTarget item in e.SelectedItems.Cast<UITrustInterestTarget>())
            {
                selectedGridView.DeleteSelectedRows();
                _results?.Add(item);
            }
        }

        /// <summary>
        /// Runs base validation, then checks every selected row against its matter's funds and
        /// interest payable, and asks the user to confirm any warnings.
        /// </summary>
        public override bool ValidateChildren()
        {
            ErrorProvider.ClearErrors();
            bool success = base.ValidateChildren();
            decimal invoiceTotal = 0;
            IList<string> transfersWithUnpaidDisbs = new List<string>();
            IList<string> admissibleDisbsIssues = new List<string>();
            Dictionary<long, decimal> availableFundsTracker = new Dictionary<long, decimal>();
            Dictionary<long, decimal> transferAmountTracker = new Dictionary<long, decimal>();

            // An item without its own MatterID takes the MatterID of its invoice; Distinct keeps
            // one summary request per matter.
            long[] allMatterIDs = _selection.Select(iv => iv.MatterID ?? iv.Invoice.MatterID).Distinct().ToArray();
            // One request fetches the summaries for all matters, using page 0 with int.MaxValue as
            // the size.
            PagedList<MatterAccountSummary> summariesByMatter = _presenter.AccountingService.FindMatterAccountSummaries(new MatterSearchCriteria() { MatterIDs = allMatterIDs }, new SummaryAmountType[] { SummaryAmountType.ProtectedTrustAmount }, new PageInfo(0, int.MaxValue), true);
            var summaryLookup = summariesByMatter.ToDictionary(s => s.MatterID, s => new UIMatterAccountSummary(s));
            foreach (UITrustInterestTarget ac in _selection)
            {
                UIMatterAccountSummary target = ac.Invoice != null ? ac.Invoice.MatterAccountSummary : ac.MatterSummary;
                // The summary fetched above replaces the one carried on the row, so the checks use
                // the fetched figures.
                target = summaryLookup[ac.MatterID ?? ac.Invoice.MatterID];

                /// get first the available funds

                decimal availableFunds;
                // Available funds are worked out once per matter, so several rows for one matter
                // are compared against the same figure.
                if (availableFundsTracker.ContainsKey(target.MatterID))
                {
                    availableFunds = availableFundsTracker[target.MatterID];
                }
                else
                {
                    // Uses the cleared balance, else the trust balance, else 0, with the sign
                    // flipped before the protected amount is subtracted. For example, a cleared
                    // balance of -1000 and a protected amount of 200 give 800; a null protected
                    // amount yields 0.
                    availableFunds = ((-1 * (target.ClearedTrustBalance ?? target.TrustBalance ?? 0)) - target.ProtectedTrustAmount) ?? 0;
                    availableFundsTracker[target.MatterID] = availableFunds;
                }

                // get the cummulative amount
                if (!transferAmountTracker.ContainsKey(target.MatterID))
                {
                    // Keeps a running total of amounts to pay per matter across the selection.
                    transferAmountTracker[target.MatterID] = ac.AmountToPay ?? 0;
                }
                else
                {
                    transferAmountTracker[target.MatterID] = (transferAmountTracker[target.MatterID] + ac.AmountToPay) ?? 0;
                }


                // With 800 available, rows of 500 and then 400 for one matter pass the first
                // check, but the second raises the warning because the running total reaches 900.
                if (ac.AmountToPay > availableFunds || transferAmountTracker[target.MatterID] > availableFunds)
                {
                    transfersWithUnpaidDisbs.Add(string.Format("{0} does not have sufficient available funds.", ac.DisplayName));
                }

                /// and the interest payable
                if (ac.AmountToPay > target.TrustInterestPayable && ac.AmountToPay != null && target.TrustInterestPayable != null)
                {
                    transfersWithUnpaidDisbs.Add(string.Format("The amount to Pay ({0}) should not be greater than the Interest Payable Amount ({1}).", string.Format("{0:C}", ac.AmountToPay), string.Format("{0:C}", target.TrustInterestPayable)));
                }
                /// and negative transfer amount
                if (ac.AmountToPay < 0 && ac.AmountToPay != null)
                {
                    transfersWithUnpaidDisbs.Add(string.Format("{0} has a negative transfer amount.", ac.DisplayName));
                }

                // The summed total is not returned or shown by this method.
                invoiceTotal += ac.AmountToPay ?? 0;
            }
            if (admissibleDisbsIssues.Count == 1)
            {
                transfersWithUnpaidDisbs.Add(string.Format("Transfer amount for invoice {0} includes unpaid disbursements.", admissibleDisbsIssues.First()));
            }
            else if (admissibleDisbsIssues.Count > 1)
            {
                transfersWithUnpaidDisbs.Add(string.Format("The transfer amount for the following invoices include unpaid disbursements: {0}", string.Join(", ", admissibleDisbsIssues.OrderBy(id => id))));
            }

            if (transfersWithUnpaidDisbs.Count > 0)
            {
                // Answering No fails validation; answering Yes leaves the result to base
                // validation alone.
                if (DialogResult.No == _presenter.MessageBoxService.Show("The following issues requires your confirmation: " + "\r\n\r\n  -  " + string.Join("\r\n  -  ", transfersWithUnpaidDisbs.ToArray()) + "\r\n\r\nWould you still like to proceed?", "Transfer Validation", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2))
                {
                    return false;
                }

            }
            return success;
        }

        /// <summary>
        /// Posts the list from the last search with the account IDs read during that search, then
        /// reports success.
        /// </summary>
        public void postInterestButton_Click(object sender, EventArgs e)
        {
            _presenter.Post(matterInterestCalculated, officeBankAccountID, clientBankAccountId, bankChargesAccountID);

            _presenter.MessageBoxService.Show("The Interest Transaction(s) have been posted", "Interest Calculation", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2);
        }

        /// <summary>
        /// Only acts when the selected entity is a UITrustToOfficeTarget with a MatterID.
        /// </summary>
        private void openMatterBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            UITrustToOfficeTarget element = GetSelectedEntity() as UITrustToOfficeTarget;
            if (element != null)
            {
                if (element.MatterID != null)
                {
                    _presenter.OpenMatter(element.MatterID.Value);
                }
            }
        }

        /// <summary>
        /// Nulls are skipped in the sum: amounts of 100, null and 50 give 150, which is raised
        /// through TotalAmountChanged and returned.
        /// </summary>
        private decimal CalculateInvoiceTotal()
        {
            decimal ret = _selection.Sum(si => si.AmountToPay) ?? 0;
            this.TotalAmountChanged?.Invoke(this, new EventArgs<decimal>(ret));
            return ret;
        }

        /// <summary>
        /// Exposes the selection source so callers can read or bind to the rows chosen for posting.
        /// </summary>
        public BindingSource SelectionBindingSource => selectionBindingSource;


        /// <summary>
        /// Opens one modal calculation dialog for each selected post row, one after the other,
        /// using the matter's entry from the last search; rows without an entry are skipped.
        /// </summary>
        public void ViewInterestDetails(string nominalAccount, decimal deMinimis)
        {
            foreach (int gridLine in selectedGridView.GetSelectedRows())
            {
                var trustInterest = (UITrustInterestTarget)this.selectedGridView.GetRow(gridLine);
                var interestMatter = matterInterestCalculated.Where(mi => mi.MatterID == trustInterest.Matter.MatterID).FirstOrDefault();

                if (interestMatter != null)
                {
                    // The matter number is copied from the row onto the calculated entry before
                    // the dialog reads it.
                    interestMatter.MatterNumber = trustInterest.Matter.MatterNumber;
                    Form calculation = new Form()
                    {
                        Text = "Interest Calculation - " + trustInterest.Matter.DisplayName,
                        Icon = Icon.FromHandle(LANBEREX.SmartClient.Accounting.IconResources.ApplyInterest_16.GetHicon()),
                        StartPosition = FormStartPosition.CenterScreen,
                        Size = new Size(950, 850)
                    };
                    InterestCalculationView calculationView = new InterestCalculationView(interestMatter, nominalAccount, deMinimis)
                    {
                        Dock = DockStyle.Fill
                    };
                    calculation.Controls.Add(calculationView);
                    calculation.ShowDialog();
                }
            }
        }

        /// <summary>
        /// The same list is kept in _results so that deselected rows can be added back to it.
        /// </summary>
        public void OnUpdateSearchResult(ItemTrackingList<UITrustInterestTarget> results)
        {
            itemBindingSource.DataSource = _results = results;
            SetPageInfo(results);
        }

        /// <summary>
        /// Limits the type lookup to the undefined, invoice and matter disbursement target types,
        /// then binds the new selection.
        /// </summary>
        public void OnUpdateData(ItemTrackingList<UITrustInterestTarget> selection)
        {
            // The lookup is rebuilt on each call.
            targetTypeBindingSource.DataSource = EnumUtils.ToBindingList<AllocationTargetTypes, AllocationTargetTypeInfo>().Where(t => new[] { AllocationTargetTypes.Undefined, AllocationTargetTypes.Invoice, AllocationTargetTypes.MatterDisbursement }.Contains((AllocationTargetTypes)t.InternalValue)).ToList();
            selectionBindingSource.DataSource = _selection = selection;
            // recalculate invoice total
            _selection.ListChanged += (s, e) => { this.CalculateInvoiceTotal(); };
        }

        public event EventHandler<EventArgs<decimal>> TotalAmountChanged;

        /// <summary>
        /// Builds a transfer containing one item per selected row; the amount is the sum of the
        /// item amounts, with null amounts counted as 0.
        /// </summary>
        public TransferTarget GetTransferTarget()
        {
            TransferTarget target = new TransferTarget();
            foreach (UITrustInterestTarget item in _selection)
            {
                // Rows that carry a disbursement send the disbursement ID and a null MatterID, so
                // each item names either a matter or a disbursement.
                TransferItem transferTarget = new TransferItem()
                {
                    InvoiceID = item.InvoiceID,
                    MatterID = (item.Disbursement != null) ? null : item.MatterID,
                    DisbursementID = item.Disbursement?.DisbursementID,
                    AmountToPay = item.AmountToPay ?? 0
                };

                target.TransferItems.Add(transferTarget);
                target.Amount += transferTarget.AmountToPay;
            }
            return target;
        }

        /// <summary>
        /// Returns the live selection list itself, so changes by the caller show in the post grid.
        /// </summary>
        public object GetTransferList()
        {
            return this._selection;
        }

        private void xtraTabControl1_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            // The post button is shown only while the post tab is active.
            autoApplyButton.Visible = e.Page == selectedTabPage;
        }
        /// <summary>
        /// Opens the allocation import in office receipt mode in a modal window and appends each
        /// returned invoice to the selection.
        /// </summary>
        private void importTransferListButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The child work item is disposed when the import finishes, and the view it created is
            // disposed with it.
            using (Microsoft.Practices.CompositeUI.WorkItem workItem = this.WorkItem.WorkItems.AddNew<Microsoft.Practices.CompositeUI.WorkItem>())
            {
                AllocationImportView view = workItem.SmartParts.AddNew<AllocationImportView>();
                view.SetOfficeReceiptMode();
                workItem.Workspaces["ModalWindows"].Show(view, new LANBEREX.SmartClient.Infrastructure.Library.UI.RibbonWindowSmartPartInfo() { Title = "Import Allocations", Modal = true, MaximizeBox = false, MinimizeBox = false });

                // The targets are read only after Show returns.
                IList<FormattedAllocationTarget> result = view.GetAllocationTargets();
                // Null means the import view has warned of rows it could not take, and nothing is
                // imported.
                if (result == null)
                {
                    return;
                }

                // The selection source holds UITrustInterestTarget items, so each imported invoice
                // joins it as an invoice target carrying its amount to pay.
                IList<UITrustInterestTarget> source = selectionBindingSource.DataSource as IList<UITrustInterestTarget>;
                foreach (FormattedAllocationTarget targets in result)
                {
                    // Each imported target must be a FormattedInvoice, or the cast throws.
                    FormattedInvoice invoice = (FormattedInvoice)targets.Target;
                    invoice.AmountToPay = targets.EditAmount ?? 0;
                    source.Add(new UITrustInterestTarget { TargetType = AllocationTargetTypes.Invoice, Invoice = invoice, AmountToPay = invoice.AmountToPay });
                }
            }
        }

        /// <summary>
        /// Serialised view settings holding the saved layouts of the post grid and the calculated
        /// grid.
        /// </summary>
        [DataContract]
        private class TrustToOfficeViewConfig : BaseConfig
        {
            [DataMember]
            public byte[] SelectionViewLayout { get; set; }

            [DataMember]
            public byte[] SearchViewLayout { get; set; }
        }
    }
}
