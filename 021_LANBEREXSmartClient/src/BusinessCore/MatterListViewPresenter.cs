/*
 * Drives the matter list view: searches, a recently-used fallback, extension column values,
 * printing and edit actions, all working on the list held in one field. Every search goes through
 * FindBySearchCriteria, which overlays the client or employee context received from the edit
 * presenters' change events onto the caller's criteria and keeps a closure that undoes that
 * overlay, so Reload can re-run with whatever context is current. Searches and extension lookups
 * run on a thread-pool task before the view is updated, and committed-matter events refresh
 * matching rows in place.
 */
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.BusinessCore.Interface.DataTypes;
using LANBEREX.WebService.ServiceContracts;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface;
using LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Reports;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.UI;
using LANBEREX.WebService.ServiceContracts.BusinessCore.Events;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes.Reports;
using Microsoft.Practices.CompositeUI.EventBroker;
using MatterSearchCriteria = LANBEREX.BusinessCore.Interface.DataTypes.MatterSearchCriteria;

namespace LANBEREX.SmartClient.BusinessCore
{
    public class MatterListViewPresenter : BaseBusinessCorePresenter<IMatterListView>
    {
        private string AsyncCalcTaskID = System.Guid.NewGuid().ToString();
        /// <summary>
        /// Current list shown in the view; null until the first load, and read by Print and the
        /// commit handler.
        /// </summary>
        private IPagedList<FormattedMatter> matters;
        private MatterSearchCriteria criteria;
        /// <summary>
        /// Restores the ClientID and EmployeeID the caller set before context was applied; Reload
        /// calls it so context from an earlier search does not stick to the stored criteria.
        /// </summary>
        private System.Action restoreCriteria;
        /// <summary>
        /// Set from the client and employee change events; when non-null it replaces ClientID (or
        /// EmployeeID for the employee context) in every search, and the client is passed as the
        /// target for new matters.
        /// </summary>
        private FormattedClient contextClient;
        private FormattedEmployee contextEmployee;

        public override void OnViewReady()
        {
            base.OnViewReady();
            View.UpdateLookupData(EnumUtils.ToBindingList<MatterStatusType, MatterStatusTypeInfo>());
        }

        public override void OnCloseView()
        {
            CloseView();
        }

        public IPagedList<FormattedMatter> FindCommonlyUsedMatters()
        {
            // The recently used matters are translated to Matter and wrapped for display, and the
            // result also becomes the current list.
            matters = new ItemTrackingList<FormattedMatter>(
                SmartClientService
                    .FindRecentlyUsed<MatterSimpleAggregate>()
                    .Select(ma => new FormattedMatter(EntityTranslatorService.Translate<Matter>(ma))).ToList());
            return matters;
        }

        public void FindByKeywords(string keywords)
        {
            // Keyword, client and employee searches all pass PageInfo(0, 200), the same value used
            // when no page is given.
            FindBySearchCriteria(new MatterSearchCriteria {Keywords = keywords}, new PageInfo(0, 200));
        }

        public void FindByClientID(long clientId)
        {
            FindBySearchCriteria(new MatterSearchCriteria {ClientID = clientId}, new PageInfo(0, 200));
        }

        public void FindByEmployeeID(long employeeId)
        {
            FindBySearchCriteria(new MatterSearchCriteria {EmployeeID = employeeId}, new PageInfo(0, 200));
        }

        // ReSharper disable once AsyncConverter.AsyncMethodNamingHighlighting
        public async void FindBySearchCriteria(MatterSearchCriteria criteria, PageInfo pageInfo)
        {
            // The method is async void, so callers return before the search finishes; the criteria
            // object is stored and later changed in place.
            this.criteria = criteria;
            restoreCriteria = null;

            if (criteria != null)
            {
                var callerClientId = criteria.ClientID;
                var callerEmployeeId = criteria.EmployeeID;
                // Captures the caller's values before context overrides them. Example:
                // FindByClientID(5) with context client 9 searches for client 9; Reload restores 5
                // first, then this method applies whatever context is current, or keeps 5 if none
                // is.
                restoreCriteria = () =>
                {
                    criteria.ClientID = callerClientId;
                    criteria.EmployeeID = callerEmployeeId;
                };
                // apply context
                if (contextClient != null)
                {
                    // Context only replaces a value when it is set; a null context leaves the
                    // caller's value as given.
                    criteria.ClientID = contextClient.ClientID;
                }

                if (contextEmployee != null)
                {
                    criteria.EmployeeID = contextEmployee.EmployeeID;
                }

                // load
                if (pageInfo == null)
                {
                    pageInfo = new PageInfo(0, 200);
                }

                // The search runs on a thread-pool task, and await resumes on the caller's
                // synchronization context, if any, before View.UpdateView runs.
                matters = await Task<ItemTrackingList<FormattedMatter>>.Run(()=>
                    new ItemTrackingList<FormattedMatter>(ModuleService.FindMattersByCriteriaSet(criteria, pageInfo, true)));
                View.UpdateView(matters, criteria);
            }
            else if (contextClient == null && contextEmployee == null)
            {
                // there is neither a criteria nor an active context
                matters = new ItemTrackingList<FormattedMatter>(
                    SmartClientService
                        .FindRecentlyUsed<MatterSimpleAggregate>()
                        .Select(ma => new FormattedMatter(EntityTranslatorService.Translate<Matter>(ma))).ToList());
                // Reached only when criteria is null and neither context is set; a null criteria
                // while a context is set changes nothing.
                View.UpdateView(matters, criteria);
            }
        }

