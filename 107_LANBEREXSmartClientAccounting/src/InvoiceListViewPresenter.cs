/*
 * Presents a pageable list of invoices, optionally narrowed to a matter or client context, and
 * turns the list view's commands into accounting service calls, action catalog executions and
 * child views. Event subscriptions record the matter or client context and call Reload when a
 * committed or updated invoice concerns the list. OnViewReady caches the current employee and the
 * invoicing permissions that FindBySearchCriteria uses to narrow its queries. Searches run their
 * service calls on a pool thread and then push lookups and results to the view, keeping the
 * criteria and page so Reload can repeat the last search. Several commands re-fetch the changed
 * invoices by ID and decorate the listed objects in place instead of reloading the page.
 */
using LANBEREX.Accounting.Interface;
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Interface.Security;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Resources;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Exceptions;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Module;
using LANBEREX.SmartClient.Infrastructure.Module.Constants;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using DevExpress.XtraReports.UI;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using InvoiceSearchCriteria = LANBEREX.SmartClient.Accounting.Views.InvoiceSearchCriteria;
using Task = System.Threading.Tasks.Task;

namespace LANBEREX.SmartClient.Accounting
{
    public class InvoiceListViewPresenter : BaseAccountingPresenter<IInvoiceListView>
    {
        /// <summary>
        /// Page used by Reload and LoadDefaultData; each search overwrites it with the page it was
        /// given.
        /// </summary>
        private PageInfo currentPage = new PageInfo(0, 200);
        private FormattedMatter matter;
        private FormattedClient client;
        /// <summary>
        /// Last result set, assigned on the pool thread inside FindBySearchCriteria and then handed
        /// to the view.
        /// </summary>
        private IPagedList<FormattedInvoice> invoices;
        private string AsyncCalcTaskID = Guid.NewGuid().ToString();
        /// <summary>
        /// Criteria of the most recent search; null until the first search, which makes Reload go
        /// through LoadDefaultData.
        /// </summary>
        private InvoiceSearchCriteria criteria;
        /// <summary>
        /// Guard that lets only one search run at a time; it is cleared on both the success and the
        /// failure path of FindBySearchCriteria.
        /// </summary>
        private bool _reloadingInProgress;
        /// <summary>
        /// Captured when the presenter is constructed, so construction must happen on a thread with
        /// a synchronization context (otherwise FromCurrentSynchronizationContext throws);
        /// FinaliseInvoices runs its continuation on this scheduler.
        /// </summary>
        private TaskScheduler ui = TaskScheduler.FromCurrentSynchronizationContext();
        private long currentEmployeeId;
        private bool canViewAllInvoices;
        private bool canOnlyViewInvoicesWhenActingFor;
        private bool canOnlyViewInvoicesWhenResponsibleFor;

        #region << Load >>

        public override void OnViewReady()
        {
            base.OnViewReady();

            // A matter context takes precedence over a client context when both have been
            // received.
            if (matter != null)
                View.SetContextMode(matter);
            else if (client != null)
                View.SetContextMode(client);

            // FindBySearchCriteria reads these four fields to decide whether to add an
            // acting-person or responsible-person filter, so their values at search time decide
            // which filters apply.
            currentEmployeeId = BDIdentity.GetCurrent().Employee.EmployeeID;
            canViewAllInvoices = new InvoicingPermission { CanView = true }.IsGranted();
            canOnlyViewInvoicesWhenActingFor = new InvoicingPermission { CanViewWhenActing = true }.IsGranted();
            canOnlyViewInvoicesWhenResponsibleFor = new InvoicingPermission { CanViewWhenResponsible = true }.IsGranted();
        }

        public async Task LoadDefaultData(PageInfo pageInfo)
        {
            // Passes the stored criteria, which may still be null; FindBySearchCriteria then
            // substitutes default criteria.
            await FindBySearchCriteria(criteria, pageInfo);
        }

        public override void OnCloseView()
        {
            CloseView();
        }

        #endregion << Load >>

        #region << Events >>

        [EventSubscription("BusinessCore.MatterEditMatterChanged")]
        public void OnMatterChanged(object sender, EventArgs<FormattedMatter> e)
        {
            // Only stored here; it takes effect in OnViewReady and in later searches, where it
            // overrides any matter ID in the criteria.
            matter = e.Data;
        }

