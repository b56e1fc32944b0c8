/*
 * Edits the list of billing grades in a grid and saves the changes through the accounting service.
 * LoadSettings wraps each fetched BillingGrade in a FormattedBillingGrade inside a change-tracking
 * list bound to the grid. It also fills the job-title combo with the values of one property. The
 * Add and Delete buttons change that list, and Delete first refuses grades that are assigned to an
 * employee. Commit validates the list and sends the updated grades and the IDs of deleted ones. It
 * then publishes a global BillingGradesChanged event and reloads, which discards the old tracking
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Task = System.Threading.Tasks.Task;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public partial class BillingGradeConfigView : BaseView, ISettingsItemView, ICommitableView
    {
        #region Data
        /// <summary>
        /// Replaced on every LoadSettings. Commit reads its Updates and Deleted changes, and
        /// validation also reads its Added changes.
        /// </summary>
        private DecoratedItemTrackingList<BillingGrade, FormattedBillingGrade> _grades;
        #endregion

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IReportRegistryService ReportRegistry { get; set; }

        [ServiceDependency]
        public IMessageBoxService MessageBoxService { get; set; }

        #region Constructors
        public BillingGradeConfigView()
        {
            InitializeComponent();
        }
        #endregion

        #region LoadSettings
        public void LoadSettings()
        {
            // Building a new list throws away any edits not yet committed.
            _grades = new DecoratedItemTrackingList<BillingGrade, FormattedBillingGrade>(
                AccountingService.FindBillingGrades(new BillingGradeSearchCriteria()).ToList(), dc =>
                {
                    return new FormattedBillingGrade(dc);
                });
            billingGradeBindingSource.DataSource = _grades;

            // Fetches the property by a fixed ID and sends its values, with no other processing,
            // to the combo items.
            var propertyDataAggregate = BusinessCoreService.GetProperty(4000L);
            var UIProperty = new UIProperty(EntityTranslatorService.Translate<Property>(propertyDataAggregate));
            jobTitleItemComboBox.Items.Clear();
            jobTitleItemComboBox.Items.AddRange(UIProperty.PropertyValues.Select(pv => pv.Value).ToArray());

            // Makes AddNew produce a wrapper around an empty BillingGrade. It is attached to each
            // new list, so it runs once per reload.
            _grades.AddingNew += (s, e) => { e.NewObject = new FormattedBillingGrade(new BillingGrade()); };
        }
        #endregion

        #region Commit
        public override bool ValidateChildren()
        {
            bool valid = true;
            // The base result is kept, but the checks below still run and can only turn it false.
            valid = base.ValidateChildren();
            
            // Added rows with both name and description blank are removed before checking. An
            // added row with only a description is kept and can then fail the name check.
            var itemsToRemove = _grades.GetChanges(LANBEREX.Infrastructure.Interface.Constants.EntityChangeType.Added).Where(dc => (string.IsNullOrWhiteSpace(dc.Inner.BillingGradeName) &&
                string.IsNullOrWhiteSpace(dc.Inner.BillingGradeDescription)));

            if (itemsToRemove.Count() > 0)
            {
                foreach(var item in itemsToRemove)
                {
                    _grades.Remove(item);
                }
            }
                        
            if(_grades.GetChanges(LANBEREX.Infrastructure.Interface.Constants.EntityChangeType.Updates).Any(dc => string.IsNullOrWhiteSpace(dc.Inner.BillingGradeName)))
            {
                MessageBoxService.Show("Billing grade name must be specified for all entries.");
                valid = false;
            }
            else if (_grades.GroupBy(dc => dc.Inner.BillingGradeName.ToLower().Trim()).Any(g => g.Count() > 1))
            {
                MessageBoxService.Show("Billing grade name must be unique.");
                valid = false;
            }                        
                        
            return valid;
        }

        public bool Commit()
        {
            // A failed validation stops the save, and no service call is made.
            var isValid = ValidateChildren();
            if(!isValid)
            {
                return false;
            }
            
            try
            {
                // Updated rows are sent as their inner BillingGrade, and deleted rows are sent
                // only by BillingGradeID.
                AccountingService.SaveBillingGrades(_grades.GetChanges(LANBEREX.Infrastructure.Interface.Constants.EntityChangeType.Updates).Select(cc => cc.Inner).ToArray(),
                    _grades.GetChanges(LANBEREX.Infrastructure.Interface.Constants.EntityChangeType.Deleted).Select(defn => defn.BillingGradeID).ToList());
                // Fired only after the save returns without an exception.
                WorkItem.EventTopics["event://LANBEREX.Accounting/BillingGradesChanged"].Fire(this, EventArgs.Empty, null, PublicationScope.Global);
            }
            catch (Exception ex)
            {
                // On any exception the message is shown and the list is not reloaded, so the
                // user's edits stay in the grid.
                MessageBoxService.Show(ex.Message, "Edit Billing Grades");
                return false;
            }
            // Reloading resets change tracking, so the same changes are not sent again.
            LoadSettings();
            return true;
        }

        /// <summary>
        /// Blocks the UI thread until the lookup completes. A service failure comes out of Wait as
        /// an AggregateException. Returns true if any non-deleted employee billing grade has this
        /// ID.
        /// </summary>
        public bool IsBillingGradeAssigned(long billingGradeID)
        {
            var task = Task.Run(() => GetEmployeeBillingGrades());
            task.Wait();

            return task.Result.Any(g => g.BillingGradeID == billingGradeID);         
        }

        private async Task<List<EmployeeBillingGrade>> GetEmployeeBillingGrades()
        {
            return await Task.Run(() => AccountingService.FindEmployeeBillingGrades(new EmployeeBillingGradeSearchCriteria() { IncludeDeleted = false }).ToList());
        }
        #endregion

        #region Cancel
        /// <summary>
        /// Does nothing, so pending edits remain until the next LoadSettings replaces the list.
        /// </summary>
        public void Cancel()
        {
        }
        #endregion

        private void addPlanButton_Click(object sender, EventArgs e)
        {
            // AddNew raises AddingNew, so the handler set in LoadSettings supplies the item.
            var item = _grades.AddNew();
            // The list index is mapped to a grid row handle, so the new row gets focus and its
            // name cell opens for editing.
            billingGradeGridView.FocusedRowHandle = billingGradeGridView.GetRowHandle(_grades.IndexOf(item));
            billingGradeGridView.FocusedColumn = colGradeName;
            billingGradeGridView.ShowEditor();
        }

        private void deletePlanButton_Click(object sender, EventArgs e)
        {
            // Null when no row is focused or the focused row is not a FormattedBillingGrade.
            var item = billingGradeGridView.GetFocusedRow() as FormattedBillingGrade;
            if(item == null)
            {
                return;
            }

            // The assignment lookup runs before the confirmation, so an assigned grade is never
            // offered for deletion.
            if (IsBillingGradeAssigned(item.BillingGradeID))
            {
                MessageBoxService.Show("Unable to delete billing grade as it is currently assigned to an employee.");
                return;
            }

            if (DialogResult.Yes == MessageBoxService.Show("Are you sure you want to delete this billing grade?", "Billing Grade Config", MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
            {
                // This only removes the row from the bound list, and the service is not called
                // until Commit.
                billingGradeGridView.DeleteRow(billingGradeGridView.FocusedRowHandle);
            }
        }
    }
}
