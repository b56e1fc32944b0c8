/*
 * Displays a list of tasks in a grid, with a detail panel below it, and hosts the ribbon commands
 * that act on them. The grid and the detail editors share one binding source, so moving to a row
 * loads its task into the detail editors. Loading is started here but finished by the presenter.
 * The view disables itself before a load, and the presenter hands back the results through
 * ITaskListView.UpdateData, which rebinds the data and enables the view again. Edits are saved
 * either per row through RowUpdated or all at once through the Save button or on closing. The
 * view's ribbon page and groups are added to the shell's UI extension sites when it loads or
 * activates, and removed again when it deactivates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

using System.Windows.Forms;

using DevExpress.Printing;

using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using DevExpress.XtraBars;
using DevExpress.XtraPrinting;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid;
using Microsoft.Practices.CompositeUI.Collections;

using LANBEREX.Infrastructure.Interface;

using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Reports;

using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.BusinessCore.Properties;

using LANBEREX.BusinessCore.Interface.Constants;


namespace LANBEREX.SmartClient.BusinessCore.Views
{
    [SmartPart]
    public partial class TaskListView : ItemListView, ITaskListView, IRibbonTabPageView
    {
        #region Members

        /// <summary>
        /// Injected through the Presenter setter, so it is null until the object builder runs;
        /// OnLoad and every handler dereference it.
        /// </summary>
        TaskListViewPresenter _presenter;
        MatterSelector matterSelector;
        MatterSelector gridMatterSelector;
        ClientSelector clientSelector;       
        /// <summary>
        /// The list last delivered by UpdateData; RowStyle asks it which tasks are modified, and
        /// printing reads all of it.
        /// </summary>
        ItemTrackingList<FormattedTask> tasks;

        #endregion

        #region Constructor

        public TaskListView()
        {
            InitializeComponent();

            // Init item grid view
            ItemXtraGridView = tasksGridView;
            // Ties each optional editor's Enabled state to its checkbox, so the reminder date and
            // the employee lookup can only be edited while their box is ticked.
            reminderDateEdit.DataBindings.Add("Enabled", reminderCheckEdit, "Checked");
            employeeLookUpEdit.DataBindings.Add("Enabled", assignedCheckEdit, "Checked");
        }

        #endregion

        #region ctls

        /// <summary>
        /// CreateNew makes the builder create a new presenter for this view and assign it here,
        /// before OnLoad runs.
        /// </summary>
        [CreateNew]
        public TaskListViewPresenter Presenter
        {
            set
            {
                // Init presenter
                _presenter = value;
                _presenter.View = this;

                // The search bar is created inside the presenter's WorkItem, so it lives and is
                // disposed with that WorkItem; advanced options are hidden for task searches.
                SearchBar = _presenter.WorkItem.SmartParts.AddNew<TaskSearchBarView>();
                SearchBar.AdvancedOptionsVisible = false;
            }
        }

        #endregion

        #region Methods
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Skipped in the designer, where no presenter or WorkItem has been injected.
            if (DesignMode == false)
            {
                _presenter.OnViewReady();

                // The selectors are registered as WorkItem items, so they take part in the
                // WorkItem's injection and lifetime. One selector serves the detail editor and one
                // serves the grid column; a third serves the client column's repository editor.
                matterSelector = new MatterSelector(matterButtonEdit);
                this.WorkItem.Items.Add(matterSelector);
                gridMatterSelector = new MatterSelector(colMatter);
                this.WorkItem.Items.Add(gridMatterSelector);
                clientSelector = new ClientSelector(clientButtonEdit);
                this.WorkItem.Items.Add(clientSelector);

                // Show the applicable ribbon page
                this.ShowRibbonPage();
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // Nothing is asked when an earlier handler has already cancelled the close, or when
            // HasChanges shows there is nothing to save.
            if (e.Cancel == false)
            {
                if (this.HasChanges)
                {
                    // If there are unsaved changes to the form, ask
                    // the user if they want to save those changes
                    // now.
                    DialogResult userResponse = _presenter.ShowMessageDialog("Changes have been made to tasks. Do you want to save it?",
                                 "Save Changes?", MessageBoxButtons.YesNoCancel, MessageBoxDefaultButton.Button1);

                    // On Yes, the changes are saved, and any exception from Commit keeps the view
                    // open. On Cancel, the view stays open. On No, it closes and the edits are
                    // discarded.
                    if (userResponse == DialogResult.Yes)
                    {
                        // Commit changes, cancel closing if commit fails
                        try {
                            _presenter.Commit();
                        }
                        catch {
                            e.Cancel = true;
                        }
                    }
                    else if (userResponse == DialogResult.Cancel)
                    {
                        // Cancel closing and stay on the form
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Lets other classes in this assembly run the same save prompt as the protected OnClosing,
        /// and read the cancel decision from e.
        /// </summary>
        internal void OnClosingInternal(CancelEventArgs e)
        {
            OnClosing(e);
        }

        public override bool ValidateChildren()
        {
            return base.ValidateChildren();
        }

        protected override void OnPerformSearch(SearchEventArgs e)
        {
            // The view stays disabled until the presenter calls UpdateData. The search bar's
            // criteria must be a FormattedTaskSearchCriteria, or the cast throws.
            Enabled = false;
            _presenter.LoadByCriteria((FormattedTaskSearchCriteria)e.SearchCriteria);
        }

        /// <summary>
        /// The ContextualMainMenu site is looked up first, so it must be registered even when the
        /// navigator branch is taken.
        /// </summary>
        void ShowRibbonPage()
        {
            // Check if the task list has separated from matter window
            // If not, then add one to the existing ribbon design
            UIExtensionSite menu = _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"];
            // When a navigator site exists, the page's groups are added to that site one by one
            // rather than adding the whole page; the Contains check is made only on the main-menu
            // branch.
            if (_presenter.WorkItem.UIExtensionSites.Contains("TaskListNavigatorPageGroups"))
            {
                // Add it to the navigator instead.
                foreach (Object item in this.tasksRibbonPage.Groups)
                {
                    _presenter.WorkItem.UIExtensionSites["TaskListNavigatorPageGroups"].Add<Object>(item);
                }
            }
            else if (!(menu.Contains(this.tasksRibbonPage)))
            {
                _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"].Add(this.tasksRibbonPage);
            }

            // The Task group, with Add and Delete, is added as well to a contextual tab page when
            // the shell has one. The Contains check keeps repeated activations from adding it
            // twice.
            if (_presenter.WorkItem.UIExtensionSites.Contains("ContextualRibbonTabPage"))
            {
                UIExtensionSite ribbonTabPages = _presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"];
                if (!ribbonTabPages.Contains(this.ribbonPageGroup1))
                {
                    ribbonTabPages.Add(this.ribbonPageGroup1);
                }
            }
        }

        /// <summary>
        /// Validate first pushes the focused editor's pending value into its binding. HasChanges is
        /// cleared only after a successful presenter commit, so an exception leaves it true.
        /// </summary>
        void Commit()
        {
            Validate();
            if (ValidateChildren())
            {
                _presenter.Commit();
                HasChanges = false;
            }
        }

        public void LoadMyCurrentTasks()
        {
            Enabled = false;
            _presenter.LoadDefaultData();
        }
        public void LoadTasks(DateTime? minDateTime, DateTime? maxDateTime, Int64? matterId, Int64? employeeId, bool includeOverdue, bool hideCompleted)
        {
            Enabled = false;
            // The hideCompleted flag is inverted into ShowCompleted; all other values pass through
            // unchanged, and a null date or id leaves that filter unset.
            _presenter.LoadByCriteria(new FormattedTaskSearchCriteria
            {
                MinDateTime = minDateTime,
                MaxDateTime = maxDateTime,
                MatterID = matterId,
                EmployeeID = employeeId,
                IncludeOverdue = includeOverdue,
                ShowCompleted = !hideCompleted
            }
            );
        } 

        public void SetContextMode()
        {
            SearchBar.Visible = true;
            ListViewMode = ListViewModes.ContextMode;
        }

        /// <summary>
        /// Used when the list is shown for a single matter. The matter and client columns are
        /// hidden, and the matter detail editor is made read-only; the matter argument itself is
        /// not read.
        /// </summary>
        public void SetContextMode(FormattedMatter matter)
        {
            // Set Matter column to gray
            colMatter.AppearanceCell.ForeColor = Color.Gray;
            colMatter.OptionsColumn.AllowFocus = false;
            colMatter.OptionsColumn.ReadOnly = true;
            colMatter.Visible = false;
            matterButtonEdit.Properties.ReadOnly = true;
            colClient.Visible = false;
        }

        /// <summary>
        /// The client counterpart: both columns are hidden and the grid's client editor is made
        /// read-only.
        /// </summary>
        public void SetContextMode(FormattedClient client)
        {
            // Set Client column to gray
            colClient.AppearanceCell.ForeColor = Color.Gray;
            colClient.OptionsColumn.AllowFocus = false;
            colClient.OptionsColumn.ReadOnly = true;
            colClient.Visible = false;
            clientButtonEdit.ReadOnly = true;
            colMatter.Visible = false;
        }

        void ITaskListView.UpdateData(FormattedTaskSearchCriteria criteria, ItemTrackingList<FormattedTask> tasks, long totalTasks)
        {
            // The same list goes to the binding source and to the tasks field. MonitorChanges then
            // starts tracking edits on the new data, and the final step re-enables the view that
            // the load had disabled.
            matterTasksBindingSource.DataSource = this.tasks = tasks;

            SetResultCount(totalTasks);

            SetFilterDescription(criteria);

            MonitorChanges();

            Enabled = true;
        }

        /// <summary>
        /// These fill the lookups used by the detail employee editor and the grid's status column;
        /// each lookup shows the list's display name and stores its value member.
        /// </summary>
        void ITaskListView.UpdateLookUp(IList<FormattedEmployee> employees, IList<TaskStatusTypeInfo> taskStatuses)
        {
            employeeBindingSource.DataSource = employees;
            taskStatusBindingSource.DataSource = taskStatuses;
        }

        private void saveBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Validate all add/edit changes and save if valid
            this.Commit();
        }

        private void closeBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            this._presenter.OnViewClose();
        }

        #endregion

        #region IRibbonTabPageView Members

        public BarCheckItem TabBarItem
        {
            // This view supplies no tab bar item of its own.
            get { return null; }
        }

        public void OnPageActivate()
        {
            this.ShowRibbonPage();
        }

        /// <summary>
        /// Removes what ShowRibbonPage added to the main menu and to the contextual tab page. Each
        /// removal is checked first, so calling it when nothing was added does nothing.
        /// </summary>
        public void OnPageDeactivate()
        {
            UIExtensionSite menu = _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"];
            if (menu.Contains(this.tasksRibbonPage))
            {
                menu.Remove(this.tasksRibbonPage);
            }

            if (_presenter.WorkItem.UIExtensionSites.Contains("ContextualRibbonTabPage"))
            {
                UIExtensionSite ribbonTabPages = _presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"];
                // Avoids problem when an error occurred in another model's command object (i.e Data Exchange Module)
                if (ribbonTabPages != null)
                {
                    if (ribbonTabPages.Contains(this.ribbonPageGroup1))
                    {
                        ribbonTabPages.Remove(this.ribbonPageGroup1);
                    }
                }
            }
        }

        public void OnPageLoad()
        {
        }

        #endregion

        #region Grid Toolboxes

        private void deleteTaskBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Deleting rows and adding new ones both go through the grid view. A new row appears
            // in the new-item row pinned to the top of the grid.
            tasksGridView.DeleteSelectedRows();
        }

        private void addTaskBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            tasksGridView.AddNewRow();
        }

        #endregion

        #region Grid Events

        /// <summary>
        /// Syncs the checkboxes to the task that has just become current. With no current task,
        /// both boxes are ticked; otherwise a box is ticked only when the task has a reminder or an
        /// employee id.
        /// </summary>
        private void matterTasksBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            FormattedTask task = matterTasksBindingSource.Current as FormattedTask;
            // Setting Checked here raises the CheckedChanged handlers below, which act on this
            // same current task.
            reminderCheckEdit.Checked = ((task == null) || task.RemindOn.HasValue);
            assignedCheckEdit.Checked = ((task == null) || task.EmployeeID.HasValue);
        }

        private void assignedCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            FormattedTask task = matterTasksBindingSource.Current as FormattedTask;
            if (task == null) return;

            // Unticking clears the task's employee; ticking changes nothing until a value is
            // picked in the lookup that the tick enables.
            if (!assignedCheckEdit.Checked)
            {
                task.Employee = null;
            }
        }

        private void reminderCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            FormattedTask task = matterTasksBindingSource.Current as FormattedTask;
            if (task == null) return;

            if (!reminderCheckEdit.Checked)
            {
                task.RemindOn = null;
            }
        }

        #endregion

        #region Private Functions

        private void SetFilterDescription(FormattedTaskSearchCriteria criteria)
        {
            // Builds a comma-separated summary. For example, an employee id of 42 that the service
            // cannot find, together with both dates, gives "Employee 42, <min> and <max>", with
            // the dates in short-date form.
            IList<string> parameters = new List<string>();
            if (criteria != null)
            {
                if (criteria.EmployeeID.HasValue)
                {
                    FormattedEmployee emp = _presenter.ModuleService.GetEmployeeByID(criteria.EmployeeID.Value);
                    parameters.Add(emp == null ? "Employee " + criteria.EmployeeID.ToString() : emp.FullName);
                }

                if (criteria.MinDateTime.HasValue)
                {
                    // A date range is described only when both ends are set; a single bound adds
                    // nothing, and empty criteria yield an empty description.
                    if (criteria.MaxDateTime.HasValue)
                    {
                        parameters.Add(string.Format("{0:d} and {1:d}", criteria.MinDateTime, criteria.MaxDateTime));
                    }
                }


                SetFilterDescription(string.Join(", ", parameters.ToArray()));
                return; 
            }

            // A null criteria object means the default load from LoadMyCurrentTasks.
            SetFilterDescription("My Current Tasks");
        }

        private void reloadBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            _presenter.Reload();
        }

        #endregion

        private void tasksGridView_RowStyle(object sender, RowStyleEventArgs e)
        {
            // A row handle with no task behind it yields null, and such a row keeps the default
            // style.
            FormattedTask task = (FormattedTask)tasksGridView.GetRow(e.RowHandle);
            if (task == null)
            {
                return;
            }

            // The styles add up, so a row can be red, struck through and bold at once. Each font
            // is built from the current appearance font plus one style flag.
            if (task.Overdue)
            {
                AppearanceObject appearance = new AppearanceObject();
                appearance.ForeColor = Color.Red;
                e.CombineAppearance(appearance);
            }

            if (task.Completed)
            {
                AppearanceObject appearance = new AppearanceObject();
                appearance.Font = new Font(e.Appearance.Font, e.Appearance.Font.Style | FontStyle.Strikeout);
                e.CombineAppearance(appearance);
            }

            // The rows come from the list that UpdateData stored in tasks, so tasks is set
            // whenever this runs for a real task.
            if (tasks.IsModified(task))
            {
                AppearanceObject appearance = new AppearanceObject();
                appearance.Font = new Font(e.Appearance.Font, e.Appearance.Font.Style | FontStyle.Bold);
                e.CombineAppearance(appearance);
            }
        }

        private void printBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The report receives the whole loaded list, including rows that grid filtering hides.
            // CreateDocument builds the pages before the preview is shown.
            TaskListReport rpt = _presenter.ReportRegistryService.CreateReport<TaskListReport>("BusinessCore/TaskListReport");
            rpt.SetData(tasks);
            rpt.CreateDocument();
            _presenter.PrintingService.ShowPrintPreview("Task List", rpt);
        }

        private void completeCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            FormattedTask task = matterTasksBindingSource.Current as FormattedTask;
            if (task == null) return;

            // The current task from the binding source is passed to the presenter together with
            // the editor's new checked state.
            _presenter.CompleteTask(task, ((CheckEdit)sender).Checked);
        }

        private void tasksGridView_RowUpdated(object sender, DevExpress.XtraGrid.Views.Base.RowObjectEventArgs e)
        {
            // Each finished row edit is handed to the presenter's asynchronous commit, apart from
            // the bulk save that the Save button performs.
            _presenter.CommitAsync((FormattedTask)e.Row);
        }

        private void tasksGridView_ValidateRow(object sender, DevExpress.XtraGrid.Views.Base.ValidateRowEventArgs e)
        {
        }
    }
}
