using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;

using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Constants;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.BusinessCore.Interface.DataTypes;
using Task = System.Threading.Tasks.Task;

namespace LANBEREX.SmartClient.Accounting.Views
{
  public class RateDefinitionListViewPresenter : BaseAccountingPresenter<IRateDefinitionListView>
  {
    #region Fields
    private ItemTrackingList<FormattedRateDefinition> _rateDefinitions;
    private IList<FormattedTaskType> _taskTypes;
    private IList<FormattedBillingGrade> _billingGrades;
    private IList<FormattedBillingGrade> _deletedBillingGrades;
    private RateDefinitionCriteria _criteria;
    private FormattedMatter _contextMatter;
    private FormattedClient _contextClient;
    private FormattedEmployee _contextEmployee;
    private UIProperty _jobTitleProp;
    private IList<string> _matterCategories;
    private FormattedAccountingMatter _accountingMatter;
    private RateDefinition[] _rates;
    #endregion

    #region Methods
    /// <summary>
    /// Sets the context of the billing rate view list.
    /// </summary>
    /// <param name="matter"> The matter is in context. </param>
    public void SetContext(FormattedMatter matter)
    {
      _contextMatter = matter;
    }

    /// <summary>
    /// Sets the context of the billing rate view list.
    /// </summary>
    /// <param name="client"> The client is in context. </param>
    public void SetContext(FormattedClient client)
    {
      _contextClient = client;
    }

    /// <summary>
    /// Sets the context of the billing rate view list.
    /// </summary>
    /// <param name="employee"> The employee is in context. </param>
    public void SetContext(FormattedEmployee employee)
    {
      _contextEmployee = employee;
    }

    /// <summary>
    /// Handles the matter change event to auto-populate the list.
    /// </summary>
    /// <param name="sender"> The sender of the event. </param>
    /// <param name="e"> The event args. </param>
    [EventSubscription("BusinessCore.MatterEditMatterChanged")]
    public void OnMatterChanged(object sender, 
                                EventArgs<FormattedMatter> e)
    {
      SetContext(e.Data);
    }

    /// <summary>
    /// Handles the client change event to auto-populate the list.
    /// </summary>
    /// <param name="sender"> The sender of the event. </param>
    /// <param name="e"> The event args. </param>
    [EventSubscription("BusinessCore.ClientEditClientChanged")]
    public void OnClientChanged(object sender,
                                EventArgs<FormattedClient> e)
    {
      SetContext(e.Data);
    }
    
    /// <summary>
    /// Loads the rate definitions.
    /// </summary>
    public void LoadData(RateDefinitionCriteria criteria)
    {
      // The context IDs are written into the criteria object that the caller passed in, so the
      // caller sees them too. Context that is set overrides any ID already on the criteria.
      _criteria = criteria;

      // add matter and client ids
      if (_contextClient != null)
        _criteria.ClientID = _contextClient.ClientID;              

      if (_contextMatter != null)
        _criteria.MatterID = _contextMatter.MatterID;

      if (_contextEmployee != null)
        _criteria.EmployeeID = _contextEmployee.EmployeeID;

      // Load the matter rate definitions by matter
      LoadMatterRateDefinitions();
      // This must follow LoadMatterRateDefinitions, because ReloadData reads _accountingMatter and
      // _rates to filter task types.
      ReloadData();
    }