        [EventSubscription("BusinessCore.ClientEditClientChanged")]
        public void OnClientChanged(object sender, EventArgs<FormattedClient> e)
        {
            client = e.Data;
        }

        /// <summary>
        /// Reloads only when the committed invoice belongs to the current context: the matter is
        /// checked first, then the client, and with no context every commit reloads.
        /// </summary>
        [EventSubscription("Accounting.IssueInvoiceInvoiceCommitted", ThreadOption.UserInterface)]
        public void OnIssueInvoiceInvoiceCommitted(object sender, EventArgs<FormattedInvoice> e)
        {
            if (e.Data == null)
                return;

            var invoice = e.Data;

            if (matter != null)
            {
                if (invoice.MatterID == matter.MatterID)
                {
                    // Reload's task is not awaited; FindBySearchCriteria reports its own failures
                    // through the error-message topic.
                    Reload();
                }
            }
            else if (client != null)
            {
                // The invoice's Client can be null, so it is checked before its ClientID is
                // compared.
                if (invoice.Client != null && invoice.Client.ClientID == client.ClientID)
                {
                    Reload();
                }
            }
            else // broad context
            {
                Reload();
            }
        }

        [EventSubscription("event://LANBEREX.Accounting/InvoiceUpdated", ThreadOption.UserInterface)]
        public void OnInvoiceUpdated(object sender, ChangedEventArgs<Invoice> e)
        {
            Reload();
        }

        #endregion << Events >>

        #region << Find Invoice >>

        public void FindByKeywords(string keywords)
        {
            var pageInfo = new PageInfo(0, 200);
            // The context IDs are copied into the criteria so they are kept with the keyword;
            // FindBySearchCriteria overrides them with the context IDs again anyway.
            var criteria =
                new InvoiceSearchCriteria
                    ()
                { MatterID = this.matter == null ? null : matter.MatterID, ClientID = this.client == null ? null : client.ClientID, Keyword = keywords };
            FindBySearchCriteria(criteria, pageInfo);
        }

        public void FindByClientID(long clientId)
        {
            // When a client or matter context is set, FindBySearchCriteria replaces these IDs with
            // the context's own, so the argument only decides the filter when no context is set.
            FindBySearchCriteria(new InvoiceSearchCriteria { ClientID = clientId }, new PageInfo(0, 200));
        }

        public void FindByMatterID(long matterId)
        {
            FindBySearchCriteria(new InvoiceSearchCriteria { MatterID = matterId }, new PageInfo(0, 200));
        }

        /// <summary>
        /// The account summaries of the given matters, by matter id, in one unpaged query.
        /// </summary>
        public IDictionary<long, UIMatterAccountSummary> GetMatterSummaries(long[] matterIds)
        {
            // Keyed by MatterID through ToDictionary, which throws if the service returns two
            // summaries for the same matter.
            return AccountingService.FindMatterAccountSummaries(new LANBEREX.BusinessCore.Interface.DataTypes.MatterSearchCriteria { MatterIDs = matterIds }, null, new PageInfo(0, int.MaxValue))
                                    .ToDictionary(ms => ms.MatterID, GetAccountingSummary);
        }

