/*
 * Shows the task types in a grid, two check boxes for the accounting settings, and a button that
 * asks the presenter to make the shortcuts global. LoadSettings reads the presenter's accounting
 * configuration into the check boxes and then asks the presenter for the task types, which arrive
 * through UpdateData. Commit pushes any open cell edit into the grid's list, then hands the two
 * check box values to the presenter. Cancel does nothing.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// The time activities settings page: the task types (name, narration, shortcut) edited in place,
    /// whether a time entry must have a task type and whether only the task types of the matter's
    /// rate set are offered; the user's shortcuts can be made everyone's. Commit saves them.
    /// </summary>
    [SmartPart]
    public class TaskTypeConfigView : BaseView, ITaskTypeConfigView
    {
        private TaskTypeConfigViewPresenter _presenter;
        private readonly GridControl taskTypeGridControl = new GridControl { Dock = DockStyle.Fill };
        private readonly GridView taskTypeGridView = new GridView();
        private readonly CheckEdit taskTypeMandatoryCheckEdit = new CheckEdit { Text = "A time entry must have a task type", Dock = DockStyle.Top };
        private readonly CheckEdit linkedRateSetCheckEdit = new CheckEdit { Text = "Offer only the task types of the matter's rate set", Dock = DockStyle.Top };

        public TaskTypeConfigView()
        {
            taskTypeGridControl.MainView = taskTypeGridView;
            taskTypeGridView.GridControl = taskTypeGridControl;
            var globalButton = new SimpleButton { Text = "Set Shortcuts for Everyone", Dock = DockStyle.Bottom };
            globalButton.Click += (s, e) => _presenter.SetAsGlobalConfigs();
            // The grid is first in the array, so it docks last and fills the space the check boxes
            // and the button leave.
            Controls.AddRange(new Control[] { taskTypeGridControl, linkedRateSetCheckEdit, taskTypeMandatoryCheckEdit, globalButton });
        }

        [CreateNew]
        public TaskTypeConfigViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        /// <summary>
        /// The check boxes are set from the configuration before OnViewReady, which leads to
        /// UpdateData filling the grid.
        /// </summary>
        public void LoadSettings()
        {
            var config = _presenter.AccountingConfig;
            taskTypeMandatoryCheckEdit.Checked = config.TaskTypeMandatory;
            linkedRateSetCheckEdit.Checked = config.OnlyTaskTypesLinkedMatterRateSet;
            _presenter.OnViewReady();
        }

        public void UpdateData(ItemTrackingList<FormattedTaskType> taskTypes)
        {
            taskTypeGridControl.DataSource = taskTypes;
        }

        public bool Commit()
        {
            // CloseEditor writes a cell still being edited into the task type list, so it is
            // included in the presenter's commit.
            taskTypeGridView.CloseEditor();
            _presenter.Commit(taskTypeMandatoryCheckEdit.Checked, linkedRateSetCheckEdit.Checked);
            // Commit returns true on every path.
            return true;
        }

        public void Cancel()
        {
        }
    }
}