    public void LoadMatterRateDefinitions()
    {
      // The matter and its rate set are fetched only when the configuration asks to limit task
      // types. Otherwise _accountingMatter and _rates keep whatever earlier values they had.
      if (AccountingService.GetAccountingConfig().OnlyTaskTypesLinkedMatterRateSet)
      {
        if (_criteria.MatterID != null)
        {
          // Get the matter to fetch its ratesetid
          _accountingMatter = new FormattedAccountingMatter(
             AccountingService.GetAccountingMatter(_criteria.MatterID.Value));

          _rates = AccountingService.FindRateDefinitions(new RateDefinitionCriteria
          {
            RateSetID = _accountingMatter.RateSetID
          });          
        }        
      }
    }
    /// <summary>
    /// Reloads the rate definitions and update the view.
    /// </summary>
    public async void ReloadData()
    {
      try
      {
        // The service lookups run on a worker thread, and the view is updated only after the await
        // returns to the UI thread.
        await Task.Run(() =>
        {
          _rateDefinitions = GetRateDefinitions(_criteria);

          var config = AccountingService.GetAccountingConfig();

          _taskTypes = AccountingService.FindWorkItemTaskTypes(
             new WorkItemTaskTypeCriteria()).Select(tt => new FormattedTaskType(tt)).ToList();

          // When the filter is on and a matter's rate set was loaded, only task types that appear
          // in that rate set's definitions are offered. If the rate set has no definitions, the
          // full list is kept.
          if (config.OnlyTaskTypesLinkedMatterRateSet)
          {
            // _rates is assigned only when the filter is on and a matter ID was set, and
            // _accountingMatter is assigned along with it, so checking _accountingMatter first
            // keeps _rates.Any() from running on null.
            if ((_criteria.MatterID != null)
              && (_accountingMatter != null)
              && (_rates.Any())
              && (_rates.Count() > 0))
            {
              // This may contain null task type IDs, which match only task types whose own ID is
              // null.
              List<long?> taskTypesIDs =   
                (from r in _rates
                select r.TaskTypeID).ToList();            

              _taskTypes = (from t in _taskTypes
                            where taskTypesIDs.Contains(t.TaskTypeID)
                            select t).ToList();
            }
          }

          _billingGrades = AccountingClientServices.FindBillingGrades(false);

          _deletedBillingGrades = 
            AccountingClientServices.FindBillingGrades(true)
            .Where(bg => bg.IsDeleted)
            .ToList();

          _matterCategories =
              BusinessCoreService.FindPropertyValues(9L)
              .Select(pv => pv.Value.ToString())
              .OrderBy(pva => pva)
              .ToList();

          // If the job title property can't be loaded, _jobTitleProp keeps its previous value,
          // which is null on the first load, and the view still gets the rest of the data.
          try
          {
            PropertyDataAggregate propinfo =
              BusinessCoreService.GetProperty(4000L);
            _jobTitleProp = new UIProperty(EntityTranslatorService.Translate<Property>(propinfo));
          }
          catch { }
        });

        View.OnUpdateData(_rateDefinitions, _taskTypes, _jobTitleProp, _matterCategories, _billingGrades);
      }
      catch (Exception ex)
      {
        // Any exception thrown inside the background work surfaces here after the await, so load
        // failures are shown to the user rather than lost in the async void method.
        MessageBox.Show("Error retrieving billing rates: " + ex.Message, 
                        "Billing Rates", MessageBoxButtons.OK, MessageBoxIcon.Error);       
      }
    }