        public async Task FindBySearchCriteria(InvoiceSearchCriteria criteria, PageInfo pageInfo)
        {
            // The criteria and page are stored before the in-progress check, so a call made during
            // a running search still records the latest request for a later Reload, but starts no
            // second search.
            criteria = criteria ?? new InvoiceSearchCriteria();
            this.criteria = criteria;
            currentPage = pageInfo;
            if (_reloadingInProgress)
                return;

            _reloadingInProgress = true;

            IList<UIDebtorPlan> debtorPlans = null;
            Dictionary<long, string> employees = null;

            var serviceCriteria = criteria.GetServiceCriteria();
            // Context IDs win over the criteria: with a matter context of 42, a criteria MatterID
            // of 7 is replaced by 42.
            serviceCriteria.ClientID = this.client == null ? criteria.ClientID : client.ClientID;
            serviceCriteria.MatterID = this.matter == null ? criteria.MatterID : this.matter.MatterID;
            serviceCriteria.AutoBillingScheduleIds = criteria.AutoBillingScheduleIds;
            // Users who can view all invoices get no person filter; otherwise each narrower
            // permission adds its own filter, and holding both sets ActingPersonID and
            // ResponsiblePersonID to the same employee.
            if (canOnlyViewInvoicesWhenActingFor && !canViewAllInvoices)
            {
                serviceCriteria.ActingPersonID = currentEmployeeId;
            }

            if (canOnlyViewInvoicesWhenResponsibleFor && !canViewAllInvoices)
            {
                serviceCriteria.ResponsiblePersonID = currentEmployeeId;
            }


            try
            {
                // Debtor plans, the invoice page and the employee names are fetched one after
                // another on a pool thread; the code after the await continues on the caller's
                // synchronization context, which lets it touch the view.
                await Task.Run(() =>
                {
                    debtorPlans = AccountingService.FindDebtorPlans()
                                                   .Select(dp => new UIDebtorPlan(EntityTranslatorService.Translate<DebtorPlan>(dp)))
                                                   .ToList();

                    invoices = new ItemTrackingList<FormattedInvoice>(AccountingService.FindInvoicesByCriteria(serviceCriteria, currentPage).Build(m => EntityTranslatorService.Translate<FormattedInvoice>(m)));
                    // ToDictionary throws on a duplicate employee ID; that exception lands in the
                    // catch below and is shown as an error.
                    employees = BusinessCoreService.FindEmployeesByCriteria(new EmployeeSearchCriteria(), new PageInfo())
                                                  .ToDictionary(e => e.Employee.EmployeeID, e => e.EntityAggregate.Entity.FullName);
                });

                // Cleared before updating the view so a Reload triggered from the view's update is
                // not dropped.
                _reloadingInProgress = false;

                View.UpdateLookupData(EnumUtils.ToBindingList<InvoiceStatusType, InvoiceStatusTypeInfo>(), debtorPlans, employees);
                View.UpdateView(invoices, criteria);
            }
            catch (Exception ex)
            {
                _reloadingInProgress = false;
                // Errors are published globally on the error-message topic rather than rethrown,
                // so callers awaiting this task see it complete normally.
                WorkItem.EventTopics["E:Infrastructure.Interface.ShowErrorMessage"].Fire(this, new EventArgs<Exception>(ex), null, PublicationScope.Global);
            }
        }

        public async Task Reload()
        {
            // Both branches end in FindBySearchCriteria with the stored page; the null branch
            // yields default criteria.
            if (criteria == null)
            {
                await LoadDefaultData(currentPage);
            }
            else
            {
                await FindBySearchCriteria(criteria, currentPage);
            }
        }

        public void EditInvoice(FormattedInvoice[] invoices, bool inPlaceEdit)
        {
            ActionCatalog.Execute("O:Accounting.OpenInvoice", WorkItem.Parent, this, new OpenInvoiceTarget() { Invoices = invoices, InPlaceEdit = inPlaceEdit });
        }

