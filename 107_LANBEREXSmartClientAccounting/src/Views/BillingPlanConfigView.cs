/*
 * Runs the settings screen for billing plans: a grid of plans on top and, for the focused plan, a
 * two-level tree of stages with their child tasks, plus a side panel that edits the focused node.
 * LoadSettings fills the lookup sources (invoice templates, job titles, hourly costings, activity
 * types, billing grades, disbursement categories) and wraps the service's plans in a
 * change-tracking list bound to the grid. Choosing a plan rebinds the tree; choosing a node
 * rebinds stageBindingSource and shows the stage or task panel. Edits stay in memory until Commit
 * checks each task's fee rule, sends updated and deleted plans, and reloads everything. Export
 * writes the focused plan to a temporary CSV and opens it; import reads such a CSV through
 * Aspose.Cells, replaces the plan's stages and creates missing billing grades or disbursement
 * categories on the server as it goes.
 */
namespace LANBEREX.SmartClient.Accounting.Views
{
    using Aspose.Cells;
    using LANBEREX.Accounting.Interface.Constants;
    using LANBEREX.Accounting.Interface.DataTypes;
    using LANBEREX.Infrastructure.Domain;
    using LANBEREX.Infrastructure.Interface;
    using LANBEREX.Infrastructure.Interface.Services;
    using LANBEREX.Infrastructure.Library;
    using LANBEREX.SmartClient.Accounting.BusinessEntities;
    using LANBEREX.SmartClient.Accounting.Interface.Services;
    using LANBEREX.SmartClient.Infrastructure.Interface;
    using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
    using LANBEREX.SmartClient.Infrastructure.Interface.Services;
    using LANBEREX.SmartClient.Infrastructure.Library.Views;
    using LANBEREX.WebService.ServiceContracts;
    using LANBEREX.WebService.ServiceContracts.DataTypes;
    using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
    using DevExpress.Data.Filtering;
    using DevExpress.Utils;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Columns;
    using DevExpress.XtraTreeList.Nodes;
    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.SmartParts;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.Linq;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using Path = System.IO.Path;

    /// <summary>
    /// Shows the billing plan configuration view
    /// </summary>
    [SmartPart]
    public partial class BillingPlanConfigView : BaseView, ISettingsItemView, ICommitableView
    {

        /// <summary>
        /// Compared against CSV cells on import; export writes the literal "Y" and "N" instead of
        /// these constants, so the values must stay equal for a round trip to work.
        /// </summary>
        private const string YES = "Y";
        private const string NO = "N";
        /// <summary>
        /// Set as ErrorText on both the billing grade and the job title editors by
        /// ShowFeeValidationText, because a fee task passes when either one of them is filled in.
        /// </summary>
        private const string FeeErrorMessage = "Either Billing Grade or Job Title will need to be provided";

        /// <summary>
        /// Member order is the CSV column index. Import casts a member to int to address a cell, so
        /// StageName is column 0, TaskName 1, through DisbursementEstimatedTotal at 14, and export
        /// writes the member names as the header row. Reordering or renaming members breaks files
        /// that were already exported, and the positional format strings in exportPlanButton_Click
        /// must follow the same order.
        /// </summary>
        enum Columns
        {
            /// <summary>
            /// Filled only on stage rows; a row with this cell blank is read as a task of the
            /// nearest stage above it.
            /// </summary>
            StageName,
            /// <summary>
            /// Filled only on task rows; when both this and StageName are blank, the import and
            /// pre-scan loops stop.
            /// </summary>
            TaskName,
            FeesFixed,
            FeesValue,
            FeesMinimum,
            FeesMaximum,
            AdjustToValue,
            InvoiceTemplate,
            Narration,
            ActivityType,
            BillingGrade,
            JobTitle,
            EstimatedHours,
            DisbursementCategory,
            DisbursementEstimatedTotal,
        
        }


        /// <summary>
        /// Billing plans will be stored in this list  
        /// </summary>
        private DecoratedItemTrackingList<BillingPlan, UIBillingPlan> _plans;

        /// <summary>
        /// Costings for job title
        /// </summary>
        private Dictionary<string, decimal> _jobTitleCostings;

        /// <summary>
        /// Initializes a new instance of the <see cref="BillingPlanConfigView"/> class.
        /// </summary>
        public BillingPlanConfigView()
        {
            // Builds the controls and wires their events only; no data is bound until LoadSettings
            // runs.
            InitializeComponent();
        }

        /// <summary>
        /// Dependency on AccountingService
        /// </summary>
        /// <value>The AccountingService instance.</value>
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        /// <summary>
        /// Dependency on BusinessCoreService
        /// </summary>
        /// <value>The BusinessCoreService instance.</value>
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        /// <summary>
        /// Dependency on EntityTranslatorService
        /// </summary>
        /// <value>The EntityTranslatorService instance.</value>
        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        /// <summary>
        /// Dependency on ReportRegistryService
        /// </summary>
        /// <value>The ReportRegistryService instance.</value>
        [ServiceDependency]
        public IReportRegistryService ReportRegistry { get; set; }

        /// <summary>
        /// Dependency on MessageBoxService
        /// </summary>
        /// <value>The MessageBoxService instance.</value>
        [ServiceDependency]
        public IMessageBoxService MessageBoxService { get; set; }

        /// <summary>
        /// Supplies the billing grade and disbursement category lists for the lookups, while
        /// AccountingService does the saving and creation of records.
        /// </summary>
        [ServiceDependency]
        public IAccountingClientService AccountingClientServices { get; set; }

        #region ISettingsItemView Members

