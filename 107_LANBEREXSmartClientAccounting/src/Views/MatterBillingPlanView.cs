/*
 * Edits a matter's billing plan through two tabs: a read-only summary grid, and a tree of
 * top-level stages with one level of child activities beside a detail panel bound to the focused
 * record. The injected presenter loads data when the view loads and pushes it back through
 * OnUpdateData, OnUpdateLookUp and SetSummaryData. Focusing a tree node rebinds
 * billingStageBindingSource, and its CurrentChanged handler decides which detail panel shows.
 * OrderIndex values are renumbered after every add, remove, drag and save. The plans lookup list
 * is shared state: a stage whose plan has OpenBilling set has its commenced and completed fields
 * hidden and blocked.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using DevExpress.Data.Filtering;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public partial class MatterBillingPlanView : BaseView, IMatterBillingPlanView,
        LANBEREX.SmartClient.Infrastructure.Library.UI.IRibbonTabPageView
    {
        /// <summary>
        /// Shown on both the billing grade and job title editors when a Fees activity has neither
        /// value set.
        /// </summary>
        private const string FeeErrorMessage = "Either Billing Grade or Job Title will need to be provided";

        /// <summary>
        /// Maps a job title to a cost per hour, used to fill CostPerHour when a job title is
        /// picked; OnUpdateLookUp replaces it wholesale.
        /// </summary>
        private Dictionary<string, decimal> _jobTitleCostings;
        private MatterBillingPlanViewPresenter _presenter;
        private bool hasBeenActivated = false;
        /// <summary>
        /// Root stage whose ChildStages are the top-level stages; it is the tree's data source and
        /// the list addStageButton appends to.
        /// </summary>
        private UIMatterBillingStage _root;
        /// <summary>
        /// Null until OnUpdateLookUp runs, so every open-billing check below is skipped until
        /// lookups arrive.
        /// </summary>
        private IList<UIBillingPlan> plans;

        public MatterBillingPlanView()
        {
            InitializeComponent();

            // Each binding ties a checkbox's Checked to a dependent control's Enabled, and updates
            // on every change, so ticking the box enables that control without a handler.
            fixedFeeCheckEdit.DataBindings.Add("Checked", fixedFeePanelControl, "Enabled", false,
                DataSourceUpdateMode.OnPropertyChanged);
            fixedRadioEdit.DataBindings.Add("Checked", fixedAmountTextEdit, "Enabled", false,
                DataSourceUpdateMode.OnPropertyChanged);
            rangeRadioEdit.DataBindings.Add("Checked", rangePanelControl, "Enabled", false,
                DataSourceUpdateMode.OnPropertyChanged);
            commencedCheckEdit.DataBindings.Add("Checked", commencedDateEdit, "Enabled", false,
                DataSourceUpdateMode.OnPropertyChanged);
            completedCheckEdit.DataBindings.Add("Checked", completedDateEdit, "Enabled", false,
                DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// ObjectBuilder creates a new presenter and injects it here; the setter links the
        /// presenter back so it can call the view's interface methods.
        /// </summary>
        [CreateNew]
        public MatterBillingPlanViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        /// <summary>
        /// Attaches the job title and billing grade handlers in code, and creates an empty cost map
        /// so the job title handler has a map before OnUpdateLookUp supplies the real one.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            _presenter.LoadSummaryData();
            jobTitleComboBoxEdit.EditValueChanged += JobTitleComboBoxEdit_EditValueChanged;
            _jobTitleCostings = new Dictionary<string, decimal>();

            billingGradeLookUpEdit.EditValueChanged += billingGradeComboBoxEdit_EditValueChanged;
            _presenter.LoadLookUpData();

            _presenter.OnViewReady();
        }

        /// <summary>
        /// Called by the presenter with a loaded plan; the tree and detail binding are reset only
        /// when a different root instance arrives, so repeated updates with the same root keep the
        /// focused node.
        /// </summary>
        void IMatterBillingPlanView.OnUpdateData(UIMatterBillingStage stages)
        {
            _root = stages;
            if (stageTreeList.DataSource != _root)
            {
                stageTreeList.DataSource = _root;
                // Binding to the type leaves the source with an empty list of that type, so every
                // bound detail editor clears until a node is focused.
                billingStageBindingSource.DataSource =
                    typeof(UIMatterBillingStage);
                splitContainer1.Panel2.Enabled = false;
            }

            // With no top-level stages this is null, HasValue is false, ValidateMandatory is never
            // called and the Mandatory Stages box is cleared.
            var activeBillingPlanID = _root.ChildStages.FirstOrDefault()?.BillingPlanID;
            SetMandatoryBillingPlanViewChanges(activeBillingPlanID.HasValue && _presenter.ValidateMandatory());
        }

        public void SetSummaryData(IList<FormattedMatterBillingPlanRow> stagedBillingReportData)
        {
            summaryBillingPlanBindingSource.DataSource = stagedBillingReportData;
        }

        /// <summary>
        /// Hides the commenced and completed checkboxes and date editors when the stage belongs to
        /// an open-billing plan, and shows them otherwise.
        /// </summary>
        private void SetOpenBillingViewChanges(bool openBillingIsSet)
        {
            commencedCheckEdit.Visible = commencedDateEdit.Visible = completedCheckEdit.Visible =
                completedDateEdit.Visible = !openBillingIsSet;
        }

        private void SetMandatoryBillingPlanViewChanges(bool mandatoryStagesIsSet)
        {
            mandatoryStagesCheckEdit.Checked = mandatoryStagesIsSet;
        }

        /// <summary>
        /// Fills every lookup source; the job title items are cleared before being added so
        /// repeated calls do not accumulate duplicates.
        /// </summary>
        void IMatterBillingPlanView.OnUpdateLookUp(
            IList<UIBillingPlan> plans,
            Dictionary<string, decimal> jobTitleCostings,
            string[] jobTitles,
            IList<FormattedBillingGrade> billingGrades,
            IList<BillingPlanActivityTypeInfo> activityTypes,
            IList<LANBEREX.Infrastructure.Domain.DisbursementCategory> disbursementCategories,
            ReportInfo[] invoiceTemplates)
        {
            this.plans = plans;
            planBindingSource.DataSource = plans;
            activityTypeBindingSource.DataSource = activityTypes;
            billingGradeBindingSource.DataSource = billingGrades;
            disbursementCategoriesBindingSource.DataSource = disbursementCategories;
            jobTitleComboBoxEdit.Properties.Items.Clear();
            jobTitleComboBoxEdit.Properties.Items.AddRange(jobTitles);
            _jobTitleCostings = jobTitleCostings;
            templateBindingSource.DataSource = invoiceTemplates;
        }

        /// <summary>
        /// Sets the focused stage's CostPerHour from the cost map only when the title is non-blank
        /// and present in the map; an unknown or cleared title leaves the previous cost. For
        /// example, with a map entry of 150 for the chosen title, CostPerHour becomes 150.
        /// </summary>
        private void JobTitleComboBoxEdit_EditValueChanged(object sender, EventArgs e)
        {
            var matterBillingStage = (UIMatterBillingStage)billingStageBindingSource.Current;
            if (matterBillingStage == null)
                return;

            var jobTitle = jobTitleComboBoxEdit.EditValue == null
                ? string.Empty
                : jobTitleComboBoxEdit.EditValue.ToString();
            if (!string.IsNullOrWhiteSpace(jobTitle) &&
                _jobTitleCostings.ContainsKey(jobTitle))
                matterBillingStage.CostPerHour = _jobTitleCostings[jobTitle];

            // Runs validation straight away so the fee error text updates as soon as a value is
            // picked.
            jobTitleComboBoxEdit.DoValidate();
        }

        private void billingGradeComboBoxEdit_EditValueChanged(object sender, EventArgs e)
        {
            billingGradeLookUpEdit.DoValidate();
        }

        #region IRibbonTabPageView Members

        /// <summary>
        /// The file notes check item serves as this view's tab bar item.
        /// </summary>
        DevExpress.XtraBars.BarCheckItem LANBEREX.SmartClient.Infrastructure.Library.UI.IRibbonTabPageView.TabBarItem => fileNotesBarCheckItem;

        /// <summary>
        /// Shows the detail panel only when a node is focused, and adds the billing plan ribbon
        /// group to the contextual ribbon site while the page is active; OnPageDeactivate removes
        /// it again.
        /// </summary>
        void LANBEREX.SmartClient.Infrastructure.Library.UI.IRibbonTabPageView.OnPageActivate()
        {
            panelControl2.Visible = stageTreeList.FocusedNode != null;

            hasBeenActivated = true;

            if (_presenter.WorkItem.UIExtensionSites.Contains("ContextualRibbonTabPage"))
            {
                _presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"]
                    .Add(billingPlanRibbonPageGroup);
            }
        }

        void LANBEREX.SmartClient.Infrastructure.Library.UI.IRibbonTabPageView.OnPageDeactivate()
        {
            if (_presenter.WorkItem.UIExtensionSites.Contains("ContextualRibbonTabPage"))
            {
                _presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"]
                    .Remove(billingPlanRibbonPageGroup);
            }
        }

        void LANBEREX.SmartClient.Infrastructure.Library.UI.IRibbonTabPageView.OnPageLoad()
        {
        }

        #endregion

        /// <summary>
        /// An assigned record becomes the single current item of the detail source; with no record
        /// the source is bound to the type so the editors clear. For example, if plan 5 has
        /// OpenBilling set and the stage's BillingPlanID is 5, the date controls are hidden.
        /// </summary>
        private void stageTreeList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            var n = stageTreeList.GetDataRecordByNode(e.Node);
            billingStageBindingSource.DataSource = n ?? typeof(UIMatterBillingStage);
            panelControl2.Visible = n != null;
            if (n != null && plans != null)
            {
                var selectedStage = billingStageBindingSource.Current as UIMatterBillingStage;
                SetOpenBillingViewChanges(plans.Any(p => p.BillingPlanID == selectedStage.BillingPlanID && p.OpenBilling));
            }
        }

        /// <summary>
        /// Configures the detail panel for the newly current stage; async void because the invoice
        /// caption is fetched with an await.
        /// </summary>
        private async void billingStageBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            var matterBillingStage = billingStageBindingSource.Current as UIMatterBillingStage;
            splitContainer1.Panel2.Enabled = matterBillingStage != null;


            if (matterBillingStage == null) return;

            // Clears any fee error left by the previously shown record before the new one is
            // checked.
            ResetFeeValidationText();

            // Each date editor starts enabled only when its date exists; the checkbox bindings
            // above then keep Enabled in step with the ticks.
            commencedDateEdit.Enabled = matterBillingStage.CommencedOn.HasValue;
            completedDateEdit.Enabled = matterBillingStage.CompletedOn.HasValue;

            // Both radios share radio group 0, and range is assigned second, so a stage with both
            // a fixed value and a minimum or maximum ends up with Range selected; with none of the
            // three set, neither radio is checked.
            fixedRadioEdit.Checked = matterBillingStage.FeesValue.HasValue;
            rangeRadioEdit.Checked = matterBillingStage.FeesMinimum.HasValue || matterBillingStage.FeesMaximum.HasValue;

            // Top-level stages, which have no ParentStageID, get the stage details panel; child
            // activities get the task panel instead.
            var isStage = (matterBillingStage != null) && (!matterBillingStage.ParentStageID.HasValue);
            stageDetailsPanel.Visible = isStage;
            taskPanelControl.Visible = (matterBillingStage != null) &&
                                       matterBillingStage.ParentStageID.HasValue;
            if (taskPanelControl.Visible)
            {
                // A new activity with no type defaults to Fees, so the fee panel and its
                // validation apply to it.
                if (!matterBillingStage.ActivityType.HasValue)
                    matterBillingStage.ActivityType = (short)BillingPlanActivityType.Fees;
            }

            if (matterBillingStage.InvoiceID.HasValue)
            {
                isInvoicedCheckEdit.Checked = true;
                isInvoicedCheckEdit.Visible = true;
                IEntityTranslatorService entityTranslatorService = _presenter.EntityTranslatorService;
                // The service call runs off the UI thread, and the await returns here to set the
                // caption. Draft invoices and those pending approval read as "included", and any other status
                // shows the invoice number.
                var invoiceAggregate =
                    await Task.Run(() => _presenter.AccountingService.GetInvoiceByID(matterBillingStage.InvoiceID.Value));
                var invoice = entityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Invoice>(invoiceAggregate);
                isInvoicedCheckEdit.Text = invoice.Status == (short)InvoiceStatusType.Draft || invoice.Status == (short)InvoiceStatusType.PendingApproval ? $"Included on a draft invoice" : $"Billed on invoice {invoice.InvoiceNumber}";
            }
            else
            {
                // Without an invoice the read-only invoiced box is cleared and hidden, so it does
                // not carry over from a previously focused record.
                isInvoicedCheckEdit.Checked = false;
                isInvoicedCheckEdit.Visible = false;
            }
        }

        /// <summary>
        /// Blocks in-grid editing of the fee and status columns for child activities, and of the
        /// commenced and completed columns for any record whose plan uses open billing.
        /// </summary>
        private void stageTreeList_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var matterBillingStage = billingStageBindingSource.Current as UIMatterBillingStage;
            if (matterBillingStage == null) return;

            if (matterBillingStage.ParentStageID.HasValue)
            {
                if (stageTreeList.FocusedColumn == colFeesFixed1 || stageTreeList.FocusedColumn == colFeesValue1 ||
                    stageTreeList.FocusedColumn == colFeesMinimum1 || stageTreeList.FocusedColumn == colFeesMaximum1 ||
                    stageTreeList.FocusedColumn == colCompleted || stageTreeList.FocusedColumn == colCommenced ||
                    stageTreeList.FocusedColumn == colAdjustToValue)
                    e.Cancel = true;
            }
            if (plans?.Any(p => p.BillingPlanID == matterBillingStage.BillingPlanID && p.OpenBilling) == true)
            {
                if (stageTreeList.FocusedColumn == colCompleted || stageTreeList.FocusedColumn == colCommenced)
                    e.Cancel = true;
            }
        }

        /// <summary>
        /// Choosing Range forces Adjust to Fixed Value on and locks it; choosing Fixed unlocks it
        /// but leaves its current value.
        /// </summary>
        private void rangeRadioEdit_CheckedChanged(object sender, EventArgs e)
        {
            if (rangeRadioEdit.Checked)
                adjustToValueCheckEdit.Checked = true;
            adjustToValueCheckEdit.ReadOnly = rangeRadioEdit.Checked;
        }

        /// <summary>
        /// AddNew appends the stage at the end of the top level, and SetOrder then gives it the
        /// next index.
        /// </summary>
        private void addStageButton_Click(object sender, EventArgs e)
        {
            _root.ChildStages.AddNew();
            SetOrder(stageTreeList.Nodes);
        }

        /// <summary>
        /// After nodes are removed, the Mandatory Stages tick is dropped if the remaining plan no
        /// longer passes the presenter's mandatory check; it is never set here.
        /// </summary>
        private void removeButton_Click(object sender, EventArgs e)
        {
            stageTreeList.DeleteSelectedNodes();

            if (mandatoryStagesCheckEdit.Checked && !_presenter.ValidateMandatory())
            {
                mandatoryStagesCheckEdit.EditValue = false;
            }

            SetOrder(stageTreeList.Nodes);
        }

        private void applyButton_Click(object sender, EventArgs e)
        {
            // The lookup has no ValueMember, so its EditValue is the selected UIBillingPlan object
            // itself, or null when nothing is chosen.
            var plan = billingPlanLookUpEdit.EditValue as UIBillingPlan;
            if (plan == null)
                return;

            // Count is above zero only while a stage record is bound to the detail source, so the
            // confirmation appears only when a node is focused.
            if (billingStageBindingSource.Count > 0 &&
                DialogResult.OK !=
                _presenter.ShowMessageDialog(
                    @"Billing Stages of the selected plan will be added to existing billing stages." +
                    Environment.NewLine + Environment.NewLine + @"Are you sure you want to continue?", @"Apply Billing Plan",
                    MessageBoxButtons.OKCancel))
                return;

            _presenter.ApplyPlan(plan);
            // The OR means applying a non-mandatory plan never clears the flag set by an earlier
            // mandatory one.
            mandatoryStagesCheckEdit.Checked |= plan.MandatoryStages;
        }

        /// <summary>
        /// On a validation failure the tree is expanded and repainted, so NodeCellStyle can
        /// highlight failing activities that sat in collapsed branches.
        /// </summary>
        private async void savePlanBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (!_presenter.ValidateMatterBillingPlan())
            {
                stageTreeList.ExpandAll();
                stageTreeList.Refresh();
                return;
            }

            await DoCommit();
        }

        /// <summary>
        /// Cancels the matter's commit while the billing plan fails validation, so the matter is
        /// not saved alongside an invalid plan.
        /// </summary>
        [EventSubscription("BusinessCore.MatterEditMatterCommitting")]
        public void OnMatterEditMatterCommitting(object sender, MatterCommittingEventArgs e)
        {
            if (!_presenter.ValidateMatterBillingPlan())
            {
                e.Cancel = true;
                stageTreeList.ExpandAll();
                stageTreeList.Refresh();
            }
        }

        /// <summary>
        /// Forcing validation on each editor pushes any pending edit into the bound stage before
        /// the plan is saved; DoCommit is started here without being awaited.
        /// </summary>
        [EventSubscription("BusinessCore.MatterEditMatterCommitted")]
        public void OnMatterEditMatterCommitted(object sender, LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<FormattedMatter> e)
        {
            jobTitleComboBoxEdit.DoValidate();
            billingGradeLookUpEdit.DoValidate();
            categoryLookUpEdit.DoValidate();
            estimatedTotalTextEdit.DoValidate();
            textEdit4.DoValidate();

            DoCommit();
        }

        /// <summary>
        /// Disables the save button for the duration and re-enables it in the finally block, even
        /// when saving or reloading throws; indexes are renumbered first so the saved order matches
        /// the tree.
        /// </summary>
        private async Task DoCommit()
        {
            try
            {
                savePlanBarButton.Enabled = false;

                SetOrder(stageTreeList.Nodes);

                await _presenter.SavePlan(mandatoryStagesCheckEdit.Checked);

                // The plan and summary are reloaded after saving, and the detail panel is hidden
                // because the reload can replace the records it was showing.
                await _presenter.LoadMatterPlan();

                await _presenter.LoadSummaryData();

                panelControl2.Visible = false;
            }
            finally
            {
                savePlanBarButton.Enabled = true;
            }
        }

        /// <summary>
        /// Dragging can move nodes between levels, so the whole tree is renumbered.
        /// </summary>
        private void stageTreeList_AfterDragNode(object sender, AfterDragNodeEventArgs e)
        {
            SetOrder(stageTreeList.Nodes);
        }

        /// <summary>
        /// Numbers siblings from zero at every level, recursing into children. For example, stages
        /// A and B, where B has two tasks, give A=0, B=1 and the tasks 0 and 1; the snapshot array
        /// keeps the loop independent of the live node collection.
        /// </summary>
        private void SetOrder(TreeListNodes nodes)
        {
            var i = 0;
            foreach (TreeListNode node in nodes.Cast<TreeListNode>().ToArray())
            {
                ((UIMatterBillingStage)node.TreeList.GetDataRecordByNode(node)).OrderIndex = i++;
                SetOrder(node.Nodes);
            }
        }

        private void addTaskButton_Click(object sender, EventArgs e)
        {
            var treeListNode = stageTreeList.FocusedNode;
            var parentStage = stageTreeList.GetDataRecordByNode(treeListNode) as UIMatterBillingStage;
            // Nothing happens when no node is focused.
            if (parentStage == null) return;
            // When an activity is focused, the new activity goes under its parent stage instead,
            // so activities nest only one level deep.
            if (parentStage.ParentStage != null)
            {
                treeListNode = treeListNode.ParentNode;
                parentStage = parentStage.ParentStage;
            }

            var newStage = parentStage.ChildStages.AddNew();
            newStage.ParentStage = parentStage;
            newStage.ParentStageID = parentStage.MatterBillingStageID;
            SetOrder(stageTreeList.Nodes);
            // Named after its position once renumbered: becoming the third child gives OrderIndex
            // 2 and the name "New Task 3".
            newStage.StageName = "New Task " + (newStage.OrderIndex + 1);
            treeListNode.Expanded = true;
            // Focuses the parent's last node, where AddNew placed the new activity, then opens the
            // editor with its text selected so it can be renamed straight away.
            stageTreeList.SetFocusedNode(treeListNode.LastNode);

            stageTreeList.ShowEditor();
            stageTreeList.ActiveEditor?.SelectAll();
        }

        /// <summary>
        /// Greys completed records, or children of completed stages; otherwise shows commenced ones
        /// in bold green, lighter when selected. Top-level stages stop there, while activities
        /// failing FeeValidation get a MistyRose background, and a selected one also sets or clears
        /// the fee error text on the editors.
        /// </summary>
        private void stageTreeList_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            var m = (UIMatterBillingStage)stageTreeList.GetDataRecordByNode(e.Node);
            if (m == null) return;
            if (m.CompletedOn.HasValue || (m.ParentStage != null && m.ParentStage.CompletedOn.HasValue))
                e.Appearance.ForeColor = Color.Gray;
            else if (m.CommencedOn.HasValue || (m.ParentStage != null && m.ParentStage.CommencedOn.HasValue))
            {
                e.Appearance.ForeColor = e.Node.Selected ? Color.LightGreen : Color.DarkGreen;
                e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
            }

            if (m.ParentStage == null) return;
            if (!m.FeeValidation())
            {
                e.Appearance.BackColor = Color.MistyRose;
                if (e.Node.Selected)
                    ShowFeeValidationText();
            }
            else
            {
                e.Appearance.BackColor = Color.Transparent;
                if (e.Node.Selected)
                    ResetFeeValidationText();
            }
        }

        /// <summary>
        /// Wired to the checkbox's Validated event; unticking clears CommencedOn, while ticking
        /// leaves the date for the user to enter in the newly enabled editor.
        /// </summary>
        private void commencedCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            var treeListNode = stageTreeList.FocusedNode;
            var matterBillingStage = stageTreeList.GetDataRecordByNode(treeListNode) as UIMatterBillingStage;
            if (matterBillingStage == null) return;

            if (!commencedCheckEdit.Checked)
                matterBillingStage.CommencedOn = null;
        }

        /// <summary>
        /// Same rule as above for CompletedOn.
        /// </summary>
        private void completedCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            var treeListNode = stageTreeList.FocusedNode;
            var matterBillingStage = stageTreeList.GetDataRecordByNode(treeListNode) as UIMatterBillingStage;
            if (matterBillingStage == null) return;

            if (!completedCheckEdit.Checked)
                matterBillingStage.CompletedOn = null;
        }

        private async void reloadBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            await _presenter.LoadMatterPlan();
            await _presenter.LoadSummaryData();
        }

        private void printBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _presenter.PrintPlan();
        }

        /// <summary>
        /// The Clear button empties the billing grade.
        /// </summary>
        private void BillingGradeLookUpEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Clear)
                billingGradeLookUpEdit.EditValue = null;
        }

        private void JobTitleComboBoxEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Clear)
                jobTitleComboBoxEdit.EditValue = null;
        }

        /// <summary>
        /// Shows the fee error only for a Fees activity (type 1) that has neither a billing grade
        /// nor a job title, and clears it in every other case; e.Cancel is never set, so focus is
        /// not held.
        /// </summary>
        private void BillingGradeLookUpEdit_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (activityTypeLookUpEdit.EditValue != DBNull.Value)
            {
                var modelData = (int?)(short?)activityTypeLookUpEdit.EditValue;
                var fees = 1;
                if (modelData == fees)
                {
                    if (billingGradeLookUpEdit.EditValue == null ||
                        billingGradeLookUpEdit.EditValue == DBNull.Value)
                    {
                        if (jobTitleComboBoxEdit.EditValue == null ||
                            jobTitleComboBoxEdit.EditValue == DBNull.Value)
                        {
                            ShowFeeValidationText();
                            return;
                        }
                    }
                }
            }

            ResetFeeValidationText();
        }

        /// <summary>
        /// Same rule as the billing grade check, run when the job title is validated.
        /// </summary>
        private void JobTitleComboBoxEdit_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (activityTypeLookUpEdit.EditValue != DBNull.Value)
            {
                var modelData = (int?)(short?)activityTypeLookUpEdit.EditValue;
                var fees = 1;
                if (modelData == fees)
                {
                    if (billingGradeLookUpEdit.EditValue == null ||
                        billingGradeLookUpEdit.EditValue == DBNull.Value)
                    {
                        if (jobTitleComboBoxEdit.EditValue == null ||
                            jobTitleComboBoxEdit.EditValue == DBNull.Value)
                        {
                            ShowFeeValidationText();
                            return;
                        }
                    }
                }
            }

            ResetFeeValidationText();
        }

        /// <summary>
        /// Copies the chosen activity type onto the focused record; type 2 shows the disbursement
        /// panel and any other type shows the fee panel. A DBNull value leaves both the record and
        /// the panels as they are.
        /// </summary>
        private void activityTypeLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            var treeListNode = stageTreeList.FocusedNode;
            var matterBillingStage = stageTreeList.GetDataRecordByNode(treeListNode) as UIMatterBillingStage;

            if (matterBillingStage == null || activityTypeLookUpEdit == null ||
                activityTypeLookUpEdit.EditValue == DBNull.Value)
                return;
            matterBillingStage.ActivityType = (short?)activityTypeLookUpEdit.EditValue;

            var disbursement = 2;
            var modelData = (int?)matterBillingStage.ActivityType;
            if (modelData == disbursement)
            {
                feesPanel.Visible = false;
                disbursementPanel.Visible = true;
            }
            else
            {
                feesPanel.Visible = true;
                disbursementPanel.Visible = false;
            }
        }

        /// <summary>
        /// Refreshes the summary each time its tab is selected, so it reflects edits made on the
        /// plan tab.
        /// </summary>
        private void matterBillingPlanTabControl_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            if (e.Page == summaryTabPage)
            {
                _presenter.LoadSummaryData();
            }
        }

        /// <summary>
        /// Both editors carry the same message because providing either value satisfies the rule.
        /// </summary>
        private void ShowFeeValidationText()
        {
            billingGradeLookUpEdit.ErrorText = FeeErrorMessage;
            jobTitleComboBoxEdit.ErrorText = FeeErrorMessage;
        }

        private void ResetFeeValidationText()
        {
            billingGradeLookUpEdit.ErrorText = string.Empty;
            jobTitleComboBoxEdit.ErrorText = string.Empty;
        }

        /// <summary>
        /// Hides records whose IsDeleted is true from a lookup's dropdown.
        /// </summary>
        private void Properties_PopupFilter(object sender, PopupFilterEventArgs e)
        {
            e.Criteria = CriteriaOperator.Parse("IsDeleted == false");
        }

        /// <summary>
        /// The matter's own MandatoryStages flag sets the checkbox, and removeButton_Click and
        /// applyButton_Click later adjust it.
        /// </summary>
        public void SetMatter(FormattedMatter matter)
        {
            mandatoryStagesCheckEdit.Checked = matter.MandatoryStages;
        }

        /// <summary>
        /// Marking the cell handled skips default painting, so commenced and completed cells draw
        /// empty for open-billing records.
        /// </summary>
        private void stageTreeList_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            if (e.Column == colCommenced || e.Column == colCompleted)
            {
                UIMatterBillingStage stage = (UIMatterBillingStage)stageTreeList.GetDataRecordByNode(e.Node);
                if (stage != null)
                {
                    if (plans?.Any(p => p.BillingPlanID == stage.BillingPlanID && p.OpenBilling) == true)
                    {
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Swaps in blankEdit for the same cells, so no checkbox is offered there.
        /// </summary>
        private void stageTreeList_CustomNodeCellEdit(object sender, GetCustomNodeCellEditEventArgs e)
        {
            if (e.Column == colCommenced || e.Column == colCompleted)
            {
                UIMatterBillingStage stage = (UIMatterBillingStage)stageTreeList.GetDataRecordByNode(e.Node);
                if (stage != null)
                {
                    if (plans?.Any(p => p.BillingPlanID == stage.BillingPlanID && p.OpenBilling) == true)
                    {
                        e.RepositoryItem = blankEdit;
                    }
                }
            }   
        }

        /// <summary>
        /// Together with FormatEditValue below, this makes blankEdit show an empty string whatever
        /// the underlying value.
        /// </summary>
        private void blankEdit_CustomDisplayText(object sender, DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e)
        {
            e.DisplayText = "";
        }

        private void blankEdit_FormatEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
        {
            e.Value = "";
        }
    }
}
