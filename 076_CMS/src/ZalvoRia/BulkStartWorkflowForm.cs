/*
 * Lets a user pick cases or clients listed in a report and start one workflow on each of them. The
 * caller sets Report, Workflow and ReportRows before the form loads: the Report setter adds grid
 * columns, and OnLoad calls SetRows, which loads a descriptor and a workflow status for each
 * report row on a background thread behind a progress window. The grid fills its added columns on
 * demand from the reference dictionary, the status dictionary and the report rows. Start collects
 * the checked rows and hands them to a thread-pool worker that starts the workflow on each row,
 * asking through dialogs on the UI thread what to do when it is already running.
 */
using CMS.Business.Client;
using CMS.Business.Doc;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Workflow;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.Util;
using CMS.Ui.Forms;
using CMS.Business.Reports;
using CMS.Ui.Dialog.Progress;
using CMS.Business.Util;
using System.Threading;
using CMS.Business.Case;
using CMS.Business.User;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using CMS.Ui.Notification;
using CMS.Business.Notification;
using DevExpress.Data;
using CMS.Business.Domain;
using CMS.Ui.Reports;
using CMS.Config;

namespace ZalvoRia
{
    public partial class BulkStartWorkflowForm : CMSForm
    {
        // Models
        private Label captionText = null;
        /// <summary>
        /// Filled by AsyncRetrieveDataDrivenInfos on a worker thread and bound to the grid by
        /// SetRows once the progress dialog returns.
        /// </summary>
        private List<IDDInfoDescriptor> infoDescriptors = null;
        /// <summary>
        /// Checked rows gathered by FindCheckedRows; the key is the grid row index the row was
        /// found at, and it is later passed as the row handle for reading that row's cells.
        /// </summary>
        private List<KeyValuePair<int, IDDInfoDescriptor>> checkedInfoRows =
            new List<KeyValuePair<int, IDDInfoDescriptor>>();
        /// <summary>
        /// Maps a descriptor ID to its client or case reference, and feeds the unbound reference
        /// column through GetRef.
        /// </summary>
        private Dictionary<int, string> infoReferenceDictionary = new Dictionary<int, string>();
        private IDocumentInfo workflow = null;
        private bool usingClients;
        /// <summary>
        /// Fetched once in the constructor; used both to read existing instances at load time and
        /// to start, stop and track instances.
        /// </summary>
        private WorkflowFeatureSession workflowFeatureSession;
        /// <summary>
        /// These three names are set by the Report setter with the current tick count appended, so
        /// each unbound column gets a field name that a report attribute name is unlikely to match.
        /// </summary>
        private string infoReferenceFieldName;
        private string workflowRunningFieldName;
        private string workflowRunPreviouslyFieldName;
        private List<IDataDrivenAttributeModel> reportAttributeModels = new List<IDataDrivenAttributeModel>();
        /// <summary>
        /// Once the already-running dialog is confirmed with its remember option, later running
        /// rows reuse workflowAlreadyRunningAction without asking again; Skip applies until a
        /// dialog is confirmed with OK.
        /// </summary>
        private bool rememberRunningAction = false;
        private WorkflowAlreadyRunningDialougeResult workflowAlreadyRunningAction = WorkflowAlreadyRunningDialougeResult.Skip;
        /// <summary>
        /// Keyed by descriptor ID; Item1 is the "Yes"/"No" text for the Is Running column and Item2
        /// for Run Previously. It is computed once at load time and is not refreshed before
        /// starting.
        /// </summary>
        private Dictionary<int, Tuple<string, string>> workflowStatuses = new Dictionary<int, Tuple<string, string>>();
        private List<IReportRow> reportRows = null;
        /// <summary>
        /// Report attributes with these names get no extra unbound column from the Report setter.
        /// </summary>
        private List<string> defaultAttributes = new List<string>() {"Reference", "Name", "ID",
            "Client Name", "Matter Name", "Matter Number", "Client Reference", "Matter Reference" };

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public BulkStartWorkflowForm(bool usingClientModel)
        {
            // Must be set before Report is assigned, since the setter picks the "Client" or
            // "Matter" caption prefix from it.
            usingClients = usingClientModel;
            workflowFeatureSession = BusinessAdapter.Instance.GetFeature(
                typeof(WorkflowFeatureSession), "WorkflowFeatureSession") as WorkflowFeatureSession;

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Runs after InitializeComponent because it adds a label to buttonsPanel and reads
            // startButton's position.
            CustomInitializeComponent();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Sets the report whose columns are shown in the grid.
        /// </summary>
        public IReportInfo Report
        {
            // Adds one unbound column per report attribute that can be resolved, plus a reference
            // column if needed and the two workflow status columns. Each call adds new columns, so
            // it is meant to be set once, before the form loads.
            set
            {
                // Models the report's attributes are looked up in; a model is first found by ID
                // and then by role.
                List<IDataDrivenModel> models = new List<IDataDrivenModel>();
                string entityName = usingClients ? "Client" : "Matter";
                foreach (string modelId in value.ModelIds)
                {
                    IDataDrivenModel model = DDMdlCache.Instance.GetModel(modelId);
                    if (model == null)
                    {
                        model = DDMdlCache.Instance.GetModelByRole(modelId);
                    }
                    if (model == null)
                    {
                        CMSLogger.Logger.Warn("Bulk Start Report model:" + modelId + " not found, could not add columns to workflow start screen");
                    }
                    else if (model is IGenericCaseDataDrivenModel)
                    {
                        // A generic case model is widened to every case model, so attributes of
                        // any case type can match.
                        models.AddRange(DDMdlCache.Instance.GetModels<IDataDrivenCaseModel>(true).Values);
                    }
                    else
                    {
                        models.Add(model);
                    }
                }

                foreach (IReportColumn column in value.Columns)
                {
                    // Columns with no attribute cannot map to an attribute model and get no grid
                    // column.
                    if (string.IsNullOrEmpty(column.Attribute))
                    {
                        continue;
                    }
                    // The first model that resolves the attribute wins; the break stops the others
                    // from adding a second column for the same attribute.
                    foreach (IDataDrivenModel model in models)
                    {
                        IDataDrivenAttributeModel attributeModel = FindReportAttribute(column.Attribute, model);
                        if (attributeModel != null)
                        {
                            // The column is added only the first time an attribute model is seen,
                            // but the model is added to reportAttributeModels on every match, so
                            // that list can hold repeats.
                            if (!reportAttributeModels.Contains(attributeModel) && !defaultAttributes.Contains(attributeModel.Name))
                            {
                                // The field name is the attribute name, which is also the cell
                                // name GetReportFieldNameValue reads from each report row.
                                AddUnboundColumn(attributeModel.Name, attributeModel.Name ?? "");
                            }
                            reportAttributeModels.Add(attributeModel);
                            break;
                        }
                    }
                }

                // For example, with clients in use this looks for a "Client Reference" column; if
                // none exists, a column named "Reference <ticks>" captioned "Client Reference" is
                // added and filled from infoReferenceDictionary.
                if (descriptorGridView.Columns.ColumnByFieldName(entityName + " Reference") == null)
                {
                    infoReferenceFieldName = "Reference " + Convert.ToString(DateTime.Now.Ticks);
                    AddUnboundColumn(infoReferenceFieldName, entityName + " Reference");
                }

                // Filled from workflowStatuses; AlreadyRunningWorkflow also reads this column to
                // decide whether to ask before starting.
                workflowRunningFieldName = "Is Running " + Convert.ToString(DateTime.Now.Ticks);
                AddUnboundColumn(workflowRunningFieldName, "Is Running");

                workflowRunPreviouslyFieldName = "Run Previously " + Convert.ToString(DateTime.Now.Ticks);
                AddUnboundColumn(workflowRunPreviouslyFieldName, "Run Previously");

                // Overrides the domain title set in CustomInitializeComponent, since this setter
                // runs after construction.
                this.Text = string.Format("Bulk Start Workflow by '{0}'", value.Name);
            }
        }

        /// <summary>
        /// Sets the workflow to start.
        /// </summary>
        public IDocumentInfo Workflow
        {
            set
            {
                workflow = value;
            }
        }

        /// <summary>
        /// Sets the report rows to list.
        /// </summary>
        public List<IReportRow> ReportRows
        {
            set
            {
                reportRows = value;
            }
        }

        private IDataDrivenAttributeModel FindReportAttribute(string attribute, IDataDrivenModel model)
        {
            // Attributes prefixed "Matter" or "Case" plus the separator are searched across every
            // case model and "Client" ones in the client model, ignoring the passed model; only
            // the text between the first and second separator is used, trimmed.
            if (attribute.StartsWith(string.Format("Matter{0}", ReportsUtil.AttributeSeparator)) ||
                attribute.StartsWith(string.Format("Case{0}", ReportsUtil.AttributeSeparator)))
            {
                return GetGenericCaseAttribute(attribute.Split(new char[] { ReportsUtil.AttributeSeparator })[1].Trim());
            }
            if (attribute.StartsWith(string.Format("Client{0}", ReportsUtil.AttributeSeparator)))
            {
                return GetGenericClientAttribute(attribute.Split(new char[] { ReportsUtil.AttributeSeparator })[1].Trim());
            }

            // Unprefixed attributes are looked up by name in the given model, then by role.
            IDataDrivenAttributeModel attributeModel = EntityUtil.GetAttribute(attribute, model, false);
            if (attributeModel == null)
            {
                attributeModel = EntityUtil.Instance.GetAttributeModelByRole(attribute, model);
            }
            return attributeModel;
        }

        private void AddUnboundColumn(string fieldName, string caption)
        {
            // Every added column is unbound string text, read-only, with custom sorting, and
            // visible.
            GridColumn column = descriptorGridView.Columns.AddField(fieldName);
            column.View.OptionsSelection.MultiSelect = true;
            column.Caption = caption;
            column.UnboundType = UnboundColumnType.String;
            column.OptionsColumn.AllowEdit = false;
            column.OptionsColumn.AllowGroup = DefaultBoolean.True;
            column.OptionsColumn.AllowSort = DefaultBoolean.True;
            column.SortMode = ColumnSortMode.Custom;
            column.Visible = true;
        }
        #endregion


        #region Perform common initializations.
        /// <summary>
        /// Adds the result count label on the left of the buttons panel, level with the Start
        /// button, and applies the application's look and feel to the grid.
        /// </summary>
        private void CustomInitializeComponent()
        {
            captionText = new Label();
            captionText.AutoSize = true;
            captionText.Location = new System.Drawing.Point(3, startButton.Location.Y);
            buttonsPanel.Controls.Add(captionText);

            this.Text = DomainManager.Instance.Domain + " - Bulk Start Workflow";

            //-- set the appropriate look and feel for this form.
            descriptorGridControl.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
            descriptorGridControl.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
            descriptorGridControl.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
        }
        #endregion

        #region OnLoad

        /// <summary>
        /// OnLoad
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {

            base.OnLoad(e);

            // Loading happens here rather than in the constructor, so Report, Workflow and
            // ReportRows have all been set by the time the rows are retrieved.
            SetRows(this.reportRows);
            descriptorGridView.OptionsView.ColumnAutoWidth = true;
            // Column widths are fitted after SetRows so they take the loaded data into account.
            descriptorGridView.BestFitColumns();
        }
        #endregion

        #region Cancel and Start button events

        /// <summary>
        /// OnCancelClicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCancelClicked(Object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void OnStartClicked(Object sender, EventArgs e)
        {
            CMS.Ui.Util.ProgressWindow progressWindow = new CMS.Ui.Util.ProgressWindow();
            progressWindow.Text = "Bulk Start Workflow";
            // The checked rows must be gathered here, on the UI thread, because the worker only
            // reads checkedInfoRows and never scans the grid.
            FindCheckedRows();
            if (checkedInfoRows.Count < 1)
            {
                ShowMessage("You need to have selected at least one item to start the workflow against");
                return;
            }

            // The largest number of rows that may be started at once comes from configuration,
            // 10000 when it is not set; with 10001 checked rows nothing starts.
            int maxLimit = CMSConfigurationSettings.GetConfigInt("cms.workflow.startinbulk.max", 10000);
            if(checkedInfoRows.Count > maxLimit)
            {
                string msg = $"Cannot start {checkedInfoRows.Count} workflows. The limit is {maxLimit}";
                ShowMessage(msg);
                return;
            }

            object[] args = { progressWindow };
            // The worker gets the progress window as its progress callback; ShowDialog keeps the
            // UI modal while the worker reports steps and checks for cancel.
            ThreadPool.QueueUserWorkItem(new WaitCallback(BulkStartWorkflows), args);
            progressWindow.ShowDialog();
        }
        #endregion

        #region Events

        private void descriptorGridView_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            // Ignores rows outside the bound list and set requests, since every added column is
            // read-only.
            if (infoDescriptorBindingSource.Count <= e.ListSourceRowIndex || e.ListSourceRowIndex < 0)
            {
                return;
            }
            if (!e.IsGetData)
            {
                return;
            }

            // Status columns are always recomputed; the reference and report columns are filled
            // only when the grid has no value yet.
            if (e.Column.FieldName == workflowRunningFieldName || e.Column.FieldName == workflowRunPreviouslyFieldName)
            {
                e.Value = GetWorkflowFieldValue(e.Column.FieldName, e.Row);
            }
            else if (e.Column.FieldName == infoReferenceFieldName && e.Value == null)
            {
                object value = GetRef(e.Row);
                e.Value = value;
            }
            else if(e.Value == null)
            {
                object value = CalculateUnboundColumnValue(e.Row, e.Column.FieldName);
                e.Value = value;
            }
        }