        /// <summary>
        /// Loads the ISettingsItemView settings
        /// </summary>
        public void LoadSettings()
        {
            // Each ReportInfo's Variation is stored as a stage's TemplateID and its DisplayName is
            // shown; export and import translate between the two through this same array.
            ReportInfo[] templateOptions = this.ReportRegistry.FindReports("report://LANBEREX.SmartClient.Accounting/InvoiceReport");
            templateBindingSource.DataSource = templateOptions;

            // The job title choices are the values of the business property returned for this id,
            // translated to a Property and wrapped in UIProperty.
            PropertyDataAggregate property = this.BusinessCoreService.GetProperty(4000);
            UIProperty jobTitle = new UIProperty(this.EntityTranslatorService.Translate<Property>(property));

            // Cleared first because LoadSettings runs again after Commit and after a plan is
            // deleted; without this the titles would be added twice.
            jobTitleComboBoxEdit.Properties.Items.Clear();
            jobTitleComboBoxEdit.Properties.Items.AddRange(jobTitle.PropertyValues.OrderBy(pv => pv.Value).Select(pv => pv.Value).ToArray());

            // Only costings effective before the current time are fetched, so a future-dated rate
            // is not used yet.
            var costings = this.AccountingService.FindCostings(new LANBEREX.Accounting.Interface.DataTypes.CostingsCriteria() { EffectiveBefore = DateTime.Now });
            _jobTitleCostings = new Dictionary<string, decimal>();
            // Sorting newest EffectiveFrom first and keeping only the first entry per title maps
            // each job title to its latest hourly cost. For example, a title costed at 40 from
            // January and 45 from March ends up at 45.
            costings.OrderByDescending(ct => ct.EffectiveFrom).ForEach(ct =>
            {
                if (!_jobTitleCostings.ContainsKey(ct.JobTitle))
                {
                    _jobTitleCostings[ct.JobTitle] = ct.HourlyCost;
                }
            });

            // The activity type list exposes Name, DisplayName and Value; the lookup shows
            // DisplayName and stores Value, while import matches CSV text against Name.
            var activityTypes = EnumUtils.ToBindingList<BillingPlanActivityType, BillingPlanActivityTypeInfo>();
            activityTypeBindingSource.DataSource = activityTypes;
            // Grades and categories are loaded before the plans; export and import later cast
            // these DataSources to List<FormattedBillingGrade> and DisbursementCategory[].
            UpdateBillingGradeBindingSource();
            UpdateDisbursementCategoriesBindingSource();

            // Each BillingPlan is wrapped in a UIBillingPlan, and the tracking list records
            // additions, updates and deletions, which Commit reads back through GetChanges.
            this._plans = new DecoratedItemTrackingList<BillingPlan, UIBillingPlan>(
                                                                                this.AccountingService.FindBillingPlans().ToList(),
                                                                                dp => new UIBillingPlan(dp));

            // Only child stages (tasks) get CostPerHour from their job title; a blank title or one
            // with no costing keeps whatever CostPerHour it already had.
            _plans.SelectMany(pl => pl.BillingPlanStages).SelectMany(bps => bps.ChildStages).ForEach(cs => { 
                
                if(!string.IsNullOrWhiteSpace(cs.JobTitle) && _jobTitleCostings.ContainsKey(cs.JobTitle))
                {
                    cs.CostPerHour = _jobTitleCostings[cs.JobTitle];
                }

            });

            // Once bound, the grid's current plan drives the stage tree through
            // planBindingSource_CurrentChanged.
            planBindingSource.DataSource = _plans;

            // The list panel is moved to the group's left edge, and setStageView(false) hides the
            // detail panel and stretches the list to fill the freed width.
            stageListPanelControl.Location = new Point(2, 25 );
            setStageView(false);
        }

        private void UpdateDisbursementCategoriesBindingSource()
        {            
            // Replaces the whole category list; import calls this again after creating categories
            // so the new ones can be found.
            disbursementCategoriesBindingSource.DataSource = AccountingClientServices.FindDisbursementCategories();
        }

        private void UpdateBillingGradeBindingSource()
        {           
            // Export, import and the pre-scan cast this result to List<FormattedBillingGrade>, so
            // the service's return type must stay compatible with that cast.
            billingGradeBindingSource.DataSource = AccountingClientServices.FindBillingGrades(false);           
        }

        private void BillingGradeLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            // Re-runs the Validating handler straight away, so the shared fee error text follows
            // each change instead of waiting for focus to leave.
            billingGradeLookUpEdit.DoValidate();
        }
        
        private void JobTitleComboBoxEdit_EditValueChanged(object sender, EventArgs e)
        {
            // Current is the record of the focused tree node, set by stageTree_FocusedNodeChanged;
            // it is null when nothing is bound.
            var stage = ((UIBillingPlanStage)stageBindingSource.Current);

            if (stage == null)
            {
                return;
            }

            // A cleared editor gives null, which becomes an empty string and so skips the cost
            // update below.
            var jobTitle = jobTitleComboBoxEdit.EditValue == null ? string.Empty : jobTitleComboBoxEdit.EditValue.ToString();

            // An empty or uncosted title leaves CostPerHour unchanged rather than resetting it to
            // zero.
            if (!string.IsNullOrWhiteSpace(jobTitle)
                && _jobTitleCostings.ContainsKey(jobTitle))
            {
                stage.CostPerHour = _jobTitleCostings[jobTitle];
            }

            // Validation runs after the cost update, so the fee error text reflects the new title.
            jobTitleComboBoxEdit.DoValidate();
        }

