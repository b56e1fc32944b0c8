/*
 * Shows the auto-billing schedules in an editable grid and saves them through the accounting
 * service. LoadSettings must run first: it creates both lists, binds the schedules to the grid and
 * fills the matter type, condition and invoice template editors. Grid edits change the bound
 * schedule objects directly. Add and Delete change rows, and Delete also records the row's
 * scheduled job ID. The Schedule cell button saves a job to the scheduler at once and stores its
 * ID on the row. Commit validates, sends the list and the removed IDs in one call, then reloads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.SmartClient.Infrastructure.Interface;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using LANBEREX.Infrastructure.Domain;
using Microsoft.Practices.CompositeUI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.Infrastructure.Interface.Services;
using IxmeVex.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Interface.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Library.Utils;
using System.Drawing;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using DevExpress.XtraEditors.Controls;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.Constants;
using LANBEREX.Infrastructure.Interface.Constants;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public partial class AutoBillingScheduleConfigView : BaseView, ISettingsItemView, ICommitableView
    {
        /// <summary>
        /// Bound to the grid, so edits and added rows land in this list, and Commit sends it as it
        /// stands.
        /// </summary>
        private List<AutoBillingSchedule> autoBillingSchedules;
        /// <summary>
        /// Holds ScheduledJobID strings of deleted rows, not schedule names, for the service to
        /// remove on the next save.
        /// </summary>
        private List<string> removedBillingSchedules;
        /// <summary>
        /// The only values the Condition column offers; new rows default to OR.
        /// </summary>
        private const string and = "AND";
        private const string or = "OR";
        
        public AutoBillingScheduleConfigView()
        {
            InitializeComponent();
        }
        
        public void LoadSettings()
        {
            // Recreated on every load, so after a successful Commit the IDs already sent are not
            // sent again.
            removedBillingSchedules = new List<string>();

            // Load Schedules
            autoBillingSchedules = AccountingService.GetAutoBillingSchedules();
            // The list itself is bound, not a copy, so cell edits write straight into these
            // objects.
            autoBillingSchedulesBindingSource.DataSource = autoBillingSchedules;

            // Get Matter Type List
            var matterTypeCategory = BusinessCoreService.FindPropertyValues(LANBEREX.BusinessCore.Interface.Constants.MatterPropertyID.MatterType).Select(pv => EntityTranslatorService.Translate<PropertyValue>(pv)).OrderBy(pva => pva.Name).ToList();

            // Cleared first because LoadSettings runs again after each Commit and would otherwise
            // duplicate the items. Each item is the StringValue of a matter type property value,
            // ordered by Name, and that string is what a row's MatterType holds.
            this.matterTypeCheckBoxComboEdit.Items.Clear();
            this.matterTypeCheckBoxComboEdit.Items.AddRange(matterTypeCategory.Select(pv => pv.Value.StringValue).ToArray());

            // Get Logic Operator List
            operatorComboBox.Items.Clear();
            // Added before AND, so OR is listed first.
            operatorComboBox.Items.Add(or);
            operatorComboBox.Items.Add(and);

            //Get Invoice Template list

            //create report definition
            List<ReportDefinition> invoiceTemplates =
                new List<ReportDefinition>(
                    AccountingService.GetAccountingConfig()
                    .InvoiceTemplates.Select(tp => new ReportDefinition { DisplayName = tp.Name, Context = tp.ContextID.ToString(), Description = tp.Description })
                    );

            // insert the builtin template
            invoiceTemplates.Insert(0,
                new ReportDefinition
                {
                    DisplayName = "Built-in Template",
                    UniqueID = Guid.Empty,
                    Context = Guid.Empty.ToString()
                }
            );

            // The lookup shows DisplayName and writes Context into InvoiceTemplateID, so a row
            // stores a template's ContextID as a string. The built-in entry was inserted at index
            // 0 so it heads the list.
            invoiceTemplateBindingSource.DataSource = invoiceTemplates;
        }
        
        public override bool ValidateChildren()
        {
            // The base result is kept, and the loop below can only turn it to false.
            bool control = base.ValidateChildren();

            foreach (AutoBillingSchedule autoBillingSchedule in autoBillingSchedules)
            {
                // A name and a matter type must be non-blank.
                if (String.IsNullOrWhiteSpace(autoBillingSchedule.BillingScheduleName)
                    || String.IsNullOrWhiteSpace(autoBillingSchedule.MatterType)
                    || String.IsNullOrWhiteSpace(autoBillingSchedule.MinimumDisbursements.ToString())
                    || String.IsNullOrWhiteSpace(autoBillingSchedule.MinimumWIP.ToString())
                    )
                {
                    MessageBox.Show("Columns must be specified for all entries. \n\nPlease review the entries and fill in the empty fields.", "Auto Text", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    control = false;
                    // Stopping at the first failing row means one warning is shown, however many
                    // rows are incomplete.
                    break;
                }
            }

            return control;
        }

        public bool Commit()
        {
            // Nothing is sent if validation fails.
            if (!ValidateChildren()) return false;

            try
            {
                AccountingService.SaveAutoBillingSchedules(autoBillingSchedules, this.removedBillingSchedules.ToArray());
            }
            catch (Exception exception)
            {
                // On failure the edits and the removed IDs stay in memory, so the user can correct
                // them and commit again.
                MessageBoxService.Show(exception.Message, "Edit Auto Billing");
                return false;
            }
            // Reloading replaces the grid data with what the service now returns and resets the
            // removed IDs.
            LoadSettings();
            return true;
        }

        /// <summary>
        /// Does nothing: edits stay in the in-memory list until the next LoadSettings replaces it.
        /// </summary>
        public void Cancel()
        {
        }

        private void createScheduleJobItemButtonEdit_Click(object sender, EventArgs e)
        {
            var autoBillingSchedule = this.autoBillingSchedulesGridView.GetFocusedRow() as AutoBillingSchedule;

            UIScheduledJob job = null;

            // A non-empty ID means the row already has a job, so that job is fetched and edited
            // instead of creating a second one.
            if (autoBillingSchedule.ScheduledJobID != Guid.Empty)
            {
                //modify existing - load from scheduler
                job = new UIScheduledJob(JobSchedulerService.GetJob(autoBillingSchedule.ScheduledJobID));
            }
            else
            {
                //create new
                job = new UIScheduledJob
                {
                    DisplayName = "Auto Billing Schedule Job"
                };
                // New jobs run off the UI thread without interaction, and their title is the
                // schedule name at the moment of the click.
                job.JobCategory = (short)ScheduledJobCategory.AutoBillingSchedule;
                job.JobName = "AutoBillingSchedule";
                job.ExecutesOnUI = false;
                job.NonInteractive = true;
                job.Title = autoBillingSchedule.BillingScheduleName; // task description            
                job.Description = autoBillingSchedule.BillingScheduleName;

            }

            var scheduleEditView = new RecurrenceEditView(job);
            // Added to the WorkItem before it is shown; the modal Show blocks, so DialogResult can
            // be read just afterwards.
            WorkItem.SmartParts.Add(scheduleEditView);
           
            var icon = Icon.FromHandle(Accounting.IconResources.ApplicationIcon_16.ResizeBitmap(16, 16).GetHicon());
            WorkItem.Workspaces[WorkspaceNames.ModalWindows].Show(scheduleEditView,
                new WindowSmartPartInfo { Title = "Auto Billing Schedule", Modal = true, Icon = icon });


            // The job is written to the scheduler here, at once, rather than at Commit. The
            // returned ID is stored on both the job and the row, so the next click edits this job
            // and Commit carries the ID.
            if (scheduleEditView.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                ScheduledJobData jobData = this.EntityTranslatorService.Translate<ScheduledJobData>(job.Inner);
                // Set again after translation so that existing jobs loaded from the scheduler are
                // saved under this name too.
                jobData.JobName = "AutoBillingSchedule";
                Guid scheduledJobId = this.JobSchedulerService.CreateOrUpdateJob(jobData, true, false);

                job.ScheduledJobID = scheduledJobId;
                autoBillingSchedule.ScheduledJobID = scheduledJobId;

                
            }
        }

        private void addPlanButton_Click(object sender, EventArgs e)
        {
            GridView view = this.autoBillingSchedulesGridView;
            this.autoBillingSchedulesGridView.AddNewRow();
            // After AddNewRow, the handle at position DataRowCount is the new item row, which gets
            // zero minimums and the OR condition. Columns are looked up by their Name, so renaming
            // a column breaks these defaults.
            int rowHandle = view.GetRowHandle(view.DataRowCount);
            if (view.IsNewItemRow(rowHandle))
            {
                view.SetRowCellValue(rowHandle,
                    view.Columns.Where(c => c.Name == "colMinimumWIP").FirstOrDefault(),
                     0);
                view.SetRowCellValue(rowHandle,
                    view.Columns.Where(c => c.Name == "colMinimumDisbursements").FirstOrDefault(),
                    0);
                view.SetRowCellValue(rowHandle,
                    view.Columns.Where(c => c.Name == "colLogicOperator").FirstOrDefault(),
                    or);
            }
        }

        private void deletePlanButton_Click(object sender, EventArgs e)
        {
            // With no focused row there is nothing to confirm or delete.
            if (this.autoBillingSchedulesGridView.GetFocusedRow() == null)
            {
                return;
            }

            if (DialogResult.Yes == MessageBoxService.Show("Are you sure you want to delete this schedule?",
                                                             "Auto Billing Schedule Config",
                                                             MessageBoxButtons.YesNo,
                                                             MessageBoxIcon.Warning))
            {

                // Negative handles are not data rows, so no job ID is recorded for them, but
                // DeleteRow still runs.
                if (this.autoBillingSchedulesGridView.FocusedRowHandle >= 0)
                {
                    AutoBillingSchedule plan = this.autoBillingSchedulesGridView.GetFocusedRow() as AutoBillingSchedule;
                    if (plan != null)
                        this.removedBillingSchedules.Add(plan.ScheduledJobID.ToString());
                }

                // Removes the row from the grid and from the bound list, so Commit no longer sends
                // it.
                this.autoBillingSchedulesGridView.DeleteRow(this.autoBillingSchedulesGridView.FocusedRowHandle);
            }
        }

        /// <summary>
        /// Injected when the view is added to a WorkItem; every one of these services must be set
        /// before LoadSettings or the click handlers run.
        /// </summary>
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

        [ServiceDependency]
        public IxmeVex.Infrastructure.Interface.Services.IJobSchedulerService JobSchedulerService { get; set; }
    }
}