        public async Task CancelInvoice(FormattedInvoice[] invoices)
        {
            // A single Draft or Finalised invoice is cancelled directly at the current time with
            // an empty string argument; a single Issued or Overdue invoice opens the cancel view
            // instead; any other status does nothing.
            if (invoices.Length == 1)
            {
                var invoice = invoices[0];
                if (invoice.Status == (short)InvoiceStatusType.Draft || invoice.Status == (short)InvoiceStatusType.Finalised)
                    AccountingService.CancelInvoice(DateTime.Now, invoice.InvoiceID, string.Empty);

                if (invoice.Status == (short)InvoiceStatusType.Issued || invoice.Status == (short)InvoiceStatusType.Overdue)
                    CancelInvoice(invoice);
            }
            else
            {
                var messages = new StringBuilder();

                // With several invoices every one is sent to the service regardless of status;
                // each failure's message is collected so one failure does not stop the rest, and
                // the list is not refreshed here.
                await Task.Run(() => invoices.ForEach(invoice =>
                {
                    try
                    {
                        AccountingService.CancelInvoice(DateTime.Now, invoice.InvoiceID, string.Empty);
                    }
                    catch (Exception ex)
                    {
                        messages.AppendLine(ex.Message);
                    }
                }));

                if (messages.Length > 0)
                {
                    MessageBoxService.Show(string.Format(SelbeRa.Accounting.Resources.UIResources.CancelInvoiceErrorResponse, messages), SelbeRa.Accounting.Resources.UIResources.CancelInvoice, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        public void IssueInvoice()
        {
            try
            {
                // Issuing goes through the action catalog with the current matter, which is null
                // when there is no matter context; only AccountingException is turned into a
                // warning, other exceptions propagate.
                ActionCatalog.Execute("O:Accounting.IssueInvoice", WorkItem, this, new IssueInvoiceActionTarget() { Matter = matter, IsComposite = false });
            }
            catch (AccountingException ex)
            {
                MessageBoxService.Show(ex.Message, "Invoicing", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        public void IssueDisbursementOnlyInvoice()
        {
            try
            {
                // Same action as IssueInvoice, differing only in the target flags it sets.
                ActionCatalog.Execute("O:Accounting.IssueInvoice", WorkItem, this, new IssueInvoiceActionTarget() { Matter = matter, IsComposite = false, isDisbursementOnly = true });
            }
            catch (AccountingException ex)
            {
                MessageBoxService.Show(ex.Message, "Invoicing", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        public void IssueBlankInvoice()
        {
            try
            {
                ActionCatalog.Execute("O:Accounting.IssueInvoice", WorkItem, this, new IssueInvoiceActionTarget() { Matter = matter, IsComposite = false, IsBlank = true });
            }
            catch (AccountingException ex)
            {
                MessageBoxService.Show(ex.Message, "Invoicing", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        public void IssueCompositeInvoice()
        {
            try
            {
                ActionCatalog.Execute("O:Accounting.IssueInvoice", WorkItem, this, new IssueInvoiceActionTarget() { Matter = matter, IsComposite = true });
            }
            catch (AccountingException ex)
            {
                MessageBoxService.Show(ex.Message, "Invoicing", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        public void IssueStatement()
        {
            // The matter itself is passed as the action target and may be null.
            ActionCatalog.Execute("O:Accounting.IssueStatement", WorkItem, this, matter);
        }

        public void IssueCreditNote(FormattedInvoice invoice)
        {
            // Each credit note gets its own child work item, so its view and workspace are
            // separate from this list.
            var wi = WorkItem.RootWorkItem.SmartParts.AddNew<WorkItem>();
            var view = wi.SmartParts.AddNew<IssueCreditNoteView>();
            view.IssueForInvoice(invoice.InvoiceID);
            wi.Workspaces["MainWorkspace"].Show(view, new SmartPartInfo("Discount Invoice", null));
        }

        public void ApplyCredits(FormattedInvoice invoice)
        {
            // Same pattern as IssueCreditNote, with the apply-credit view loaded for the invoice
            // before it is shown.
            var wi = WorkItem.RootWorkItem.SmartParts.AddNew<WorkItem>();
            var view = wi.SmartParts.AddNew<ApplyCreditNoteView>();
            view.ApplyToInvoice(invoice.InvoiceID);
            wi.Workspaces["MainWorkspace"].Show(view, new SmartPartInfo("Apply Credit Note", null));
        }

        public void PrintInvoice(long invoiceId)
        {
            var target = new PrintInvoiceTarget() { InvoiceID = invoiceId };
            ActionCatalog.Execute("O:Accounting.PrintInvoice", WorkItem, this, target);
        }

        public void OpenMatter(long matterId)
        {
            ActionCatalog.Execute("O:BusinessCore.EditMatter", WorkItem, this, matterId);
        }

        public void PayInvoice(FormattedInvoice[] invoices)
        {
            // All selected invoices go to one receipt action.
            ActionCatalog.Execute("O:Accounting.RecordOfficeReceipt", WorkItem, this, new RecordReceiptActionTarget() { Invoices = invoices });
        }

        /// <summary>
        /// Finalises the selection one invoice at a time on a pool thread, reports failures,
        /// reloads the list on the UI scheduler and then asks for each invoice to be quick-filed.
        /// </summary>
        public async Task FinaliseInvoices(FormattedInvoice[] selectedInvoices)
        {
            var messages = Array.Empty<string>();

            // Set here and reset only in the continuation, after the error message has been shown.
            Cursor.Current = Cursors.AppStarting;

            await Task.Run(() =>
            {
                // Each invoice is finalised in its own call, yielding null on success or a line
                // naming the matter on failure; with three invoices of which the second fails, the
                // array is null, "Matter …: …", null and the joined message has one line.
                messages = selectedInvoices.Select(iv =>
                {
                    try
                    {
                        AccountingService.FinaliseInvoices(new long[] { iv.InvoiceID});
                        return null;
                    }
                    catch (Exception ex)
                    {
                        return string.Format("Matter {0}: {1}", iv.MatterNumber, ex.Message);
                    }
                }).ToArray();
            }).
            ContinueWith(async t =>
            {
                var message = string.Join(Environment.NewLine, messages.Where(m => m != null).ToArray());
                if (!string.IsNullOrWhiteSpace(message))
                {
                    MessageBoxService.Show(message, "Finalise Invoice", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                
                Cursor.Current = Cursors.Default;
                await Reload();

            }, ui);

            // Runs for every selected invoice, including those that failed to finalise;
            // QuickFileInvoice re-reads each one and files only those now Issued.
            selectedInvoices.ForEach(iv =>
            {
                QuickFileInvoice(iv.InvoiceID);
            });
        }

        private void QuickFileInvoice(long invoiceID)
        {
            // The invoice is fetched fresh from the service so the status check sees the result of
            // finalisation, not the listed copy.
            var invoice = EntityTranslatorService.Translate<FormattedInvoice>(AccountingService.GetInvoiceByID(invoiceID));

            if (invoice.Status == (short)InvoiceStatusType.Issued)
            {
                // The request carries a fully built report; the handler of the topic decides what
                // to do with it.
                this.WorkItem.EventTopics["DocumentQuickFileRequested"].Fire(this, new EventArgs<DocumentQuickFileRequestEventArgs>(CreateDocumentQuickFileRequestEventArgs(invoice)), null, PublicationScope.Global);
            }
        }

        private DocumentQuickFileRequestEventArgs CreateDocumentQuickFileRequestEventArgs(FormattedInvoice invoice)
        {
            // The report is filled with the invoice and rendered with CreateDocument before being
            // wrapped, which requires the IInvoiceReport to be an XtraReport, else the cast
            // throws.
            var report = CreateReport(invoice);
            report.SetData(invoice);
            ((XtraReport)report).CreateDocument();

            // The title joins matter and invoice display names with a hyphen, e.g. "Smith v Jones"
            // and "INV-12" give "Smith v Jones-INV-12"; invoice.Client must be non-null here
            // because its ClientID is read.
            var item = new GenericDistributableItem
            {
                Distributable = report,
                DistributionArgs =
                {
                    [DistributionItemArgKey.DistributableTitle] = invoice.MatterDisplayName + "-" + invoice.DisplayName,
                    [DistributionItemArgKey.MatterID] = invoice.MatterID,
                    [DistributionItemArgKey.ClientID] = invoice.Client.ClientID,
                    [DistributionItemArgKey.DistributableItemType] = DistributionItemType.Invoice,
                    [DistributionItemArgKey.DistributableItemTypeName] = "Invoice"
                }
            };

            return new DocumentQuickFileRequestEventArgs(item, null);
        }

        private IInvoiceReport CreateReport(FormattedInvoice invoice)
        {
            // The indexer throws KeyNotFoundException if the service returns no summary for the
            // invoice's matter.
            var matterSummary = this.GetMatterSummaries(new[] { invoice.MatterID })[invoice.MatterID];

            // The invoice's template ID, as a string, selects the report template through the
            // context.
            var context = new ReportContext(invoice.TemplateID.ToString());
            context.State["DivisionID"] = matterSummary.DivisionID;
            context.State["Invoice"] = invoice;
            // InvoiceID is stored only when it is non-zero.
            if (invoice.InvoiceID != 0)
            {
                context.State["InvoiceID"] = invoice.InvoiceID;
            }

            // Missing account figures become 0: a null MatterAccountSummary zeroes all five trust
            // and debtor amounts, and a null individual amount zeroes just that one.
            context.State["PaymentSignatureReportData"] = new PaymentSignatureReportData(invoice)
            {
                RetainedAmount = invoice.RetainedAmount,
                DebtorBalance = invoice.MatterAccountSummary == null ? 0 : invoice.MatterAccountSummary.DebtorBalance ?? 0,
                TrustBalance = invoice.MatterAccountSummary == null ? 0 : invoice.MatterAccountSummary.TrustBalance ?? 0,
                UnprotectedTrustBalance = invoice.MatterAccountSummary == null ? 0 : invoice.MatterAccountSummary.UnprotectedTrustBalance ?? 0,
                ProtectedTrustAmount = invoice.MatterAccountSummary == null ? 0 : invoice.MatterAccountSummary.ProtectedTrustAmount ?? 0,
                ClearedTrustBalance = invoice.MatterAccountSummary == null ? 0 : invoice.MatterAccountSummary.ClearedTrustBalance ?? 0,
                TotalAmount = invoice.TotalAmount,
                Balance = invoice.Balance ?? 0,
                AmountPaid = invoice.AmountPaid ?? 0,
                IssuedDate = invoice.InvoiceDate,
                DueDate = invoice.DueDate ?? invoice.InvoiceDate.AddDays(AccountingConfig.InvoiceDueInDays),
                Name = invoice.BillingEntityName,
                ReferenceNumber = invoice.InvoiceNumber,
            };

            var report = ReportRegistryService.CreateReport<IInvoiceReport>("report://LANBEREX.SmartClient.Accounting/InvoiceReport", context);

            if (context.State.ContainsKey("DivisionID"))
            {
                var divisionId = (long)context.State["DivisionID"];
                // Uses the division matching the matter summary's DivisionID, falling back to the
                // first configured division when none matches; the fallback fetches the config a
                // second time.
                var division = AccountingService.GetAccountingConfig().Divisions.FirstOrDefault(dv => dv.DivisionID == divisionId) ?? AccountingService.GetAccountingConfig().Divisions.FirstOrDefault();

                report.SetData(division);
            }

            return report;
        }

        public void WriteOffInvoice(FormattedInvoice invoice)
        {
            // The view is shown before LoadData runs, so it appears first and is then filled; the
            // boolean passed to LoadData is false here and true in CancelInvoice, with the same
            // view otherwise.
            var wi = WorkItem.RootWorkItem.WorkItems.AddNew<WorkItem>();
            var view = wi.SmartParts.AddNew<CancelOrWriteOffInvoiceView>();
            wi.Workspaces["MainWorkspace"].Show(view, new WindowSmartPartInfo() { Title = SelbeRa.Accounting.Resources.UIResources.WriteOff });
            view.LoadData(invoice, false);
        }

        public void CancelInvoice(FormattedInvoice invoice)
        {
            var wi = WorkItem.RootWorkItem.WorkItems.AddNew<WorkItem>();
            var view = wi.SmartParts.AddNew<CancelOrWriteOffInvoiceView>();
            wi.Workspaces["MainWorkspace"].Show(view, new WindowSmartPartInfo() { Title = SelbeRa.Accounting.Resources.UIResources.CancelInvoice });
            view.LoadData(invoice, true);
        }

        public void DistributeInvoices(FormattedInvoice[] selectedInvoices)
        {
            ActionCatalog.Execute("O:Accounting.DistributeInvoices", WorkItem.Parent, this, selectedInvoices);
        }

        public void SendInvoice(IList<FormattedInvoice> invoices, DateTime? dateTime)
        {
            // Rejects dates the SQL Server datetime type cannot hold, including the exact bounds;
            // a null date skips every check and is passed on as null.
            if (dateTime.HasValue && (dateTime <= System.Data.SqlTypes.SqlDateTime.MinValue.Value || dateTime >= System.Data.SqlTypes.SqlDateTime.MaxValue.Value))
            {
                ShowMessageDialog("Selected date is out of range", "Mark Invoice", MessageBoxIcon.Error, MessageBoxButtons.OK);
                return;
            }

            if (dateTime.HasValue)
            {
                // Validation stops at the first invoice that fails, and then no invoice in the
                // list is marked.
                foreach (var inv in invoices)
                {
                    if (inv.Status != (short)InvoiceStatusType.Issued)
                    {
                        ShowMessageDialog("Only Issued Invoices can me marked as sent", "Mark Invoice", MessageBoxIcon.Error, MessageBoxButtons.OK);
                        return;
                    }

                    // The limit is one day before the invoice date: for an invoice dated midnight
                    // of day D, noon on day D−1 passes, while any time at or before midnight of
                    // D−1 is rejected.
                    if (dateTime <= inv.InvoiceDate.AddDays(-1))
                    {
                        ShowMessageDialog("Sent Date cannot be set before the invoice date", "Mark Invoice", MessageBoxIcon.Error, MessageBoxButtons.OK);
                        return;
                    }
                }
            }

            // One service call marks all invoices, after which the listed objects are refreshed in
            // place.
            AccountingService.MarkInvoiceSent(invoices.Select(inv => inv.InvoiceID).ToArray(), dateTime);
            RefreshInvoices(invoices);
        }

        public void ApproveDraftInvoice(FormattedInvoice[] invoices, DateTime? dateTime)
        {
            // Every invoice must be a draft before any is approved; unlike SendInvoice, the date
            // is not range-checked.
            foreach (var inv in invoices)
            {
                if (inv.Status != (short)InvoiceStatusType.Draft)
                {
                    ShowMessageDialog("Only Draft Invoices can me marked as approved", "Mark Invoice", MessageBoxIcon.Error, MessageBoxButtons.OK);
                    return;
                }
            }

            AccountingService.MarkInvoiceApproved(invoices.Select(inv => inv.InvoiceID).ToArray(), dateTime);
            RefreshInvoices(invoices);
        }

        public void ModifyInvoiceNote(FormattedInvoice invoice, IEnumerable<InvoiceNote> notes)
        {
            AccountingService.ModifyInvoiceNote(invoice.InvoiceID, notes);
            RefreshInvoices(new[] { invoice });
        }

        public void ModifyInvoiceLabel(FormattedInvoice invoice, long[] labelIds)
        {
            AccountingService.ModifyInvoiceLabels(invoice.InvoiceID, labelIds);
            RefreshInvoices(new[] { invoice });
        }

        public void SetDebtorPlan(FormattedInvoice[] invoices, long? planId)
        {
            // SetDebtorPlan, MarkForResend and UpdateLastNoticeDate all call this service method
            // for the selected IDs and differ only in the flag and value arguments they pass.
            AccountingService.UpdateInvoiceDebtorPlan(invoices.Select(iv => iv.InvoiceID).ToArray(), true, planId, false, null, false, null);

            RefreshInvoices(invoices);
        }

        public void MarkForResend(FormattedInvoice[] selectedInvoices)
        {
            AccountingService.UpdateInvoiceDebtorPlan(selectedInvoices.Select(iv => iv.InvoiceID).ToArray(), false, null, true, null, true, null);

            RefreshInvoices(selectedInvoices);
        }

        public void UpdateLastNoticeDate(IList<FormattedInvoice> selectedInvoices, DateTime? sendAfter)
        {
            AccountingService.UpdateInvoiceDebtorPlan(selectedInvoices.Select(iv => iv.InvoiceID).ToArray(), false, null, false, null, true, sendAfter);

            RefreshInvoices(selectedInvoices);
        }

        /// <summary>
        /// Updates the listed objects in place, so rows bound to them show the new state without
        /// reloading the page.
        /// </summary>
        private void RefreshInvoices(IList<FormattedInvoice> invoices)
        {
            // Fetches only the given invoice IDs in a single PageInfo(0, int.MaxValue) request and
            // translates each to an Invoice.
            var refreshedInvoices = AccountingService.FindInvoicesByCriteria(new LANBEREX.WebService.ServiceContracts.DataTypes.InvoiceSearchCriteria() { InvoiceIDs = invoices.Select(inv => inv.InvoiceID).ToArray() }, new PageInfo(0, int.MaxValue))
                                                     .Select(inv => EntityTranslatorService.Translate<Invoice>(inv));

            var dict = refreshedInvoices.ToDictionary(i => i.InvoiceID);

            // The indexer throws KeyNotFoundException if the service did not return one of the
            // listed invoices, and ToDictionary above throws if it returned the same ID twice.
            invoices.ForEach(fInv => fInv.Decorate(dict[fInv.InvoiceID]));
        }

        public void ConsolidateInvoices(FormattedMatter matter, IList<FormattedInvoice> selectedInvoices)
        {
            try
            {
                // Consolidation is the composite issue action with the selected invoices attached
                // for merging, using the matter passed in rather than the context matter.
                ActionCatalog.Execute("O:Accounting.IssueInvoice", WorkItem, this, new IssueInvoiceActionTarget()
                { Matter = matter, IsComposite = true, MergeInvoices = selectedInvoices });
            }
            catch (AccountingException ex)
            {
                MessageBoxService.Show(ex.Message, "Invoicing", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        public void SplitInvoice(FormattedInvoice parentInvoice, IList<UIInvoiceSplit> parts)
        {
            // Returns silently if any part lacks a billing contact, before the service is called.
            if (parts.Any(p => p.BillingContact == null))
                return;


            // Each part becomes an InvoiceSplit of the contact's entity ID and its ratio; the
            // resulting invoices are opened with the parent's ID so the editor knows they come
            // from a split.
            var previewInvoices = AccountingService.MakePrototypeSplitInvoices(parentInvoice.InvoiceID, parts.Select(p => new InvoiceSplit { EntityID = p.BillingContact.EntityID, Ratio = p.Ratio }).ToArray());
            ActionCatalog.Execute("O:Accounting.OpenInvoice", WorkItem.Parent, this, new OpenInvoiceTarget()
            {
                SplitParentInvoiceID = parentInvoice.InvoiceID,
                Invoices = previewInvoices.Select(ia => EntityTranslatorService.Translate<FormattedInvoice>(ia)).ToArray(),
            });
        }

        public async Task ExportLedes(FormattedInvoice[] selectedInvoices, string destFile, bool useBIformat)
        {
            var result = "";
            IList<string> errors = new List<string>();
            // The selected invoices are sent in one call to one of two service methods chosen by
            // the flag; the out parameters replace the initial empty result and error list.
            await Task.Run(() => {
                if (!useBIformat)
                    AccountingService.GetInvoiceLedes1998b(selectedInvoices.Select(iv => iv.InvoiceID).ToArray(), out result, out errors);
                else
                    AccountingService.GetInvoiceLedes1998bi(selectedInvoices.Select(iv => iv.InvoiceID).ToArray(), out result, out errors);
            });
            // Errors are shown as a warning but do not stop the export; the file is still written
            // once the message box closes.
            if (errors.Count > 0)
                MessageBoxService.Show("LEDES file generated, but there may be some issues: " + Environment.NewLine + string.Join(Environment.NewLine, errors.ToArray()), "LEDES Export", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            await Task.Run(() => File.WriteAllText(destFile, result));
            // Opens the written file with the program the shell associates with its extension.
            System.Diagnostics.Process.Start(destFile);
        }

        public InvoiceInstalmentPlan FindInvoiceInstalmentPlan(long invoiceId)
        {
            return AccountingService.FindInvoiceInstalmentPlan(invoiceId);
        }

        #endregion << Find Invoice >>

        #region << Approvable >>

        public void ApproveInvoices(FormattedInvoice[] invoices, PagedList<ApprovalTaskAggregate> approvableTasks)
        {
            try
            {
                // Tasks are approved one by one; an AccountingException stops the loop, leaving
                // earlier tasks approved, and the message shows instead of the success note.
                foreach (var approvableTask in approvableTasks)
                {
                    AccountingService.UpdateApprovalJob(
                        new ApprovalJobUpdateAggregate
                        {
                            Action = ApprovalUpdateType.Approve,
                            ApprovalTaskID = approvableTask.ApprovalTask.ApprovalTaskID,
                            RequestedBy = approvableTask.ApprovalTask.RequestedBy,
                        });
                }
                // The count comes from the invoices, not the tasks, so two invoices give "2
                // invoices were approved." whatever the number of tasks.
                var message = invoices.Length == 1
                                    ? "The invoice was approved."
                                    : string.Format("{0} invoices were approved.", invoices.Length);
                MessageBoxService.Show(message, "Invoice approved", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (AccountingException ex)
            {
                MessageBoxService.Show(ex.Message, "Invoicing", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // Runs after an AccountingException too; any other exception propagates and skips the
            // refresh.
            RefreshInvoices(invoices);
        }

        public void RejectInvoices(FormattedInvoice[] invoices, PagedList<ApprovalTaskAggregate> approvableTasks)
        {
            try
            {
                // Unlike ApproveInvoices, all task IDs go to the rejection action in a single
                // execution.
                var command = new RejectApprovableTarget()
                                  {
                                      ApprovalTaskIDs =
                                          approvableTasks.Select(task => task.ApprovalTask.ApprovalTaskID).ToArray(),
                                  };
                ActionCatalog.Execute("O:Accounting.RejectApprovable", WorkItem, this,
                                      command);

                var message = invoices.Length == 1
                                    ? "The invoice was rejected."
                                    : string.Format("{0} invoices were rejected.", invoices.Length);
                MessageBoxService.Show(message, "Invoice rejected", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (AccountingException ex)
            {
                MessageBoxService.Show(ex.Message, "Invoicing", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            RefreshInvoices(invoices);
        }

        #endregion << Approvable >>

        /// <summary>
        /// Value selector for GetMatterSummaries, translating each service summary to its UI form.
        /// </summary>
        UIMatterAccountSummary GetAccountingSummary(MatterAccountSummary ms)
        {
            return EntityTranslatorService.Translate<UIMatterAccountSummary>(ms);
        }
    }
}
