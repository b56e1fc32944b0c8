/*
 * Lets the user pick clients and produce account statements for them, both on screen and as a
 * batch report task. FindClientStatements turns the UI criteria into client and statement service
 * criteria and runs a paged search on a background task. It then hands the results to the view on
 * the calling thread and keeps the criteria in fields for FindMatters and Process to reuse.
 * Process builds one client's statement report and fills the distribution arguments that route it.
 * The batch entry points deserialize criteria and return lazily paged results that re-run the same
 * search for each page.
 */
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Configuration;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Services;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Module.Constants;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using FormattedInvoice = LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedInvoice;

namespace LANBEREX.SmartClient.Accounting.Views;

/// <summary>
/// Persisted view settings, each layout stored as raw bytes; only members marked DataMember take
/// part in data-contract serialization.
/// </summary>
[DataContract]
internal class PrintStatementViewConfig : BaseConfig
{
    [DataMember]
    public byte[] SearchViewLayout { get; set; }

    [DataMember]
    public byte[] InvoiceSearchViewLayout { get; set; }

    [DataMember]
    public byte[] SelectionViewLayout { get; set; }

    [DataMember]
    public byte[] InvoiceSelectionViewLayout { get; set; }
}

public class PrintStatementViewPresenter : PrintStatementPresenterBase<ISelectClientView>, IBatchReportTaskPresenter
{
    /// <summary>
    /// Written on the background task and read in its continuation; after a failed search it keeps
    /// the previous page.
    /// </summary>
    private IPagedList<UIClientAccountSummary> searchResults;

    /// <summary>
    /// A BindingList, so controls bound to it get change notifications; created here so OnViewReady
    /// can hand the same instance to the view.
    /// </summary>
    private IList<UIClientAccountSummary> selectedClients;

    /// <summary>
    /// While set, further calls to FindClientStatements start no new search and are dropped rather
    /// than queued.
    /// </summary>
    private bool _reloadingInProgress;

    /// <summary>
    /// Criteria of the last search actually started, reused by FindMatters for every page it
    /// fetches.
    /// </summary>
    private ClientSearchCriteria _clientCriteria;

    private StatementCriteria _accountingCriteria;

    /// <summary>
    /// Last UI criteria seen, from either the view or a batch request; Process reads its statement
    /// template ID.
    /// </summary>
    private PrintStatementSearchCriteria _uiCriteria;

    public PrintStatementViewPresenter()
    {
        selectedClients = new BindingList<UIClientAccountSummary>();
    }

    public override void OnViewReady()
    {
        base.OnViewReady();
        base.View.UpdateSelectedList(selectedClients);
    }