        /// <summary>
        /// Saves only when two gates pass: the fee rule across all plans, then ValidateChildren on
        /// the controls. Returns false, without saving anything, if either fails or if the service
        /// throws.
        /// </summary>
        public bool Commit()
        {
            UIBillingPlan invalidPlan;
            // On failure, the first invalid plan is focused so its stages appear in the tree.
            // ExpandAll shows its tasks and Refresh repaints them through
            // stageTreeList_NodeCellStyle, which tints failing tasks MistyRose; those are the "red
            // items" in the message.
            if (!this.ValidateMatterBillingPlan(out invalidPlan))
            {
                //Move focus to plan
                var rowIndex = this.planGridView.FindRow(invalidPlan);
                // FindRow gives a negative handle when the plan is not in the grid, and focus is
                // only moved for a real row.
                if (rowIndex > -1)
                {
                    this.planGridView.FocusedRowHandle = rowIndex;
                }
                this.stageTreeList.ExpandAll();
                this.stageTreeList.Refresh();
                this.MessageBoxService.Show("Billing plans could not be saved. Please see red items.", "Billing Plan", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            if (this.ValidateChildren())
            {
                try
                {
                    // Changes of kind Updates are translated from their inner BillingPlan into
                    // BillingPlanData, while deleted plans are sent only as their BillingPlanID
                    // values, in the same single call.
                    this.AccountingService.SaveBillingPlans(this._plans
                                                            .GetChanges(LANBEREX.Infrastructure.Interface.Constants.EntityChangeType.Updates)
                                                            .Select(cc => this.EntityTranslatorService.Translate<BillingPlanData>(cc.Inner))
                                                            .ToArray(),
                        this._plans
                            .GetChanges(LANBEREX.Infrastructure.Interface.Constants.EntityChangeType.Deleted)
                            .Select(defn => defn.BillingPlanID)
                            .ToList());                    
                }
                catch (Exception e)
                {
                    // The edits stay in memory because LoadSettings is not reached, so the user
                    // can correct them and commit again.
                    this.MessageBoxService.Show(e.Message, "Edit Billing Plan");
                    return false;
                }

                // Reloading restarts the tracking list from the server state, so saved changes no
                // longer count as pending and server-assigned IDs appear.
                this.LoadSettings();

                return true;
            }            
            return false;
        }

        public void Cancel()
        {
            //no action required.
        }

        #endregion

        #region Billing Plan Form Events

        private void planBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // The tree is bound to the plan object itself; a null Current gives a null DataSource
            // and an empty tree.
            this.stageTreeList.DataSource = (UIBillingPlan)this.planBindingSource.Current;

            // Hides the detail panel so it does not keep showing a stage from the previously
            // selected plan.
            stageEditPanelControl.Visible = false;
        }

        #endregion

        #region Billing Stage Form Events

        private void stageBindingSource_CurrentChanged(object sender, EventArgs e)
        {

            // Runs whenever the current stage changes, including when
            // stageTreeList_FocusedNodeChanged assigns a new DataSource.
            var stage = (UIBillingPlanStage)this.stageBindingSource.Current;

            if (stage == null)
            {
                return;
            }

            // Clears error text left over from the previous task; stageTreeList_NodeCellStyle sets
            // it again if the selected task fails.
            this.ResetFeeValidationText();

            // The radio states come from which fee fields hold values. For example, FeesValue null
            // and FeesMinimum 100 checks Range and unchecks Fixed; if both kinds of field are set,
            // both radios end up checked.
            fixedRadioEdit.Checked = stage.FeesValue.HasValue;
            rangeRadioEdit.Checked = stage.FeesMinimum.HasValue || stage.FeesMaximum.HasValue;

            //Set task or billing stage checks
            stageDetailsPanel.Visible = (stage != null && !stage.ParentStageID.HasValue);
            // The stage is non-null here, so exactly one panel is visible: top-level stages (no
            // ParentStageID) get the stage panel and tasks get the task panel.
            taskDetailsPanel.Visible = (stage != null && stage.ParentStageID.HasValue);

            if (taskDetailsPanel.Visible)
            {
                // A task with no activity type is given Fees, so the bound activity lookup has a
                // value to show.
                if (!stage.ActivityType.HasValue)
                {
                    stage.ActivityType = (short)BillingPlanActivityType.Fees;
                }                
            }


        }

        #endregion

        #region Button Events (Plan Grid)

        /// <summary>
        /// Handles the Click event of the addPlanButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void addPlanButton_Click(object sender, EventArgs e)
        {
            // AddNew on the tracking list creates the UIBillingPlan and records it as an addition.
            var plan = this._plans.AddNew();

            // The list index is converted to a grid row handle before focusing. The name column's
            // editor is then opened so the user can type the plan name at once.
            this.planGridView.FocusedRowHandle = this.planGridView.GetRowHandle(this._plans.IndexOf(plan));
            this.planGridView.FocusedColumn = this.colPlanName;
            this.planGridView.ShowEditor();
        }

        /// <summary>
        /// Handles the Click event of the deletePlanButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void deletePlanButton_Click(object sender, EventArgs e)
        {

            // GetFocusedRow gives null when no row is focused, and the handler then does nothing.
            var plan = this.planGridView.GetFocusedRow() as UIBillingPlan;

            if (plan == null)
            {
                return;
            }

            //Only delete the row if it hasn't been saved yet.
            if (plan.BillingPlanID == 0)
            {
                // An unsaved plan exists only in the list, so deleting the grid row is enough and
                // nothing is sent to the server.
                this.planGridView.DeleteRow(this.planGridView.FocusedRowHandle);
                return;
            }

            // A saved plan is deleted on the server as soon as the user confirms, not at Commit.
            // The LoadSettings that follows rebuilds _plans from the server, so other unsaved
            // edits in the view are dropped.
            if (DialogResult.Yes == this.MessageBoxService.Show(
                        "Are you sure you want to delete this billing plan?",
                        "Billing Plan Config",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Warning))
            {
                // Uses the same SaveBillingPlans call as Commit, with null for updates and a
                // one-item deletion list.
                this.AccountingService.SaveBillingPlans(null, new[] { plan.BillingPlanID });
                this.LoadSettings();
            }

        }

        private void exportPlanButton_Click(object sender, EventArgs e)
        {
            // Exports only the focused plan; with no plan focused nothing happens.
            var plan = this.planGridView.GetFocusedRow() as UIBillingPlan;

            if (plan == null)
            {
                return;
            }

            // Used to turn each stage's TemplateID back into the display name that import matches
            // on.
            var templateSource = (ReportInfo[])this.templateBindingSource.DataSource;
            var csv = new StringBuilder();
            // The ".csv" suffix lets Process.Start open the file with whatever application is
            // registered for CSV.
            var filename = System.IO.Path.GetTempFileName() + ".csv";

            // The header is the 15 Columns member names in enum order; import skips this row by
            // starting at row 1.
            var heading = string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11},{12},{13},{14}", Columns.StageName,
                                                                                                        Columns.TaskName,
                                                                                                        Columns.FeesFixed,
                                                                                                        Columns.FeesValue,
                                                                                                        Columns.FeesMinimum,
                                                                                                        Columns.FeesMaximum,
                                                                                                        Columns.AdjustToValue,
                                                                                                        Columns.InvoiceTemplate,
                                                                                                        Columns.Narration,
                                                                                                        Columns.ActivityType,
                                                                                                        Columns.BillingGrade,
                                                                                                        Columns.JobTitle,
                                                                                                        Columns.EstimatedHours,
                                                                                                        Columns.DisbursementCategory,
                                                                                                        Columns.DisbursementEstimatedTotal);
            csv.AppendLine(heading);
            // These casts depend on the types that UpdateDisbursementCategoriesBindingSource and
            // UpdateBillingGradeBindingSource assigned. The null-conditional lookups below give an
            // empty cell when no match is found.
            var disbursementCategoriesSource = (DisbursementCategory[])this.disbursementCategoriesBindingSource.DataSource;
            var billingGradeSource = (List<FormattedBillingGrade>)this.billingGradeBindingSource.DataSource;

            plan.BillingPlanStages.ForEach(stg =>
            {
                // A stage row has its name in column 0, column 1 left empty, stage fields in
                // columns 2 to 8 and empty task columns after them. Commas are stripped from the
                // name, but the narration is quoted by EscapeCsvValue. Null fee values and an
                // unknown template print as empty cells.
                var newLine = string.Format("{0},,{1},{2},{3},{4},{5},{6},{7},,,,,",
                                            stg.StageName.Replace(",", string.Empty),
                                            stg.FeesFixed ? "Y" : "N",
                                            stg.FeesValue,
                                            stg.FeesMinimum,
                                            stg.FeesMaximum,
                                            stg.AdjustToValue ? "Y" : "N",
                                            templateSource.FirstOrDefault(y => y.Variation == stg.TemplateID)?.DisplayName,
                                            EscapeCsvValue(stg.Description));
                csv.AppendLine(newLine);

                // The stage's tasks follow directly beneath it, which is how import attaches each
                // task to the stage above it.
                if (stg.ChildStages.Any())
                {
                    stg.ChildStages.ForEach(t =>
                    {
                        // The category is written as its code, not its ID; import resolves it by
                        // code.
                        var disbursementCategory = disbursementCategoriesSource?.FirstOrDefault(ds => ds.DisbursementCategoryID == t.DisbursementCategoryID)?.DisbursementCategoryCode;
                        // A null activity type becomes an empty cell; otherwise its enum display
                        // name is written.
                        var activityType = t.ActivityType == null ? "" : EnumUtils.GetDisplayName((BillingPlanActivityType)t.ActivityType.Value);
                        // The billing grade is written by name, which is what import and the
                        // pre-scan match on.
                        var billingGrade = t.BillingGradeID.HasValue ? billingGradeSource?.FirstOrDefault(bg => bg.BillingGradeID == t.BillingGradeID)?.BillingGradeName : "" ;
                        // A task row has column 0 empty, its name in column 1, columns 2 to 8
                        // empty, then activity, grade, job title, hours, category code and
                        // estimated total in columns 9 to 14.
                        newLine = string.Format(",{0},,,,,,,,{1},{2},{3},{4},{5},{6}",
                                                t.StageName.Replace(",", string.Empty),
                                                activityType,
                                                billingGrade,
                                                EscapeCsvValue(t.JobTitle),
                                                t.EstimatedHours,
                                                disbursementCategory,
                                                t.EstimatedDisbursements);

                        csv.AppendLine(newLine);
                    });

                }
            });