    /// <summary>
    /// Returns the rate definitions matching the criteria.
    /// </summary>
    /// <param name="criteria"> The criteria to retrieve data tracking list by. </param>
    /// <returns> The data tracking list. </returns>
    public ItemTrackingList<FormattedRateDefinition> GetRateDefinitions(RateDefinitionCriteria criteria)
    {
      RateDefinition[] rateDefinitions = AccountingService.FindRateDefinitions(criteria);

      IDictionary<long, FormattedMatter> matterMap = null;

      // With a matter in context, every row takes that matter, so the lookup of matters is skipped
      // and matterMap stays null; the row mapping below never reads it in that case.
      if (_contextMatter == null)
      {
        // Retrieve the matteraggregates for the matterids of the list of rate definitions retrieved
        long[] matterIds =
          rateDefinitions.Where(m => m.MatterID != null)
          .Select(r => r.MatterID.Value)
          .Distinct()
          .ToArray();

        // ShowDeleted is set so rows pointing at deleted matters still resolve to a matter.
        // ToDictionary throws if two results share a MatterID.
        matterMap = new PagedEnumerable<MatterSimpleAggregate>(page =>
          BusinessCoreService.FindMattersByCriteriaSet(
             new MatterSearchCriteria { MatterIDs = matterIds, ShowDeleted = true }, page).Results)
              .ToDictionary(m => m.Matter.MatterID,
                            m => new FormattedMatter(EntityTranslatorService.Translate<Matter>(m)));
      }

      IDictionary<long, FormattedClient> clientMap = null;

      if (_contextClient == null)
      {
        // Retrieve the clientaggregates for the clientids of the list of rate definitions retrieved
        long[] clientIds =
          rateDefinitions.Where(m => m.ClientID != null)
          .Select(r => r.ClientID.Value)
          .Distinct()
          .ToArray();

        clientMap = new PagedEnumerable<ClientSimpleAggregate>(page =>
          BusinessCoreService.FindClientsByCriteria(
             new ClientSearchCriteria { ClientIDs = clientIds, ShowDeleted = true }, page))
              .ToDictionary(c => c.Client.ClientID,
                            c => new FormattedClient(EntityTranslatorService.Translate<Client>(c)));
      }

      IDictionary<long, FormattedEmployee> employeeMap = null;

      if (_contextEmployee == null)
      {
        // Retrieve the employeeaggregates for the employeeids of the list of rate definitions retrieved
        long[] employeeIds =
          rateDefinitions.Where(m => m.EmployeeID != null)
          .Select(r => r.EmployeeID.Value)
          .Distinct()
          .ToArray();

        // A single page from 0 to int.MaxValue fetches all matching employees in one call, and
        // inactive and deleted employees are included so that every row can resolve its employee.
        PagedList<EmployeeSimpleAggregate> employees = BusinessCoreService.FindEmployeesByCriteria(
            new EmployeeSearchCriteria
            {
              EmployeeID = employeeIds,
              ShowDeleted = true,
              ShowInactive = true
            },
            new PageInfo(0, int.MaxValue));

        employeeMap =
          employees.ToDictionary(e => e.Employee.EmployeeID,
             e => new FormattedEmployee(EntityTranslatorService.Translate<Employee>(e)));
      }

      return new ItemTrackingList<FormattedRateDefinition>(
        rateDefinitions.Select(rd =>
        {
          FormattedRateDefinition rateDefinition = new FormattedRateDefinition(rd);
          // The context object takes priority over the row's own ID. An ID missing from the map
          // gives null rather than an exception.
          rateDefinition.Employee = _contextEmployee ??
                                      (rd.EmployeeID == null
                                      ? null
                                      : employeeMap.GetValueOrDefault(rd.EmployeeID.Value));
          rateDefinition.Matter = _contextMatter ??
                                      (rd.MatterID == null
                                      ? null
                                      : matterMap.GetValueOrDefault(rd.MatterID.Value));
          rateDefinition.Client = _contextClient ??
                                      (rd.ClientID == null
                                      ? null
                                      : clientMap.GetValueOrDefault(rd.ClientID.Value));

          return rateDefinition;
        }).ToList());
    }

    /// <summary>
    /// Commits changes to the data back to the database and reloads the data.
    /// </summary>
    public void Commit()
    {

      // Nothing has been loaded before the first reload finishes, so there is nothing to save yet.
      if (_rateDefinitions != null)
      {
        // Added and modified rows are sent whole. Deleted rows are sent only by RateTypeID.
        AccountingService.SaveRateDefinitions(
           (from frd in _rateDefinitions.GetChanges(EntityChangeType.Added | EntityChangeType.Updated) select frd.Inner).ToArray(),
           (from frd in _rateDefinitions.GetChanges(EntityChangeType.Deleted) select frd.RateTypeID).ToArray());

        // The event is raised globally before the reload so that other views can refresh too.
        // ReloadData is async and is not awaited, so Commit returns before this view has
        // refreshed.
        WorkItem.EventTopics["event://LANBEREX.Accounting/RateDefinitionsChanged"].Fire(this, null, WorkItem, PublicationScope.Global);
        ReloadData();
      }
    }
    
    /// <summary>
    /// Gets the name of the billing grade asked of it, appended with "(deleted)" if it's been deleted.
    /// Return null if not found or set.
    /// </summary>
    /// <param name="billingGradeID">The ID of the billing grade to find, or null.</param>
    public string GetDeletedBillingGradeName(long? billingGradeID)
    {
      // A null ID, or one that isn't among the deleted grades, both give null.
      if (!billingGradeID.HasValue)
        return null;

      // _deletedBillingGrades is filled in ReloadData, so calling this before the first load
      // finishes will fail on null.
      var deletedBillingGrade =
        _deletedBillingGrades
        .FirstOrDefault(bg => bg.BillingGradeID == billingGradeID);

      if (deletedBillingGrade != null)
        return deletedBillingGrade.BillingGradeName + "(deleted)";

      return null;
    }
    #endregion
  }
}
