/*
 * Hosts the debtor notice settings page: LoadSettings pulls the accounting config, the saved
 * summary schedule, the debtor plans and the statement report list, and binds them to the controls
 * built in InitializeComponent. Edits to plans and stages stay in a change-tracking list until
 * Commit saves the config and sends updated and deleted plans back, then reloads everything. Two
 * actions do not wait for Commit: deleting an already saved plan, and editing the summary
 * schedule, both of which call their services at once. Format/Parse handlers convert between enum
 * values in the config and the display strings in the combo boxes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Interface.Constants;
using LANBEREX.WebService.ServiceContracts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Utils;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using IxmeVex.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.Infrastructure.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface.Services;
using SelbeRa.Accounting.Resources;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public partial class DebtorPlanConfigView : BaseView, ISettingsItemView, ICommitableView
    {
        #region Services
        /// <summary>
        /// Service properties are filled by the CompositeUI container, so they are not available
        /// inside the constructor; LoadSettings and the handlers rely on them.
        /// </summary>
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }
        [ServiceDependency]
        public IMessageBoxService MessageBoxService { get; set; }
        [ServiceDependency]
        public IEntityTranslatorService TranslatorService { get; set; }
        [ServiceDependency]
        public IReportRegistryService ReportRegistry { get; set; }
        [ServiceDependency]
        public IJobSchedulerService JobSchedulerService { get; set; }
        [ServiceDependency]
        public IMessagingService MessagingService { get; set; }
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }
        #endregion

        #region Constructors
        public DebtorPlanConfigView()
        {
            InitializeComponent();

            // The designer's item list is replaced with resource strings. The order here (acting,
            // responsible, specified) must match the 0/1/2 indices that the recipient Parse
            // handler and SelectedIndexChanged rely on.
            sendSummaryToComboBoxEdit.EditValue = UIResources.ActingPerson;

            sendSummaryToComboBoxEdit.Properties.Items.Clear();
            sendSummaryToComboBoxEdit.Properties.Items.AddRange(new object[] { UIResources.ActingPerson, UIResources.ResponsiblePerson, "Specified Person" });

            // Binds each panel's Enabled to its check box, so the summary options and the grouping
            // options are greyed out whenever their check box is cleared.
            summaryConfigPanelControl.DataBindings.Add("Enabled", scheduledSummaryCheckEdit, "Checked");
            panelControl1.DataBindings.Add("Enabled", checkEdit1, "Checked");
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The selector is created here rather than in the constructor because WorkItem is only
            // usable once the view has been added and loaded.
            var employeeSelector = new EmployeeSelector(employeeButtonEdit);
            WorkItem.Items.Add(employeeSelector);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Wraps each DebtorPlan in a UIDebtorPlan and records adds, updates and deletes so Commit
        /// can send only the changes.
        /// </summary>
        private DecoratedItemTrackingList<DebtorPlan, UIDebtorPlan> _plans;
        /// <summary>
        /// Remains null until a saved schedule is loaded or the Edit button first creates one;
        /// setScheduleButton_Click reuses it, so edits build on the last known job.
        /// </summary>
        private UIScheduledJob _scheduledJob;
        private AccountingConfig _accountingConfig;

        public void LoadSettings()
        {
            // Must run before any other step, because every later line reads
            // _accountingConfig.DebtorNotice.
            _accountingConfig = AccountingService.GetAccountingConfig();

            configBindingSource.DataSource = _accountingConfig.DebtorNotice;

            if (_accountingConfig.DebtorNotice.SummaryScheduleID.HasValue)
            {
                // If the stored schedule cannot be fetched, the error is swallowed and the label
                // keeps its previous text. If only the cron description fails, the label shows
                // "Schedule Set" instead.
                try
                {
                    ScheduledJobData scheduleJobData = JobSchedulerService.GetJob(_accountingConfig.DebtorNotice.SummaryScheduleID.Value);
                    _scheduledJob = new UIScheduledJob(TranslatorService.Translate<ScheduledJob>(scheduleJobData));
                    try
                    {
                        labelControl4.Text = CronUtils.DescribeExpression(_scheduledJob.CronPattern);
                    }
                    catch
                    {
                        labelControl4.Text = "Schedule Set";
                    }
                }
                catch { }
            }

            employeeButtonEdit.Visible = (_accountingConfig.DebtorNotice.SummaryRecipient == DebtorSummaryRecipient.SpecifiedPerson);

            _plans = new DecoratedItemTrackingList<DebtorPlan, UIDebtorPlan>(AccountingService.FindDebtorPlans().Select(dp => TranslatorService.Translate<DebtorPlan>(dp)).ToList(), dp => new UIDebtorPlan(dp));
            // IsDefault lives only on the UI wrapper, so it is rebuilt by matching each plan's ID
            // against the config's DefaultDebtorPlanID.
            _plans.Where(dp => dp.DebtorPlanID == _accountingConfig.DebtorNotice.DefaultDebtorPlanID).ForEach(d => d.IsDefault = true);
            planBindingSource.DataSource = _plans;

            // A "(None)" entry is appended so the template lookups, which store the Variation
            // member, have a visible blank choice alongside the registered statement reports.
            var reports = ReportRegistry.FindReports("report://LANBEREX.SmartClient.Accounting/ClientStatement").Union(new[] { new ReportInfo("report://LANBEREX.SmartClient.Accounting/ClientStatement") { DisplayName = "(None)" } }).ToList();
            statementBindingSource.DataSource = reports;
        }
        public bool Commit()
        {
            // Returns false without saving when any child control fails validation.
            if (!ValidateChildren())
                return false;

            try
            {
                // Takes the first plan flagged as default. If no plan is flagged, FirstOrDefault
                // gives the ID type's default value.
                _accountingConfig.DebtorNotice.DefaultDebtorPlanID = _plans.Where(dp => dp.IsDefault).Select(dp => dp.DebtorPlanID).FirstOrDefault();

                var recipient = employeeButtonEdit.EditValue as FormattedEmployee;
                // A recipient ID is stored only for SpecifiedPerson with an employee chosen; every
                // other combination clears it to null.
                _accountingConfig.DebtorNotice.SummaryRecipientID = _accountingConfig.DebtorNotice.SummaryRecipient == DebtorSummaryRecipient.SpecifiedPerson && recipient != null ? recipient.EmployeeID : null;

                AccountingService.SaveAccountingConfig(_accountingConfig);

                // Added rows are expected among the Updates changes, since only Updates and
                // Deleted are requested. Each change is translated from its inner DebtorPlan into
                // DebtorPlanData.
                AccountingService.SaveDebtorPlans(
                    _plans.GetChanges(EntityChangeType.Updates).Select(cc => TranslatorService.Translate<DebtorPlanData>(cc.Inner)).ToArray(),
                    _plans.GetChanges(EntityChangeType.Deleted).Select(defn => defn.DebtorPlanID).ToList());
            }
            catch (Exception ex)
            {
                MessageBoxService.Show(ex.Message, "Edit Debtor Plan");
                return false;
            }
            // Reloading replaces _plans with fresh server data, so the change tracking starts
            // empty after a successful save.
            LoadSettings();
            return true;
        }

        public void Cancel()
        {
        }
        #endregion

        #region Event and Control Handlers
        /// <summary>
        /// Shared by the grid's grouping repository item and comboBoxEdit1. Maps the four
        /// recognised captions to DebtorNoticeGrouping. Any other string is still marked handled
        /// and left as the string.
        /// </summary>
        private void noticeGroupingComboBox_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            if (e.Value is string)
            {
                var text = (string)e.Value;
                if (text == "Matter") e.Value = DebtorNoticeGrouping.Matter;
                else if (text == "Client") e.Value = DebtorNoticeGrouping.Client;
                else if (text == "Invoice") e.Value = DebtorNoticeGrouping.Invoice;
                else if (text == "Billing Contact") e.Value = DebtorNoticeGrouping.BillingContact;

                e.Handled = true;
            }
        }

        /// <summary>
        /// The reverse of the Parse handler. Non-enum values fall through untouched so the editor
        /// formats them itself.
        /// </summary>
        private void noticeGroupingComboBox_FormatEditValue(object sender, ConvertEditValueEventArgs e)
        {
            if (e.Value is DebtorNoticeGrouping)
            {
                var g = (DebtorNoticeGrouping)e.Value;
                if (g == DebtorNoticeGrouping.Matter) e.Value = "Matter";
                else if (g == DebtorNoticeGrouping.Client) e.Value = "Client";
                else if (g == DebtorNoticeGrouping.BillingContact) e.Value = "Billing Contact";
                else if (g == DebtorNoticeGrouping.Invoice) e.Value = "Invoice";

                e.Handled = true;
            }
        }

        /// <summary>
        /// Acting and Responsible use resource strings. Every other enum value is shown as
        /// "Specified Person".
        /// </summary>
        private void sendSummaryToComboBoxEdit_FormatEditValue(object sender, ConvertEditValueEventArgs e)
        {
            if (e.Value is DebtorSummaryRecipient)
            {
                var recipient = (DebtorSummaryRecipient)e.Value;
                if (sender is ComboBoxEdit)
                {
                    if (recipient == DebtorSummaryRecipient.ActingPerson) e.Value = UIResources.ActingPerson;
                    else if (recipient == DebtorSummaryRecipient.ResponsiblePerson) e.Value = UIResources.ResponsiblePerson;
                    else e.Value = "Specified Person";

                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Uses SelectedIndex rather than the text, so a reordered or relabelled item list changes
        /// which recipient is stored. For example, index 2 maps to SpecifiedPerson.
        /// </summary>
        private void sendSummaryToComboBoxEdit_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            if (e.Value is string)
            {
                int index = 0;
                if (sender is ComboBoxEdit)
                {
                    index = ((ComboBoxEdit)sender).SelectedIndex;
                    if (index == 0) e.Value = DebtorSummaryRecipient.ActingPerson;
                    else if (index == 1) e.Value = DebtorSummaryRecipient.ResponsiblePerson;
                    else if (index == 2) e.Value = DebtorSummaryRecipient.SpecifiedPerson;

                    e.Handled = true;
                }
            }
        }

        private void debtorPlanBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // The schedule button stays enabled only while at least one plan is listed.
            setScheduleButton.Enabled = planBindingSource.Count > 0;
            var plan = planBindingSource.Current as UIDebtorPlan;
        }

        private void addPlanButton_Click(object sender, EventArgs e)
        {
            // AddNew appends through the tracking list. The list index is converted to a grid row
            // handle so the new row gets focus even if the grid is sorted, and the name cell opens
            // for editing.
            var newRow = _plans.AddNew();
            planGridView.FocusedRowHandle = planGridView.GetRowHandle(_plans.IndexOf(newRow));
            planGridView.FocusedColumn = colPlanName;
            planGridView.ShowEditor();
        }

        private void deletePlanButton_Click(object sender, EventArgs e)
        {
            var plan = planGridView.GetFocusedRow() as UIDebtorPlan;
            if (plan == null)
                return;

            // ID 0 marks a plan that has never been saved, so it is simply removed from the bound
            // list with no server call.
            if (plan.DebtorPlanID == 0)
            {
                planGridView.DeleteRow(planGridView.FocusedRowHandle);
            }
            else if (DialogResult.Yes == MessageBoxService.Show("Are you sure you want to delete this debtor plan?", "Debtor Plan Config", MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
            {
                // A saved plan is deleted on the server immediately after confirmation. The reload
                // then rebuilds _plans from the server, replacing any edits not yet committed.
                AccountingService.SaveDebtorPlans(null, new[] { plan.DebtorPlanID });
                LoadSettings();
            }
        }

        private void addStageButton_Click(object sender, EventArgs e)
        {
            var plan = planGridView.GetFocusedRow() as UIDebtorPlan;
            if (plan == null)
                return;

            // stageGridControl is bound to planBindingSource with DataMember "DebtorPlanStages",
            // so the new stage appears under the focused plan. Focus moves to its name cell.
            var stage = plan.DebtorPlanStages.AddNew();
            stageGridView.FocusedRowHandle = stageGridView.GetRowHandle(plan.DebtorPlanStages.IndexOf(stage));
            stageGridView.FocusedColumn = colStageName;
            stageGridView.ShowEditor();
        }

        private void removeStageButton_Click(object sender, EventArgs e)
        {
            // Removes the rows from the focused plan's stage list. They are only persisted when
            // Commit saves that plan.
            stageGridView.DeleteSelectedRows();
        }

        private void noticeGroupingComboBox_ButtonClick(object sender, ButtonPressedEventArgs e)
        {

        }

        private void templateGridLookUpEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {

        }

        private void sendSummaryToComboBoxEdit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index -1 (no selection, for example while the list is being rebuilt) leaves the
            // employee box as it is. Index 2 is Specified Person.
            if (sendSummaryToComboBoxEdit.SelectedIndex == -1) return;
            employeeButtonEdit.Visible = sendSummaryToComboBoxEdit.SelectedIndex == 2;
        }

        private void setScheduleButton_Click(object sender, EventArgs e)
        {
            // The first schedule is created with fixed job identity values. On later clicks the
            // existing job is edited in place.
            if (_scheduledJob == null)
                _scheduledJob = new UIScheduledJob { JobName = "DebtorNoticeSummary", ExecutesOnUI = false, Title = "Debtor Notice Summary", Description = "Debtor Notice Summary" };

            var view = new RecurrenceEditView(_scheduledJob);

            WorkItem.SmartParts.Add(view);
            Icon icon = Icon.FromHandle(IconUtils.ResizeBitmap(IconResources.ApplicationIcon_16, 16, 16).GetHicon());
            // The modal Show blocks until the dialog closes, so DialogResult can be read straight
            // afterwards.
            WorkItem.Workspaces["ModalWindows"].Show(view, new WindowSmartPartInfo() { Title = "Schedule Debtor Summary", Modal = true, Icon = icon });

            if (view.DialogResult == DialogResult.OK)
            {
                var jobData = TranslatorService.Translate<ScheduledJobData>(_scheduledJob.Inner);
                // JobData is sent empty, and CreateOrUpdateJob saves the job on the scheduler at
                // once.
                jobData.JobData = string.Empty;
                Guid scheduledJobId = JobSchedulerService.CreateOrUpdateJob(jobData, true);
                _scheduledJob.ScheduledJobID = scheduledJobId;
                // The returned ID is written into the config in memory only; it reaches storage
                // when Commit calls SaveAccountingConfig.
                _accountingConfig.DebtorNotice.SummaryScheduleID = scheduledJobId;
                try
                {
                    labelControl4.Text = CronUtils.DescribeExpression(_scheduledJob.CronPattern);
                }
                catch
                {
                    labelControl4.Text = "Schedule Set";
                }
            }
        }

        private async void testEmailButton_Click(object sender, EventArgs e)
        {
            var view = WorkItem.SmartParts.AddNew<DebtorPlanConfigEmailDialog>();
            Icon icon = Icon.FromHandle(IconUtils.ResizeBitmap(IconResources.ApplicationIcon_16, 16, 16).GetHicon());
            WorkItem.Workspaces["ModalWindows"].Show(view, new WindowSmartPartInfo() { Title = "Debtor Plan Email Test", Modal = true, Icon = icon });

            if (view.DialogResult == DialogResult.OK)
            {
                try
                {
                    // The send runs on a worker thread to keep the UI responsive. The await
                    // returns to the UI context, so the message boxes show on the UI thread.
                    // Errors are caught here because an async void handler has no caller to
                    // receive them.
                    await Task.Run(() => { MessagingService.SendTestEmail(view.TestEmailAddress); });
                    MessageBoxService.Show("Test email has been sent. Please check the mailbox of the specified email to see if you've received it.", "Send Test Email", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception ex)
                {
                    MessageBoxService.Show("Failed to send test email: " + ex.Message, "Send Test Email", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        private void defaultCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            // Events from unchecking are ignored; only a newly checked radio cell needs to clear
            // the others.
            if (!((CheckEdit)sender).Checked)
                return;

            var focused = planGridView.GetFocusedRow() as UIDebtorPlan;
            // Clears every other plan's flag, so at most one plan is the default, matching the
            // radio-style check edit.
            _plans.Where(p => p != focused).ForEach(p => p.IsDefault = false);
        }
        #endregion
    }
}