            // The whole file is written before opening it, so the exported file is complete even
            // when opening it fails below.
            File.WriteAllText(filename, csv.ToString());

            try
            {
                // If no application can open the file, the message gives the temp path so the user
                // can still find the export.
                Process.Start(filename);
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    string.Format(
                        "Cannot open the export file: {0}.\r\n\r\nYou can find this file here: {1}",
                        ex.Message,
                        filename),
                    "IxmeVex",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

            }
        }

        /// <summary>
        /// Quotes a value only when it contains a comma, double quote, CR or LF, doubling any inner
        /// quotes; null or empty input comes back unchanged and prints as an empty cell. For
        /// example, He said "hi", ok becomes "He said ""hi"", ok".
        /// </summary>
        private static string EscapeCsvValue(string value)
        {
            if (string.IsNullOrEmpty(value) || value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
            {
                return value;
            }

            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Replaces the focused plan's stages with the content of a CSV in the export layout.
        /// Billing grades and disbursement categories that the file names but that do not exist are
        /// created on the server once the user agrees.
        /// </summary>
        private void importPlanButton_Click(object sender, EventArgs e)
        {
            var plan = this.planGridView.GetFocusedRow() as UIBillingPlan;

            if (plan == null)
            {
                return;
            }


            // Allows picking a single existing CSV file, starting in the current working
            // directory.
            var openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Comma Separated Text File (.csv)|*.csv";
            openFileDialog.CheckFileExists = true;
            openFileDialog.InitialDirectory = Environment.CurrentDirectory;
            openFileDialog.Multiselect = false;

            var activityTypes = EnumUtils.ToBindingList<BillingPlanActivityType, BillingPlanActivityTypeInfo>();
            var billingGradeSource = (List<FormattedBillingGrade>)this.billingGradeBindingSource.DataSource;
            // These flags record whether any grade or category was created, so each lookup list is
            // reloaded once at the end instead of after every row.
            bool newDisbursementCategoryTransferFlag = false;
            bool newBillingGradeTransferFlag = false;

            // These map a code or name to the ID created earlier in this import, so a missing
            // value repeated on several rows creates one record only.
            Dictionary<string, long> newDisbursementCategories = new Dictionary<string, long>();
            Dictionary<string, long> newBillingGrades = new Dictionary<string, long>();

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Aspose.Cells parses the CSV into a workbook. Anything other than one worksheet
                // raises InvalidDataException out of the click handler.
                Workbook workbook = new Workbook(openFileDialog.FileName, new LoadOptions(LoadFormat.Csv));

                //Expecting only 1 work sheet
                if (workbook.Worksheets.Count != 1)
                {
                    throw new InvalidDataException("Expecting a valid CSV file");
                }

                Worksheet sheet = workbook.Worksheets[0];
                // The pre-scan counts distinct missing categories before anything changes, so
                // answering No leaves the plan's stages as they were.
                var totalNoExistDisbursementCategories = GetNonExistDisbursementCategories(sheet);

                if (totalNoExistDisbursementCategories > 0)
                {
                    // The number builds the grammar: 1 gives "There is 1 missing disbursement
                    // category", 3 gives "There are 3 missing disbursement categories".
                    var result = this.MessageBoxService.Show(string.Format("There {0} {1} missing disbursement categor{2} in the import file. Do you want to create new one?", totalNoExistDisbursementCategories == 1 ? "is" : "are", totalNoExistDisbursementCategories, totalNoExistDisbursementCategories == 1 ? "y" : "ies"),
                                                                "Billing Plan Config",
                                                                MessageBoxButtons.YesNo,
                                                                MessageBoxIcon.Information);
                    if (result == DialogResult.No)
                    {
                        return;
                    }
                }

                // Same pre-scan and confirmation for billing grades, also run before any stage is
                // touched.
                var totalNoExistBillingGrades = GetNonExistBillingGrades(sheet);

                if (totalNoExistBillingGrades > 0)
                {
                    var result = this.MessageBoxService.Show(string.Format("There {0} {1} missing billing grade{2} in the import file. Do you want to create new one?", totalNoExistBillingGrades == 1 ? "is" : "are", totalNoExistBillingGrades, totalNoExistBillingGrades == 1 ? "" : "s"),
                                                                "Billing Plan Config",
                                                                MessageBoxButtons.YesNo,
                                                                MessageBoxIcon.Information);
                    if (result == DialogResult.No)
                    {
                        return;
                    }
                }

                var templateSource = (ReportInfo[])this.templateBindingSource.DataSource;
                var disbursementCategoriesSource = (DisbursementCategory[])this.disbursementCategoriesBindingSource.DataSource;

                // Existing stages are discarded in memory only; nothing reaches the server for
                // them until Commit. The loop below starts at row 1 to skip the header and stops
                // at the first row whose StageName and TaskName cells are both blank, so a blank
                // line ends the import.
                plan.BillingPlanStages.Clear();

                //Loop thru each line
                for (int row = 1; !string.IsNullOrWhiteSpace(sheet.Cells[row, (int)Columns.StageName].StringValue) || !string.IsNullOrWhiteSpace(sheet.Cells[row, (int)Columns.TaskName].StringValue); row++)
                {
                    //New Stage
                    if (!string.IsNullOrWhiteSpace(sheet.Cells[row, (int)Columns.StageName].StringValue))
                    {

                        // AddNew appends the new stage to the plan, and the tree shows it because
                        // it is bound to the plan.
                        var newStage = plan.BillingPlanStages.AddNew();

                        newStage.StageName = sheet.Cells[row, (int)Columns.StageName].StringValue?.Trim();
                        // FeesFixed needs an exact "Y" while AdjustToValue ignores case, so a
                        // lowercase "y" sets AdjustToValue but not FeesFixed.
                        newStage.FeesFixed = YES.Equals(sheet.Cells[row, (int)Columns.FeesFixed].StringValue);
                        // Empty or unparsable amounts become null, which the stage panel shows as
                        // neither fixed nor range for that field.
                        newStage.FeesValue = decimal.TryParse(sheet.Cells[row, (int)Columns.FeesValue].StringValue, out decimal feesValue) ? feesValue : null;
                        newStage.FeesMinimum = decimal.TryParse(sheet.Cells[row, (int)Columns.FeesMinimum].StringValue, out decimal feesMin) ? feesMin : null;
                        newStage.FeesMaximum = decimal.TryParse(sheet.Cells[row, (int)Columns.FeesMaximum].StringValue, out decimal feesMax) ? feesMax : null;
                        newStage.AdjustToValue = YES.Equals(sheet.Cells[row, (int)Columns.AdjustToValue].StringValue, StringComparison.InvariantCultureIgnoreCase);
                        // The template is matched by display name, ignoring case. No match leaves
                        // TemplateID null, which the lookup shows as [Default Template].
                        newStage.TemplateID = templateSource.FirstOrDefault(y => y.DisplayName.Equals(sheet.Cells[row, (int)Columns.InvoiceTemplate].StringValue, StringComparison.InvariantCultureIgnoreCase))?.Variation.Trim();
                        // The narration keeps the cell text exactly as read, with no trimming,
                        // unlike the stage name above.
                        newStage.Description = sheet.Cells[row, (int)Columns.Narration].StringValue;
                    }
                    else
                    {
                        // Relies on the SetOrder call at the end of each row having numbered the
                        // stages in tree order, so the stage with the highest OrderIndex is the
                        // last one added.
                        var parentStage = plan.BillingPlanStages.OrderByDescending(s => s.OrderIndex).FirstOrDefault();
                        var taskName = sheet.Cells[row, (int)Columns.TaskName].StringValue?.TrimEnd();
                        // A task row before any stage row aborts the import, and by then the
                        // plan's stages have already been cleared.
                        if (parentStage == null)
                        {
                            throw new InvalidDataException("Expecting a valid CSV file - unable to find Stage for task " + taskName);
                        }

                        // The task is linked to its parent both by reference and by the parent's
                        // current BillingPlanStageID. stageTreeList_ShowingEditor and
                        // stageBindingSource_CurrentChanged use that ID to treat it as a task.
                        var newChildStage = new UIBillingPlanStage() { StageName = taskName, ParentStage = parentStage, ParentStageID = parentStage.BillingPlanStageID };
                        parentStage.ChildStages.Add(newChildStage);

                        newChildStage.JobTitle = sheet.Cells[row, (int)Columns.JobTitle].StringValue?.Trim();
                        // Hours and estimated disbursements default to zero, not null, when the
                        // cell is empty or not a number.
                        newChildStage.EstimatedHours = decimal.TryParse(sheet.Cells[row, (int)Columns.EstimatedHours].StringValue, out decimal estimatedHours) ? estimatedHours : decimal.Zero;
                        var disbursementCategory = sheet.Cells[row, (int)Columns.DisbursementCategory].StringValue;
                        newChildStage.EstimatedDisbursements = decimal.TryParse(sheet.Cells[row, (int)Columns.DisbursementEstimatedTotal].StringValue, out decimal estimatedDisbursements) ? estimatedDisbursements : decimal.Zero;
                        // The activity type is matched by exact Name. An unknown name gives null,
                        // which takes neither switch branch, so no grade or category is set.
                        newChildStage.ActivityType = !string.IsNullOrEmpty(sheet.Cells[row, (int)Columns.ActivityType].StringValue) ? activityTypes.FirstOrDefault(at => at.Name == sheet.Cells[row, (int)Columns.ActivityType].StringValue)?.Value : null;
                        var billingGrade = sheet.Cells[row, (int)Columns.BillingGrade].StringValue;

                        // Value 2 is the disbursement branch, the same value that shows
                        // disbursementPanel in ActivityTypeLookUpEdit_EditValueChanged. Value 1 is
                        // the fee branch, which resolves a billing grade.
                        switch (newChildStage.ActivityType)
                        {
                            case 2:
                                // Resolution order: an active category with this code, then an ID
                                // created earlier in this import, then a new category saved
                                // straight away.
                                var disbursementCategoryObj = disbursementCategoriesSource.FirstOrDefault(dc => dc.DisbursementCategoryCode == disbursementCategory && !dc.IsDeleted);
                                if (disbursementCategoryObj != null)
                                {
                                    newChildStage.DisbursementCategoryID = disbursementCategoryObj.DisbursementCategoryID;
                                }
                                else
                                {
                                    if (newDisbursementCategories.ContainsKey(disbursementCategory))
                                    {

                                        newChildStage.DisbursementCategoryID = newDisbursementCategories.GetValueOrDefault(disbursementCategory);


                                    }
                                    else
                                    {
                                        // A deleted category with the same code is not restored.
                                        // Its code, name and description are copied into a new
                                        // record with ID 0; with no deleted match, a placeholder
                                        // named "-" is created.
                                        var hasDeletedDisbursementCategoryObj = disbursementCategoriesSource.FirstOrDefault(dc => dc.DisbursementCategoryCode == disbursementCategory && dc.IsDeleted);

                                        DisbursementCategory newDisbursementCategory;
                                        if (hasDeletedDisbursementCategoryObj == null)
                                        {
                                            newDisbursementCategory = new DisbursementCategory
                                            {
                                                DisbursementCategoryID = 0,
                                                DisbursementCategoryCode = disbursementCategory,
                                                DisbursementCategoryName = "-",
                                                Description = "imported"
                                            };

                                        }
                                        else
                                        {
                                            newDisbursementCategory = new DisbursementCategory
                                            {
                                                DisbursementCategoryID = 0,
                                                DisbursementCategoryCode = hasDeletedDisbursementCategoryObj.DisbursementCategoryCode,
                                                DisbursementCategoryName = hasDeletedDisbursementCategoryObj.DisbursementCategoryName,
                                                Description = hasDeletedDisbursementCategoryObj.Description
                                            };
                                        }
                                        IList<DisbursementCategory> disbursementCategoriesToSave = new List<DisbursementCategory>();
                                        disbursementCategoriesToSave.Add(newDisbursementCategory);

                                        // Saved immediately, separately from Commit, so the
                                        // category remains even if the user never commits the
                                        // plan; the empty list means nothing is deleted.
                                        IList<long> disbursementCategoryIDs = this.AccountingService.SaveDisbursementCategories(disbursementCategoriesToSave, new List<long>());

                                        // If the service returns no IDs, the task has no category
                                        // and nothing is cached, so a later row with the same code
                                        // tries to create it again.
                                        if (disbursementCategoryIDs.Count > 0)
                                        {
                                            newChildStage.DisbursementCategoryID = disbursementCategoryIDs[0];
                                            newDisbursementCategoryTransferFlag = true;

                                            newDisbursementCategories.Add(disbursementCategory, disbursementCategoryIDs[0]);

                                        }
                                    }
                                }
                                break;
                            //Fee
                            case 1:
                                // A blank grade leaves BillingGradeID unset, and the task then
                                // passes the fee rule only through its job title.
                                if (!string.IsNullOrEmpty(billingGrade))
                                {
                                    // Same resolution order as categories: an active grade by
                                    // name, then one created earlier in this import, then a new
                                    // grade based on a deleted one with that name or else a
                                    // placeholder.
                                    var billingGradeObj = billingGradeSource.FirstOrDefault(bg => bg.BillingGradeName == billingGrade && !bg.IsDeleted);
                                    if (billingGradeObj != null)
                                    {
                                        newChildStage.BillingGradeID = billingGradeObj.BillingGradeID;
                                    }
                                    else
                                    {
                                        if (newBillingGrades.ContainsKey(billingGrade))
                                        {
                                            newChildStage.BillingGradeID = newBillingGrades.GetValueOrDefault(billingGrade);
                                        }
                                        else
                                        {
                                            var hasDeletedBillingGradeObj = billingGradeSource.FirstOrDefault(bg => bg.BillingGradeName == billingGrade && bg.IsDeleted);

                                            BillingGrade newBillingGradeObj;
                                            if (hasDeletedBillingGradeObj == null)
                                            {
                                                newBillingGradeObj = new BillingGrade()
                                                {
                                                    BillingGradeName = billingGrade,
                                                    BillingGradeDescription = "imported",
                                                };
                                            }
                                            else
                                            {
                                                newBillingGradeObj = new BillingGrade()
                                                {
                                                    BillingGradeName = hasDeletedBillingGradeObj.BillingGradeName,
                                                    BillingGradeDescription = hasDeletedBillingGradeObj.BillingGradeDescription,
                                                };
                                            }

                                            IList<BillingGrade> billingGradesToSave = new List<BillingGrade>();
                                            billingGradesToSave.Add(newBillingGradeObj);
                                            // Also saved immediately, outside Commit, with an
                                            // empty deletion list.
                                            IList<long> billingGradeIDs = this.AccountingService.SaveBillingGrades(billingGradesToSave, new List<long>());

                                            if (billingGradeIDs.Count > 0)
                                            {
                                                newChildStage.BillingGradeID = billingGradeIDs[0];
                                                newBillingGradeTransferFlag = true;

                                                newBillingGrades.Add(billingGrade, billingGradeIDs[0]);
                                            }
                                        }
                                    }
                                }
                                break;
                        }
                    }

                    // Renumbering after every row keeps the order the same as the file and makes
                    // the parent lookup for the next task row work.
                    this.SetOrder(this.stageTreeList.Nodes);
                }

                // Reloading lets the new records show in the lookups and lets later exports and
                // imports find them.
                if (newDisbursementCategoryTransferFlag)
                {
                    UpdateDisbursementCategoriesBindingSource();
                }

                if (newBillingGradeTransferFlag)
                {
                    UpdateBillingGradeBindingSource();
                }
            }

        }

        /// <summary>
        /// Walks the rows with the same loop rule as the import and counts distinct category codes
        /// on activity value 2 task rows that have no active category. For example, codes TRV, TRV
        /// and CRT with only CRT active give 1. A code that exists only as deleted counts as
        /// missing.
        /// </summary>
        private int GetNonExistDisbursementCategories(Worksheet sheet)
        {
            var activityTypes = EnumUtils.ToBindingList<BillingPlanActivityType, BillingPlanActivityTypeInfo>();
            var disbursementCategoriesSource = (DisbursementCategory[])this.disbursementCategoriesBindingSource.DataSource;
            // Records codes already counted, so repeated codes add to the result once.
            IList<string> checkedDisbursmentCategories = new List<string>();

            int result = 0;
            for (int row = 1; !string.IsNullOrWhiteSpace(sheet.Cells[row, (int)Columns.StageName].StringValue) || !string.IsNullOrWhiteSpace(sheet.Cells[row, (int)Columns.TaskName].StringValue); row++)
            {
                //If no stage, so its a task
                if (string.IsNullOrWhiteSpace(sheet.Cells[row, (int)Columns.StageName].StringValue))
                {
                    var activityType = !string.IsNullOrEmpty(sheet.Cells[row, (int)Columns.ActivityType].StringValue) ? activityTypes.FirstOrDefault(at => at.Name == sheet.Cells[row, (int)Columns.ActivityType].StringValue)?.Value : null;

                    switch (activityType)
                    {
                        case 2:
                            var disbursementCategory = sheet.Cells[row, (int)Columns.DisbursementCategory].StringValue;
                            var disbursementCategoryObj = disbursementCategoriesSource.FirstOrDefault(dc => dc.DisbursementCategoryCode == disbursementCategory && !dc.IsDeleted);

                            //If not existing disbursement category
                            if (disbursementCategoryObj == null)
                            {
                                if (checkedDisbursmentCategories.IndexOf(disbursementCategory) == -1)
                                {
                                    result++;
                                    checkedDisbursmentCategories.Add(disbursementCategory);
                                }
                            }

                            break;
                        default:
                            break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Same walk for billing grades, limited to activity value 1 task rows with a non-empty
        /// grade. A blank grade is not counted, matching the import, which leaves it unset.
        /// </summary>
        private int GetNonExistBillingGrades(Worksheet sheet)
        {
            var activityTypes = EnumUtils.ToBindingList<BillingPlanActivityType, BillingPlanActivityTypeInfo>();
            var billingGradeSource = (List<FormattedBillingGrade>)this.billingGradeBindingSource.DataSource;
            IList<string> checkedBillingGrades = new List<string>();

            int result = 0;
            for (int row = 1; !string.IsNullOrWhiteSpace(sheet.Cells[row, (int)Columns.StageName].StringValue) || !string.IsNullOrWhiteSpace(sheet.Cells[row, (int)Columns.TaskName].StringValue); row++)
            {
                //If no stage, so its a task
                if (string.IsNullOrWhiteSpace(sheet.Cells[row, (int)Columns.StageName].StringValue))
                {
                    var activityType = !string.IsNullOrEmpty(sheet.Cells[row, (int)Columns.ActivityType].StringValue) ? activityTypes.FirstOrDefault(at => at.Name == sheet.Cells[row, (int)Columns.ActivityType].StringValue)?.Value : null;
                    switch (activityType)
                    {
                        //Fee
                        case 1:

                            var billingGrade = sheet.Cells[row, (int)Columns.BillingGrade].StringValue;
                            if (!string.IsNullOrEmpty(billingGrade))
                            {
                                var billingGradeObj = billingGradeSource.FirstOrDefault(bg => bg.BillingGradeName == billingGrade && !bg.IsDeleted);

                                if (billingGradeObj == null)
                                {
                                    // Distinctness is checked with an exact, case-sensitive string
                                    // comparison.
                                    if (checkedBillingGrades.IndexOf(billingGrade) == -1)
                                    {
                                        result++;
                                        checkedBillingGrades.Add(billingGrade);
                                    }
                                }
                            }
                            break;
                    }

                }
            }
            return result;
        }

        /// <summary>
        /// Handles the Properties PopupFilter event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraEditors.Controls.PopupFilterEventArgs"/> instance containing the event data.</param>
        private void Properties_PopupFilter(object sender, PopupFilterEventArgs e)
        {
            // Limits a lookup popup to rows whose IsDeleted is false, so deleted grades or
            // categories cannot be picked.
            e.Criteria = CriteriaOperator.Parse("IsDeleted == false", new object[0]);
        }


        private void stageTreeList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            // With no record under the node, the source falls back to the stage type, so bound
            // editors keep their field layout with no current item. The assignment raises
            // stageBindingSource_CurrentChanged, which already handles a null Current.
            this.stageBindingSource.DataSource = this.stageTreeList.GetDataRecordByNode(e.Node) ?? typeof(UIBillingPlanStage);
            // The detail panel is shown only when the node has a real record.
            this.setStageView(this.stageTreeList.GetDataRecordByNode(e.Node) != null);
        }

        /// <summary>
        /// Handles the Click event of the closeDetailsButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        public void closeDetailsButton_Click(object sender, System.EventArgs e)
        {
            this.setStageView(false);
        }

        /// <summary>
        /// Sets the list width from the group width. For example, with the group at 991 and the
        /// panel at 300, the list is 681 and the tree 661; with the panel hidden they are 981 and
        /// 961.
        /// </summary>
        public void setStageView(bool showDetails)
        {
            stageEditPanelControl.Visible = showDetails;
            stageListPanelControl.Width = stageEditPanelControl.Visible ? stageGroupControl.Width - stageEditPanelControl.Width - 10 : stageGroupControl.Width - 10;
            stageTreeList.Width = this.stageListPanelControl.Width - 20;
        }

        /// <summary>
        /// Handles the AfterDragNode event of the stageTreeList control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraTreeList.AfterDragNodeEventArgs"/> instance containing the event data.</param>
        private void stageTreeList_AfterDragNode(object sender, AfterDragNodeEventArgs e)
        {
            // Dragging can change a node's position or parent, so every level is renumbered to
            // match the tree.
            this.SetOrder(this.stageTreeList.Nodes);
        }

        /// <summary>
        /// Handles the Click event of the addStageButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void addStageButton_Click(object sender, EventArgs e)
        {
            var plan = this.planGridView.GetFocusedRow() as UIBillingPlan;

            if (plan == null)
            {
                return;
            }

            // The new stage goes at the top level of the focused plan and gets its OrderIndex from
            // SetOrder.
            plan.BillingPlanStages.AddNew();
            this.SetOrder(this.stageTreeList.Nodes);
        }

        /// <summary>
        /// Handles the Click event of the removeButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void removeButton_Click(object sender, EventArgs e)
        {
            // Removes the selected tree nodes, then renumbers what remains so the indexes have no
            // gaps.
            this.stageTreeList.DeleteSelectedNodes();
            this.SetOrder(this.stageTreeList.Nodes);
        }

        private void addTaskButton_Click(object sender, EventArgs e)
        {
            // Tasks are only one level deep: if the focused node is a task, the new task is added
            // to that task's parent stage.
            var node = this.stageTreeList.FocusedNode;
            var stage = this.stageTreeList.GetDataRecordByNode(node) as UIBillingPlanStage;

            if (stage == null)
            {
                return;
            }

            if (stage.ParentStage != null)
            {
                node = node.ParentNode;
                stage = stage.ParentStage;
            }

            var newStage = stage.ChildStages.AddNew();
            newStage.ParentStage = stage;
            // The task is linked to its stage both by reference and by ID, the same way import
            // links tasks.
            newStage.ParentStageID = stage.BillingPlanStageID;

            // Numbering runs before naming, so the name uses the task's position among its
            // siblings; for example, a third task gets OrderIndex 2 and the name "New Task 3".
            this.SetOrder(this.stageTreeList.Nodes);
            newStage.StageName = "New Task " + (newStage.OrderIndex + 1);
            node.Expanded = true;

            // Assumes the new task is the stage node's last child. Its editor is opened with the
            // text selected so typing replaces the default name.
            this.stageTreeList.SetFocusedNode(node.LastNode);
            this.stageTreeList.ShowEditor();
            this.stageTreeList.ActiveEditor?.SelectAll();

        }

        /// <summary>
        /// Numbers each sibling level from 0 in tree display order and recurses into child nodes,
        /// so stages run 0..n and each stage's tasks start again at 0. The node list is copied
        /// first, and every node must carry a UIBillingPlanStage record because of the cast.
        /// </summary>
        private void SetOrder(TreeListNodes nodes)
        {
            var orderIndex = 0;

            foreach (var node in nodes.Cast<TreeListNode>().ToArray())
            {
                var stage = (UIBillingPlanStage)node.TreeList.GetDataRecordByNode(node);
                stage.OrderIndex = orderIndex++;

                this.SetOrder(node.Nodes);
            }
        }


        /// <summary>
        /// Handles the ShowingEditor event of the stageTreeList control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void stageTreeList_ShowingEditor(object sender, CancelEventArgs e)
        {
            // Fee columns are edited at stage level only. For a task, editing FeesFixed,
            // FeesValue, FeesMinimum, FeesMaximum or AdjustToValue is cancelled, while its name
            // stays editable.
            var node = stageTreeList.FocusedNode;
            var t = this.stageTreeList.GetDataRecordByNode(node) as UIBillingPlanStage;

            if (t == null)
            {
                return;
            }

            //Make fixed fee, range and adjust to value readonly for child nodes
            if (t.ParentStageID.HasValue)
            {
                bool disableLabel = (this.stageTreeList.FocusedColumn == this.colFeesFixed1 || this.stageTreeList.FocusedColumn == this.colFeesValue1 || this.stageTreeList.FocusedColumn == this.colFeesMinimum1 || this.stageTreeList.FocusedColumn == this.colFeesMaximum1 || this.stageTreeList.FocusedColumn == this.colAdjustToValue);
                if (disableLabel)
                {
                    e.Cancel = true;
                }
            }

        }

        /// <summary>
        /// Handles the EditValueChanged event of the activityTypeLookUpEdit control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ActivityTypeLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            // Skips the update when no task is focused or the editor holds DBNull, as it can while
            // there is no current record.
            var node = stageTreeList.FocusedNode;
            var t = this.stageTreeList.GetDataRecordByNode(node) as UIBillingPlanStage;

            if (t == null || this.activityTypeLookUpEdit == null || this.activityTypeLookUpEdit.EditValue == DBNull.Value)
            {
                return;
            }

            // Writes the choice to the task straight away; the unboxing cast expects the editor to
            // hold a short or null.
            t.ActivityType = (short?)this.activityTypeLookUpEdit.EditValue;

            // The two panels share one location, so exactly one is shown: value 2 shows the
            // disbursement panel and any other value shows the fees panel.
            switch (t.ActivityType)
            {
                case 2:
                    feesPanel.Visible = false;
                    disbursementPanel.Visible = true;
                    break;
                default:
                    feesPanel.Visible = true;
                    disbursementPanel.Visible = false;
                    break;
            }

        }

        /// <summary>
        /// Handles the ParseEditValue event of the decimalTextEdit control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs"/> instance containing the event data.</param>
        private void decimalTextEdit_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            // Only string input is handled; it is parsed with decimal.TryParse in the current
            // culture. For example, "12.5" becomes 12.5m, while "abc" or empty text becomes null,
            // so the cell is cleared instead of raising an edit error. Non-string values pass
            // through to the editor's default parsing.
            if (e.Value is string)
            {
                e.Handled = true;
                if (decimal.TryParse((string)e.Value, out decimal outDecimal))
                {
                    e.Value = outDecimal;
                }
                else
                {
                    e.Value = null;
                }
            }
        }

        private void BillingGradeLookUpEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == ButtonPredefines.Delete)
            {
                // The Delete button clears the grade, leaving the job title as the only way to
                // satisfy the fee rule.
                billingGradeLookUpEdit.EditValue = null;
            }
        }

        /// <summary>
        /// Applies the fee rule only when the activity value is 1: with neither a grade nor a job
        /// title, both editors show FeeErrorMessage, otherwise both are cleared. e.Cancel is never
        /// set, so focus can still leave the editor.
        /// </summary>
        private void BillingGradeLookUpEdit_Validating(object sender, CancelEventArgs e)
        {
            if (this.activityTypeLookUpEdit.EditValue != DBNull.Value)
            {
                switch ((short?)this.activityTypeLookUpEdit.EditValue)
                {
                    //Fee
                    case 1:
                        if ((this.billingGradeLookUpEdit.EditValue == null || billingGradeLookUpEdit.EditValue == DBNull.Value)
                           && (this.jobTitleComboBoxEdit.EditValue == null || this.jobTitleComboBoxEdit.EditValue == DBNull.Value))
                        {
                            ShowFeeValidationText();
                            return;
                        }
                        break;
                }
            }

            ResetFeeValidationText();
        }

        private void JobTitleComboBoxEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == ButtonPredefines.Delete)
            {
                jobTitleComboBoxEdit.EditValue = null;
            }
        }

        /// <summary>
        /// Same check as BillingGradeLookUpEdit_Validating, so both editors always show the same
        /// error state whichever one is validated.
        /// </summary>
        private void JobTitleComboBoxEdit_Validating(object sender, CancelEventArgs e)
        {
            if (this.activityTypeLookUpEdit.EditValue != DBNull.Value)
            {
                switch ((short?)this.activityTypeLookUpEdit.EditValue)
                {
                    //Fee
                    case 1:
                        if ((this.billingGradeLookUpEdit.EditValue == null || billingGradeLookUpEdit.EditValue == DBNull.Value)
                           && (this.jobTitleComboBoxEdit.EditValue == null || this.jobTitleComboBoxEdit.EditValue == DBNull.Value))
                        {
                            ShowFeeValidationText();
                            return;
                        }
                        break;
                }
            }

            ResetFeeValidationText();
        }

        #endregion

        /// <summary>
        /// Handles the RowStyle event of the planGridView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs"/> instance containing the event data.</param>
        private void PlanGridView_RowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
        {
            // Tints a plan's row MistyRose when any of its tasks fails FeeValidation. HighPriority
            // makes both colors override the even-row WhiteSmoke.
            UIBillingPlan plan = (UIBillingPlan)this.planGridView.GetRow(e.RowHandle);

            if (plan == null)
            {
                return;
            }


            if (!ValidateMatterBillingPlan(plan))
            {
                e.Appearance.BackColor = Color.MistyRose;
                e.HighPriority = true;
            }
            else
            {
                e.Appearance.BackColor = Color.Transparent;
                e.HighPriority = true;
            }
        }

        /// <summary>
        /// Handles the NodeCellStyle event of the stageTreeList control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraTreeList.GetCustomNodeCellStyleEventArgs"/> instance containing the event data.</param>
        private void stageTreeList_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            // Runs as cells are painted and checks tasks only. For the selected node it also sets
            // or clears the error text on the editors, keeping the side panel in step with the
            // tint.
            var task = (UIBillingPlanStage)this.stageTreeList.GetDataRecordByNode(e.Node);

            if (task == null)
            {
                return;
            }

            if (task.ParentStage != null)
            {
                if (!task.FeeValidation())
                {
                    e.Appearance.BackColor = Color.MistyRose;

                    if (e.Node.Selected)
                    {
                        ShowFeeValidationText();
                    }

                }
                else
                {
                    e.Appearance.BackColor = Color.Transparent;

                    if (e.Node.Selected)
                    {
                        ResetFeeValidationText();
                    }
                }

            }
        }

        /// <summary>
        /// Validates the Matter billing plan.
        /// </summary>
        /// <param name="invalidPlan">The invalid plan.</param>
        /// <returns></returns>
        public bool ValidateMatterBillingPlan(out UIBillingPlan invalidPlan)
        {
            // Checks plans in binding-source order and stops at the first invalid one, returning
            // it through invalidPlan. With no plans it returns true and leaves invalidPlan null.
            bool isValid = true;
            invalidPlan = null;
            foreach (UIBillingPlan plan in this.planBindingSource)
            {
                isValid = ValidateMatterBillingPlan(plan);

                if (!isValid)
                {
                    invalidPlan = plan;
                    break;
                }

            }
            return isValid;
        }

        /// <summary>
        /// Validates the Matter billing plan.
        /// </summary>
        /// <param name="plan">The plan.</param>
        /// <returns></returns>
        public bool ValidateMatterBillingPlan(UIBillingPlan plan)
        {
            // Only tasks are checked, through FeeValidation, stopping at the first failure; stages
            // are not checked, and a plan with no tasks is valid.
            bool isValid = true;

            foreach (UIBillingPlanStage stage in plan.BillingPlanStages)
            {
                foreach (UIBillingPlanStage task in stage.ChildStages)
                {
                    if (!task.FeeValidation())
                    {
                        isValid = false;
                        break;
                    }
                }

                if (!isValid)
                {
                    break;
                }

            }
            return isValid;

        }

        private void ShowFeeValidationText()
        {
            // Both editors get the same message, since either field can satisfy the rule.
            this.billingGradeLookUpEdit.ErrorText = FeeErrorMessage;
            this.jobTitleComboBoxEdit.ErrorText = FeeErrorMessage;
        }

        private void ResetFeeValidationText()
        {
            // Clears the message on both editors together, matching ShowFeeValidationText.
            this.billingGradeLookUpEdit.ErrorText = string.Empty;
            this.jobTitleComboBoxEdit.ErrorText = string.Empty;
        }

        private void BillingPlanConfigView_Resize(object sender, EventArgs e)
        {
            // The list width is set explicitly rather than by anchoring, so the formula from
            // setStageView is applied again whenever the view is resized.
            stageListPanelControl.Width = stageEditPanelControl.Visible ? stageGroupControl.Width - stageEditPanelControl.Width - 10 : stageGroupControl.Width - 10;
            stageTreeList.Width = this.stageListPanelControl.Width - 20;
        }
    }
}