        public async Task LoadExtensionColumnValues(IList<FormattedMatter> matters, IList<ExtensionColumnInfo> columns)
        {
            IDictionary<FormattedMatter, ConcurrentDictionary<string, object>> allValues = null;
            // An empty column list skips the request and leaves the view's extension values
            // untouched.
            if (columns.Count == 0)
            {
                return;
            }

            // The parameter shadows the matters field, so values are fetched for the rows passed
            // in, which need not be the current list.
            var args = new ItemListExtensionValuesEventArgs("MatterList", matters.Select(mt => mt.MatterID).ToList(), columns);
            // Fire is called on a thread-pool task with global scope, and the values are read from
            // args only after it completes.
            await Task.Run(() => WorkItem.EventTopics["ItemListExtensionValuesRequested"].Fire(this, args, null, PublicationScope.Global));

            var allValuesMutable = new Dictionary<FormattedMatter, ConcurrentDictionary<string, object>>();
            // Builds one dictionary per matter keyed by FieldID; a repeated matter or FieldID
            // overwrites the earlier entry rather than throwing.
            foreach (var mt in matters)
            {
                var valuesByMt = new ConcurrentDictionary<string, object>();
                allValuesMutable[mt] = valuesByMt;
                foreach (var clm in columns)
                {
                    valuesByMt[clm.FieldID] = args.GetValue(mt.MatterID, clm.FieldID);
                }
            }

            allValues = allValuesMutable;
            View.OnUpdateExtensionColumnValues(allValues);
        }

        public void Reload(PageInfo page)
        {
            // Undoing the context overlay first lets FindBySearchCriteria apply the context that
            // holds now, so a context cleared since the last search no longer filters.
            restoreCriteria?.Invoke();
            FindBySearchCriteria(criteria, page);
        }

        public void CreateMatter()
        {
            // contextClient may be null, in which case the target carries no client.
            ActionCatalog.Execute("O:BusinessCore.CreateNewMatter", WorkItem.Parent, this, new MatterActionTarget {Client = contextClient});
        }

        public void EditMatter(FormattedMatter matter)
        {
            ActionCatalog.Execute("O:BusinessCore.EditMatter", WorkItem.Parent, this, matter.MatterID);
        }

        public void DeleteMatter(FormattedMatter matter)
        {
            ActionCatalog.Execute("O:BusinessCore.DeleteMatter", WorkItem.Parent, this, matter.MatterID);
        }

        public void Print()
        {
            var print_context = new LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.ReportContext { };
            var report = this.ReportRegistryService.CreateReport<MatterListReport>("report://SelbeRa/BusinessCore/MatterListReport", print_context);
            // Rows mirror the current list: with no list loaded Matters is null, a matter without
            // a division gets a null DivisionName, and Status is cast to MatterStatusType to get
            // its display name.
            var data = new MatterListReportData()
            {
                Matters = matters?.Select(m => new MatterListReportRow()
                {
                    ClientName = m.ClientName,
                    DivisionName = m.Division == null ? null : m.Division.DivisionName,
                    MatterDetails = m.Details,
                    MatterNumber = m.MatterNumber,
                    MatterStatus = EnumUtils.GetDisplayName((MatterStatusType)m.Status),
                    MatterCategory = m.MatterCategory,
                    InstructionDate = m.InstructionDate,
                    ResponsiblePerson = m.ResponsiblePersonName,
                    ResponsiblePersonInitials = m.ResponsiblePersonInitials,
                    ActingPerson = m.ActingPersonName,
                    ActingPersonInitials = m.ActingPersonInitials,
                    Comments = m.Comments
                }).ToArray(),
                Criteria = null
            };
            report.SetData(data);
            this.PrintingService.ShowPrintPreview("Matter List", report);
        }

        [EventSubscription("BusinessCore.ClientEditClientChanged")]
        public void OnClientEditClientChanged(object sender, EventArgs<FormattedClient> e)
        {
            // A change event carrying null clears the context, so later searches use the caller's
            // ClientID again.
            contextClient = e.Data;
            View.SetContextMode(e.Data);
        }

        [EventSubscription("BusinessCore.EmployeeEditEmployeeChanged")]
        public void OnEmployeeEditEmployeeChanged(object sender, EventArgs<FormattedEmployee> e)
        {
            contextEmployee = e.Data;
            View.SetContextMode(e.Data);
        }

        [EventSubscription("event://LANBEREX.BusinessCore/MatterCommitted")]
        public void OnMatterEditMatterCommitted(object sender, MatterCommittedEventArgs e)
        {
            if (matters == null)
            {
                return;
            }

            // SingleOrDefault throws if the list holds the same MatterID twice; a committed matter
            // that is not in the list is ignored.
            var matter = matters.SingleOrDefault(mt => mt.MatterID == e.Entity.Matter.MatterID);
            if (matter != null)
            {
                // The existing row is updated in place rather than replaced, so it keeps its
                // position in the list.
                matter.Decorate(EntityTranslatorService.Translate<Matter>(e.Entity));
            }
        }
    }
}
