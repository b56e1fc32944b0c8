/*
 * Presenter and view helpers for an employee's billing setup: loading budgets and rate sets, and
 * keeping one stored signature file per employee. OnViewSet fills the view's lookups (budget
 * types, cost centres, active rate sets) and keeps the rate set list, which LoadData may later
 * extend. The employee arrives through event broker topics: the changed event sets the working
 * employee and remembers its saved signature location, and the committed event saves the budgets,
 * reloads them and deletes a signature the saved record no longer points at. LoadData does nothing
 * until an employee has been received.
 */
using System;
using System.Linq;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using System.Collections.Generic;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public partial class EmployeeBillingView : BaseView, IRibbonTabPageView, IEmployeeBillingView, ICommitableView
    {
        /// <summary>
        /// True when the budget's short-typed BudgetType equals the currently selected budget type
        /// cast to short.
        /// </summary>
        private bool IsSelectedBudgetType(EmployeeBudget eb)
		{
            return eb.BudgetType == (short)_selectedBudgetType;
		}

        /// <summary>
        /// Appends a new budget row for the current employee under the selected budget type,
        /// wrapping the account budget's inner entity.
        /// </summary>
        private void AddEmployeeBudget(UIAccountBudget ab)
		{
            _allEmployeeBudgets.Add(new EmployeeBudget
            {
                EmployeeID = _employee.EmployeeID,
                BudgetType = (short)_selectedBudgetType,
                AccountBudget = ab.Inner
            });
		}
    }

    public class EmployeeBillingViewPresenter : BaseAccountingPresenter<IEmployeeBillingView>
    {
        /// <summary>
        /// Working copy of the employee; SaveSignature writes its StorageID here before it is
        /// committed.
        /// </summary>
        private FormattedEmployee _employee;
        /// <summary>
        /// Budgets shown in the view and saved on commit; stays null until LoadData runs, so a
        /// commit before that saves nothing.
        /// </summary>
        private List<EmployeeBudget> budgets;
        /// <summary>
        /// Rate sets bound to the view's lookup; LoadData may append the employee's own rate set to
        /// this same list.
        /// </summary>
        private IList<UIRateSet> rateSets;
        /// <summary>
        /// Signature location as last saved or committed; a different StorageID on _employee means
        /// that file is only uploaded, not yet committed.
        /// </summary>
        private string _storedStorageID;

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        protected override void OnViewSet()
        {
            base.OnViewSet();

            // Wraps every cost centre, found with empty criteria, in a UI decorator the tracking
            // list manages.
            var costCentres = new DecoratedItemTrackingList<CostCentre, UICostCentre>(
    AccountingService.FindCostCentres(new CostCentreCriteria()).ToList(), entity => new UICostCentre(entity));

            // Only active rate sets are loaded here; an inactive one assigned to the employee is
            // added by LoadData.
            rateSets = AccountingService.FindRateSets(new RateSetCriteria { ActiveOnly = true }).Select(rs => new UIRateSet(rs)).ToList();
            View.OnUpdateLookUp(EnumUtils.ToBindingList<FeeEarnerBudgetType, FeeEarnerBudgetTypeInfo>(), costCentres, rateSets);
        }

        public void LoadData()
        {
            if (_employee == null)
		        return;

            // Starts empty so an employee the accounting service doesn't return shows, and later
            // saves, no budgets.
            budgets = new List<EmployeeBudget>();
            var employee = AccountingService.GetAccountingEmployee(_employee.EmployeeID);

            if (employee != null)
            {
                budgets = employee.Budgets.Select(eb =>
		        {
		            // Copies the aggregate's account budget onto the budget itself, because the
		            // commit rebuilds aggregates from each budget alone.
		            eb.EmployeeBudget.AccountBudget = eb.AccountBudget;
		            return eb.EmployeeBudget;
		        }).ToList();
            }

            // Null when OnViewSet has not yet run, in which case no rate set is added.
            if (rateSets != null)
            {
                // Example: active sets 1 and 2 are loaded and the employee uses set 5; set 5 is
                // fetched by ID and appended so the lookup can still show it.
                if (_employee.RateSetID.HasValue && !rateSets.Any(rs => rs.RateSetID == _employee.RateSetID))
                {
                    var employeeRateSet =
                        AccountingService.FindRateSets(new RateSetCriteria { RateSetID = _employee.RateSetID }).Select(
                            rs => new UIRateSet(rs)).FirstOrDefault();

                    if (employeeRateSet != null)
                    {
                        rateSets.Add(employeeRateSet);
                    }
                }
            }
            View.OnUpdateData(_employee, budgets);
        }

        public byte[] LoadSignature()
        {
            // Reads the file at the employee's StorageID; a missing file yields null rather than
            // data.
            var file = StorageService.Download(new TransferRequest { Location = new Uri(_employee.StorageID) });

            return file == null ? null : file.Data;
        }

        public void SaveSignature(byte[] signature, string fileName)
        {
            // A signature uploaded since the employee was last saved is removed before uploading;
            // the saved one only once the employee is committed, so each employee keeps one
            // stored file.
            if (!string.IsNullOrWhiteSpace(_employee.StorageID) && _employee.StorageID != _storedStorageID)
            {
                StorageService.Delete(new Uri(_employee.StorageID));
            }

            // The location the storage service returns becomes the employee's StorageID, held only
            // in memory until the employee is committed.
            _employee.StorageID = StorageService.Upload(new RemoteFileInfo
            {
                Data = signature,
                FileName = fileName,
                Location = new Uri(@"evlalin:///EmployeeSignature/")
            }).Location.ToString();
        }

        [EventSubscription("BusinessCore.EmployeeEditEmployeeChanged")]
        public void OnEmployeeChanged(object sender, EventArgs<FormattedEmployee> e)
        {
            _employee = e.Data;
            // The incoming StorageID is the saved one, and becomes the baseline SaveSignature and
            // the commit compare against.
            _storedStorageID = e.Data?.StorageID;
        }

        [EventSubscription("BusinessCore.EmployeeEditEmployeeCommitted")]
        public void OnEmployeeCommitted(object sender, EventArgs<FormattedEmployee> e)
        {
            _employee = e.Data;

            // Saves all budgets under the committed employee ID, then reloads so the view shows
            // the stored state.
            if (budgets != null)
            {
                AccountingService.SaveAccountingEmployee(e.Data.EmployeeID, budgets.Select(eb => new LANBEREX.WebService.ServiceContracts.DataTypes.EmployeeBudgetAggregate { EmployeeBudget = eb, AccountBudget = eb.AccountBudget }).ToList());
                LoadData();
            }

            // The signature the saved employee pointed at before is removed once the committed
            // record no longer points at it, whether it was replaced or cleared.
            if (!string.IsNullOrWhiteSpace(_storedStorageID) && string.Compare(_storedStorageID, e.Data.StorageID, true) != 0)
            {
                StorageService.Delete(new Uri(_storedStorageID));
            }
            // Makes the committed location the new baseline for later deletes.
            _storedStorageID = e.Data.StorageID;
        }
        [ServiceDependency]
        public IStorageService StorageService { get; set; }
    }
}