        /// <summary>
        /// Returns Item1 of the row's status tuple for the Is Running column and Item2 otherwise;
        /// rows with no status show empty text.
        /// </summary>
        private string GetWorkflowFieldValue(string fieldName, object row)
        {
            IDDInfoDescriptor iDDInfoDescriptor = row as IDDInfoDescriptor;
            if (iDDInfoDescriptor == null)
            {
                return null;
            }

            if (workflowStatuses.ContainsKey(iDDInfoDescriptor.ID))
            {
                return fieldName == workflowRunningFieldName ?
                    workflowStatuses[iDDInfoDescriptor.ID].Item1 :
                    workflowStatuses[iDDInfoDescriptor.ID].Item2;
            }

            return string.Empty;
        }

        private object GetRef(object row)
        {
            IDDInfoDescriptor iDDInfoDescriptor = row as IDDInfoDescriptor;
            if (iDDInfoDescriptor == null)
            {
                return null;
            }

            // Rows whose ID was not recorded during loading get no reference.
            return infoReferenceDictionary.ContainsKey(iDDInfoDescriptor.ID) ? infoReferenceDictionary[iDDInfoDescriptor.ID] : null;
        }

        private object CalculateUnboundColumnValue(object row, string fieldName)
        {
            IDDInfoDescriptor iDDInfoDescriptor = row as IDDInfoDescriptor;
            if (iDDInfoDescriptor == null)
            {
                return null;
            }