    public void FindClientStatements(PrintStatementSearchCriteria criteria, PageInfo pageInfo = null)
    {
        ClientSearchCriteria clientCriteria;
        StatementCriteria accountingCriteria;
        _uiCriteria = criteria;
        criteria.GetServiceCriteria(out clientCriteria, out accountingCriteria);
        if (pageInfo == null)
        {
            pageInfo = new PageInfo(0, 200);
        }
        // This and the _uiCriteria assignment run even when the guard below skips the search.
        SetContextMode(criteria);
        if (!_reloadingInProgress)
        {
            _reloadingInProgress = true;
            _clientCriteria = clientCriteria;
            _accountingCriteria = accountingCriteria;
            // The lambdas capture the locals, not the fields.
            // TaskScheduler.FromCurrentSynchronizationContext throws if the caller has no
            // synchronization context, so this must be called from the UI thread.
            Task.Factory.StartNew(delegate
            {
                searchResults = DoFindClientStatements(clientCriteria, accountingCriteria, pageInfo);
            }).ContinueWith(delegate(Task t)
            {
                // Cleared before the outcome is checked, so a failed search still lets the next
                // one start.
                _reloadingInProgress = false;
                if (t.Exception != null)
                {
                    // The error goes to a global topic, and the view keeps showing its previous
                    // results.
                    base.WorkItem.EventTopics["E:Infrastructure.Interface.ShowErrorMessage"].Fire(this, new LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<Exception>(t.Exception), null, PublicationScope.Global);
                }
                else
                {
                    base.View.UpdateSearchResults(searchResults);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }
    }

    private IPagedList<UIClientAccountSummary> DoFindClientStatements(ClientSearchCriteria clientCriteria, StatementCriteria accountingCriteria, PageInfo pageInfo)
    {
        // Each service row is translated, given the criteria's aging periods and the presenter's
        // synchronization context, and the page is wrapped in an ItemTrackingList.
        return new ItemTrackingList<UIClientAccountSummary>(PagedListBuilder.Build(AccountingService.FindClientStatements(clientCriteria, accountingCriteria, pageInfo), delegate(ClientAccountSummary sa)
        {
            UIClientAccountSummary uIClientAccountSummary = base.EntityTranslatorService.Translate<UIClientAccountSummary>(sa);
            uIClientAccountSummary.AgingPeriods = accountingCriteria.AgingPeriods;
            uIClientAccountSummary.SyncContext = base.SynchronizationContext;
            return uIClientAccountSummary;
        }));
    }

    public DevExpress.XtraReports.UI.XtraReport Process(UIClientAccountSummary item, bool preview = false)
    {
        // Null before any search or batch request has set criteria.
        string statementTemplateID = _uiCriteria?.StatementTemplateID;
        DevExpress.XtraReports.UI.XtraReport result = PrepareStatement(item, statementTemplateID);
        if (!preview)
        {
            // Preview runs leave the client's stored property untouched.
            base.BusinessCoreService.UpdateClientPropertyValue(item.Client.ClientID, 21L, DateTime.Now);
        }
        IDistributableItem distributableItem = item;
        // When a context matter is present, the client-based title below is replaced by one built
        // from the matter number, and its matter ID is added.
        FormattedMatter formattedMatter = base.WorkItem.Items["item://LANBEREX.SmartClient.Accounting/IssueStatementWorkItem/ContextMatter"] as FormattedMatter;
        // The title takes the form Statement-today's date as yyyy-MM-dd, then the client's full
        // name, then the client ID in brackets.
        distributableItem.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableTitle"] = $"Statement-{DateTime.Today:yyyy-MM-dd}-{item.FormattedClient.FullName}[{item.FormattedClient.ClientID}]";
        // Collects the matter IDs of all invoices, keeping duplicates.
        distributableItem.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.MatterIDs"] = (from iv in item.Invoices
                                                    select iv.MatterID).ToArray();
        distributableItem.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.ClientID"] = item.FormattedClient.ClientID;
        if (formattedMatter != null)
        {
            distributableItem.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableTitle"] = $"Statement-{DateTime.Today:yyyy-MM-dd}-{formattedMatter.MatterNumber}";
            distributableItem.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.MatterID"] = formattedMatter.MatterID;
        }
        // Marks the item ready only after its arguments are filled in.
        distributableItem.DistributionProcessStatus = DistributionProcessStatus.ReadyToDistribute;
        distributableItem.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemType"] = "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.InvoiceStatement";
        distributableItem.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemTypeName"] = "Statement";
        distributableItem.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.Function"] = SMTPConfig.Functions.Statement;
        return result;
    }

    public IEnumerable<IDistributableItem> FindMatters()
    {
        // Each page re-queries the service with the stored criteria, so the enumeration follows
        // whatever search was started most recently.
        return new PagedEnumerable<UIClientAccountSummary>((PageInfo pageInfo) => PagedListBuilder.Build(DoFindClientStatements(_clientCriteria, _accountingCriteria, pageInfo), (UIClientAccountSummary i) => i));
    }

    string IBatchReportTaskPresenter.ReportName => "report://LANBEREX.SmartClient.Accounting/ClientStatement";

    IEnumerable<IDistributableItem> IBatchReportTaskPresenter.FindItems(string criteria)
    {
        // Stored so Process uses this request's statement template; ContextCriteria is updated for
        // the base presenter.
        PrintStatementSearchCriteria printStatementSearchCriteria = SerializationUtils.GetObject<PrintStatementSearchCriteria>(criteria);
        _uiCriteria = printStatementSearchCriteria;
        printStatementSearchCriteria.GetServiceCriteria(out var clientCriteria, out var statementCriteria);
        ContextCriteria = statementCriteria;
        // Captures this request's criteria rather than the fields, so later interactive searches
        // do not change what this enumeration returns.
        return new PagedEnumerable<UIClientAccountSummary>((PageInfo pageInfo) => PagedListBuilder.Build(DoFindClientStatements(clientCriteria, statementCriteria, pageInfo), (UIClientAccountSummary i) => i));
    }

    void IBatchReportTaskPresenter.Process(IDistributableItem item)
    {
        // Throws InvalidCastException for any other item type. Process runs with preview false, so
        // the client property is updated.
        UIClientAccountSummary clientSummary = (UIClientAccountSummary)item;
        ((IDistributableItem)clientSummary).Distributable = Process(clientSummary);
    }

    internal void OpenMatter(long matterId, WorkItem workitem)
    {
        // Passes the matter ID to the matter editor registered in the action catalog.
        ActionCatalog.Execute("O:BusinessCore.EditMatter", workitem, this, matterId);
    }

    internal void PrintInvoice(long invoiceId, WorkItem workItem)
    {
        PrintInvoiceTarget target = new PrintInvoiceTarget
        {
            InvoiceID = invoiceId
        };
        ActionCatalog.Execute("O:Accounting.PrintInvoice", workItem, this, target);
    }

    internal void EditInvoice(FormattedInvoice[] invoices, WorkItem parent)
    {
        // Opens the invoices in the parent of this presenter's work item, with in-place editing
        // turned off.
        ActionCatalog.Execute("O:Accounting.OpenInvoice", base.WorkItem.Parent, this, new OpenInvoiceTarget
        {
            Invoices = invoices,
            InPlaceEdit = false
        });
    }
}
