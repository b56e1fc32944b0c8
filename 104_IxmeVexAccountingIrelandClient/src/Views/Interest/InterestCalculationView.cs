/*
 * Shows the interest worked out for one matter over a date range, the ledger postings that fed it,
 * and lets the user post that interest, preview it as a report and upload the report as a PDF to
 * the matter's documents. One constructor takes a result computed elsewhere and only displays it;
 * the other loads the matter, client and configuration and hands the services to the presenter so
 * the Calculate button can compute live. Both paths run the same steps: drop rows with no days,
 * append negative interest already posted as extra rows, flip debit signs, bind both grids and
 * total the rows into the balance text box. That text box is shared state: Post and the report
 * header both parse their amount back out of its text. The live constructor must create the
 * presenter in InitializeFields before AddServices fills in its services.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.Constants;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Util;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Util;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrintingLinks;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using IxmeVex.Accounting.Ireland.Interface.Services;
using IxmeVex.Jalravel.Interface.Services;
using LocalisedResources = IxmeVex.Accounting.Ireland.Client.Properties.Resources;

namespace IxmeVex.Accounting.Ireland.Client.Views.Interest
{
    /// <summary>
    /// Smart-part view for one matter's interest; the fields below hold the loaded matter data and
    /// the current interest rows shared by the click handlers.
    /// </summary>
    [SmartPart]
    public class InterestCalculationView : LANBEREX.SmartClient.Infrastructure.Library.Views.BaseView
    {
        #region Properties
        /// <summary>
        /// Current interest rows. Both load paths replace this list, Post hands it to the
        /// presenter, and RowUpdated edits its entries by row index.
        /// </summary>
        List<IxmeVex.Accounting.Ireland.Interface.InterestCalculated> _interestCalculated;
        private IIntegrationService _integrationService;
        /// <summary>
        /// Created in InitializeFields, or replaced through the Presenter setter.
        /// </summary>
        InterestCalculationViewPresenter _presenter;

        // The Matter Id of the Matter this view is showing for
        private long _matterId;

        //to store minimis amount
        private double _minimisAmount;

        // The attached matter entity
        private Matter _matter;
        /// <summary>
        /// Loaded only to reach the client's entity.
        /// </summary>
        private LANBEREX.Infrastructure.Domain.Client _client;
        /// <summary>
        /// Its PreferredName is printed in the report header.
        /// </summary>
        private Entity _clientEntity;

        /// <summary>
        /// Set just before a report is built so the header can say "Interest Applied" after
        /// posting, or "Interest to Apply" otherwise.
        /// </summary>
        private bool _posted = false;
        #endregion

        #region Constructors
        /// <summary>
        /// Display-only constructor for a result computed elsewhere. It sets no presenter, matter
        /// or client, so the controls that would calculate, post or print are disabled.
        /// </summary>
        public InterestCalculationView(MatterInterest interestCalculated, string nomninalAccount, decimal deMinimis)
        {
            InitializeComponent();

            InitializePreCalculatedInterest(interestCalculated, nomninalAccount, deMinimis);
        }

        /// <summary>
        /// Copies the range and matter number from the supplied result and shows the de minimis as
        /// currency in the current culture; for example, 5 shows as "€5.00" under an Irish euro
        /// culture.
        /// </summary>
        private void InitializePreCalculatedInterest(MatterInterest interestCalculated, string nomninalAccount, decimal deMinimis)
        {
            fromDateEdit.EditValue = interestCalculated.From;
            toDateEdit.EditValue = interestCalculated.To;
            matterTextBox.Text = interestCalculated.MatterNumber;

            // A chained assignment disables all seven controls at once, including the balance box,
            // so the shown total can't be edited here.
            matterTextBox.Enabled = toDateEdit.Enabled = fromDateEdit.Enabled = interestPrintButton.Enabled = interestPostButton.Enabled = interestCalculateButton.Enabled = interestBalanceTextBox.Enabled = false;

            minimisTextBox.Text = deMinimis.ToString("C2", System.Globalization.CultureInfo.CurrentCulture);
            nominalTextBox.Text = nomninalAccount;

            // Must run after the dates are set: it filters ledger rows by the to date and only
            // fills in dates still at DateTime.MinValue.
            LoadLedgerEntries(interestCalculated);
        }

        /// <summary>
        /// Same pipeline as the Calculate click, but fed from the supplied MatterInterest instead
        /// of the presenter.
        /// </summary>
        private void LoadLedgerEntries(MatterInterest interestCalculated)
        {
            // Load Ledger Postings for the Matter
            List<LedgerEntry> entriesAffertingCalculation = interestCalculated.LedgerEntries;
            _interestCalculated = interestCalculated.InterestCalculated;
            // Work items recording negative interest already posted in the range.
            List<WorkItemEntry> negativeWorkItemPosted = interestCalculated.NegativeWorkitemEntries;

            List<IxmeVex.Accounting.Ireland.Interface.InterestCalculated> negativeInterestPosted = new List<Interface.InterestCalculated>();
            foreach (WorkItemEntry item in negativeWorkItemPosted)
            {
                // Each work item becomes a display row with its total as the amount and its start
                // time as the date. Total must hold a value, because Nullable.Value throws when it
                // is empty.
                negativeInterestPosted.Add(new IxmeVex.Accounting.Ireland.Interface.InterestCalculated() {InterestAmount = item.Total.Value, CheckDate = item.StartTime, Description= "Negative Interest Posted" });
            }

            // Keeps only rows that span at least one day. This runs before the negative rows are
            // appended; those rows set no Days, so appending them afterwards keeps them out of
            // this filter.
            _interestCalculated = _interestCalculated.Where(i => i.Days > 0).ToList();

            _interestCalculated.AddRange(negativeInterestPosted);

            // Mutates the entries in place so that debits show as negative. A debit of 100 becomes
            // -100, and a credit of 100 stays 100.
            entriesAffertingCalculation.ForEach(x => { x.Amount = (x.IsDebit ? -1 : 1) * x.Amount; });
            // The ledger grid gets entries dated strictly before the to date (or now, if the date
            // is unset), keeping only the first entry per JournalEntryID, oldest first. Two
            // entries with journal 7 therefore show as one row.
            ledgerPostingGridControl.DataSource = entriesAffertingCalculation.Where(x => x.EntryDate < (toDateEdit.DateTime == DateTime.MinValue ? DateTime.Now : toDateEdit.DateTime)).GroupBy(x => x.JournalEntryID).Select(x => x.First()).OrderBy(x => x.EntryDate).ToList();

            // An unset from date takes the date of the first entry in list order. The list is not
            // sorted here, so this is not necessarily the earliest entry.
            if (entriesAffertingCalculation.Count > 0 && fromDateEdit.DateTime == DateTime.MinValue)
            {
                fromDateEdit.DateTime = entriesAffertingCalculation.FirstOrDefault().EntryDate;
            }

            // The ledger filter above already treated an unset to date as now; this makes the
            // editor show it.
            if (toDateEdit.DateTime == DateTime.MinValue)
            {
                toDateEdit.DateTime = DateTime.Now;
            }

            // Clears any old selection and empties the details grid, so an empty result leaves no
            // stale rows and keeps the previous balance text.
            interestCalculationsGridView.ClearSelection();
            // reset datasource to empty results
            interestDetailsGridControl.DataSource = new List<IxmeVex.Accounting.Ireland.Interface.InterestCalculated>();

            // if there were calculated interests to use
            if (_interestCalculated.Any())
            {
                // Rows are shown by date, then by days; the balance is the sum of every row,
                // negative postings included.
                _interestCalculated = _interestCalculated.ToList();

                // bind data to datasource
                interestDetailsGridControl.DataSource = _interestCalculated.OrderBy(i => i.CheckDate).ThenBy(i => i.Days);

                // bind total to interest balance
                interestBalanceTextBox.Text = _interestCalculated.Sum(l => l.InterestAmount).ToString("c2", System.Globalization.CultureInfo.CurrentCulture);

                // Clears again, because rebinding can select the first row.
                interestCalculationsGridView.ClearSelection();
            }
        }

        /// <summary>
        /// Live constructor: loads the matter data and configuration, then passes the services to
        /// the presenter so Calculate can use them.
        /// </summary>
        public InterestCalculationView(FormattedAccountingMatter matter, IIrishAccountingService irishAccountingService, IConfigurationService configurationService, IAccountingService accountingService, IEntityTranslatorService entityTranslatorService, IIntegrationService integrationService)
        {
            InitializeComponent();

            // InitializeFields must run first: AddServices writes through _presenter, which
            // InitializeFields creates.
            this.InitializeFields(matter, irishAccountingService, configurationService, accountingService, integrationService);

            this.AddServices(irishAccountingService, configurationService, accountingService, entityTranslatorService);

        }

        /// <summary>
        /// Fills in the matter, client, de minimis and nominal account display. The presenter is
        /// created before any service call, so it still exists if a later call fails.
        /// </summary>
        private void InitializeFields(FormattedAccountingMatter matter, IIrishAccountingService irishAccountingService, IConfigurationService configurationService, IAccountingService accountingService, IIntegrationService integrationService)
        {
            // Any failure is logged and swallowed, leaving the fields after the failing step
            // unset.
            try
            {
                // Initialise base fields
                this._matterId = matter.MatterID;
                this._presenter = new InterestCalculationViewPresenter();

                this._matter = irishAccountingService.GetMatterById(matter.MatterID);
                this._client = irishAccountingService.GetClientById(this._matter.ClientID);
                this._clientEntity = irishAccountingService.GetEntityById(this._client.EntityID);
                this._integrationService = integrationService;

                this.matterTextBox.Text = this._matter.MatterNumber;
                //Set up an empty datasource
                interestDetailsGridControl.DataSource = new List<Interface.InterestCalculated>();

                //Get minimis amount
                ConfigurationSetting deMinimis = configurationService.GetConfig(ConfigScopeType.System, "config://SelbeRa/Accounting/InterestMinimis", "Global");

                // A missing or non-numeric setting gives a de minimis of 0, so any non-negative
                // balance passes the Post check without a warning.
                double deMinimisAmount = 0;
                if (deMinimis != null && double.TryParse(deMinimis.ConfigData, out deMinimisAmount))
                {
                    _minimisAmount = deMinimisAmount;
                }
                else
                {
                    _minimisAmount = 0;
                }

                minimisTextBox.Text = _minimisAmount.ToString("C2", System.Globalization.CultureInfo.CurrentCulture);

                //Get all accounts
                Account[] accounts = accountingService.FindAccounts(new AccountSearchCriteria()
                {
                    JournalID = 1,
                    Categories = null,
                    AccountTypes = null
                });

                // Wraps each account so that its DisplayName can be shown.
                List<FormattedAccount> formattedAccounts = (from ac in accounts select new FormattedAccount(ac)).ToList();

                //Get interest nominal account
                ConfigurationSetting interestNominalAccount = configurationService.GetConfig(ConfigScopeType.System, "config://SelbeRa/Accounting/InterestNominalAccountId", "Global");

                // A missing setting gives -1, which leaves the nominal box empty. A non-integer
                // value makes int.Parse throw into the catch below.
                int nominalAccountId = interestNominalAccount != null ? int.Parse(interestNominalAccount.ConfigData) : -1;
                if (nominalAccountId != -1)
                {
                    // Shows the name of the account whose id matches the configured one.
                    nominalTextBox.Text = formattedAccounts.Where(a => a.AccountID == nominalAccountId).FirstOrDefault().DisplayName;
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Failed to Initialize Interest Calculation Fields" + ex.Message);
            }
        }


        /// <summary>
        /// Hands the services to the presenter that InitializeFields created.
        /// </summary>
        private void AddServices(IIrishAccountingService irishAccountingService, IConfigurationService configurationService, IAccountingService accountingService, IEntityTranslatorService entityTranslatorService)
        {
            // Get the service implementations
            this._presenter.irishAccountingService = irishAccountingService;
            this._presenter.configurationService = configurationService;
            this._presenter.accountingService = accountingService;

            this._presenter.entityTranslatorService = entityTranslatorService;
        }

        #endregion

        #region Dependencies
        /// <summary>
        /// Setter injection: assigning it replaces whichever presenter InitializeFields made and
        /// links the new one back to this view.
        /// </summary>
        [CreateNew]
        public new InterestCalculationViewPresenter Presenter
        {
            set
            {
                this._presenter = value;
                this._presenter.View = this;
            }
        }

        #endregion

        #region View Methods

        /// <summary>
        /// Asks the presenter for interest rows and their ledger entries (through the out
        /// parameter) for the chosen range, then runs the same filtering, sign flip and binding as
        /// LoadLedgerEntries.
        /// </summary>
        private void InterestCalculateButton_Click(object sender, EventArgs e)
        {
            // Only a placeholder; the out argument overwrites it.
            List<LedgerEntry> entriesAffertingCalculation = new List<LedgerEntry>();
            _interestCalculated = this._presenter.CalculateInterest(this._matterId, out entriesAffertingCalculation, fromDateEdit.DateTime, toDateEdit.DateTime);
            // Negative interest postings are fetched separately, with the matter id narrowed to
            // int.
            List<WorkItemEntry> negativeWorkItemPosted = this._presenter.NegativeInterestPosted((int)_matterId, fromDateEdit.DateTime, toDateEdit.DateTime);

            List<IxmeVex.Accounting.Ireland.Interface.InterestCalculated> negativeInterestPosted = new List<Interface.InterestCalculated>();
            foreach (WorkItemEntry item in negativeWorkItemPosted)
            {
                negativeInterestPosted.Add(new IxmeVex.Accounting.Ireland.Interface.InterestCalculated() { InterestAmount = item.Total.Value, CheckDate = item.StartTime, Description = "Negative Interest Posted" });
            }

            // Filters before appending, so the appended negative rows survive, as in
            // LoadLedgerEntries.
            _interestCalculated = _interestCalculated.Where(i => i.Days > 0).ToList();

            _interestCalculated.AddRange(negativeInterestPosted);

            // The sign flip mutates the entries returned by this call.
            entriesAffertingCalculation.ForEach(x => { x.Amount = (x.IsDebit ? -1 : 1) * x.Amount; });

            ledgerPostingGridControl.DataSource = entriesAffertingCalculation.Where(x => x.EntryDate < (toDateEdit.DateTime == DateTime.MinValue ? DateTime.Now : toDateEdit.DateTime)).GroupBy(x => x.JournalEntryID).Select(x => x.First()).OrderBy(x => x.EntryDate).ToList();

            if (entriesAffertingCalculation.Count > 0 && fromDateEdit.DateTime == DateTime.MinValue)
            {
                fromDateEdit.DateTime = entriesAffertingCalculation.FirstOrDefault().EntryDate;
            }

            if (toDateEdit.DateTime == DateTime.MinValue)
            {
                toDateEdit.DateTime = DateTime.Now;
            }

            // Resets the details grid so an empty result clears the old rows.
            interestCalculationsGridView.ClearSelection();
            // reset datasource to empty results
            interestDetailsGridControl.DataSource = new List<IxmeVex.Accounting.Ireland.Interface.InterestCalculated>();

            // if there were calculated interests to use
            if (_interestCalculated.Any())
            {
                _interestCalculated = _interestCalculated.ToList();

                // bind data to datasource
                interestDetailsGridControl.DataSource = _interestCalculated.OrderBy(i => i.CheckDate).ThenBy(i => i.Days);

                // bind total to interest balance
                interestBalanceTextBox.Text = _interestCalculated.Sum(l => l.InterestAmount).ToString("c2", System.Globalization.CultureInfo.CurrentCulture);

                interestCalculationsGridView.ClearSelection();
            }
        }

        /// <summary>
        /// After the user confirms, posts the current rows, then offers a preview of the posted
        /// report. Nothing happens if no rows have been calculated.
        /// </summary>
        private void PostButton_Click(object sender, EventArgs e)
        {
            long nominalAccountId = this._matterId;
            if (_interestCalculated != null && _interestCalculated.Any())
            {
                if (MessageBox.Show("Do you wish to apply this to the Matter?", "Post Calculated Interest", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // The amount posted is whatever the balance box holds. That box is editable in
                    // the live view, so it can differ from the sum of the rows.
                    decimal interestBalance;
                    //Check for deMinimis
                    if (decimal.TryParse(interestBalanceTextBox.Text, System.Globalization.NumberStyles.Currency, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out interestBalance))
                    {
                        // For example, with a de minimis of 5.00 and a balance of 3.20 the user is
                        // warned. Answering No leaves without posting or previewing.
                        if (interestBalance < (decimal)_minimisAmount)
                        {
                            //ask if want to continue
                            if (MessageBox.Show("The interest to pay is under de minimis. Do you want to continue?", "Are you sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                            {
                                return;
                            }
                        }

                        // Any exception from ApplyInterest is not caught here, so the success
                        // message is skipped.
                        this._presenter.ApplyInterest(this._interestCalculated, interestBalance, nominalAccountId, fromDateEdit.DateTime, toDateEdit.DateTime);

                        MessageBox.Show("Post Interest Successful!", "Post Calculated Interest", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }

                    // Runs even when the balance text could not be parsed and nothing was posted.
                    PreviewPrintableComponent(interestDetailsGridControl, interestDetailsGridControl.LookAndFeel, true);
                }
            }
        }

        /// <summary>
        /// Previews the unposted report, so the header reads "Interest to Apply".
        /// </summary>
        private void InterestPrintButton_Click(object sender, EventArgs e)
        {
            PreviewPrintableComponent(interestDetailsGridControl, interestDetailsGridControl.LookAndFeel, false);
        }

        /// <summary>
        /// Builds a print link over the details grid and shows the preview dialog, then offers to
        /// store the report with the matter. _posted is set first because the header handler reads
        /// it while the report is being built.
        /// </summary>
        private void PreviewPrintableComponent(IPrintable component, UserLookAndFeel lookAndFeel, bool posted)
        {
            _posted = posted;
            PrintableComponentLink link = new PrintableComponentLink();
            link.PrintingSystemBase = new PrintingSystemBase();
            link.Component = component;
            link.Landscape = false;
            // Margins are in hundredths of an inch, so 25 gives a quarter inch on each side.
            link.Margins = new System.Drawing.Printing.Margins(25, 25, 25, 25);

            // Each preview uses a new link, so the handler is attached once per link.
            link.CreateReportHeaderArea += new CreateAreaEventHandler(link_CreateReportHeaderArea);

            link.ShowRibbonPreviewDialog(lookAndFeel);

            // Asked after the preview dialog has closed.
            if (MessageBox.Show("Do you want to add the report to the matter Documents?", "Interest Calculated Report", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                AddInterestReportToMatterDocuments(link);
            }
        }

        /// <summary>
        /// Exports the report to a uniquely named temporary PDF, finds the matter's case through
        /// the integration service, finds or creates its "Interest Reports" root folder and imports
        /// the file there, named after the date range. Failures are only logged, and the temporary
        /// file is removed at the end either way.
        /// </summary>
        private void AddInterestReportToMatterDocuments(PrintableComponentLink link)
        {
            // Declared outside the try so the finally block can reach it.
            string tempPath = string.Empty;
            try
            {
                tempPath = FileSystemLayer.GetTempPath() + Guid.NewGuid() + ".pdf";
                link.ExportToPdf(tempPath);
                //Find the Jalravel Matter Id 
                int? jalravelMatterId = _integrationService.GetJalravelID("Matter", this._matterId);

                // A matter with no mapped id, or with no case found for that id, throws straight
                // into the catch below, which only logs.
                if (!jalravelMatterId.HasValue)
                {
                    throw new Exception("Matter is not set up in the Jalravel database");
                }

                // Find the Jalravel Matter Object
                ICaseInfoDescriptor jalravelMatter = DDCaseMgmtSession.Session.GetCaseDescriptorById(jalravelMatterId.Value);

                // Check if the Jalravel Matter Object exists
                if (jalravelMatter == null)
                {
                    throw new Exception("Matter is not set up in the Jalravel database");
                }

                //Check if folder "Interest Reports" exists
                List<IFolderInfo> folders = DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(jalravelMatterId.Value);

                IFolderInfo interestReportFolder;
                // Folders are matched by exact name, and the first match is used.
                if (folders.Any(f => f.Name == "Interest Reports"))
                {
                    interestReportFolder = folders.FirstOrDefault(f => f.Name == "Interest Reports");
                }
                else
                {
                    // Create 'Interest Reports' folder in jalravel
                    interestReportFolder = DocumentFolderMgmtSessionSingleton.Instance.CreateRootFolder(jalravelMatterId.Value, "Interest Reports", false);
                }

                // Create progress window
                ProgressWindow w = new ProgressWindow();

                // Upload document into jalravel under interest report folder
                if (DocumentController.Import(jalravelMatter.ID, jalravelMatter.ID, interestReportFolder.ID, "Interest Report Matter from " + fromDateEdit.DateTime.ToString("dd MM yyyy") + " to " + toDateEdit.DateTime.ToString("dd MM yyyy") + ".pdf", tempPath, w) != null)
                {
                    // The message appears only when the import returns a document; a null return
                    // is silent.
                    MessageBox.Show("Interest report added to the matter Documents.", "Interest Calculated Report", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Interest Calculation - Add Report to Matter Documents" + e.Message);
            }
            finally
            {
                // Delete temporary file used to attach the interest report
                if (FileSystemLayer.FileExists(tempPath))
                {
                    // Runs whether the import succeeded or failed, so the temporary PDF never
                    // outlives this call.
                    CMSLogger.Logger.Debug("Deleting Interest Temp File " + tempPath);
                    FileSystemLayer.DeleteIfExists(tempPath);
                }
            }
        }

        /// <summary>
        /// Draws the report header: a centred title, 50 units high across the page width, then a
        /// left-aligned block of matter, client and interest details below it. It reads _matter and
        /// _clientEntity, which only the live constructor sets.
        /// </summary>
        void link_CreateReportHeaderArea(object sender, CreateAreaEventArgs e)
        {
            // DateTime.ToString() uses the current culture's default format, which includes the
            // time.
            string headerText = String.Format("Interest Calculation from {0} to {1}", fromDateEdit.DateTime.ToString(), toDateEdit.DateTime.ToString());

            e.Graph.StringFormat = new BrickStringFormat(StringAlignment.Center);
            e.Graph.Font = new Font("Tahoma", 14);

            RectangleF rec = new RectangleF(0, 0, e.Graph.ClientPageSize.Width, 50);

            e.Graph.DrawString(headerText, Color.Black, rec, BorderSide.None);

            //Add product details and matter details
            string reportDetails = " Matter No. " + _matter.MatterNumber;
            reportDetails += "\n ";
            reportDetails += "Matter title: " + _matter.Details;
            reportDetails += "\n ";
            reportDetails += "Client Name: " + _clientEntity.PreferredName;
            reportDetails += "\n ";

            decimal interestBalance;
            //Check for deMinimis
            if (decimal.TryParse(interestBalanceTextBox.Text, System.Globalization.NumberStyles.Currency, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out interestBalance))
            {
                string prefix = _posted ? "Interest Applied: " : "Interest to Apply: ";

                // The "C" format uses the culture's default number of currency decimals.
                reportDetails += prefix + interestBalance.ToString("C", System.Globalization.CultureInfo.CurrentCulture);
            }

            e.Graph.StringFormat = new BrickStringFormat(StringAlignment.Near);

            RectangleF rec2 = new RectangleF(0, 50, e.Graph.ClientPageSize.Width, 150);

            e.Graph.DrawString(reportDetails, Color.Black, rec2, BorderSide.None);
        }

        /// <summary>
        /// A to date later than now disables Post; a date of tomorrow, for example, disables it. A
        /// null or non-date value makes the lifted comparison false, so Post is enabled.
        /// </summary>
        private void toDateEdit_Properties_EditValueChanged(object sender, EventArgs e)
        {
            if (((sender as DevExpress.XtraEditors.DateEdit).EditValue as DateTime?) > DateTime.Now)
            {
                interestPostButton.Enabled = false;
            }
            else
            {
                interestPostButton.Enabled = true;
            }
        }

        /// <summary>
        /// Copies an edited row's amount into the row at the same index in _interestCalculated,
        /// then totals every row again into the balance box.
        /// </summary>
        private void interestCalculationsGridView_RowUpdated(object sender, RowObjectEventArgs e)
        {
            _interestCalculated[e.RowHandle].InterestAmount = (e.Row as IxmeVex.Accounting.Ireland.Interface.InterestCalculated).InterestAmount;

            interestBalanceTextBox.Text = _interestCalculated.Sum(l => l.InterestAmount).ToString("c2", System.Globalization.CultureInfo.CurrentCulture);
        }

        #endregion

        #region Designer

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.BindingSource interestCalculatedBindingSource;
        private DevExpress.XtraGrid.GridControl interestDetailsGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView interestCalculationsGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colDate;
        /// <summary>
        /// The details grid's design-time source; each load replaces it with a list of interest
        /// rows.
        /// </summary>
        private System.Windows.Forms.BindingSource interestCalculatedBindingSource1;
        private DevExpress.XtraGrid.Columns.GridColumn colDays;
        private DevExpress.XtraGrid.Columns.GridColumn colTotalBalance;
        private DevExpress.XtraGrid.Columns.GridColumn colRate;
        private DevExpress.XtraGrid.Columns.GridColumn colDailyRate;
        private DevExpress.XtraGrid.Columns.GridColumn colInterestAmount;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.TextBox interestBalanceTextBox;
        private System.Windows.Forms.TextBox nominalTextBox;
        private System.Windows.Forms.Label interestBalanceLabel;
        private System.Windows.Forms.Label nominalLabel;
        private System.Windows.Forms.Label resultsLlabel;
        /// <summary>
        /// Typed to LedgerEntry so the ledger grid columns can bind to EntryDate and Amount.
        /// </summary>
        private System.Windows.Forms.BindingSource ledgerEntryBindingSource;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label affertingCalculationLabel;
        private DevExpress.XtraGrid.GridControl ledgerPostingGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView ledgerPostingView;
        private DevExpress.XtraGrid.Columns.GridColumn entryDateColumn;
        private DevExpress.XtraGrid.Columns.GridColumn amountColumn;
        private System.Windows.Forms.TextBox matterTextBox;
        private DevExpress.XtraEditors.DateEdit fromDateEdit;
        private DevExpress.XtraEditors.DateEdit toDateEdit;
        private System.Windows.Forms.Label toLabel;
        private System.Windows.Forms.Label fromLabel;
        private System.Windows.Forms.Label matterLabel;
        private DevExpress.XtraEditors.SimpleButton interestPostButton;
        private DevExpress.XtraEditors.SimpleButton interestPrintButton;
        private DevExpress.XtraEditors.SimpleButton interestCalculateButton;
        private System.Windows.Forms.Label intTableLabel;
        /// <summary>
        /// Hidden and disabled in the layout below, together with its label.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit departmentComboBoxEdit;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TextBox minimisTextBox;
        private System.Windows.Forms.Label minimisLabel;
        private DevExpress.XtraGrid.Columns.GridColumn colType;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. It must run first in both constructors, because later code writes to
        /// these controls. The details grid columns bind to the interest row fields, and the amount
        /// column has its own Sum footer, which totals the rows independently of the balance box.
        /// Changes to the to date trigger the Post enable check.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InterestCalculationView));
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.departmentComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.intTableLabel = new System.Windows.Forms.Label();
            this.interestCalculateButton = new DevExpress.XtraEditors.SimpleButton();
            this.interestPrintButton = new DevExpress.XtraEditors.SimpleButton();
            this.interestPostButton = new DevExpress.XtraEditors.SimpleButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.minimisTextBox = new System.Windows.Forms.TextBox();
            this.minimisLabel = new System.Windows.Forms.Label();
            this.resultsLlabel = new System.Windows.Forms.Label();
            this.interestBalanceTextBox = new System.Windows.Forms.TextBox();
            this.nominalTextBox = new System.Windows.Forms.TextBox();
            this.interestBalanceLabel = new System.Windows.Forms.Label();
            this.nominalLabel = new System.Windows.Forms.Label();
            this.interestDetailsGridControl = new DevExpress.XtraGrid.GridControl();
            this.interestCalculatedBindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.interestCalculationsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDays = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTotalBalance = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDailyRate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInterestAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panel4 = new System.Windows.Forms.Panel();
            this.affertingCalculationLabel = new System.Windows.Forms.Label();
            this.ledgerPostingGridControl = new DevExpress.XtraGrid.GridControl();
            this.ledgerEntryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ledgerPostingView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.entryDateColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.amountColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.matterTextBox = new System.Windows.Forms.TextBox();
            this.fromDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.toDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.toLabel = new System.Windows.Forms.Label();
            this.fromLabel = new System.Windows.Forms.Label();
            this.matterLabel = new System.Windows.Forms.Label();
            this.interestCalculatedBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.departmentComboBoxEdit.Properties)).BeginInit();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.interestDetailsGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.interestCalculatedBindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.interestCalculationsGridView)).BeginInit();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ledgerPostingGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledgerEntryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledgerPostingView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fromDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fromDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.interestCalculatedBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Controls.Add(this.matterTextBox);
            this.panel1.Controls.Add(this.fromDateEdit);
            this.panel1.Controls.Add(this.toDateEdit);
            this.panel1.Controls.Add(this.toLabel);
            this.panel1.Controls.Add(this.fromLabel);
            this.panel1.Controls.Add(this.matterLabel);
            this.panel1.Location = new System.Drawing.Point(0, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(928, 760);
            this.panel1.TabIndex = 17;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.departmentComboBoxEdit);
            this.panel2.Controls.Add(this.intTableLabel);
            this.panel2.Controls.Add(this.interestCalculateButton);
            this.panel2.Controls.Add(this.interestPrintButton);
            this.panel2.Controls.Add(this.interestPostButton);
            this.panel2.Location = new System.Drawing.Point(779, 79);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(146, 286);
            this.panel2.TabIndex = 25;
            // 
            // departmentComboBoxEdit
            // 
            this.departmentComboBoxEdit.Enabled = false;
            this.departmentComboBoxEdit.Location = new System.Drawing.Point(19, 43);
            this.departmentComboBoxEdit.Name = "departmentComboBoxEdit";
            this.departmentComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.departmentComboBoxEdit.Size = new System.Drawing.Size(106, 22);
            this.departmentComboBoxEdit.TabIndex = 32;
            this.departmentComboBoxEdit.Visible = false;
            // 
            // intTableLabel
            // 
            this.intTableLabel.AutoSize = true;
            this.intTableLabel.Location = new System.Drawing.Point(21, 11);
            this.intTableLabel.Name = "intTableLabel";
            this.intTableLabel.Size = new System.Drawing.Size(66, 17);
            this.intTableLabel.TabIndex = 31;
            this.intTableLabel.Text = "Int Table:";
            this.intTableLabel.Visible = false;
            // 
            // interestCalculateButton
            // 
            this.interestCalculateButton.ImageOptions.Image = LocalisedResources.calculatenow_16x162;
            this.interestCalculateButton.Location = new System.Drawing.Point(19, 175);
            this.interestCalculateButton.Margin = new System.Windows.Forms.Padding(4);
            this.interestCalculateButton.Name = "interestCalculateButton";
            this.interestCalculateButton.Size = new System.Drawing.Size(106, 29);
            this.interestCalculateButton.TabIndex = 28;
            this.interestCalculateButton.Text = "Calculate";
            this.interestCalculateButton.Click += new System.EventHandler(this.InterestCalculateButton_Click);
            // 
            // interestPrintButton
            // 
            this.interestPrintButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("interestPrintButton.ImageOptions.Image")));
            this.interestPrintButton.Location = new System.Drawing.Point(19, 212);
            this.interestPrintButton.Margin = new System.Windows.Forms.Padding(4);
            this.interestPrintButton.Name = "interestPrintButton";
            this.interestPrintButton.Size = new System.Drawing.Size(106, 29);
            this.interestPrintButton.TabIndex = 26;
            this.interestPrintButton.Text = "Print";
            this.interestPrintButton.Click += new System.EventHandler(this.InterestPrintButton_Click);
            // 
            // interestPostButton
            // 
            this.interestPostButton.ImageOptions.Image = LocalisedResources.finishmerge_16x16;
            this.interestPostButton.Location = new System.Drawing.Point(19, 249);
            this.interestPostButton.Margin = new System.Windows.Forms.Padding(4);
            this.interestPostButton.Name = "interestPostButton";
            this.interestPostButton.Size = new System.Drawing.Size(106, 29);
            this.interestPostButton.TabIndex = 25;
            this.interestPostButton.Text = "Post";
            this.interestPostButton.Click += new System.EventHandler(this.PostButton_Click);
            // 
            // panel3
            // 
            this.panel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel3.Controls.Add(this.minimisTextBox);
            this.panel3.Controls.Add(this.minimisLabel);
            this.panel3.Controls.Add(this.resultsLlabel);
            this.panel3.Controls.Add(this.interestBalanceTextBox);
            this.panel3.Controls.Add(this.nominalTextBox);
            this.panel3.Controls.Add(this.interestBalanceLabel);
            this.panel3.Controls.Add(this.nominalLabel);
            this.panel3.Controls.Add(this.interestDetailsGridControl);
            this.panel3.Location = new System.Drawing.Point(0, 371);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(925, 389);
            this.panel3.TabIndex = 26;
            // 
            // minimisTextBox
            // 
            this.minimisTextBox.Enabled = false;
            this.minimisTextBox.Location = new System.Drawing.Point(121, 333);
            this.minimisTextBox.Name = "minimisTextBox";
            this.minimisTextBox.Size = new System.Drawing.Size(100, 23);
            this.minimisTextBox.TabIndex = 14;
            // 
            // minimisLabel
            // 
            this.minimisLabel.AutoSize = true;
            this.minimisLabel.Location = new System.Drawing.Point(26, 333);
            this.minimisLabel.Name = "minimisLabel";
            this.minimisLabel.Size = new System.Drawing.Size(78, 17);
            this.minimisLabel.TabIndex = 13;
            this.minimisLabel.Text = "De minimis:";
            // 
            // resultsLlabel
            // 
            this.resultsLlabel.AutoSize = true;
            this.resultsLlabel.Location = new System.Drawing.Point(17, 9);
            this.resultsLlabel.Name = "resultsLlabel";
            this.resultsLlabel.Size = new System.Drawing.Size(192, 17);
            this.resultsLlabel.TabIndex = 12;
            this.resultsLlabel.Text = "Results of Interest Calculation:";
            // 
            // interestBalanceTextBox
            // 
            this.interestBalanceTextBox.Location = new System.Drawing.Point(644, 333);
            this.interestBalanceTextBox.Name = "interestBalanceTextBox";
            this.interestBalanceTextBox.Size = new System.Drawing.Size(100, 23);
            this.interestBalanceTextBox.TabIndex = 11;
            // 
            // nominalTextBox
            // 
            this.nominalTextBox.Enabled = false;
            this.nominalTextBox.Location = new System.Drawing.Point(321, 333);
            this.nominalTextBox.Name = "nominalTextBox";
            this.nominalTextBox.Size = new System.Drawing.Size(191, 23);
            this.nominalTextBox.TabIndex = 10;
            // 
            // interestBalanceLabel
            // 
            this.interestBalanceLabel.AutoSize = true;
            this.interestBalanceLabel.Location = new System.Drawing.Point(528, 336);
            this.interestBalanceLabel.Name = "interestBalanceLabel";
            this.interestBalanceLabel.Size = new System.Drawing.Size(110, 17);
            this.interestBalanceLabel.TabIndex = 9;
            this.interestBalanceLabel.Text = "Interest Balance:";
            // 
            // nominalLabel
            // 
            this.nominalLabel.AutoSize = true;
            this.nominalLabel.Location = new System.Drawing.Point(253, 336);
            this.nominalLabel.Name = "nominalLabel";
            this.nominalLabel.Size = new System.Drawing.Size(61, 17);
            this.nominalLabel.TabIndex = 8;
            this.nominalLabel.Text = "Nominal:";
            // 
            // interestDetailsGridControl
            // 
            this.interestDetailsGridControl.DataSource = this.interestCalculatedBindingSource1;
            this.interestDetailsGridControl.Location = new System.Drawing.Point(20, 43);
            this.interestDetailsGridControl.MainView = this.interestCalculationsGridView;
            this.interestDetailsGridControl.Name = "interestDetailsGridControl";
            this.interestDetailsGridControl.Size = new System.Drawing.Size(884, 266);
            this.interestDetailsGridControl.TabIndex = 7;
            this.interestDetailsGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.interestCalculationsGridView});
            // 
            // interestCalculationsGridView
            // 
            this.interestCalculationsGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colDate,
            this.colType,
            this.colDays,
            this.colTotalBalance,
            this.colRate,
            this.colDailyRate,
            this.colInterestAmount});
            this.interestCalculationsGridView.GridControl = this.interestDetailsGridControl;
            this.interestCalculationsGridView.Name = "interestCalculationsGridView";
            this.interestCalculationsGridView.OptionsBehavior.Editable = false;
            this.interestCalculationsGridView.OptionsMenu.ShowFooterItem = true;
            this.interestCalculationsGridView.OptionsView.ShowFooter = true;
            this.interestCalculationsGridView.OptionsView.ShowGroupPanel = false;
            this.interestCalculationsGridView.RowUpdated += new DevExpress.XtraGrid.Views.Base.RowObjectEventHandler(this.interestCalculationsGridView_RowUpdated);
            // 
            // colDate
            // 
            this.colDate.Caption = "Date";
            this.colDate.DisplayFormat.FormatString = "{0:dd/MM/yyyy}";
            this.colDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colDate.FieldName = "CheckDate";
            this.colDate.MinWidth = 25;
            this.colDate.Name = "colDate";
            this.colDate.OptionsColumn.AllowEdit = false;
            this.colDate.Visible = true;
            this.colDate.VisibleIndex = 0;
            this.colDate.Width = 158;
            // 
            // colType
            // 
            this.colType.Caption = "Type";
            this.colType.FieldName = "Description";
            this.colType.MinWidth = 25;
            this.colType.Name = "colType";
            this.colType.Visible = true;
            this.colType.VisibleIndex = 1;
            this.colType.Width = 157;
            // 
            // colDays
            // 
            this.colDays.Caption = "Days";
            this.colDays.FieldName = "Days";
            this.colDays.MinWidth = 25;
            this.colDays.Name = "colDays";
            this.colDays.OptionsColumn.AllowEdit = false;
            this.colDays.Visible = true;
            this.colDays.VisibleIndex = 2;
            this.colDays.Width = 60;
            // 
            // colTotalBalance
            // 
            this.colTotalBalance.Caption = "Running Balance";
            this.colTotalBalance.DisplayFormat.FormatString = "c2";
            this.colTotalBalance.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colTotalBalance.FieldName = "TotalBalance";
            this.colTotalBalance.MinWidth = 25;
            this.colTotalBalance.Name = "colTotalBalance";
            this.colTotalBalance.OptionsColumn.AllowEdit = false;
            this.colTotalBalance.Visible = true;
            this.colTotalBalance.VisibleIndex = 3;
            this.colTotalBalance.Width = 131;
            // 
            // colRate
            // 
            this.colRate.Caption = "Rate";
            this.colRate.DisplayFormat.FormatString = "{0:0.00}%";
            this.colRate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colRate.FieldName = "Rate";
            this.colRate.MinWidth = 25;
            this.colRate.Name = "colRate";
            this.colRate.OptionsColumn.AllowEdit = false;
            this.colRate.Visible = true;
            this.colRate.VisibleIndex = 4;
            this.colRate.Width = 58;
            // 
            // colDailyRate
            // 
            this.colDailyRate.Caption = "Daily Rate Value";
            this.colDailyRate.DisplayFormat.FormatString = "n7";
            this.colDailyRate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colDailyRate.FieldName = "DailyRate";
            this.colDailyRate.MinWidth = 25;
            this.colDailyRate.Name = "colDailyRate";
            this.colDailyRate.OptionsColumn.AllowEdit = false;
            this.colDailyRate.Visible = true;
            this.colDailyRate.VisibleIndex = 5;
            this.colDailyRate.Width = 132;
            // 
            // colInterestAmount
            // 
            this.colInterestAmount.DisplayFormat.FormatString = "C2";
            this.colInterestAmount.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colInterestAmount.FieldName = "InterestAmount";
            this.colInterestAmount.MinWidth = 25;
            this.colInterestAmount.Name = "colInterestAmount";
            this.colInterestAmount.OptionsColumn.AllowEdit = false;
            this.colInterestAmount.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "InterestAmount", "{0:c2}")});
            this.colInterestAmount.Visible = true;
            this.colInterestAmount.VisibleIndex = 6;
            this.colInterestAmount.Width = 168;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.affertingCalculationLabel);
            this.panel4.Controls.Add(this.ledgerPostingGridControl);
            this.panel4.Location = new System.Drawing.Point(3, 81);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(763, 286);
            this.panel4.TabIndex = 6;
            // 
            // affertingCalculationLabel
            // 
            this.affertingCalculationLabel.AutoSize = true;
            this.affertingCalculationLabel.Location = new System.Drawing.Point(15, 14);
            this.affertingCalculationLabel.Name = "affertingCalculationLabel";
            this.affertingCalculationLabel.Size = new System.Drawing.Size(230, 17);
            this.affertingCalculationLabel.TabIndex = 13;
            this.affertingCalculationLabel.Text = "Ledger Posting Affecting Calculation:";
            // 
            // ledgerPostingGridControl
            // 
            this.ledgerPostingGridControl.DataSource = this.ledgerEntryBindingSource;
            this.ledgerPostingGridControl.Location = new System.Drawing.Point(18, 34);
            this.ledgerPostingGridControl.MainView = this.ledgerPostingView;
            this.ledgerPostingGridControl.Name = "ledgerPostingGridControl";
            this.ledgerPostingGridControl.Size = new System.Drawing.Size(715, 249);
            this.ledgerPostingGridControl.TabIndex = 0;
            this.ledgerPostingGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.ledgerPostingView});
            // 
            // ledgerEntryBindingSource
            // 
            this.ledgerEntryBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.LedgerEntry);
            // 
            // ledgerPostingView
            // 
            this.ledgerPostingView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.entryDateColumn,
            this.amountColumn});
            this.ledgerPostingView.GridControl = this.ledgerPostingGridControl;
            this.ledgerPostingView.Name = "ledgerPostingView";
            this.ledgerPostingView.OptionsBehavior.Editable = false;
            this.ledgerPostingView.OptionsDetail.EnableMasterViewMode = false;
            this.ledgerPostingView.OptionsMenu.EnableFooterMenu = false;
            this.ledgerPostingView.OptionsPrint.PrintFooter = false;
            this.ledgerPostingView.OptionsPrint.PrintGroupFooter = false;
            this.ledgerPostingView.OptionsView.ShowGroupPanel = false;
            // 
            // entryDateColumn
            // 
            this.entryDateColumn.Caption = "Entry Date";
            this.entryDateColumn.DisplayFormat.FormatString = "{0:dd/MM/yyyy HH:mm:ss}";
            this.entryDateColumn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.entryDateColumn.FieldName = "EntryDate";
            this.entryDateColumn.MinWidth = 25;
            this.entryDateColumn.Name = "entryDateColumn";
            this.entryDateColumn.Visible = true;
            this.entryDateColumn.VisibleIndex = 0;
            this.entryDateColumn.Width = 94;
            // 
            // amountColumn
            // 
            this.amountColumn.Caption = "Ledger Postings";
            this.amountColumn.DisplayFormat.FormatString = "c2";
            this.amountColumn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.amountColumn.FieldName = "Amount";
            this.amountColumn.MinWidth = 25;
            this.amountColumn.Name = "amountColumn";
            this.amountColumn.Visible = true;
            this.amountColumn.VisibleIndex = 1;
            this.amountColumn.Width = 94;
            // 
            // matterTextBox
            // 
            this.matterTextBox.Location = new System.Drawing.Point(35, 41);
            this.matterTextBox.Name = "matterTextBox";
            this.matterTextBox.Size = new System.Drawing.Size(100, 23);
            this.matterTextBox.TabIndex = 5;
            // 
            // fromDateEdit
            // 
            this.fromDateEdit.EditValue = null;
            this.fromDateEdit.Location = new System.Drawing.Point(362, 42);
            this.fromDateEdit.Name = "fromDateEdit";
            this.fromDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.fromDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.fromDateEdit.Size = new System.Drawing.Size(103, 22);
            this.fromDateEdit.TabIndex = 4;
            // 
            // toDateEdit
            // 
            this.toDateEdit.EditValue = null;
            this.toDateEdit.Location = new System.Drawing.Point(486, 42);
            this.toDateEdit.Name = "toDateEdit";
            this.toDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.toDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.toDateEdit.Properties.EditValueChanged += new System.EventHandler(this.toDateEdit_Properties_EditValueChanged);
            this.toDateEdit.Size = new System.Drawing.Size(103, 22);
            this.toDateEdit.TabIndex = 3;
            // 
            // toLabel
            // 
            this.toLabel.AutoSize = true;
            this.toLabel.Location = new System.Drawing.Point(483, 11);
            this.toLabel.Name = "toLabel";
            this.toLabel.Size = new System.Drawing.Size(29, 17);
            this.toLabel.TabIndex = 2;
            this.toLabel.Text = "To:";
            // 
            // fromLabel
            // 
            this.fromLabel.AutoSize = true;
            this.fromLabel.Location = new System.Drawing.Point(359, 11);
            this.fromLabel.Name = "fromLabel";
            this.fromLabel.Size = new System.Drawing.Size(45, 17);
            this.fromLabel.TabIndex = 1;
            this.fromLabel.Text = "From:";
            // 
            // matterLabel
            // 
            this.matterLabel.AutoSize = true;
            this.matterLabel.Location = new System.Drawing.Point(32, 10);
            this.matterLabel.Name = "matterLabel";
            this.matterLabel.Size = new System.Drawing.Size(52, 17);
            this.matterLabel.TabIndex = 0;
            this.matterLabel.Text = "Matter:";
            // 
            // InterestCalculationView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "InterestCalculationView";
            this.Size = new System.Drawing.Size(931, 770);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.departmentComboBoxEdit.Properties)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.interestDetailsGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.interestCalculatedBindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.interestCalculationsGridView)).EndInit();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ledgerPostingGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledgerEntryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledgerPostingView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fromDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fromDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.interestCalculatedBindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