            return GetValueFromReport(iDDInfoDescriptor.ID, fieldName);
        }

        /// <summary>
        /// Finds the first report row with the descriptor's ID by a linear scan, so each cell costs
        /// one pass over the report rows.
        /// </summary>
        private object GetValueFromReport(int ID, string fieldName)
        {
            if (reportRows == null || reportRows.Count < 1)
            {
                return null;
            }
            foreach (IReportRow reportRow in reportRows)
            {
                if (reportRow.ID == ID)
                {
                    return GetReportFieldNameValue(reportRow, fieldName);
                }
            }
            return null;
        }

        private object GetReportFieldNameValue(IReportRow row, string fieldName)
        {
            // The cell is looked up by the column's field name, which the Report setter set to the
            // attribute name.
            IReportCell reportCell = row.GetCell(fieldName);
            if (reportCell == null)
            {
                return null;
            }
            return reportCell.Value.ToString();
        }
        #endregion
        #region Bulding Attr Columns

        /// <summary>
        /// Set the report rows to list.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool SetRows(List<CMS.Business.Reports.IReportRow> value)
        {
            // Get the descriptors for use. Use a progress window.
            CMS.Ui.Util.ProgressWindow pw = new CMS.Ui.Util.ProgressWindow();
            // The progress window blocks this call until the retrieval thread finishes;
            // infoDescriptors is filled by that thread and read here only after ShowDialog
            // returns.
            pw.Text = string.Format("Retrieving", Array.Empty<object>());
            List<string> attributeList = new List<string>();
            // The attribute names are packed into the thread argument alongside the window and
            // rows.
            foreach (IDataDrivenAttributeModel model in gridView.AttributeModels)
            {
                attributeList.Add(model.Name);
            }
            object[] args = { pw, value, attributeList };
            // A dedicated thread does the per-row server lookups so the modal progress window
            // stays responsive.
            new Thread(AsyncRetrieveDataDrivenInfos).Start(args);
            pw.StartPosition = FormStartPosition.CenterScreen;
            pw.ShowDialog(this);

            captionText.Text = $"Total results: {infoDescriptors.Count}";

            if (infoDescriptors == null)
            {
                CMSLogger.Logger.Warn("No cases or clients found.");
                return true;
            }

            // When the user cancels, the partly filled list is not bound and the grid stays empty.
            if (pw.UserCanceled)
                return true;

            // Binding makes the grid request unbound values through
            // descriptorGridView_CustomUnboundColumnData.
            infoDescriptorBindingSource.DataSource = infoDescriptors;
            return pw.UserCanceled;
        }

