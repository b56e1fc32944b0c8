/*
 * Registers accounting UI commands with an action catalog. Each public method marked with an
 * Action attribute receives a caller and an untyped target, casts the target to the shape it
 * expects, and starts a task. It does this by creating a child WorkItem under the injected parent
 * WorkItem, adding a view or a controller to it, and showing the view in a named workspace such as
 * "MainWorkspace" or "ModalWindows". Some list screens are kept as single instances under a string
 * key, so a repeat call activates the existing child instead of building a new one. The printing
 * handlers load entities through the injected services, build a ReportContext that often carries a
 * division ID, and create a report through the report registry. The report is then previewed,
 * wrapped in a distributable item tagged with matter and client, or collected into a list so
 * several can be printed together. Services reach the class both through its constructor and
 * through ServiceDependency properties.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.ObjectBuilder;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Accounting.Interface;
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Interface.Exceptions;
using LANBEREX.Accounting.Interface.Security;
using LANBEREX.Accounting.Library.Expressions;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.BusinessEntities.Reports;
using SelbeRa.SmartClient.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.Accounting.WorkItems;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Utils;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Humanizer;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Interface.Data;
using AccountingDivisionDecorator = LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.AccountingDivisionDecorator;
using LedgerEntryDecorator = LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.LedgerEntryDecorator;
using MatterDecorator = LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.MatterDecorator;
using TransactionDecorator = LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.TransactionDecorator;
using FormattedMatter = LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatter;
using PaymentDecorator = LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.PaymentDecorator;
using LANBEREX.Accounting.Interface.AccountingEvents;
using SelbeRa.SmartClient.Accounting.Interface.Events;
using DevExpress.XtraReports.UI;
using SelbeRa.Accounting.Resources;
using DevExpress.Utils;
using LANBEREX.Infrastructure.Resources;
using LANBEREX.Infrastructure.Interface.Exceptions;

namespace LANBEREX.SmartClient.Accounting
{
	/// <summary>
	/// Keeps no per-task state of its own. Each handler hangs its child WorkItems off _workItem.
	/// Several handlers hook the view's Disposed event so the child WorkItem is disposed or
	/// terminated together with its view.
	/// </summary>
	public class ModuleActions
    {
        #region Custom Data Classes
        /// <summary>
        /// Target payload that pairs an optional matter ID with an invoice. MatterID is nullable,
        /// so the invoice can be given without a matter.
        /// </summary>
        public class SelectInvoiceTarget
        {
            public long? MatterID { get; set; }
            public Invoice Invoice { get; set; }
        }

        /// <summary>
        /// Target payload that wraps a single supplier.
        /// </summary>
        public class SelectSupplierTarget
        {
            public Supplier Supplier { get; set; }
        }

        #endregion

        /// <summary>
        /// Used by PrintTransaction to run the PrintInvoice and PrintMatterLedgerTransfer actions
        /// on the parent WorkItem, so those reports come back through the catalog rather than
        /// through direct calls.
        /// </summary>
        private IActionCatalogService actionCatalog;
        private IAccountingService accountingService;
        private IBusinessCoreService businessService;
        /// <summary>
        /// Parent WorkItem. Handlers create their child WorkItems under it, look up keyed
        /// single-instance children in its collection, and pass it to nested catalog executions.
        /// </summary>
        private WorkItem _workItem;

        #region constructor
        /// <summary>
        /// The object builder selects this constructor and resolves each parameter from the
        /// WorkItem's services. The ServiceDependency properties at the end of the class are
        /// injected as properties, so code inside this constructor cannot rely on them being set.
        /// </summary>
        [InjectionConstructor]
        public ModuleActions([ServiceDependency]WorkItem workItem, [ServiceDependency]IActionCatalogService actionCatalog,
            [ServiceDependency]IAccountingService accountingService, [ServiceDependency]IBusinessCoreService businessService)
        {
            _workItem = workItem;
            this.accountingService = accountingService;
            this.businessService = businessService;
            this.actionCatalog = actionCatalog;
        }
        #endregion

        #region Shared

        #region Invoicing
        /// <summary>
		/// Invoking <c>ManageInvoices</c> will run the InvoiceListView.
		/// </summary>
		/// <param name="caller">the sender object</param>
		/// <param name="target">an empty argument</param>
		[Action("O:Accounting.ManageInvoices")]
        public void ManageInvoices(object caller, object target)
        {
		    // Check view permission
			bool invoicingCanView = new InvoicingPermission{CanView = true}.IsGranted();
			// Three separate grants are checked. The list opens if any one of them is held, so a
			// user who may only see invoices where they are acting or responsible still reaches
			// the list.
			bool invoicingCanViewWhenActing = new InvoicingPermission { CanViewWhenActing = true}.IsGranted();
            bool invoicingCanViewWhenResponsible = new InvoicingPermission { CanViewWhenResponsible = true }.IsGranted();
            // The method fails only when all three checks are false.
            if (!invoicingCanView && !invoicingCanViewWhenActing
                && !invoicingCanViewWhenResponsible)
			{
				// Throws instead of returning quietly, so the catalog caller sees the denial and
				// no WorkItem or view is created.
				throw FaultUtils.CreateFaultException<AccountingFault>(
					new AccountingFault(AccountingErrorCode.CannotViewInvoice));
			}

            // A new unkeyed child is created on every call, so invoking the action twice opens two
            // independent invoice lists.
            WorkItem wi = _workItem.WorkItems.AddNew<WorkItem>();
            InvoiceListView view = wi.SmartParts.AddNew<InvoiceListView>();

            // Ties the child WorkItem's lifetime to the view. Closing the list disposes the
            // WorkItem and everything added to it.
            view.Disposed += ((s, e) => { wi.Dispose(); });
            // A native icon handle is taken from the bitmap resource. The Icon wrapper is disposed
            // at the end of the method, after Show and Run have used it.
            Icon icon = Icon.FromHandle(IconResources.Invoice_16.GetHicon());
            var info = new RibbonWindowSmartPartInfo { Title = "Manage Invoices", Icon = icon };
            // The view is shown in the child's MainWorkspace before Run is called on the child
            // WorkItem.
            wi.Workspaces["MainWorkspace"].Show(view, info);

            wi.Run();
            icon.Dispose();
        }

		/// <summary>
		/// Invoking <c>IssueInvoice</c> will run a issue invoice workitem of
		/// appropriate type based on the target supplied.
		/// </summary>
		/// <param name="caller">the sender object</param>
		/// <param name="target">an <see cref="IssueInvoiceActionTarget"/> describing the invoice to issue</param>
		[Action("O:Accounting.IssueInvoice")]
        public void IssueInvoice(object caller, object target)
        {
			// Check draft permission
			new InvoicingPermission { CanDraft = true }.Demand();

			// Hard cast. A target of another type throws InvalidCastException. A null target casts
			// to null and then fails on the first property read.
			var issueTarget = (IssueInvoiceActionTarget)target;
			FormattedMatter matter = issueTarget.Matter;
			IssueInvoiceWorkItem item;
			// The flags are checked in a fixed priority: a merge list beats the disbursement-only
			// flag, which beats IsBlank, and only when none of these is set does IsComposite
			// choose between composite and single issue. Example: MergeInvoices set together with
			// IsBlank true gives a CompositeIssue over the merged invoices.
			if (issueTarget.MergeInvoices != null)
			{
				// Merged invoices are always issued with CompositeIssue, whatever IsComposite
				// says.
				item = new IssueInvoiceWorkItem(matter, issueTarget.MergeInvoices, InvoiceAction.CompositeIssue, false);
			}
			else if (issueTarget.isDisbursementOnly)
			{
				item = new IssueInvoiceWorkItem(matter, InvoiceAction.IssueDisbursementOnlyInvoice);
			}
			else if (issueTarget.IsBlank)
			{
				item = new IssueInvoiceWorkItem(matter, InvoiceAction.BlankSingleIssue);
			}
			else
			{
				item = new IssueInvoiceWorkItem(matter, issueTarget.IsComposite ? InvoiceAction.CompositeIssue : InvoiceAction.SingleIssue);
			}

			// The work item is added to the parent's collection before Run, so it is already
			// parented when it starts.
			_workItem.WorkItems.Add(item);
			item.Run();
        }

		[Action("O:Accounting.IssueStatement")]
		public void IssueStatement(object caller, object target)
		{
			// Soft cast. A target that is not a FormattedMatter becomes null and is still passed
			// to Run.
			FormattedMatter matter = target as FormattedMatter;

			// AddNew builds and parents the statement work item in one step. Run then receives the
			// matter directly instead of through a constructor.
			IssueStatementWorkItem workItem = _workItem.WorkItems.AddNew<IssueStatementWorkItem>();
			workItem.Run(matter);
		}

		/// <summary>
		/// Invoking <c>OpenInvoice</c> will view invoice details
		/// </summary>
		/// <param name="caller">The caller of this action</param>
		/// <param name="target">Invoice being viewed</param>
		[Action("O:Accounting.OpenInvoice")]
        public void OpenInvoice(object caller, object target)
        {
			// Two target shapes are accepted. An OpenInvoiceTarget also carries a split parent ID
			// and an in-place-edit flag. A bare FormattedInvoice array carries only the invoices.
			// Anything else fails the array cast.
			IList<FormattedInvoice> invoices = null;
			OpenInvoiceTarget invoiceTarget = null;

			if (target is OpenInvoiceTarget)
			{
				invoiceTarget = target as OpenInvoiceTarget;
				invoices = invoiceTarget.Invoices;
			}
			else
			{
				invoices = (FormattedInvoice[])target;
			}

			// The invoices open in Edit mode. When a bare array was passed, the split parent ID
			// falls back to null and in-place edit to false.
			IssueInvoiceWorkItem item = new IssueInvoiceWorkItem(invoices, InvoiceAction.Edit, true, invoiceTarget != null ? invoiceTarget.SplitParentInvoiceID : null, invoiceTarget != null ? invoiceTarget.InPlaceEdit : false);
			_workItem.WorkItems.Add(item);
			item.Run();
        }

        [Action("O:Accounting.DistributeInvoices")]
        public void DistributeInvoices(object caller, object target)
        {
            // Uses the same work item as OpenInvoice, but in Distribute mode with no split parent
            // and no in-place editing. The target must be a FormattedInvoice array.
            var item = new IssueInvoiceWorkItem((FormattedInvoice[])target, InvoiceAction.Distribute, false, null, false);
            _workItem.WorkItems.Add(item);
            item.Run();
        }

        [Action("O:Accounting.PrintCreditNote")]
        public void PrintIssuedCreditNote(object caller, object target)
        {
            // The credit note can arrive ready-made or be looked up by its ID. When both are
            // missing, the handler throws before any service call.
            var printTarget = (PrintCreditNoteTarget)target;
            CreditNote creditNote;

            if (printTarget.CreditNote == null)
            {
                if (!printTarget.CreditNoteID.HasValue)
                {
                    throw new ArgumentNullException("Either CreditNoteID or Credit Note must be specified.");
                }

                var creditNoteId = printTarget.CreditNoteID.Value;
                var criteria = new LANBEREX.WebService.ServiceContracts.DataTypes.CreditNoteSearchCriteria
                {
                    CreditNoteID = creditNoteId
                };
                // SingleOrDefault gives null when no credit note matches and throws when the
                // search returns more than one.
                creditNote = AccountingService.FindCreditNotesByCriteria(criteria).SingleOrDefault();
            }
            else
            {
                creditNote = printTarget.CreditNote;
            }

            AccountingClientService.GetAccountingConfig();
            var reportContext = new ReportContext();

            AccountingService.GetAccountingConfig();

            // The report is resolved from the registry by URI with a fresh, empty context, so no
            // division ID is set for this report.
            CreditNoteIssuedReport report = ReportRegistryService.CreateReport<CreditNoteIssuedReport>("report://Accounting/CreditNoteIssuedReport", reportContext);

            // The data chain is credit note, then its invoice (by InvoiceID), then the invoice's
            // matter (by MatterID). Each lookup depends on the one before.
            var invoice = EntityTranslatorService.Translate<FormattedInvoice>(AccountingService.GetInvoiceByID(creditNote.InvoiceID));
            var matter = BusinessCoreClientService.GetMatterByID(invoice.MatterID);
            // CreationDate uses the yyyy-MMM-dd pattern: four-digit year, abbreviated month name
            // from the current culture, then two-digit day.
            var reportData = new UICreditNoteIssuedReportData
            {
                CreationDate = creditNote.CreatedOn.ToString("yyyy-MMM-dd"),
                CreditNote = creditNote,
                Invoice = invoice, 
                Matter = matter
            };

            report.SetData(reportData);

            // Wrapping the report in a GenericDistributableItem lets the preview receive it
            // together with the distribution arguments set below. Those arguments tag it with a
            // title, matter, client and item type.
            var distributionItem = new GenericDistributableItem {Distributable = report};

            // The title carries the credit note ID. For example, credit note 42 becomes "Credit
            // Note (42)", the same text later used as the preview caption.
            distributionItem.DistributionArgs[DistributionItemArgKey.DistributableTitle] =
                string.Format("Credit Note ({0})", creditNote.CreditNoteID);
            distributionItem.DistributionArgs[DistributionItemArgKey.MatterID] = invoice.MatterID;
            distributionItem.DistributionArgs[DistributionItemArgKey.ClientID] = matter.ClientID;
            distributionItem.DistributionArgs[DistributionItemArgKey.DistributableItemType] = DistributionItemType.CreditNote;
            distributionItem.DistributionArgs[DistributionItemArgKey.DistributableItemTypeName] =
                "Credit Note Report";

            PrintingService.ShowPrintPreview(string.Format("Credit Note ({0})", creditNote.CreditNoteID), distributionItem);
        }

        #endregion

        #region Matter Analysis        
        #endregion

        #endregion

        #region multitasking view
        /// <summary>
        /// Returns the parent WorkItem's MainWorkspace without changing it. Callers show their
        /// views in the workspace it returns.
        /// </summary>
        private IWorkspace ActivateMultitaskingView()
        {
            IWorkspace workspace = _workItem.Workspaces.Get("MainWorkspace");

            return workspace;
        }

        #endregion

        [Action("O:Accounting.ManageWorkItemEntries")]
        public void ManageWorkItemEntries(object caller, object target)
        {
            // Soft cast. Any other target type, or none at all, still opens or activates the entry
            // screen. Only the write-back step below is skipped.
            var eventTarget = target as ManageWorkItemEntriesTarget;


            // Keeps a single instance under its workitem URI. The first call creates and runs the
            // entry work item under that key, and later calls only activate it.
            if (_workItem.WorkItems.Contains("workitem://Accounting/ManageWorkItemEntries") == false)
            {
                ActivateMultitaskingView();

                var wi = _workItem.WorkItems.AddNew<WorkItems.WorkItemEntryWorkItem>("workitem://Accounting/ManageWorkItemEntries");
                wi.Run();

            }
            else
            {
                var wi = (WorkItems.WorkItemEntryWorkItem)_workItem.WorkItems["workitem://Accounting/ManageWorkItemEntries"];
                wi.Activate();
            }

            // When the caller passes a ManageWorkItemEntriesTarget, the opened view and work item
            // are written back into it, so the caller can reach the screen after Execute returns.
            // The lookup happens after the create-or-activate step, so the keyed item is present
            // by then.
            if (eventTarget != null)
            {
                var wi = (WorkItems.WorkItemEntryWorkItem)_workItem.WorkItems["workitem://Accounting/ManageWorkItemEntries"];

                eventTarget.View = wi.View;
                eventTarget.WorkItem = wi;

            }
        }

        [Action("O:Accounting.CreateWorkItemEntryPrompt")]
        public void CreateWorkItemEntryPrompt(object caller, object target)
        {

            // The target supplies both the entry data and an optional MarkAsComplete callback.
            var tTarget = target as SelbeRa.SmartClient.Accounting.Interface.Data.WorkItemEntryPromptTarget;

            // The view is added straight to the parent WorkItem's smart parts, not to a new child
            // WorkItem.
            var view = _workItem.SmartParts.AddNew<Views.WorkItemEntryPromptView>();


            // The commit handler is attached before LoadEntry and Show, so it is already in place
            // when the modal window raises OnCommit. MarkAsComplete is optional and skipped when
            // null.
            view.OnCommit += new EventHandler((e, s) =>
            {
                if (tTarget.MarkAsComplete != null)
                    tTarget.MarkAsComplete();
            });

            view.LoadEntry(tTarget);
            // StartPosition is passed as an extra key on the smart-part info so the modal window
            // opens in the centre of the screen.
            var info = new WindowSmartPartInfo { Title = "Timesheet Entry", Modal = true };
            var parameters = info.Keys;
            parameters["StartPosition"] = FormStartPosition.CenterScreen;
            // The view is shown in the ModalWindows workspace with Modal set on the info.
            _workItem.Workspaces["ModalWindows"].Show(view, info);
        }

        [Action("O:Accounting.CreatePaymentRequestPrompt")]
        public void CreatePaymentRequestPrompt(object caller, object target)
        {

            var tTarget = target as SelbeRa.SmartClient.Accounting.Interface.Data.PaymentRequestPromptTarget;

            // Each call opens its own child WorkItem for the requisition editor.
            WorkItem cWorkItem = _workItem.WorkItems.AddNew<WorkItem>();
            IWorkspace _workspace = cWorkItem.Workspaces.Get("MainWorkspace");

            var view = cWorkItem.SmartParts.AddNew<Views.ChequeRequisitionEditView>();

            // The order matters. CreateNew initialises the view from the target first. Then a
            // tax-inclusive amount is reduced to its net value before LoadEntry reads it.
            view.CreateNew(tTarget);

            // The caller's target object is changed in place. Example: Amount 110, Tax 10 and
            // TaxInclusive true leave Amount at 100, both for the view and for the caller
            // afterwards.
            if (tTarget.TaxInclusive)
            {
                tTarget.Amount = tTarget.Amount - tTarget.Tax;
            }

            view.LoadEntry(tTarget);


            // The icon handle comes from the module's own resources. The Icon is disposed once
            // Show has used it.
            Icon icon = Icon.FromHandle(LANBEREX.SmartClient.Accounting.Properties.Resources.ChequeRequisition_New_16.GetHicon());
            var info = new WindowSmartPartInfo { Title = "Payment Requisition", Icon = icon };
            _workspace.Show(view, info);
            icon.Dispose();
        }

        #region Supplier
        [Action("O:Accounting.ManageSupplier")]
        public void ManageSuppliers(object caller, object target)
        {
            // The workspace is fetched before the branch because the Activated handler below
            // captures it.
            IWorkspace workspace = ActivateMultitaskingView();
            WorkItem targetWorkItem = null;
            SupplierListView view = null;
            if (_workItem.WorkItems.Contains("workitem://Accounting/ManageSuppliers") == false)
            {
                targetWorkItem = _workItem.WorkItems.AddNew<WorkItem>("workitem://Accounting/ManageSuppliers");
                view = targetWorkItem.SmartParts.AddNew<SupplierListView>("workitem://Accounting/ManageSuppliers");
                // ManageMode is set before the view is shown.
                view.ListViewMode = ListViewModes.ManageMode;

                // Closing the supplier list disposes the keyed child WorkItem.
                view.Disposed += ((sender, e) => { targetWorkItem.Dispose(); });
                // Whenever the keyed WorkItem is activated again (the else branch below), this
                // handler reshows the same list view in the captured workspace. That brings the
                // existing list forward instead of creating a second one.
                targetWorkItem.Activated += ((sender, e) => { workspace.Show(view); });
                Icon icon = Icon.FromHandle(LANBEREX.Infrastructure.Resources.IconResources.Suppliers_16.GetHicon());

                var info = new RibbonWindowSmartPartInfo { Title = LANBEREX.SmartClient.Accounting.Properties.Resources.SuppliersListTitle, Icon = icon };
                workspace.Show(view, info);
                icon.Dispose();
            }
            else
            {
                // A repeat call only activates the existing child, which in turn triggers the
                // Activated handler above.
                var tWorkItem = _workItem.WorkItems["workitem://Accounting/ManageSuppliers"];
                tWorkItem.Activate();
            }

        }

        [Action("O:Accounting.SelectSupplier")]
        public void SelectSupplier(object caller, object target)
        {
        }

        [Action("O:Accounting.CreateSupplier")]
        public void CreateSupplier(object caller, object target)
        {
            // Not keyed, so each call opens a new supplier editor. Run comes before
            // CreateSupplier, so the work item is running before the new supplier is set up.
            var workItem = new WorkItems.SupplierEditWorkItem();
            _workItem.WorkItems.Add(workItem);
            workItem.Run();
            workItem.CreateSupplier();
        }
        [Action("O:Accounting.EditSupplier")]
        public void EditSupplier(object caller, object target)
        {
            // The target must be a boxed long supplier ID. Any other type throws when unboxed.
            var supplierID = (long)target;

            var supplierWorkItemName = string.Format("workitem://Accounting/OpenSupplier/{0}", supplierID);
            if (_workItem.WorkItems.Contains(supplierWorkItemName) == false)
            {
                var workItem = new WorkItems.SupplierEditWorkItem();
                // The editor is registered under the per-supplier key before Run, so a concurrent
                // second request for the same ID finds it.
                _workItem.WorkItems.Add(workItem, supplierWorkItemName);
                workItem.Run();
                workItem.EditSupplier(supplierID);
            }
            else
            {
                var tWorkItem = _workItem.WorkItems[supplierWorkItemName];
                tWorkItem.Activate();
            }
        }
        #endregion

        #region Purchase
        [Action("O:Accounting.RecordPurchase")]
        public void RecordPurchase(object caller, object target)
        {
            // In this handler and the others of the same shape, a new controlled WorkItem is
            // created whose OfficeWorkItemController does the actual work. The handler only
            // chooses which controller entry point to call.
            ControlledWorkItem<Controllers.OfficeWorkItemController> wi = _workItem.WorkItems.AddNew<ControlledWorkItem<Controllers.OfficeWorkItemController>>();
            if (target != null)
            {
                var eventTarget = (RecordPurchaseActionTarget)target;

                // Priority is matter first, then scheduled event data, then a division or journal
                // ID. A target with none of these set creates the WorkItem without calling any
                // controller method.
                if (eventTarget.Matter != null)
                    wi.Controller.RunRecordPurchase(eventTarget.Matter, caller);
                else if (eventTarget.EventData != null)
                    wi.Controller.RunRecordPurchase(eventTarget.EventData, eventTarget.ScheduledJobID, eventTarget.OnSucceeded, caller);
                else if ((eventTarget.DivisionID != null) || (eventTarget.JournalID != null))
                    wi.Controller.RunRecordPurchase(eventTarget.DivisionID, eventTarget.JournalID, caller);
            }
            else
            {
                // With no target, the controller starts without a matter. The caller is still
                // forwarded, as on every other branch.
                wi.Controller.RunRecordPurchase(null, caller);
            }
        }

        [Action("O:Accounting.EditPurchase")]
        public void EditPurchase(object caller, object target)
        {
            // The target is a boxed long purchase ID. There is no single-instance check, so each
            // call opens a new controlled WorkItem for the purchase.
            var eventTarget = (long)target;
            var wi = _workItem.WorkItems.AddNew<ControlledWorkItem<Controllers.OfficeWorkItemController>>();
            wi.Controller.EditPurchase(eventTarget, true, caller);
        }

        [Action("O:Accounting.RecordSupplierCredit")]
        public void RecordSupplierCredit(object caller, object target)
        {
            // Division, journal and supplier start as null and stay null for any value the target
            // does not supply, or for all of them when there is no target.
            long? divisionId = null;
            long? journalId = null;
            FormattedSupplier supplier = null;
            var wi = _workItem.WorkItems.AddNew<ControlledWorkItem<Controllers.OfficeWorkItemController>>();
            if (target != null)
            {
                var eventTarget = (RecordSupplierCreditActionTarget)target;
                // Scheduled event data takes precedence and returns early. In that case the
                // division, journal and supplier fields are not read.
                if (eventTarget.EventData != null)
                {
                    wi.Controller.RunRecordSupplierCredit(eventTarget.EventData, eventTarget.ScheduledJobID, eventTarget.OnSucceeded, caller);
                    return;
                }
                divisionId = eventTarget.DivisionID;
                journalId = eventTarget.JournalID;
                supplier = eventTarget.Supplier;
            }

            wi.Controller.RunRecordSupplierCredit(divisionId, journalId, supplier, caller);
        }        
        #endregion

        #region Disbursement
        [Action("O:Accounting.AnticipateDisbursement")]
        public void RecordDisbursement(object caller, object target)
        {
            // Registered under AnticipateDisbursement. A non-null target must be a
            // FormattedMatter, otherwise the cast throws. A null target passes null explicitly.
            ControlledWorkItem<Controllers.OfficeWorkItemController> wi = _workItem.WorkItems.AddNew<ControlledWorkItem<Controllers.OfficeWorkItemController>>();

            if (target != null)
                wi.Controller.RunAnticipateDisbursement((FormattedMatter)target);
            else
                wi.Controller.RunAnticipateDisbursement(null);
        }

        [Action("O:Accounting.EditDisbursement")]
        public void EditDisbursement(object caller, object target)
        {
            // Hard cast. Nothing at all is opened when DisbursementID is null.
            var eventTarget = (DisbursementActionTarget)target;

            if (eventTarget.DisbursementID != null)
            {
                ControlledWorkItem<Controllers.OfficeWorkItemController> wi = _workItem.WorkItems.AddNew<ControlledWorkItem<Controllers.OfficeWorkItemController>>();
                // ReadOnly is inverted on the way in, so the controller receives true when editing
                // is allowed. Example: ReadOnly false passes true.
                wi.Controller.EditDisbursement((long)eventTarget.DisbursementID, !eventTarget.ReadOnly);
            }
        }

        [Action("O:Accounting.PayPurchases")]
        public void PayDisbursement(object caller, object target)
        {
            // The WorkItem is created before the target is inspected, so it exists on every path.
            ControlledWorkItem<Controllers.OfficeWorkItemController> wi = _workItem.WorkItems.AddNew<ControlledWorkItem<Controllers.OfficeWorkItemController>>();
            // A hard cast of null gives null, which is how the else branch is reached. A non-null
            // target of another type throws here.
            var eventTarget = (RecordPaymentActionTarget)target;
            if (eventTarget != null)
            {
                // Disbursement sets, journal and cash account are passed from the target. With no
                // target, the controller receives three nulls.
                wi.Controller.RunPayPurchases(eventTarget.DisbursementSetIDs, eventTarget.Journal, eventTarget.CashAccount);
            }
            else
            {
                wi.Controller.RunPayPurchases(null, null, null);
            }
        }

        [Action("O:Accounting.ManageDisbursements")]
        public void ManageDisbursements(object caller, object target)
        {
            // Keyed by the action name itself. The first call creates, shows and runs the purchase
            // list, and later calls only activate the existing child.
            if (_workItem.WorkItems.Contains("O:Accounting.ManageDisbursements") == false)
            {
                WorkItem cWorkItem = _workItem.WorkItems.AddNew<WorkItem>("O:Accounting.ManageDisbursements");
                Views.PurchaseListView view = cWorkItem.SmartParts.AddNew<Views.PurchaseListView>();

                // Closing the purchase list disposes the keyed child WorkItem.
                view.Disposed += ((sender, e) => { cWorkItem.Dispose(); });
                cWorkItem.Workspaces["MainWorkspace"].Show(view, new SmartPartInfo { Title = "Manage Purchases" });

                cWorkItem.Run();
            }
            else
                _workItem.WorkItems["O:Accounting.ManageDisbursements"].Activate();
        }

        [Action("O:Accounting.BulkPayment")]
        public void BulkPayment(object caller, object target)
        {
            // Same single-instance rule as ManageDisbursements. The child is created under the
            // action name, and repeat calls only activate it.
            if (_workItem.WorkItems.Contains("O:Accounting.BulkPayment") == false)
            {
                ControlledWorkItem<Controllers.OfficeWorkItemController> wi = _workItem.WorkItems.AddNew<ControlledWorkItem<Controllers.OfficeWorkItemController>>("O:Accounting.BulkPayment");
                // Same target handling as PayDisbursement: a null target sends three nulls to
                // RunBulkPayment.
                var eventTarget = (RecordPaymentActionTarget)target;
                if (eventTarget != null)
                {
                    wi.Controller.RunBulkPayment(eventTarget.DisbursementSetIDs, eventTarget.Journal, eventTarget.CashAccount);
                }
                else
                {
                    wi.Controller.RunBulkPayment(null, null, null);
                }
            }
            else
                _workItem.WorkItems["O:Accounting.BulkPayment"].Activate();
        }

		[Action("O:Accounting.CreateLodgement")]
		public void CreateLodgement(object caller, object target)
		{
			// A new child WorkItem is created on each call, so several lodgements can be open at
			// once.
			WorkItem cWorkItem = _workItem.WorkItems.AddNew<WorkItem>();

			// Soft cast. A null target or one of another type gives CreateNew a null lodgement and
			// a null commit callback.
			var createLodgementTarget = target as CreateLodgementTarget;
			IWorkspace _workspace = cWorkItem.Workspaces.Get("MainWorkspace");
			var view = cWorkItem.SmartParts.AddNew<Views.LodgementEditView>();
			var info = new RibbonWindowSmartPartInfo
			{
				Title = "Create Lodgement",
			};

			// Show runs before CreateNew, so the view is already in its workspace when it is
			// initialised.
			_workspace.Show(view, info);
			view.CreateNew(createLodgementTarget != null ? createLodgementTarget.Lodgement : null, createLodgementTarget != null ? createLodgementTarget.OnCommit : null);
		}

		[Action("O:Accounting.ListLodgement")]
		public void ListLodgements(object caller, object target)
		{
			// When the keyed child exists, its first LodgementListView is shown again and the
			// method returns. If that child holds no such view, the method still returns without
			// creating one.
			if (_workItem.WorkItems.Contains("Accounting.WorkItems.ListLodgements") == true)
			{
				WorkItem tWorkItem = _workItem.WorkItems.Get("Accounting.WorkItems.ListLodgements");
				var listView = tWorkItem.SmartParts.FindByType<Views.LodgementListView>().FirstOrDefault();
				if (listView != null)
				{
					tWorkItem.Workspaces.Get("MainWorkspace").Show(listView);
				}
				return;
			}
			// The child is created under the same key the check above looks for, so later calls
			// take the reuse branch.
			WorkItem cWorkItem = _workItem.WorkItems.AddNew<WorkItem>("Accounting.WorkItems.ListLodgements");
			IWorkspace _workspace = cWorkItem.Workspaces.Get("MainWorkspace");
			var view =
				 cWorkItem.SmartParts.AddNew<Views.LodgementListView>();
			Icon icon = Icon.FromHandle(LANBEREX.SmartClient.Accounting.Properties.Resources.ChequeRequisition_Manage_16.GetHicon());
			view.ListViewMode = ListViewModes.ManageMode;
			// Closing the list disposes the keyed child WorkItem.
			view.Disposed += ((sender, e) => { cWorkItem.Dispose(); });

			var info = new RibbonWindowSmartPartInfo { Title = "Manage Lodgements", Icon = icon};

			_workspace.Show(view, info);
			icon.Dispose();
		}

		[Action("O:Accounting.CreateChequeRequisition")]
		public void CreateChequeRequisition(object caller, object target)
		{
			// Not keyed, so each call opens a new requisition editor.
			WorkItem cWorkItem = _workItem.WorkItems.AddNew<WorkItem>();

			IWorkspace _workspace = cWorkItem.Workspaces.Get("MainWorkspace");
			var view =
				 cWorkItem.SmartParts.AddNew<Views.ChequeRequisitionEditView>();
			Icon icon = Icon.FromHandle(LANBEREX.SmartClient.Accounting.Properties.Resources.ChequeRequisition_New_16.GetHicon());
			var info = new RibbonWindowSmartPartInfo
			{
				Title = "Payment Requisition",
				Icon = icon,
			};

			_workspace.Show(view, info);
			icon.Dispose();
			// CreateNew runs after Show and after the icon is disposed. Both arguments are null,
			// so no preset requisition or commit callback is used.
			view.CreateNew(null, null);
		}

		[Action("O:Accounting.ListChequeRequisition")]
		public void ListChequeRequisition(object caller, object target)
		{
			// Same reuse rule as ListLodgements, under its own key and view type.
			if (_workItem.WorkItems.Contains("Accounting.WorkItems.ListChequeRequisition") == true)
			{
				WorkItem tWorkItem = _workItem.WorkItems.Get("Accounting.WorkItems.ListChequeRequisition");
				var listView = tWorkItem.SmartParts.FindByType<Views.ChequeRequisitionListView>().FirstOrDefault();
				if (listView != null)
				{
					tWorkItem.Workspaces.Get("MainWorkspace").Show(listView);
				}
				return;
			}
			WorkItem cWorkItem = _workItem.WorkItems.AddNew<WorkItem>("Accounting.WorkItems.ListChequeRequisition");
			IWorkspace _workspace = cWorkItem.Workspaces.Get("MainWorkspace");
			var view =
				 cWorkItem.SmartParts.AddNew<Views.ChequeRequisitionListView>();
			Icon icon = Icon.FromHandle(LANBEREX.SmartClient.Accounting.Properties.Resources.ChequeRequisition_Manage_16.GetHicon());
			var info = new RibbonWindowSmartPartInfo { Title = "Manage Requisitions", Icon = icon };
            view.ListViewMode = ListViewModes.ManageMode;
            // Closing the list disposes the keyed child WorkItem.
            view.Disposed += ((sender, e) => { cWorkItem.Dispose(); });

            _workspace.Show(view, info);
			icon.Dispose();
		}

		[Action("O:Accounting.IssueChequeRequisitions")]
		public void IssueChequeRequisitions(object caller, object target)
		{
			// Hard cast. The target supplies the requisitions together with the division, journal
			// and account to preselect.
			var chequeTarget = (IssueChequesRequisitionTarget)target;

			WorkItem cWorkItem = _workItem.WorkItems.AddNew<WorkItem>();
			IWorkspace _workspace = cWorkItem.Workspaces["MainWorkspace"];
			// The commit handler below captures this array and updates every requisition in it
			// when the payment is committed.
			UIChequeRequisition[] requisitions = chequeTarget.Requisitions;

			IRecordPaymentView view;
		    // The first requisition decides both the view type and, for EFT, the whole flow. An
		    // empty array throws IndexOutOfRangeException here.
		    var firstRequisition = chequeTarget.Requisitions[0];
		    // Trust-ledger and EFT requisitions open a trust payment view. Every other type opens
		    // an office payment view. Both implement IRecordPaymentView, so the code after this
		    // branch is shared.
		    if (firstRequisition.RequisitionType == (char)ChequeRequisitionType.TrustLedger || firstRequisition.RequisitionType == (char)ChequeRequisitionType.RequisitionTypeEFT)
		    {
		        // The 32-pixel resource is scaled to 16x16 before a handle is taken.
		        Icon icon16 = Icon.FromHandle(IconUtils.ResizeBitmap(IconResources.TrustPayment_32, 16, 16).GetHicon());
		        view = cWorkItem.SmartParts.AddNew<Views.TrustPaymentView>();
		        var info = new RibbonWindowSmartPartInfo { Title = UIResources.RecordTrustPayment, Icon = icon16 };
		        _workspace.Show(view, info);
		        icon16.Dispose();
		    }
		    else
            {
                Icon icon16 = Icon.FromHandle(IconUtils.ResizeBitmap(IconResources.OfficePayment_32, 16, 16).GetHicon());
                view = cWorkItem.SmartParts.AddNew<Views.OfficePaymentView>();
                var info = new RibbonWindowSmartPartInfo { Title = UIResources.RecordOfficePayment, Icon = icon16 };
                _workspace.Show(view, info);
                icon16.Dispose();
            }

            // When the payment transaction commits, each requisition is saved as Issued, together
            // with the committed transaction ID and payment method. The handler is attached before
            // any transaction is created, so it is in place for the commit.
            view.TransactionCommitted +=
				((s1, e1) =>
				{
					foreach (var iRequisition in requisitions)
					{
						// Each requisition is saved individually as a status change with an empty
						// reason. The server returns an aggregate whose requisition becomes the
						// event payload.
						var iAggregate = AccountingService.SaveChequeRequisition(new ChequeRequisitionUpdateAggregate
						{
							Action = ChequeRequisitionAction.StatusChange,
							ChequeRequisitionID = iRequisition.ChequeRequisitionID,
							Status = ChequeRequisitionStatus.Issued,
                            StatusReason = string.Empty,
                            TransactionInfo = new ChequeRequisitionTransaction
                            {
								TransactionID = e1.Transaction.TransactionID,
								PaymentMethodID = e1.Transaction.Payment.PaymentMethodID
                            }
						});
						// The event fires on the child WorkItem's topic with Global publication
						// scope, so subscribers outside this child also receive the updated
						// requisition.
						cWorkItem.EventTopics[LANBEREX.Accounting.Interface.Constants.EventTopicNames.ChequeRequisitionCommitted]
							.Fire(this, new EventArgs<ChequeRequisition>(iAggregate.ChequeRequisition), null, PublicationScope.Global);
					}

				});

		    // EFT path: a transaction is created for the first requisition's matter and target
		    // disbursement, the account is preselected, and the method returns. None of the header
		    // or allocation setup below applies to EFT.
		    if (firstRequisition.RequisitionType == (char) ChequeRequisitionType.RequisitionTypeEFT)
		    {
                //Create a new transaction for trust EFT payment on current matter
		        view.CreateTransaction(firstRequisition.Matter, new FormattedDisbursement(firstRequisition.TargetDisbursement), firstRequisition.Payment.Inner);

                //Attempt to select the trust Account
                view.SetJournalAccount(chequeTarget.DivisionID, chequeTarget.JournalID, chequeTarget.AccountID);
                return;
		    }
		    else if (view is IOfficePaymentView && !string.IsNullOrWhiteSpace(firstRequisition.StorageID))
		    {
		        (view as IOfficePaymentView).SetAttachments(firstRequisition.StorageID);
		    }



            // The journal account is set right after the transaction is created, before its fields
            // are filled.
            FormattedJournalEntry journalEntry = view.CreateTransaction(firstRequisition.Payment.Inner);
            view.SetJournalAccount(chequeTarget.DivisionID, chequeTarget.JournalID, chequeTarget.AccountID);

			// Payee, description and other header fields come from the first requisition only.
			journalEntry.Transaction.OtherEntityID = firstRequisition.OtherEntityID;
			journalEntry.Transaction.OtherEntityName = firstRequisition.OtherEntityName;
			journalEntry.Transaction.OtherEntityAddress = firstRequisition.OtherEntityAddress;
			journalEntry.Transaction.Description = firstRequisition.Description;
			// The transaction is dated at the current local time, not from any requisition.
			journalEntry.Transaction.TransactionDate = DateTime.Now;
			// The amount sums TotalAmount over all requisitions. Example: requisitions with totals
			// 100 and 50 give one payment of 150 carrying two allocations.
			journalEntry.Transaction.Amount = requisitions.Sum(r => r.TotalAmount);

		    // The requester name is set only when the requester and its entity are both present.
		    if (firstRequisition.Requester != null && firstRequisition.Requester.Entity != null)
		    {
                journalEntry.Transaction.Payment.RequesterName = firstRequisition.Requester.Entity.PreferredName;
            }

			// The tax code definitions are fetched once and shared by the tax expressions of every
			// allocation.
			var matterTaxCodeDefinitions = AccountingClientService.FindTaxCodeDefinitions();

			foreach (var iRequisition in requisitions)
			{
				// One allocation is added per requisition.
				FormattedAllocationTarget allocation = view.NewAllocation();
				// Type mapping: debtor cheque becomes ClientDebt, refund becomes Receipt,
				// inter-matter becomes MatterCredits, and matter disbursement, trust ledger or any
				// other type keeps the MatterDisbursement default.
				AllocationTargetTypes targetType = AllocationTargetTypes.MatterDisbursement;
				if (iRequisition.RequisitionType == (char)ChequeRequisitionType.RequisitionTypeDebtorCheque)
				{
					targetType = AllocationTargetTypes.ClientDebt;
				}
				else if (iRequisition.RequisitionType == (char)ChequeRequisitionType.RefundPayment)
				{
					targetType = AllocationTargetTypes.Receipt;
				}
				else if (iRequisition.RequisitionType == (char)ChequeRequisitionType.MatterDisbursement)
				{
					targetType = AllocationTargetTypes.MatterDisbursement;
				}
				else if (iRequisition.RequisitionType == (char)ChequeRequisitionType.TrustLedger)
				{
					targetType = AllocationTargetTypes.MatterDisbursement;
				}
				else if (iRequisition.RequisitionType == (char)ChequeRequisitionType.RequisitionTypeInterMatter)
				{
					targetType = AllocationTargetTypes.MatterCredits;
				}
                allocation.AllocationTargetType = targetType;

                //if target is a matter
				if (iRequisition.Matter != null && iRequisition.TargetDisbursement == null)
				{
					allocation.Target = iRequisition.Matter;
				}

				//if target is a disbursement/Purchases
				if (iRequisition.TargetDisbursement != null)
				{
					allocation.Target = new FormattedDisbursement(iRequisition.TargetDisbursement);
                }
                
				allocation.Description = iRequisition.Description;
				// Allocations are entered tax-exclusive, with the net amount and the tax held
				// separately. Example: Amount 100 and Tax 10 give EditAmount 100 and Tax 10.
				allocation.TaxExclusive = true;
				allocation.TaxCode = iRequisition.TaxCode;
				allocation.EditAmount = iRequisition.Amount;
				allocation.Tax = iRequisition.Tax;
				// Both tax expressions are built from the same shared definitions, so every
				// allocation computes tax the same way.
				allocation.TaxExpression = AccountingExpressions.Tax(matterTaxCodeDefinitions);
				allocation.TaxComponentExpression =
					AccountingExpressions.TaxComponent(matterTaxCodeDefinitions);
			}
			// The entry is marked tax-exclusive to match its allocations.
			journalEntry.IsTaxInclusive = false;
		}

		#region Issue from Purchases
		[Action("O:Accounting.IssueChequeRequisitionsForPurchases")]
		public void IssueChequeRequisitionsForPurchases(object caller, object target)
		{
			// This turns the requisitions into a recorded purchase instead of a payment: one
			// header built from the first requisition and one allocation per requisition.
			var chequeTarget = (IssueChequesRequisitionTarget)target;

			WorkItem cWorkItem = _workItem.WorkItems.AddNew<WorkItem>();
			IWorkspace _workspace = cWorkItem.Workspaces["MainWorkspace"];
			UIChequeRequisition[] requisitions = chequeTarget.Requisitions;

			IRecordPurchaseView view;
			// As in IssueChequeRequisitions, an empty requisition array throws here.
			var firstRequisition = chequeTarget.Requisitions[0];
			view =
				cWorkItem.SmartParts
					.AddNew<Views.RecordPurchaseView>();

			(view as RecordPurchaseView).ApplyConfig(caller);

			var info = new SmartPartInfo { Title = "Record Purchase", Description = "Record Purchase" };

			// On commit, each requisition is saved as Issued and the global
			// ChequeRequisitionCommitted event is fired, as in the payment flow, but no
			// transaction info is attached.
			view.TransactionCommitted +=
				((s1, e1) =>
				{
					foreach (var iRequisition in requisitions)
					{
						var iAggregate = AccountingService.SaveChequeRequisition(new ChequeRequisitionUpdateAggregate
						{
							Action = ChequeRequisitionAction.StatusChange,
							ChequeRequisitionID = iRequisition.ChequeRequisitionID,
							Status = ChequeRequisitionStatus.Issued,
							StatusReason = string.Empty,
						});
						cWorkItem.EventTopics[LANBEREX.Accounting.Interface.Constants.EventTopicNames.ChequeRequisitionCommitted]
							.Fire(this, new EventArgs<ChequeRequisition>(iAggregate.ChequeRequisition), null, PublicationScope.Global);
					}
				});



			// The purchase is created and its division and journal set after Show. The header
			// properties and allocations follow.
			_workspace.Show(view, info);
			view.CreatePurchase();
			view.SetDivisionJournal(chequeTarget.DivisionID, chequeTarget.JournalID);
			// The supplier ID falls back to the nested Supplier's ID when SupplierID is null. It
			// stays null when both are absent. The total is the sum of TotalAmount over all
			// requisitions.
			view.SetPurchaseProperties(firstRequisition.SupplierID ?? firstRequisition.Supplier?.SupplierID,
					firstRequisition.SupplierName, firstRequisition.SupplierAddress, firstRequisition.DueDate, firstRequisition.InvoiceNumber, firstRequisition.InvoiceDescription, firstRequisition.InvoiceDate, requisitions.Sum(r => r.TotalAmount));
			foreach (var iRequisition in requisitions)
			{
				FormattedDisbursement allocation = view.NewAllocation();
				// ClientDebt is the default. Office expense purchases become Receipt, and matter
				// disbursement purchases or any other type keep ClientDebt.
				AllocationTargetTypes targetType = AllocationTargetTypes.ClientDebt;
				if (iRequisition.RequisitionType == (char)ChequeRequisitionType.MatterDisbursementPurchase)
				{
					targetType = AllocationTargetTypes.ClientDebt;
				}
				else if (iRequisition.RequisitionType == (char)ChequeRequisitionType.OfficeExpensePurchase)
				{
					targetType = AllocationTargetTypes.Receipt;
				}

				allocation.AllocationTargetType = targetType;

				//if target is a matter
				if (iRequisition.Matter != null)
				{
					allocation.Target = iRequisition.Matter;
				}

				allocation.Description = iRequisition.Description;

				allocation.TaxCode = iRequisition.TaxCode;
				// The tax is added to EditAmount only when the new allocation is tax-inclusive.
				// Example: Amount 100, Tax 10 gives 110 when inclusive and 100 when exclusive,
				// with Tax 10 in both cases.
				allocation.EditAmount =
					iRequisition.Amount
					+ (allocation.IsTaxInclusive
						? iRequisition.Tax
						: 0);
				allocation.Tax = iRequisition.Tax;

			}
		}
		#endregion

		#endregion

		#region Office Journal
		[Action("O:Accounting.RecordOfficeReceipt")]
		public void RecordOfficeReceipt(object caller, object target)
		{
			// Soft cast, so a target of another type behaves like no target at all.
			var eventTarget = target as RecordReceiptActionTarget;

			var wi = _workItem.WorkItems.AddNew<ControlledWorkItem<Controllers.OfficeWorkItemController>>();
			// The branches are tried in order and each one returns: event data (modify or run),
			// then matter, invoices, disbursement and unallocated entry.
			if (eventTarget == null)
			{
				wi.Controller.RunRecordOfficeReceipt();
				return;
			}
			if (eventTarget.EventData != null)
			{
				// ModifyEvent picks between editing the existing event and recording a new one
				// from the same event data. OnSucceeded is passed in both cases.
				if (eventTarget.ModifyEvent)
					wi.Controller.ModifyRecordOfficeReceipt(eventTarget.EventData, eventTarget.OnSucceeded);
				else
					wi.Controller.RunRecordOfficeReceipt(eventTarget.EventData, eventTarget.OnSucceeded);
				return;
			}

			if (eventTarget.Matter != null)
			{
				wi.Controller.RunRecordOfficeReceipt(eventTarget.Matter);
				return;
			}

			if (eventTarget.Invoices != null)
			{
				wi.Controller.RunRecordOfficeReceipt(eventTarget.Invoices);
				return;
			}

			if (eventTarget.Disbursement != null)
			{
				wi.Controller.RunRecordOfficeReceipt(eventTarget.Disbursement);
				return;
			}

			if (eventTarget.UnallocatedEntryID != null)
			{
				wi.Controller.RunRecordOfficeReceiptForUnallocatedEntry(
					eventTarget.UnallocatedEntryID, eventTarget.OnSucceeded);
				return;
			}

			// Only reached when none of the earlier fields is set. Journal, cash account and
			// division are passed through, and any of them may be null.
			wi.Controller.RunRecordOfficeReceipt(eventTarget.Journal, eventTarget.CashAccount, eventTarget.DivisionID);
		}
		[Action("O:Accounting.RecordOfficePayment")]
        public void RecordOfficePayment(object caller, object target)
        {
			// Hard cast. A null target gives null and takes the first branch. A target of another
			// type throws.
			var eventTarget = (RecordPaymentActionTarget)target;

            ControlledWorkItem<Controllers.OfficeWorkItemController> wi = _workItem.WorkItems.AddNew<ControlledWorkItem<Controllers.OfficeWorkItemController>>();
			// Casting null to FormattedMatter selects the matter overload among the controller's
			// RunRecordOfficePayment overloads.
			if (eventTarget == null)
				wi.Controller.RunRecordOfficePayment((FormattedMatter)null);
			else if (eventTarget.EventData != null)
			{
				if (eventTarget.ModifyEvent)
					wi.Controller.ModifyRecordOfficePayment(eventTarget.EventData, eventTarget.OnSucceeded);
				else
					wi.Controller.RunRecordOfficePayment(eventTarget.EventData, eventTarget.ScheduledJobID, eventTarget.OnSucceeded);
			}
			else if (eventTarget.Matter != null)
				wi.Controller.RunRecordOfficePayment(eventTarget.Matter);
			else if (eventTarget.Journal != null && eventTarget.CashAccount != null)
                wi.Controller.RunRecordOfficePayment((eventTarget.Division != null) ? eventTarget.Division.DivisionID : null, eventTarget.Journal, eventTarget.CashAccount);
            else if (eventTarget.Journal != null)
                wi.Controller.RunRecordOfficePayment(eventTarget.Journal);
            else if (eventTarget.Disbursement != null)
                wi.Controller.RunRecordOfficePayment(eventTarget.Disbursement.DisbursementID);
            else if (eventTarget.UnallocatedEntryID != null)
				wi.Controller.RunRecordOfficePaymentForUnallocatedEntry((long)eventTarget.UnallocatedEntryID, eventTarget.OnSucceeded);
			else
				wi.Controller.RunRecordOfficePayment((FormattedMatter)null);
        }
        [Action("O:Accounting.PrintOfficeCheques")]
        public void PrintOfficeCheque(object caller, object target)
        {
            ControlledWorkItem<Controllers.OfficeWorkItemController> wi = _workItem.WorkItems.AddNew<ControlledWorkItem<Controllers.OfficeWorkItemController>>();
            wi.Controller.RunPrintOfficeCheques();
        }
        [Action("O:Accounting.PrepareBankDeposit")]
        public void PrepareBankDeposit(object called, object target)
        {
            ControlledWorkItem<Controllers.OfficeWorkItemController> wi = _workItem.WorkItems.AddNew<ControlledWorkItem<Controllers.OfficeWorkItemController>>();
            // The target must be a boxed JournalType, otherwise the cast throws.
            wi.Controller.RunPrepareBankDeposit((JournalType)target);
        }


        [Action("O:Accounting.RunOfficeReconciliation")]
        public void RunOfficeBankReconciliation(object caller, object target)
        {
            // Office reconciliation goes through the trust controller with JournalType.Office.
            // RunTrustReconciliation uses the same controller with JournalType.Trust.
            ControlledWorkItem<Controllers.TrustWorkItemController> item = _workItem.WorkItems.AddNew<ControlledWorkItem<Controllers.TrustWorkItemController>>();
            item.Controller.RunReconciliation(JournalType.Office);
        }

        #region Import Bank Transactions

        [Action("O:Accounting.ImportOfficeBankTransactions")]
        public void RunImportOfficeBankTransactions(object caller, object target)
        {
            RunImportBankTransactions(JournalType.Office);
        }

        /// <summary>
        /// Shared by the office and trust import actions, which differ only in the journal type
        /// passed in.
        /// </summary>
        private void RunImportBankTransactions(JournalType journalType)
        {
            WorkItem workItem = _workItem.WorkItems.AddNew<WorkItem>();
            IWorkspace workspace = workItem.Workspaces["MainWorkspace"];

            ImportBankTransactionsView view = workItem.SmartParts.AddNew<ImportBankTransactionsView>();

            Icon icon16 = Icon.FromHandle(IconUtils.ResizeBitmap(IconResources.BankReconciliation_32, 16, 16).GetHicon());
            SmartPartInfo smartPartInfo = new RibbonWindowSmartPartInfo { Title = UIResources.ImportBankTransactions, Icon = icon16 };
            // The journal type is set on the view before Show, so it is in place when the view
            // first appears.
            view.SetContextJournalType(journalType);
            workspace.Show(view, smartPartInfo);
            icon16.Dispose();

            // The Disposed hook is attached after Show. When the view closes, it terminates the
            // child WorkItem.
            view.Disposed += ((s, e) => { workItem.Terminate(); });
        }

        #endregion

        #endregion

        #region Trust Accounting

        #region Trust Office Transfer
        [Action("O:Accounting.RecordTrustOfficeTransfer")]
        public void RecordTrustOfficeTransfer(object caller, object target)
        {
            // The trust-office transfer runs through the trust controller and takes no target.
            ControlledWorkItem<Controllers.TrustWorkItemController> wi = _workItem.WorkItems.AddNew<ControlledWorkItem<Controllers.TrustWorkItemController>>();
            wi.Controller.RecordTrustOfficeTransfer();
        }
        #endregion

        [Action("O:Accounting.PrintTrustCheques")]
        public void PrintTrustCheque(object caller, object target)
        {
            ControlledWorkItem<Controllers.TrustWorkItemController> wi = _workItem.WorkItems.AddNew<ControlledWorkItem<Controllers.TrustWorkItemController>>();
            wi.Controller.RunPrintTrustCheque();
        }

        [Action("O:Accounting.RecordTrustPayment")]
        public void RecordTrustPayment(object caller, object target)
        {
            // Soft cast, so a target of another type behaves like no target and starts a payment
            // with no matter.
            var eventTarget = target as RecordPaymentActionTarget;

            ControlledWorkItem<Controllers.TrustWorkItemController> wi = _workItem.WorkItems.AddNew<ControlledWorkItem<Controllers.TrustWorkItemController>>();
			// Priority is event data, then matter with disbursement, matter alone, journal with
			// cash account, journal with a null cash account, and unallocated entry. A non-null
			// target matching none of these opens the WorkItem without calling any controller
			// method.
			if (eventTarget == null)
				wi.Controller.RunRecordTrustPayment(null);
			else if (eventTarget.EventData != null)
				wi.Controller.RunRecordTrustPayment(eventTarget.EventData, eventTarget.OnSucceeded);
			else if (eventTarget.Matter != null && eventTarget.Disbursement != null)
				wi.Controller.RunRecordTrustPayment(eventTarget.Matter, eventTarget.Disbursement);
			else if (eventTarget.Matter != null)
				wi.Controller.RunRecordTrustPayment(eventTarget.Matter);
			else if (eventTarget.Journal != null && eventTarget.CashAccount != null)
				wi.Controller.RunRecordTrustPayment(eventTarget.Journal, eventTarget.CashAccount);
			else if (eventTarget.Journal != null)
				wi.Controller.RunRecordTrustPayment(eventTarget.Journal, null);
			else if (eventTarget.UnallocatedEntryID != null)
				wi.Controller.RunRecordTrustPaymentForUnallocatedEntry((long)eventTarget.UnallocatedEntryID, eventTarget.OnSucceeded);

		}

		[Action("O:Accounting.RecordTrustReceipt")]
        public void RecordTrustReceipt(object caller, object target)
        {
            // The WorkItem is created before the hard cast, so it already exists when a target of
            // the wrong type throws.
            ControlledWorkItem<Controllers.TrustWorkItemController> wi = _workItem.WorkItems.AddNew<ControlledWorkItem<Controllers.TrustWorkItemController>>();
			var eventTarget = (RecordReceiptActionTarget)target;
			// Unlike RecordOfficeReceipt, the unallocated entry is checked before the journal
			// branches. A target with none of these fields set calls no controller method.
			if (eventTarget == null)
				wi.Controller.RunRecordTrustReceipt(null);
			else if (eventTarget.EventData != null)
				wi.Controller.RunRecordTrustReceipt(eventTarget.EventData, eventTarget.OnSucceeded);
			else if (eventTarget.Matter != null)
				wi.Controller.RunRecordTrustReceipt(eventTarget.Matter);
			else if (eventTarget.UnallocatedEntryID != null)
				wi.Controller.RunRecordTrustReceiptForUnallocatedEntry((long)eventTarget.UnallocatedEntryID, eventTarget.OnSucceeded);
			else if (eventTarget.Journal != null && eventTarget.CashAccount != null)
				wi.Controller.RunRecordTrustReceipt(eventTarget.Journal, eventTarget.CashAccount, eventTarget.DivisionID);
			else if (eventTarget.Journal != null)
				wi.Controller.RunRecordTrustReceipt(eventTarget.Journal, null, null);
		}

		[Action("O:Accounting.MakeStatutoryTransfer")]
        public void MakeStatutoryTransfer(object caller, object target)
        {
            ControlledWorkItem<Controllers.TrustWorkItemController> wi = _workItem.WorkItems.AddNew<ControlledWorkItem<Controllers.TrustWorkItemController>>();
            wi.Controller.RunMakeStatutoryTransfer();
        }

        #region Trust Reconciliation

        [Action("O:Accounting.RunBankReconciliation")]
        public void RunTrustReconciliation(object caller, object target)
        {
            ControlledWorkItem<Controllers.TrustWorkItemController> item = _workItem.WorkItems.AddNew<ControlledWorkItem<Controllers.TrustWorkItemController>>();
            // The same TrustWorkItemController reconciliation entry is used for both journals.
            // Only the JournalType differs.
            item.Controller.RunReconciliation(JournalType.Trust);
        }

        [Action("O:Accounting.ImportTrustBankTransactions")]
        public void RunTrustImportBankTransactions(object caller, object target)
        {
            // Shares the import view setup with the office import action.
            RunImportBankTransactions(JournalType.Trust);
        }

        #endregion

        #region Matter-Matter Transfer

        [Action("O:Accounting.RecordInterMatterTransfer")]
        public void RevordInterMatterTransfer(object caller, object target)
        {
            // Returns the parent's MainWorkspace, in which the transfer view is shown.
            var iWorkspace = ActivateMultitaskingView();
            // Hard cast. The journal type and description come from the target, so a null target
            // throws at SetJournalType.
            var transferTarget = (MatterTransferTarget)target;
            var tWorkItem = _workItem.WorkItems.AddNew<WorkItem>();
            var tView = tWorkItem.SmartParts.AddNew<Views.MatterTransferView>();
            // The journal type is set before Show, so the view opens for the right journal.
            tView.SetJournalType(transferTarget.JournalType);

            var info = new SmartPartInfo();
            info.Title = "Matter-Matter Transfer";
            info.Description = transferTarget.Description;


            iWorkspace.Show(tView, info);
            // When the view closes, the child WorkItem is terminated.
            tView.Disposed += ((s, e) => { tWorkItem.Terminate(); });

        }

        #endregion
        
        /// <summary>
        /// This will open view the Trust Journal. 
        /// </summary>
        /// <param name="caller"></param>
        /// <param name="target"></param>
        [Action("O:Accounting.OpenTrustJournalViewer")]
        public void OpenTrustJournalViewer(object caller, object target)
        {
            // A new child WorkItem is created on each call, so every invocation opens its own
            // trust journal window.
            WorkItem workItem = _workItem.WorkItems.AddNew<WorkItem>();
            IWorkspace workspace = workItem.Workspaces.Get("MainWorkspace");

            Views.JournalView view;
            if (workItem.SmartParts.Contains("TrustJournalViewer") == false)
            {
                view = workItem.SmartParts.AddNew<Views.JournalView>("TrustJournalViewer");
            }
            else
            {
                view = workItem.SmartParts.Get<Views.JournalView>("TrustJournalViewer");
            }
            // The same JournalView is used for both journals. This sets Trust, and
            // OpenOfficeJournalViewer sets Office.
            view.SetJournalType(JournalType.Trust);

            Icon icon = Icon.FromHandle(IconResources.TrustJournal_16.GetHicon());
            var info = new RibbonWindowSmartPartInfo { Title = UIResources.TrustJournal, Icon = icon};
            workspace.Show(view, info);
            icon.Dispose();
        }

        /// <summary>
        /// This will open the transaction History View
        /// </summary>
        /// <param name="caller"></param>
        /// <param name="target"></param>
        [Action("O:Accounting.OpenTransactionHistoryViewer")]
        public void OpenTransactionHistoryViewer(object caller, object target)
        {
            WorkItem workItem = _workItem.WorkItems.AddNew<WorkItem>();
           

            // The target must be a boxed long transaction ID.
            long transactionId = (long)target;

            Views.TransactionHistoryView view;
            if (workItem.SmartParts.Contains("TransactionHistoryViewer") == false)
            {
                view = workItem.SmartParts.AddNew<Views.TransactionHistoryView>("TransactionHistoryViewer");
            }
            else
            {
                view = workItem.SmartParts.Get<Views.TransactionHistoryView>("TransactionHistoryViewer");
            }

            // The ID is written directly into the view's field before Show, so it is set when the
            // modal window opens.
            view._transactionId = transactionId;
            
            Icon icon = Icon.FromHandle(IconResources.OfficeJournal_16.GetHicon());

            IWorkspace workspace = workItem.Workspaces["ModalWindows"];
            Views.TransactionHistoryView transactionView = view;
            // A fixed 711 by 526 modal window at screen position (100, 100), with minimize and
            // maximize disabled.
            var info = new WindowSmartPartInfo
            {
                Title = "Transaction History",
                Modal = true,
                MaximizeBox = false,
                MinimizeBox = false,
                Icon = icon,
                Location = new Point(100, 100),
                Height = 526,
                Width = 711
            };

            workspace.Show(transactionView, info);
            icon.Dispose();
        }

        /// <summary>
        /// This will open the list of matched bank transactions. 
        /// </summary>
        /// <param name="caller"></param>
        /// <param name="target"></param>
        [Action("O:Accounting.OpenMatchedBankTransactionList")]
        public void OpenMatchedBankTransactionList(object caller, object target)
        {
            WorkItem workItem = _workItem.WorkItems.AddNew<WorkItem>();
            

            BankTransactionListView view;
            if (workItem.SmartParts.Contains("BankTransactionViewer") == false)
            {
                view = workItem.SmartParts.AddNew<BankTransactionListView>("BankTransactionViewer");
            }
            else
            {
                view = workItem.SmartParts.Get<BankTransactionListView>("BankTransactionViewer");
            }
            // Hard cast to MatchedTransactionListTarget. The context is set before Show.
            view.SetContext((MatchedTransactionListTarget)target);

            Icon icon = Icon.FromHandle(IconUtils.ResizeBitmap(IconResources.BankReconciliation_32, 16, 16).GetHicon());
            var info = new RibbonWindowSmartPartInfo { Title = "Matched Transaction History", Icon = icon };
            workItem.Workspaces["MainWorkspace"].Show(view, info);
            icon.Dispose();
            // When the view closes, the child WorkItem is terminated.
            view.Disposed += ((s, e) => { workItem.Terminate(); });
        }

        [Action("O:Accounting.OpenOfficeJournalViewer")]
        public void OpenOfficeJournalViewer(object caller, object target)
        {
            WorkItem workItem = _workItem.WorkItems.AddNew<WorkItem>();
            IWorkspace workspace = workItem.Workspaces.Get("MainWorkspace");

            Views.JournalView view;
            if (workItem.SmartParts.Contains("OfficeJournalViewer") == false)
            {
                view = workItem.SmartParts.AddNew<Views.JournalView>("OfficeJournalViewer");
            }
            else
            {
                view = workItem.SmartParts.Get<Views.JournalView>("OfficeJournalViewer");
            }
            // Same view type as the trust viewer, set to the office journal.
            view.SetJournalType(JournalType.Office);

            Icon icon = Icon.FromHandle(IconResources.OfficeJournal_16.GetHicon());
            var info = new RibbonWindowSmartPartInfo { Title = UIResources.OfficeJournal, Icon = icon };
            workspace.Show(view, info);
            icon.Dispose();
        }


        [Action("O:Accounting.ManageJournals")]
        public void ManageJournals(object caller, object target)
        {
            // Each call opens a new child with its own JournalConfigView.
            WorkItem journalViewerWorkItem = _workItem.WorkItems.AddNew<WorkItem>();

            IWorkspace workspace = journalViewerWorkItem.Workspaces.Get("MainWorkspace");

            Icon topicIcon = Icon.FromHandle(LANBEREX.SmartClient.Accounting.Properties.Resources.books_preferences1.GetHicon());

            Views.JournalConfigView journalViewer = journalViewerWorkItem.SmartParts.AddNew<Views.JournalConfigView>();

            SmartPartInfo onlineTopicInfo = new RibbonWindowSmartPartInfo
            {
                Title = "Manage Journals",
                Description = "Manage journals and associated accounts",
                Icon = topicIcon,
            };

            workspace.Show(journalViewer, onlineTopicInfo);

            topicIcon.Dispose();
        }
        #endregion

        #region Matter Accounting
        [Action("O:Accounting.ViewTransaction")]
        public void ViewTransaction(object caller, object target)
        {
           
            // The target must be a boxed long transaction ID.
            var transactionId = (long)target;

            WorkItem taskWorkItem = _workItem.WorkItems.AddNew<WorkItem>();
            IWorkspace workspace = taskWorkItem.Workspaces["MainWorkspace"];

            LANBEREX.SmartClient.Accounting.Views.TransactionView view = taskWorkItem.SmartParts.AddNew<LANBEREX.SmartClient.Accounting.Views.TransactionView>();

            // The child WorkItem is disposed with its view. Show runs before ViewTransaction, so
            // the data loads into a view that is already placed.
            view.Disposed += ((sender, e) => taskWorkItem.Dispose());
            SmartPartInfo info = new SmartPartInfo("View Transaction", "");
            workspace.Show(view, info);
            view.ViewTransaction(transactionId);
        }

        [Action("O:Accounting.RecordTransaction")]
        public void RecordTransaction(object caller, object target)
        {
            WorkItem taskWorkItem = _workItem.WorkItems.AddNew<WorkItem>();

            // Hard cast. The journal and division IDs are read up front for the new-transaction
            // branch.
            RecordTransactionActionTarget actionTarget = (RecordTransactionActionTarget)target;
            var journalID = actionTarget.JournalID;
            var divisionID = actionTarget.DivisionID;

            IWorkspace workspace = taskWorkItem.Workspaces["MainWorkspace"];
            var view = taskWorkItem.SmartParts.AddNew<Views.TransactionEntryView>();
            Icon icon = Icon.FromHandle(IconResources.BankReconciliation_32.ResizeBitmap(16, 16).GetHicon());
            var info = new RibbonWindowSmartPartInfo("Record Transaction", null) { Icon = icon };

            workspace.Show(view, info);
            icon.Dispose();

            // Event data takes precedence: the scheduled event is loaded with its job ID and
            // success callback. Otherwise a new transaction is prefilled from journal, division,
            // date, description, payment method, internal flag, type and allocations, any of which
            // may be null.
            if (actionTarget.EventData != null)
            {
                view.LoadEvent(actionTarget.EventData, actionTarget.ScheduledJobID, actionTarget.OnSucceeded);
            }
            else
            {
                view.CreateTransaction(journalID, divisionID,
                                       actionTarget.EntryDate != null ? actionTarget.EntryDate : null,
                                       actionTarget.Description,
                                       actionTarget.PaymentMethodType != null ? actionTarget.PaymentMethodType : null,
                                       actionTarget.IsInternal,
                                       actionTarget.TransactionType,
                                       actionTarget.Allocations);
            }
        }
        #endregion

        #region Accounting Management
        [Action("O:Accounting.RecordOpeningBalances")]
        public void RecordOpeningBalances(object caller, object target)
        {
            WorkItem taskWorkItem = _workItem.WorkItems.AddNew<WorkItem>();
            IWorkspace workspace = taskWorkItem.Workspaces["MainWorkspace"];

            // Typed through the view interface. The view is shown in the child's MainWorkspace
            // with a ribbon window info.
            ISetOpeningBalancesView openingBalancesView = taskWorkItem.SmartParts.AddNew<Views.SetOpeningBalancesView>();

            Icon icon = Icon.FromHandle(IconResources.Transaction_New_32.ResizeBitmap(16, 16).GetHicon());
            var info = new RibbonWindowSmartPartInfo("Record Opening Balances", null) { Icon = icon };

            workspace.Show(openingBalancesView, info);
            icon.Dispose();
        }

        [Action("O:Accounting.CreateControlledMoneyAccount")]
        public void CreateControlledMoneyAccount(object caller, object target)
        {
            var matterID = (long)target;
        }
        #endregion

        #region Approvals

        [Action("O:Accounting.SetupApproval")]
        public void SetupApproval(object caller, object target)
        {
            WorkItem workItem = _workItem.WorkItems.AddNew<WorkItem>();

            IWorkspace workspace = workItem.Workspaces.Get("MainWorkspace");

            // Finds an existing ApprovalSetupView by exact type, so a subclass would not match. If
            // one is already shown it is brought forward. Otherwise a new view is added to the new
            // child WorkItem.
            var searchView = workspace.SmartParts.Where(x => x.GetType() == typeof(LANBEREX.SmartClient.Accounting.Views.ApprovalSetupView.ApprovalSetupView)).FirstOrDefault();
            if (searchView != null)
            {
                workspace.Show(searchView);
            }
            else
            {
                Views.ApprovalSetupView.ApprovalSetupView approvalListView = workItem.SmartParts.AddNew<LANBEREX.SmartClient.Accounting.Views.ApprovalSetupView.ApprovalSetupView>();

                Icon icon = Icon.FromHandle(IconResources.Transaction_New_32.ResizeBitmap(16, 16).GetHicon());
                var info = new RibbonWindowSmartPartInfo("Setup Approval", null) { Icon = icon };

                workspace.Show(approvalListView, info);
                icon.Dispose();
            }
        }

        [Action("O:Accounting.ReviewApproval")]
        public void ManageApproval(object caller, object target)
        {
            WorkItem workItem = _workItem.WorkItems.AddNew<WorkItem>();

            IWorkspace workspace = workItem.Workspaces.Get("MainWorkspace");

            // Same exact-type reuse rule as SetupApproval, here for the approval list view.
            var searchView = workspace.SmartParts.Where(x => x.GetType() == typeof(LANBEREX.SmartClient.Accounting.Views.ApprovalsListView.ApprovalListView)).FirstOrDefault();
            if (searchView != null)
            {
                workspace.Show(searchView);
            }
            else
            {
                Views.ApprovalsListView.ApprovalListView approvalListView = workItem.SmartParts.AddNew<LANBEREX.SmartClient.Accounting.Views.ApprovalsListView.ApprovalListView>();

                // The approvals resource is resized to 16x16 before a handle is taken.
                Icon icon = Icon.FromHandle(PrintRibbonControllerResources.approvals_16.ResizeBitmap(16, 16).GetHicon());
                var info = new RibbonWindowSmartPartInfo("Approvables", null) { Icon = icon };

                workspace.Show(approvalListView, info);
                icon.Dispose();
            }
        }

        [Action("O:Accounting.ShowApprovalHistory")]
        public void ShowApprovalHistory(object caller, object target)
        {
            // The target must be a boxed long job ID.
            long jobID = (long)target;
            WorkItem workItem = _workItem.WorkItems.AddNew<WorkItem>();

            IWorkspace workspace = workItem.Workspaces.Get("ModalWindows");
            var approvalListView = workItem.SmartParts.AddNew<LANBEREX.SmartClient.Accounting.Views.ApprovalsListView.ApprovalHistoryView>();

            Icon icon = Icon.FromHandle(IconResources.Approvable_History_16.GetHicon());
            // Location centres the view's current size on the primary screen. Example: a 1920x1080
            // screen and a 600x480 view give (660, 300). Width and Height are then set to 600x480
            // whatever the view's size.
            var info = new RibbonWindowSmartPartInfo
            {
                Title = "Approval History",
                Location = new Point((Screen.PrimaryScreen.Bounds.Width - approvalListView.Width) / 2, (Screen.PrimaryScreen.Bounds.Height - approvalListView.Height) / 2),
                Icon = icon,
                Width = 600,
                Height = 480,
            };

            workspace.Show(approvalListView, info);
            icon.Dispose();
            // LoadJob runs after Show, so the history loads into a window that is already open.
            approvalListView.LoadJob(jobID);
        }

        [Action("O:Accounting.RejectApprovable")]
        public void RejectApprovable(object caller, object target)
        {
            // Hard cast. The target carries the approval task IDs and an optional rejection
            // handler.
            var rejectTarget = (RejectApprovableTarget)target;
            WorkItem workItem = _workItem.WorkItems.AddNew<WorkItem>();

            var view = workItem.SmartParts.AddNew<Views.ApprovalRejectView>();
            // The tasks are loaded before the view is shown.
            view.LoadTask(rejectTarget.ApprovalTaskIDs);
            // The caller's OnRejected handler is subscribed to the view's Rejected event only when
            // supplied.
            if (rejectTarget.OnRejected != null)
            {
                view.Rejected += rejectTarget.OnRejected;
            }

            Icon icon = Icon.FromHandle(IconResources.Approvable_Reject_16.GetHicon());

            workItem.SmartParts.Add(view);

            IWorkspace workspace = workItem.Workspaces["ModalWindows"];
            Views.ApprovalRejectView rejectView = view;
            // The modal window takes the view's own size and is centred on the primary screen
            // using that size. Minimize and maximize are disabled.
            var info = new WindowSmartPartInfo
            {
                Title = "Reject Approvable",
                Location = new Point((Screen.PrimaryScreen.Bounds.Width - view.Width) / 2, (Screen.PrimaryScreen.Bounds.Height - view.Height) / 2),
                MinimizeBox = false,
                MaximizeBox = false,
                Modal = true,
                Width = view.Width,
                Height = view.Height,
                Icon = icon,
            };

            workspace.Show(rejectView, info);
            icon.Dispose();
        }
        #endregion

        #region Budgeting
        [Action("O:Accounting.ImportAccountBudgets")]
        public void ImportAccountBudgets(object caller, object target)
        {
            var wi = _workItem.WorkItems.AddNew<WorkItem>();
            // Hard cast to AccountBudgetsTarget. Only the journal ID is read from it.
            long journalId = ((AccountBudgetsTarget)target).JournalID;
            IWorkspace workspace = wi.Workspaces["MainWorkspace"];

            var budgetView = wi.SmartParts.AddNew<Views.AccountBudgetEditView>();

            Icon icon = Icon.FromHandle(IconUtils.ResizeBitmap(IconResources.TableAdd_32, 16, 16).GetHicon());
            var info = new RibbonWindowSmartPartInfo("Record Budgets", null) { Icon = icon };

            workspace.Show(budgetView, info);
            icon.Dispose();

            // The journal's budgets are loaded after the view is shown.
            budgetView.LoadJournal(journalId);
        }
        #endregion
        #region Controlled Monies Accounting

        [Action("O:Accounting.RecordControlledMoneyTransaction")]
        public void RecordControlledMoneyTransaction(object caller, object target)
        {
            // Hard cast. The target carries the controlled money ledger ID and optional event
            // data.
            var cmaActionTarget = (CMAActionTarget)target;

            var cmaId = cmaActionTarget.ControlledMoneyLedgerID;
            WorkItem taskWorkItem = _workItem.WorkItems.AddNew<WorkItem>();

            ControlledMoneyTransactionView cmaTransactionsView = taskWorkItem.SmartParts.AddNew<Views.ControlledMoneyTransactionView>();

            // Without event data, a new transaction is started on the ledger. With event data, the
            // existing event is modified and OnSucceeded is passed on. Both happen before Show.
            if (cmaActionTarget.EventData == null)
            {
                cmaTransactionsView.CreateTransaction(cmaId);
            }
            else
            {
                cmaTransactionsView.ModifyEvent(cmaActionTarget.EventData, cmaActionTarget.OnSucceeded);
            }

            taskWorkItem.Workspaces["MainWorkspace"].Show(cmaTransactionsView, new SmartPartInfo(UIResources.ControlledMoniesNewTransaction, null));
        }

        /// <summary>
        /// This will print a CMA receipt/payment from a CMA transaction
        /// </summary>
        /// <param name="caller"></param>
        /// <param name="target">The ID of the CMA transaction</param>
        [Action("O:Accounting.PrintControlledMoneyTransactionRecord")]
		public void PrintControlledMoneyTransactionRecord(object caller, object target)
		{
			// Only the first transaction ID is printed. First throws on an empty list.
			var transactionId = ((PrintTransactionDocumentTarget)target).TransactionIDs.First();

			var aggregate = AccountingService.GetControlledMoneyTransaction(transactionId);

			// The aggregate is translated twice: once into the transaction and once, through its
			// Matter, into the matter.
			FormattedTransaction transaction =
				new FormattedTransaction(EntityTranslatorService.Translate<Transaction>(aggregate));
			ReportContext reportContext = new ReportContext();
			var matter = new FormattedMatter(EntityTranslatorService.Translate<Matter>(aggregate.Matter));

			// The matter's division ID goes into the report context used by both report types.
			if (matter != null)
			{
				reportContext.State[ReportContext.DivisionID] = matter.DivisionID;
			}

			// Payment and receipt each get their own report type. Any other transaction type falls
			// through and nothing is printed.
			if (transaction.TransactionType == (int)TransactionType.Payment) 
			{
				// The employee record is looked up by the transaction's CreatedBy user name for
				// the report.
				var createdBy = BusinessCoreClientService.GetEmployeeByUserName(transaction.CreatedBy);
				var reportData = new ControlledMoneyTransactionData
				{
					ControlledMoneyLedger = new FormattedControlledMoneyLedger(aggregate.Ledger) { Account = aggregate.Account },
					Transaction = transaction,
					Matter = matter,
					CreatedBy = createdBy
				};

				ControlledMoneyPaymentReport report = ReportRegistryService.CreateReport<ControlledMoneyPaymentReport>("report://Accounting/ControlledMoneyPaymentReport", reportContext);
				report.SetData(reportData);

				var distributionItem = new GenericDistributableItem { Distributable = report };
				// The title is the matter display name, "-Controlled Money ", the TransactionType
				// enum name and the reference number. Example: a payment with reference 123 gives
				// "<matter>-Controlled Money Payment-123".
				distributionItem.DistributionArgs[DistributionItemArgKey.DistributableTitle] = reportData.Matter.DisplayName
				                                                                               + "-Controlled Money " + Enum.GetName(typeof(TransactionType), transaction.TransactionType) + "-"
				                                                                               + transaction.ReferenceNumber;
				distributionItem.DistributionArgs[DistributionItemArgKey.MatterID] = reportData.Matter.MatterID;
				distributionItem.DistributionArgs[DistributionItemArgKey.ClientID] = reportData.Matter.ClientID;
				distributionItem.DistributionArgs[DistributionItemArgKey.DistributableItemType] = DistributionItemType.ControlledMoneyTransaction;
				distributionItem.DistributionArgs[DistributionItemArgKey.DistributableItemTypeName] = "Controlled Money Payment";

				PrintingService.ShowPrintPreview(string.Format("Controlled Money Payment ({0})", transaction.ReferenceNumber), distributionItem);
			}
			else if (transaction.TransactionType == (int) TransactionType.Receipt)
			{
				// Same steps as the payment branch, but with the receipt report and item type
				// name.
				var createdBy = BusinessCoreClientService.GetEmployeeByUserName(transaction.CreatedBy);

				var reportData = new ControlledMoneyTransactionData
				{
					ControlledMoneyLedger = new FormattedControlledMoneyLedger(aggregate.Ledger) { Account = aggregate.Account },
					Transaction = transaction,
					Matter = new FormattedMatter(EntityTranslatorService.Translate<Matter>(aggregate.Matter)),
					CreatedBy = createdBy
				};

				ControlledMoneyReceiptReport report = ReportRegistryService.CreateReport<ControlledMoneyReceiptReport>("report://Accounting/ControlledMoneyReceiptReport", reportContext);
				report.SetData(reportData);
				var distributionItem = new GenericDistributableItem { Distributable = report };
				distributionItem.DistributionArgs[DistributionItemArgKey.DistributableTitle] = reportData.Matter.DisplayName
																							   + "-Controlled Money " + Enum.GetName(typeof(TransactionType), transaction.TransactionType) + "-"
																							   + transaction.ReferenceNumber;
				distributionItem.DistributionArgs[DistributionItemArgKey.MatterID] = reportData.Matter.MatterID;
				distributionItem.DistributionArgs[DistributionItemArgKey.ClientID] = reportData.Matter.ClientID;
				distributionItem.DistributionArgs[DistributionItemArgKey.DistributableItemType] = DistributionItemType.ControlledMoneyTransaction;
				distributionItem.DistributionArgs[DistributionItemArgKey.DistributableItemTypeName] = "Controlled Money Receipt";

				PrintingService.ShowPrintPreview(string.Format("Controlled Money Receipt ({0})", transaction.ReferenceNumber), distributionItem);
			}
        }

		[Action("O:Accounting.PrintTransactionDocument")]
		public void PrintTransactionDocument(object caller, object target)
		{
			// Hard cast. Ready-made Transactions take precedence over TransactionIDs.
			var eventTarget = (PrintTransactionDocumentTarget)target;
			var transactionIDs = eventTarget.TransactionIDs;

			IList<FormattedTransaction> transactions;

			if (eventTarget.Transactions != null)
			{
				transactions = eventTarget.Transactions;
			}
			else
			{
				// Each ID is fetched from the server with its details and translated, one call per
				// transaction.
				transactions = transactionIDs.Select(id => new FormattedTransaction(EntityTranslatorService.Translate<Transaction>(AccountingService.GetTransactionDetails(id)))).ToList();
			}

			// Zero transactions print nothing. One transaction opens a single preview. Several are
			// collected into one list and sent to PrintAll together, without a preview for each.
			if (transactions.Count == 0)
			{
				return;
			}
			if (transactions.Count == 1)
			{
				this.PrintTransaction(transactions[0], eventTarget.InternalUse);
			}
			else
			{
				var outputReports = new List<XtraReport>();
				foreach (var transaction in transactions)
				{
					// Passing the list switches PrintTransaction into batch mode, where reports
					// are appended instead of previewed.
					this.PrintTransaction(transaction, eventTarget.InternalUse, outputReports);
				}

				PrintingService.PrintAll(outputReports.ToArray());
			}
		}

		/// <summary>
		/// Dispatches on the transaction type. A null output shows a preview for this one report. A
		/// non-null list receives the report instead, which is how PrintTransactionDocument batches
		/// them.
		/// </summary>
		private void PrintTransaction(FormattedTransaction transaction, bool internalUse, IList<XtraReport> output = null)
		{
			var reportContext = new ReportContext();
			// The division comes from the transaction itself, or else from the matter of the first
			// ledger entry when that entry is a FormattedLedgerEntry with a matter. Otherwise the
			// context has no division.
			if (transaction.DivisionID != null)
			{
				reportContext.State[ReportContext.DivisionID] = transaction.DivisionID;
			}
			else if (transaction.LedgerEntries != null && transaction.LedgerEntries.Count > 0 && ((transaction.LedgerEntries.First() as FormattedLedgerEntry) != null) && ((transaction.LedgerEntries.First() as FormattedLedgerEntry).Matter != null))
			{
				reportContext.State[ReportContext.DivisionID] = transaction.LedgerEntries.FirstOrDefault().Matter.DivisionID;
			}

            // Finds the accounting events tied to this transaction in one page from 0 up to
            // int.MaxValue and keeps the first. That event is then fetched in full and translated,
            // to see whether it is a trust-office transfer.
            var eventAggregates = AccountingService.FindAccountingEvents(new AccountingEventCriteria {TransactionID = transaction.TransactionID }, new LANBEREX.Infrastructure.Interface.PageInfo(0, int.MaxValue));
            var ev = eventAggregates.Select(ae => ae.AccountingEvent).FirstOrDefault();

            IAccountingEvent actualEvent = null;
            if (ev != null)
            {
                actualEvent = EntityTranslatorService.Translate<IAccountingEvent>(AccountingService.GetAccountingEvent(ev.AccountingEventID));
            }

            // A trust-office transfer takes precedence over the transaction type. It is printed by
            // a TrustOfficeTransferController in a new child WorkItem, which receives the same
            // output list.
            if (actualEvent != null && actualEvent is TrustOfficeTransferEvent)
            {
                _workItem.WorkItems.AddNew<ControlledWorkItem<Controllers.TrustOfficeTransferController>>().Controller.PrintTransferList((TrustOfficeTransferEvent)actualEvent, output);
            }
            else if (transaction.TransactionType == (int)TransactionType.Payment)
            {
                var createdBy = BusinessCoreClientService.GetEmployeeByUserName(transaction.CreatedBy);
                var reportData = new PaymentNoteReportData
                {
                    Transaction = transaction,
                    CreatedBy = createdBy,
                    InternalUse = internalUse
                };
                // Only trust and office journals get a payment note. Any other journal type
                // returns without printing or adding to the output list, so a batch simply leaves
                // it out.
                if (transaction.Journal.JournalType == (int)JournalType.Trust)
                {
                    reportData.ReportTitle = UIResources.TrustPaymentNote;
                }
                else if (transaction.Journal.JournalType == (int)JournalType.Office)
                {
                    reportData.ReportTitle = UIResources.OfficePaymentNote;
                }
                else
                {
                    return;
                }

                PaymentNoteReport report = ReportRegistryService.CreateReport<PaymentNoteReport>("report://Accounting/PaymentNoteReport", reportContext);
                report.SetData(reportData);

                // In batch mode the report is added unpreviewed. Otherwise the preview caption is
                // the report title followed by the reference number.
                if (output != null)
                {
                    output.Add(report);
                }
                else
                {
                    PrintingService.ShowPrintPreview(reportData.ReportTitle + " " + transaction.ReferenceNumber, report);
                }
            }
            else if (transaction.TransactionType == (int)TransactionType.Receipt)
            {
                var createdBy = BusinessCoreClientService.GetEmployeeByUserName(transaction.CreatedBy);
                var reportData = new ReceiptReportData
                {
                    Transaction = transaction,
                    Employee = createdBy
                };
                // Same journal rule as for payments: other journal types return without a receipt.
                if (transaction.Journal.JournalType == (int)JournalType.Trust)
                {
                    reportData.ReportTitle = UIResources.TrustReceiptNote;
                }
                else if (transaction.Journal.JournalType == (int)JournalType.Office)
                {
                    reportData.ReportTitle = UIResources.OfficeReceiptNote;
                }
                else
                {
                    return;
                }

                ReceiptReport receiptReport = ReportRegistryService.CreateReport<ReceiptReport>("report://LANBEREX.SmartClient.Accounting/OfficeReceiptReport", reportContext);
                receiptReport.SetData(reportData);

                if (output != null)
                {
                    output.Add(receiptReport);
                }
                else
                {
                    PrintingService.ShowPrintPreview(reportData.ReportTitle + " " + transaction.ReferenceNumber, receiptReport);
                }
            }
            else if (transaction.TransactionType == (int)TransactionType.Sale)
            {
                // Only the first ledger entry's InvoiceID is used. If it is null, nothing is
                // printed or added for this sale.
                long? invoiceId = transaction.LedgerEntries.Select(le => le.InvoiceID).Select(id => id).FirstOrDefault();

                if (invoiceId != null)
                {
                    // HidePreview is set when batching. The report is then expected back in
                    // target.ReportObject, which is cast to XtraReport and added to the list.
                    var target = new PrintInvoiceTarget()
                    {
                        InvoiceID = invoiceId,
                        HidePreview = output != null
                    };
                    actionCatalog.Execute("O:Accounting.PrintInvoice", _workItem, this, target);

                    if (output != null)
                    {
                        output.Add((XtraReport)target.ReportObject);
                    }
                }
            }
            else if (transaction.TransactionType == (int)TransactionType.CreditNote)
            {
                PrintCreditNote(transaction, output);
            }
            else if (transaction.TransactionType == (int)TransactionType.LedgerTransfer)
            {
                // Ledger transfers follow the same pattern through PrintMatterLedgerTransfer. With
                // HidePreview set, that action stores the report in ReportObject instead of
                // previewing it.
                var target = new PrintLedgerTransferTarget()
                		{
                			Transaction = transaction,
                			HidePreview = output != null
                		};
                actionCatalog.Execute("O:Accounting.PrintMatterLedgerTransfer", _workItem, this, target);

                if (output != null)
                {
                    output.Add((XtraReport)target.ReportObject);
                }
            }
            else if (transaction.TransactionType == (int)TransactionType.OpeningBalance && transaction.CrossJournalID > 0)
            {
                var reverseOpeningBalanceTrans =
                    EntityTranslatorService.Translate<Transaction>(AccountingService.GetTransactionDetails(transaction.TransactionID - 1));

                this.PrintTransaction(new FormattedTransaction(reverseOpeningBalanceTrans), internalUse, output);
            }
            else
            {
                // Any other type throws NotSupportedException. In a batch this stops the loop, so
                // PrintAll is never reached for the remaining transactions.
                throw new NotSupportedException("There are no reports associated with this transaction.");
            }
		}

		[Action("O:Accounting.PrintMatterLedgerTransfer")]
		public void PrintMatterLedgerTransfer(object caller, object target)
		{
			// Hard cast. The context stays empty, so no division ID is set for this report.
			var eventTarget = (PrintLedgerTransferTarget)target;

			ReportContext reportContext = new ReportContext();

			MatterLedgerTransferReport report = ReportRegistryService.CreateReport<MatterLedgerTransferReport>("report://Accounting/Report/MatterLedgerTransferReport", reportContext);
			report.SetData(new UIMatterLedgerTransferReport { FormattedTransaction = eventTarget.Transaction });

			// With HidePreview, the report is handed back through the target for the caller to
			// collect. Otherwise it is previewed directly.
			if (eventTarget.HidePreview)
				eventTarget.ReportObject = report;
			else
			{
				PrintingService.ShowPrintPreview("Ledger Transfer", report);
			}
		}

		private void PrintCreditNote(FormattedTransaction transaction, IList<XtraReport> output)
		{
			ReportContext reportContext = new ReportContext();
			// The division comes from the first distinct matter found among the ledger entries.
			if (transaction != null)
				reportContext.State[ReportContext.DivisionID] = transaction.LedgerEntries.Where(le => le.Matter != null).Select(le => le.Matter).Distinct().FirstOrDefault().DivisionID;

			CreditNoteReport report = ReportRegistryService.CreateReport<CreditNoteReport>("report://Accounting/CreditNoteReport", reportContext);
			FormattedInvoice invoice = null;

			// The invoice is loaded only when the transaction carries an InvoiceID. Otherwise the
			// report data gets a null invoice.
			if (transaction.InvoiceID.HasValue)
			{
				invoice = EntityTranslatorService.Translate<FormattedInvoice>(AccountingService.GetInvoiceByID((long) transaction.InvoiceID));
			}

			report.SetData(new UICreditNoteReportData
			{
				LedgerEntry = transaction.LedgerEntries.FirstOrDefault(le => le != null),
				Matter = transaction.LedgerEntries.Where(le => le.Matter != null).Select(le => le.Matter).FirstOrDefault(),
				Invoice = invoice
			});
			// CreateDocument builds the pages before the report is previewed or added to the batch
			// list.
			report.CreateDocument();
			if (output != null)
				output.Add(report);
			else
				PrintingService.ShowPrintPreview("Issue Credit Note",  report);
		}

		[Action("O:Accounting.ReverseTransaction")]
		public void ReverseTransaction(object caller, object target)
		{
			// Hard cast. The transaction ID and success callback come from the target.
			var eventTarget = (ReverseTransactionActionTarget)target;
			var transactionId = eventTarget.TransactionID;

			WorkItem taskWorkItem = _workItem.WorkItems.AddNew<WorkItem>();
			IWorkspace workspace = taskWorkItem.Workspaces["MainWorkspace"];

			var view = taskWorkItem.SmartParts.AddNew<Views.TransactionView>();

			// The child WorkItem is disposed with its view.
			view.Disposed += ((sender, e) => taskWorkItem.Dispose());
			SmartPartInfo info = new SmartPartInfo("Reverse Transaction", "");
			workspace.Show(view, info);
			// Reversal starts after Show, and OnSucceeded is forwarded to the view.
			view.ReverseTransaction(transactionId, eventTarget.OnSucceeded);
		}

		[Action("O:Accounting.PrintMatterSummary")]
		public void PrintMatterSummary(object sender, object targetObj)
		{
			var eventTarget = (PrintMatterSummaryTarget)targetObj;


			// PrintMatterSummary and PrintMatterPreBillReport share PrintMatterSummaryCore. They
			// differ only in report URI and distribution item type.
			this.PrintMatterSummaryCore(eventTarget,
"report://Accounting/MatterAccountingReport", DistributionItemType.MatterDetailsReport);
		}

		[Action("O:Accounting.PrintMatterPreBillReport")]
		public void PrintMatterPreBillReport(object sender, object targetObj)
		{
			var eventTarget = (PrintMatterSummaryTarget)targetObj;
			this.PrintMatterSummaryCore(eventTarget,
"report://Accounting/MatterPreBillReport", DistributionItemType.PreBillReport);
		}
        
        /// <summary>
        /// The whole target is stored in the context under the report's key so the report side can
        /// read it. Interactive runs show a modal parameter dialog first. Non-interactive runs skip
        /// it and return the report through target.Report.
        /// </summary>
        private void PrintMatterSummaryCore(PrintMatterSummaryTarget target, string reportName, string itemType)
        {
            var context = new ReportContext();

            context.State[MatterAccountingReport.ContextStateKey] = target;

            // The division ID is added only when the target names a matter.
            if (target.Matter != null)
            {
                context.State[ReportContext.DivisionID] = target.Matter.DivisionID;
            }

            AccountingService.GetAccountingConfig();
            // RunReport returns a controller that holds the parameter view, the execution step and
            // the finished report.
            IReportController controller = ReportRegistryService.RunReport(reportName, context);

			WorkItem reportWorkItem;

            if (target.NonUserInteractive == false)
            {
                reportWorkItem = _workItem.WorkItems.AddNew<WorkItem>();
                // The controller's parameter view is added to a new child WorkItem so it can be
                // shown in ModalWindows.
                reportWorkItem.SmartParts.Add(controller.ParameterView);

                var view = (Control)controller.ParameterView;
                // When the parameter view closes, the controller is removed from the child's items
                // and then the child is disposed.
                view.Disposed += ((s1, e1) =>
                {
                    reportWorkItem.Items.Remove(controller);
                    reportWorkItem.Dispose();
                });
                var info = new RibbonWindowSmartPartInfo
                {
                    Title = target.ReportTitle,
                    Modal = true,
                    MaximizeBox = false,
                    MinimizeBox = false
                };
                reportWorkItem.Workspaces["ModalWindows"].Show(view, info);
                // If PrepareCriteria returns false, the method ends without executing or
                // displaying the report.
                if (controller.PrepareCriteria(context) == false)
                {
                    return;
                }
            }

            // The default CancellationToken can never be cancelled, so execution runs to
            // completion.
            controller.Execute(context, default(CancellationToken));
            controller.DisplayReport(context);
            // The result is cast to MatterAccountingReport for both report names, so a report of
            // any other type would throw here.
            var report = (MatterAccountingReport)controller.Report;

            if (target.NonUserInteractive)
            {
                target.Report = report;
            }
            else
            {
				// With a matter, the report is wrapped for distribution and titled "<matter
				// number>-<report title>-yyyy-MM-dd" using today's date, with ShowNotification
				// set. Without a matter, the bare report is previewed with no distribution
				// arguments.
				if (target.Matter != null)
				{
					var distributionItem = new GenericDistributableItem { Distributable = report };

					distributionItem.DistributionArgs[DistributionItemArgKey.DistributableTitle] = String.Format("{0}-{1}-{2:yyyy-MM-dd}", target.Matter.MatterNumber, target.ReportTitle, DateTime.Today);
					distributionItem.DistributionArgs[DistributionItemArgKey.MatterID] = target.Matter.MatterID;
					distributionItem.DistributionArgs[DistributionItemArgKey.ClientID] = target.Matter.ClientID;
					distributionItem.DistributionArgs[DistributionItemArgKey.ShowNotification] = true;
					distributionItem.DistributionArgs[DistributionItemArgKey.DistributableItemType] = itemType;
					distributionItem.DistributionArgs[DistributionItemArgKey.DistributableItemTypeName] = "Report";

					PrintingService.ShowPrintPreview("Matter Summary " + target.Matter.MatterNumber, distributionItem);
				}
				else
				{
					PrintingService.ShowPrintPreview("Matter Summary", report);
				}

            }
        }

        [Action("O:Accounting.PrintCombinedLedgerSummary")]
        public void PrintCombinedLedgerSummary(object sender, object targetObj)
        {
            // Hard cast. The matter is used without a null check, so a target without one throws
            // on the first lookup.
            var eventTarget = (PrintCombinedLedgerTarget)targetObj;
            var matter = eventTarget.Matter;

            //Ledger is Office Ledger
            var ledgerEntries = AccountingService.FindLedgerEntries(new LedgerEntryCriteria { MatterID = matter.MatterID, LedgerType = LedgerType.Office }).LedgerEntries;

            // Office entries are translated into formatted ledger entries so their entry type and
            // balance can be read below.
            var officeLedgerEntries =
                ledgerEntries.Select(le => new FormattedLedgerEntry(EntityTranslatorService.Translate<LedgerEntry>(le))).ToList();

            //Ledger is Trust Ledger
            var trustLedgerEntries = AccountingService.FindLedgerEntries(new LedgerEntryCriteria { MatterID = matter.MatterID, LedgerType = LedgerType.Trust })
                .LedgerEntries.Select(le => new FormattedLedgerEntry(EntityTranslatorService.Translate<LedgerEntry>(le)))
                .ToList();

            // Each row fills exactly one of three columns. Disbursement entries from the office
            // ledger go to Disbursements, all other office entries go to Debtors, and every trust
            // entry goes to Trust.
            var combinedResults = new List<CombinedLedgerEntryData>();

            #region Organise Distribution Sources
            //Officer Disbursements
            foreach (var le in officeLedgerEntries)
            {
                //diffrentiate debtors from disbursements
                if (le.EntryType == (int)LedgerEntryType.Disbursement)
                {
                    combinedResults.Add(new CombinedLedgerEntryData { LedgerEntry = le, Disbursements = le.Balance });
                }
                else
                {
                    combinedResults.Add(new CombinedLedgerEntryData { LedgerEntry = le, Debtors = le.Balance });
                }

            }

            //Trust Disbursements and Debtors
            trustLedgerEntries.ForEach(de => combinedResults.Add(new CombinedLedgerEntryData { LedgerEntry = de, Trust = de.Balance }));

            //Sort by date
            combinedResults = combinedResults.OrderBy(ce => ce.LedgerEntry.EntryDate).ToList();
            #endregion

            // The matter's account summary is fetched separately and shown alongside the rows.
            var AccountSummary = AccountingClientService.GetMatterSummary(matter.MatterID);

            #region create report source data
            var reportData = new CombinedLedgerReportData
            {
                Matter = matter,
                AccountSummary = AccountSummary,
                combinedLedgerEntryData = combinedResults
            };
            #endregion

            #region set Reporting context
            ReportContext reportContext = new ReportContext();

            // The division ID is taken from the matter when present.
            if (reportData.Matter != null)
                reportContext.State[ReportContext.DivisionID] = reportData.Matter.DivisionID;
            #endregion

            #region create report
            var report = ReportRegistryService.CreateReport<CombinedMatterLedgerReport>("report://Accounting/CombinedMatterLedgerReport", reportContext);
            #endregion
            
            String reportTitle = null;
            // A null or empty report title is passed to SetData as null.
            if (!String.IsNullOrEmpty(eventTarget.ReportTitle))
                reportTitle = eventTarget.ReportTitle;

            report.SetData(reportTitle, reportData);
            #region Set Report Distribution Arguments
            var distributionItem = new GenericDistributableItem { Distributable = report };
            // The distribution title is the matter number, "-Combined Ledger Report-" and today's
            // date in yyyy-MM-dd. Example: matter number M-1 gives "M-1-Combined Ledger Report-"
            // followed by the date.
            distributionItem.DistributionArgs[DistributionItemArgKey.DistributableTitle] =
                        string.Format("{0}-Combined Ledger Report-{1:yyyy-MM-dd}",
                               matter.MatterNumber,
                                    DateTime.Now);
            distributionItem.DistributionArgs[DistributionItemArgKey.MatterID] = matter.MatterID;
            distributionItem.DistributionArgs[DistributionItemArgKey.ClientID] = matter.ClientID;
            distributionItem.DistributionArgs[DistributionItemArgKey.ShowNotification] = true;
            distributionItem.DistributionArgs[DistributionItemArgKey.DistributableItemType] = DistributionItemType.CombinedLedgerReport;
            distributionItem.DistributionArgs[DistributionItemArgKey.DistributableItemTypeName] = "Report";
            #endregion
            PrintingService.ShowPrintPreview("Combined Ledger Report" + matter.MatterNumber, distributionItem);
            
        }

        #region dependency injection
		/// <summary>
		/// The object builder sets these properties after construction. The action methods use them
		/// for server calls, entity translation, report creation and print preview.
		/// </summary>
		[ServiceDependency]
		public IEntityTranslatorService EntityTranslatorService { get; set; }
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IReportRegistryService ReportRegistryService { get; set; }
        [ServiceDependency]
        public IPrintingService PrintingService { get; set; }

        [ServiceDependency]
        public IAccountingClientService AccountingClientService { get; set; }

        [ServiceDependency]
        public IBusinessCoreClientService BusinessCoreClientService { get; set; }

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        #endregion
        #endregion
    }
}