        private void FindCheckedRows()
        {
            // Cleared first so a second Start press does not repeat rows from an earlier
            // selection.
            checkedInfoRows.Clear();
            for (int r = 0; r < descriptorGridView.RowCount; r++)
            {
                // Selection is the check box column set up with CheckBoxRowSelect, so a selected
                // row is a checked one.
                if (descriptorGridView.IsRowSelected(r))
                {
                    object rowObj = descriptorGridView.GetRow(r);
                    checkedInfoRows.Add(new KeyValuePair<int, IDDInfoDescriptor>(r, rowObj as IDDInfoDescriptor));
                }
            }
        }
        #endregion

        #region Threads

        private void AsyncRetrieveDataDrivenInfos(Object state)
        {
            // The argument is the array built in SetRows: the progress window, then the report
            // rows.
            Object[] state1 = state as Object[];
            IProgressCallback cb = state1[0] as IProgressCallback;
            List<IReportRow> reportRows = state1[1] as List<IReportRow>;
            //Convert reportRows into IDDInfoDescriptor
            infoDescriptors = new List<IDDInfoDescriptor>();
            try
            {
                cb.Begin(0, reportRows.Count);
                cb.SetText("Retrieving");
                for (int i = 0; i < reportRows.Count; i++)
                {
                    IReportRow row = reportRows[i];
                    cb.StepTo(i);
                    // Cancelling stops at the current row; rows already added stay in
                    // infoDescriptors.
                    if (cb.IsAborting || cb.UserCanceled)
                        return;
                    
                    // Rows whose ID no longer resolves to a client or case are skipped and get
                    // neither a descriptor nor a status.
                    if (usingClients)
                    {
                        
                        IClientInfoDescriptor client = ClientMgmtSession.Session.GetClientDescriptor(row.ID);
                        if (client == null)
                            continue;
                        infoDescriptors.Add(client);
                        infoReferenceDictionary[client.ID] = client.Reference;
                    }
                    else
                    {
                        ICaseInfoDescriptor caseInfoDescriptor = DDCaseMgmtSession.Session.GetCaseDescriptorById(row.ID);
                        if (caseInfoDescriptor == null)
                            continue;
                        infoDescriptors.Add(caseInfoDescriptor);
                        infoReferenceDictionary[caseInfoDescriptor.ID] = caseInfoDescriptor.Reference;
                    }
                    // The status is worked out once per ID. For example, a row with one Closed and
                    // one Running instance of this workflow gets ("Yes", "Yes"); instances of
                    // other workflows leave both "No".
                    if(!workflowStatuses.ContainsKey(row.ID))
                    {
                        List<WorkflowInstanceInfo> list = workflowFeatureSession.GetInstances(row.ID);
                        string runningState = "No";
                        string previousRunState = "No";
                        foreach (WorkflowInstanceInfo workflowInstanceInfo in list)
                        {
                            // Reads workflow.ID, so Workflow must be set before the form loads.
                            if (workflowInstanceInfo.XomlId == workflow.ID &&
                                    workflowInstanceInfo.State == WorkflowInstanceState.Running)
                            {
                                runningState = "Yes";
                            }
                            else if (workflowInstanceInfo.XomlId == workflow.ID &&
                                workflowInstanceInfo.State == WorkflowInstanceState.Closed)
                            {
                                previousRunState = "Yes";
                            }
                        }
                        Tuple<string, string> tuple = new Tuple<string, string>(runningState, previousRunState);
                        workflowStatuses.Add(row.ID, tuple);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure ends loading with the rows read so far; End still runs in finally so
                // the progress window is released.
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                cb.End();
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. Grid reads and dialogs go through Invoke so they run on
        /// the UI thread, while the start, stop and tracking calls run here.
        /// </summary>
        private void BulkStartWorkflows(Object threadState)
        {
            Object[] state1 = threadState as Object[];
            IProgressCallback pc = state1[0] as IProgressCallback;
            pc.Begin(0, checkedInfoRows.Count);
            IUserInfo userInfo = Authentication.Instance.LoggedOnUser;
            // The logged-on user is the single instance user passed to every workflow started in
            // this run.
            WorkflowInstanceUser wiUser = new WorkflowInstanceUser(userInfo,
                    string.Empty, userInfo.ID.ToString());
            string fileName = FileSystemLayer.GetFileNameWithoutExtension(workflow.Name);
            bool closeForm = false;
            try
            {
                for (int index = 0; index < checkedInfoRows.Count; index++)
                {
                    KeyValuePair<int, IDDInfoDescriptor> row = checkedInfoRows[index];
                    IDDInfoDescriptor sourceObject = row.Value;
                    int rowHandle = row.Key;
                    // The step is index + 1, so after the last row the bar shows Count of Count.
                    pc.StepTo(index + 1);
                    // Returning here skips the closing message and leaves the form open, while
                    // finally still ends the progress window.
                    if (pc.IsAborting || pc.UserCanceled)
                        return;
                    // The running flag comes from the grid's Is Running cell, whose value was set
                    // at load time, not from a fresh server query.
                    if ((bool)Invoke(new Func<bool>(() => AlreadyRunningWorkflow(rowHandle))))
                    {
                        if (!rememberRunningAction)
                        {
                            string reference = GetRef(sourceObject) as string;
                            // The dialog is shown on the UI thread; if it is closed without OK,
                            // the previously chosen action, Skip at first, is applied.
                            Invoke(new Action(() =>
                            {
                                WorkflowAlreadyRunningDialog dialog = new WorkflowAlreadyRunningDialog(reference, fileName);
                                dialog.StartPosition = FormStartPosition.CenterParent;
                                dialog.Focus();
                                DialogResult dialogResult = dialog.ShowDialog();
                                if (dialogResult == DialogResult.OK)
                                {
                                    rememberRunningAction = dialog.remeberResult;
                                    workflowAlreadyRunningAction = dialog.Result;
                                }
                            }));
                            pc.SetText($"Starting Workflow {fileName} on {index + 1} out of {checkedInfoRows.Count}");
                            ApplyRunningAction(wiUser, sourceObject, userInfo);

                        }
                        else
                        {
                            pc.SetText($"Starting Workflow {fileName} on {index + 1} out of {checkedInfoRows.Count}");
                            ApplyRunningAction(wiUser, sourceObject, userInfo);
                        }
                        // Running rows are handled only by ApplyRunningAction and never fall
                        // through to the plain start below.
                        continue;
                    }
                    pc.SetText($"Starting Workflow {fileName} on {index + 1} out of {checkedInfoRows.Count}");
                    StartWorkflow(wiUser, sourceObject, userInfo);
                }
                
                if (!pc.UserCanceled)
                {
                    ShowMessage("Workflows started successfully");
                }
                else
                {
                    ShowMessage("User canceled operation");
                }

                // Only a run that reaches the end of the loop closes the form.
                closeForm = true;
            }
            catch (Exception ex)
            {
                ShowMessage("Error Starting Workflows.");
                // After a failure the form stays open and the checked list is emptied; the next
                // Start press rebuilds it from the grid.
                checkedInfoRows = new List<KeyValuePair<int, IDDInfoDescriptor>>();
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                pc.End();
                if (closeForm)
                {
                    // BeginInvoke closes the form on the UI thread without making this worker wait
                    // for it.
                    BeginInvoke(new Action(Close));
                }
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        private bool AlreadyRunningWorkflow(int rowHandle)
        {
            // Reads the Is Running unbound column of the given row; the text is compared to "Yes"
            // ignoring case.
            object value = descriptorGridView.GetRowCellValue(rowHandle, workflowRunningFieldName);
            string vStr = value.ToString();
            return string.Compare(vStr, "Yes", ignoreCase : true) == 0;
        }

        private void StartWorkflow(WorkflowInstanceUser wiUser, IDDInfoDescriptor sourceObject, IUserInfo userInfo)
        {
            // No instance roles are passed, so each instance starts with an empty role list.
            List<string> instanceRoles = new List<string>();
            WorkflowInstanceInfo startWorkflowResult = workflowFeatureSession.InstantiateWorkflow(sourceObject, userInfo,
                        new List<WorkflowInstanceUser>() { wiUser }, workflow, instanceRoles);
            // Every started instance gets a tracking record naming the user, then a create
            // notification so other listeners learn of it.
            SaveTrackingRecord(startWorkflowResult, "Workflow initiated from the Bulk Start Workflow tool by " + userInfo.FriendlyName + ".");
            EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(
                NotificationClass.WORKFLOW, NotificationType.CREATE, startWorkflowResult));
        }

        private void StopWorkflow(IDDInfoDescriptor sourceObject, IUserInfo userInfo )
        {
            // Every running instance of this workflow on the object is terminated and tracked;
            // instances of other workflows are left alone.
            List<WorkflowInstanceInfo> list = workflowFeatureSession.GetInstances(sourceObject.ID);
            foreach (WorkflowInstanceInfo workflowInstanceInfo in list)
            {
                if (workflowInstanceInfo.XomlId == workflow.ID &&
                        workflowInstanceInfo.State == WorkflowInstanceState.Running)
                {
                    workflowFeatureSession.TerminateWorkflow(workflowInstanceInfo);
                    SaveTrackingRecord(workflowInstanceInfo,
                        "Workflow Stopped by the Bulk Start Workflow tool by " + userInfo.FriendlyName + ".");
                }
            }
        }

        private void SaveTrackingRecord(WorkflowInstanceInfo wiInfo, string action)
        {
            // The third tracking field is left empty; the owner and name come from the instance.
            UserActionTrackData trackingData = new UserActionTrackData(wiInfo.InstanceOwner, wiInfo.Name, "", action);
            workflowFeatureSession.SaveBulkToolTrackingRecord(wiInfo.InstanceId, trackingData);
        }

        private void ApplyRunningAction(WorkflowInstanceUser wiUser, IDDInfoDescriptor sourceObject, IUserInfo userInfo)
        {
            string fileName = FileSystemLayer.GetFileNameWithoutExtension(this.workflow.Name);
            // Skip leaves the running instance as it is; Continue starts a second instance beside
            // it; Stop ends the running ones and then starts a new one.
            if(workflowAlreadyRunningAction == WorkflowAlreadyRunningDialougeResult.Skip)
            {
                return;
            }
            if(workflowAlreadyRunningAction == WorkflowAlreadyRunningDialougeResult.Continue)
            {
                StartWorkflow(wiUser, sourceObject, userInfo);
            }
            if (workflowAlreadyRunningAction == WorkflowAlreadyRunningDialougeResult.Stop)
            {
                StopWorkflow(sourceObject, userInfo);
                StartWorkflow(wiUser, sourceObject, userInfo);
            }
        }

        /// <summary>
        /// Returns the attribute from the first case model that has it, or null when none does.
        /// </summary>
        private IDataDrivenAttributeModel GetGenericCaseAttribute(string attributeName)
        {
            Dictionary<string, IDataDrivenCaseModel> models = DDMdlCache.Instance.GetModels<IDataDrivenCaseModel>(true);
            foreach (IDataDrivenCaseModel model in models.Values)
            {
                IDataDrivenAttributeModel attributeModel = EntityUtil.GetAttribute(attributeName, model, false);
                if (attributeModel != null)
                    return attributeModel;
            }

            return null;
        }

        private IDataDrivenAttributeModel GetGenericClientAttribute(string attributeName)
        {
            // Client-prefixed attributes always resolve against the known client model, whatever
            // model the report named.
            IDataDrivenModel ClientModel = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT);
            if (ClientModel == null)
                return null;

            IDataDrivenAttributeModel attributeModel = EntityUtil.GetAttribute(attributeName, ClientModel, false);
            return attributeModel ?? null;
        }

        private DialogResult ShowMessage(String msg)
        {
            // Calls from the worker thread are sent back to this method on the UI thread, so the
            // message box is always owned by it.
            if (InvokeRequired)
            {
                return (DialogResult)Invoke(new Func<string, DialogResult>(ShowMessage), msg);
            }
            return (MessageBox.Show(msg, DomainManager.Instance.Domain,
                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk));
        }
        #endregion Threads
    }
}
