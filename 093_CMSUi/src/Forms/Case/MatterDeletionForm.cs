/*
 * A Windows Forms dialog that lists the matters returned by a case report and deletes them, either
 * logically or permanently depending on the constructor flag. SetReportData runs the report,
 * assigns Report to build the grid columns, then calls SetRows. SetRows gathers the matching cases
 * on a worker thread behind a modal progress window and fills in the closed, count and size
 * columns. The delete button is enabled only while the grid is non-empty and every listed case is
 * closed. OnDeleteClicked queues BatchDeletion on the thread pool and writes each outcome into the
 * status column. The worker methods and the UI thread share the cases list and the results
 * dictionary, and the UI thread reads them only after the modal progress window returns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Linq.Expressions;
using CMS.Business.Reports;
using CMS.Business.Util;
using CMS.Business.Doc;
using CMS.Business.Domain;

using CMS.Ui.Util;
using CMS.Ui.DataDriven.Forms;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Ui.DataDriven.MenuCommands;
using DevExpress.XtraGrid.Columns;


namespace CMS.Ui.Forms.Case
{
	/// <summary>
	/// Cancel sets DialogResult.Cancel; deletion outcomes are reported in the grid and in a message
	/// box rather than through the dialog result.
	/// </summary>
	public class MatterDeletionForm : CMSForm
	{
		// CONSTANTS

		// field name storing the deletion attribute
		private const string COMMONDELETIONATTRIBUTE = "common.deletion.attribute";
        /// <summary>
        /// Written into results for each deleted case and later compared with the status column, so
        /// rows already deleted are skipped if Delete is pressed again.
        /// </summary>
        private const string SUCCESS = "Success";
        /// <summary>
        /// Compared with the lowercased Matter Status value, so it must stay lowercase.
        /// </summary>
        private const string COMPLETED = "completed";
        /// <summary>
        /// Name of the case attribute that IsDateSetForDeletion reads to decide whether a matter is
        /// due for destruction.
        /// </summary>
        private const string DATEOFDESTRUCTION = "Date of Destruction";

        // nested control definitions
        private System.Windows.Forms.Panel panel;
		private System.Windows.Forms.Panel deletionPanel;
		private System.Windows.Forms.Panel buttonsPanel;

		private System.Windows.Forms.Label deletionTypeLabel;

		private System.Windows.Forms.Button deleteButton;
		private System.Windows.Forms.Button cancelButton;

		/// <summary>
		/// Holds one row per retrieved case; the unbound closed, count, size and status columns are
		/// added to it by the Report setter.
		/// </summary>
		CMS.Ui.DataDriven.Forms.DataDrivenGridView gridView;

		// FIELDS
		private bool mattersFound = false;
        /// <summary>
        /// Fixed by the constructor; it selects the heading text, adds a warning to the
        /// confirmation, and enables the document and matter purge in BatchDeletion.
        /// </summary>
        private bool permanentDeletion = false;
        /// <summary>
        /// Recomputed in SetRows and after rows are removed; while true, the delete button stays
        /// disabled.
        /// </summary>
        private bool anyCasesNotClosed = false;

        /// <summary>
        /// Names of the common attributes flagged as deletion attributes; passed to the grid, to
        /// the properties command and to EditSelectedDataDrivenInfos.
        /// </summary>
        private List<string> deletionAttributes = new List<string>();
		// List for Matter Ids
		private List<int> deletionDetailsSetList = new List<int>();

        /// <summary>
        /// Shows "Total results: n" beside the buttons and is updated whenever the case set
        /// changes.
        /// </summary>
        private Label captionText = null;

        /// <summary>
        /// These unbound field names are assigned in the Report setter, so SetRows and
        /// OnDeleteClicked only work after Report has been set.
        /// </summary>
        private string deletionStatusFieldName = null;
        private string caseClosedFieldName = null;
        private string documentCountFieldName = null;
        private string documentSizeFieldName = null;

        private IReportInfo report = null;

        // Case being worked on in the threads
        List<IDataDrivenCaseInfo> cases = null;
        /// <summary>
        /// Maps case ID to outcome text. OnDeleteClicked creates it, BatchDeletion fills it, and it
        /// is set back to null after the grid is updated.
        /// </summary>
        Dictionary<int, string> results = null;

        /// <summary>
        /// A date equal to this value, like DateTime.MinValue, is treated as not set by
        /// ConvertToDateTime.
        /// </summary>
        DateTime SQLMINDATETIME = new DateTime(1900, 1, 1, 0, 0, 0); 

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// True only after the last SetReportData call found at least one report row.
        /// </summary>
        public bool MattersFound
		{
			get { return mattersFound; }
		}

        /// <summary>
        /// Assigning a report resolves its columns to attribute models, adds the deletion
        /// attributes and the four unbound columns, and retitles the form.
        /// </summary>
        public IReportInfo Report
        {
            get { return report; }
            set
            {
                report = value;

                // selectedAttributes and labels grow together; a column title is only recorded
                // when its attribute is new.
                List<IDataDrivenAttributeModel> selectedAttributes = new List<IDataDrivenAttributeModel>();
                List<IDataDrivenModel> attributeModels = new List<IDataDrivenModel>();
                List<string> labels = new List<string>();

                // get the models (including all case types if this is a generic Case)
                foreach (string modelId in value.ModelIds)
                {
                    // Each model ID is looked up first as an ID and then as a role.
                    IDataDrivenModel model = DDMdlCache.Instance.GetModel(modelId);

                    if (model == null)
                        model = DDMdlCache.Instance.GetModelByRole(modelId);

                    // An unknown model is logged and skipped, so its columns cannot be matched
                    // below.
                    if (model == null)
                    {
                        CMSLogger.Logger.Warn("Matter Deletion Report model:" + modelId + " not found, could not add columns to Deletion screen");
                        continue;
                    }

                    // A generic case model expands to every case model, so generic reports can
                    // match attributes from any case type.
                    if (model is IGenericCaseDataDrivenModel)
                        attributeModels.AddRange(DDMdlCache.Instance.GetModels<IDataDrivenCaseModel>(true).Values);
                    else
                        attributeModels.Add(model);
                }

                // find the attributes in the report
                foreach (IReportColumn column in value.Columns)
                {
                    // Columns without an attribute, such as computed ones, produce no grid column.
                    if (System.String.IsNullOrEmpty(column.Attribute)) continue;

                    IDataDrivenAttributeModel attributeModel = null;

                    // Prefixed attributes are resolved against all case models or the client model
                    // whatever the current model is. Other attributes are tried by reference name
                    // and then by role within the current model. Split takes the text after the
                    // first separator: for "Case", the separator and "Status", the lookup uses
                    // "Status".
                    foreach (IDataDrivenModel model in attributeModels)
                    {
                        // first try Matter or Case as in [Matter] or [Case]
                        if (column.Attribute.StartsWith(string.Format("{0}{1}", "Matter", ReportsUtil.AttributeSeparator))
                        || column.Attribute.StartsWith(string.Format("{0}{1}", "Case", ReportsUtil.AttributeSeparator)))
                        {
                            attributeModel = GetGenericCaseAttribute(column.Attribute.Split(ReportsUtil.AttributeSeparator)[1].Trim());
                        }
                        else if (column.Attribute.StartsWith(string.Format("{0}{1}", "Client", ReportsUtil.AttributeSeparator)))
                        {
                            attributeModel = GetGenericClientAttribute(column.Attribute.Split(ReportsUtil.AttributeSeparator)[1].Trim());
                        }
                        else
                        {
                            // first try reference name
                            attributeModel = EntityUtil.GetAttribute(column.Attribute, model, false);
                            // then try role
                            if (attributeModel == null)
                                attributeModel = EntityUtil.Instance.GetAttributeModelByRole(column.Attribute, model);
                        }

                            // The first model that yields the attribute wins, and the break stops
                            // the search; an attribute that is already selected is not added a
                            // second time.
                            if (attributeModel != null)
                        {
                            if (!selectedAttributes.Contains(attributeModel))
                            {
                                selectedAttributes.Add(attributeModel);
                                labels.Add(column.Title);
                            }
                            break;
                        }
                    }
                }

                // find the common deletion attributes
                foreach (IDataDrivenAttributeModel deletionAttributeModel in EntityUtil.CommonAttributeModels(attributeModels))
                {
                    // An attribute counts as a deletion attribute only if its flag equals "True"
                    // ignoring case; a missing flag defaults to False.
                    if (deletionAttributeModel.Attributes.ContainsKey(COMMONDELETIONATTRIBUTE) && string.Compare(deletionAttributeModel.Attributes.GetString(COMMONDELETIONATTRIBUTE, bool.FalseString), bool.TrueString, true) == 0)
                    {
                        // The attribute is added as a column only if no report column already
                        // covers it, but its name is always recorded in deletionAttributes.
                        if (!EntityUtil.IsAttribute(labels, deletionAttributeModel, false))
                        {
                            selectedAttributes.Add(deletionAttributeModel);
                        }
                        deletionAttributes.Add(deletionAttributeModel.Name);
                    }
                }

                // set up the labels
                gridView.AttributeModels = selectedAttributes;
                // Tells the grid which attribute names are the common deletion attributes.
                gridView.CommonAttributeModelNames = deletionAttributes;

                // add the closed flag field - should ensure all selected cases are closed
                caseClosedFieldName = "Closed" + Convert.ToString(DateTime.Now.Ticks);

                // The name includes the current tick count, and the stored field name is what
                // SetRows and OnDeleteClicked use to reach this column.
                GridColumn caseClosedColumn = gridView.View.Columns.AddField(caseClosedFieldName);
                caseClosedColumn.View.OptionsSelection.MultiSelect = true;
                caseClosedColumn.Caption = "Case Closed";
                // Unbound, so the grid holds only what SetRows writes per row.
                caseClosedColumn.UnboundType = DevExpress.Data.UnboundColumnType.Boolean;
                caseClosedColumn.OptionsColumn.AllowEdit = false;
                caseClosedColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
                caseClosedColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
                // Custom sort mode is set on all four unbound columns.
                caseClosedColumn.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
                caseClosedColumn.Visible = true;


                // add the counts and size fields
                documentCountFieldName = "Count" + Convert.ToString(DateTime.Now.Ticks);

                GridColumn countColumn = gridView.View.Columns.AddField(documentCountFieldName);
                countColumn.View.OptionsSelection.MultiSelect = true;
                countColumn.Caption = "Document Count";
                // Stored as a string column, which also lets it hold the "Not found" text that
                // SetRows writes.
                countColumn.UnboundType = DevExpress.Data.UnboundColumnType.String;
                countColumn.OptionsColumn.AllowEdit = false;
                countColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
                countColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
                countColumn.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
                countColumn.Visible = true;

                documentSizeFieldName = "Size" + Convert.ToString(DateTime.Now.Ticks);

                // Holds the text from ConvertToMbs, such as "1.50 mb".
                GridColumn sizeColumn = gridView.View.Columns.AddField(documentSizeFieldName);
                sizeColumn.View.OptionsSelection.MultiSelect = true;
                sizeColumn.Caption = "Document Size";
                sizeColumn.UnboundType = DevExpress.Data.UnboundColumnType.String;
                sizeColumn.OptionsColumn.AllowEdit = false;
                sizeColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
                sizeColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
                sizeColumn.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
                sizeColumn.Visible = true;

                // add the status column
                deletionStatusFieldName = "Status" + Convert.ToString(DateTime.Now.Ticks);

				// Receives each case's outcome text after a deletion run; rows holding "Success"
				// are skipped on the next run.
				GridColumn statusColumn = gridView.View.Columns.AddField(deletionStatusFieldName);
                statusColumn.View.OptionsSelection.MultiSelect = true;
                statusColumn.Caption = "Deletion Result";
				statusColumn.UnboundType = DevExpress.Data.UnboundColumnType.String;
				statusColumn.OptionsColumn.AllowEdit = false;
				statusColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
				statusColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
                statusColumn.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
                statusColumn.Visible = true;

                // Replaces the designer title; OnLoad still runs string.Format over whatever title
                // is set.
                this.Text = DomainManager.Instance.Domain + " - Matter Deletion by '" + value.Name + "'";
            }
        }

        /// <summary>
        /// Needs Report set first, because it reads gridView.AttributeModels and the unbound field
        /// names.
        /// </summary>
        public void SetRows(List<IReportRow> value)
        {
	        var progressWindow = new ProgressWindow();
	        progressWindow.Text = String.Format("Retrieving " + DomainManager.Instance.CasePlural);

	        var paramList = new List<string>();
	        foreach (var column in gridView.AttributeModels)
	        {
		        paramList.Add(column.Name);
	        }

	        // The order of these arguments must match how AsyncRetrieveCases unpacks them:
	        // progress, rows, parameter list.
	        var args = new object[] { progressWindow, value, paramList };
	        var thread = new Thread(AsyncRetrieveCases);
	        // The thread starts before ShowDialog; ShowDialog blocks this thread until the
	        // progress window closes, and cases is read only afterwards.
	        thread.Start(args);

	        progressWindow.StartPosition = FormStartPosition.CenterScreen;
	        progressWindow.ShowDialog(this);

            // The count covers only cases that passed the completed-status and destruction-date
            // filters, so it can be lower than the number of report rows.
            captionText.Text = String.Format("Total results: {0}", cases.Count);

            if (cases == null)
            {
                CMSLogger.Logger.Warn("No cases found.");
                return;
            }
            // One grid row is created per retrieved case; the loop below fills the unbound
            // columns.
            gridView.DataDrivenInfos = cases.Cast<IDataDrivenInfo>().ToList();

            // A single call fetches the document count and byte size for all case IDs, as tuples
            // of ID, count and size.
            var caseAndDocumentCounts = DocumentMgmtSessionSingleton.MasterSession.GetCaseDocumentCountAndSize(cases.Select(a => a.ID).ToList());
            
            //fill in the fields for the grid view
            foreach (DataDrivenGridView.DataDrivenInfoGridRow gridRow in gridView.Rows)
    		{
                try
                {
                    // If any lookup in this block throws, the catch writes "Not found" to both the
                    // count and the size column of that row.
                    gridRow.SetFieldValue(caseClosedFieldName, (gridRow.Info as ICaseInfo).Closed);

                    var count = caseAndDocumentCounts.Where(a => a.Item1 == gridRow.Info.ID).FirstOrDefault();
                    gridRow.SetFieldValue(documentCountFieldName, count.Item2);
                    // The raw byte size is shown in megabytes with two decimals.
                    gridRow.SetFieldValue(documentSizeFieldName, ConvertToMbs(count.Item3));
                }
                catch (Exception)
                {
	                gridRow.SetFieldValue(documentCountFieldName, "Not found");
	                gridRow.SetFieldValue(documentSizeFieldName, "Not found");
                }
			}

            // Enable the delete button if all the cases are closed
            anyCasesNotClosed = cases.Any(c => !(c as ICaseInfo).Closed);
            // This only warns; SetReportData keeps the delete button disabled while
            // anyCasesNotClosed is true.
            if (anyCasesNotClosed) ShowMessage("All matters in the report must be closed." + Environment.NewLine + Environment.NewLine + "You must close all matters or remove them from the list.", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

        }

        /// <summary>
        /// permanentDeletion is assigned before AddTopPanel runs, because the heading text depends
        /// on it.
        /// </summary>
        public MatterDeletionForm(bool permanentDeletion)
		{
            this.permanentDeletion = permanentDeletion;
			// Initialize The Component
			InitializeComponent();

            // Lets the form see key events before its child controls do.
            this.KeyPreview = true;

            this.captionText = new Label();
            this.captionText.AutoSize = true;
            // Placed at the left of the buttons panel, level with the delete button.
            this.captionText.Location = new Point(3, deleteButton.Location.Y);
            this.buttonsPanel.Controls.Add(this.captionText);

            this.FormBorderStyle = FormBorderStyle.Sizable;

            //Configure Grid
            gridView.UsePreferences = false;
			// The group panel is hidden and UsePreferences is off, so the layout is fixed for
			// every use.
			gridView.View.OptionsView.ShowGroupPanel = false;
			// A double click opens editing for the selected rows; see
			// OnDataDrivenInfoDoubleClicked.
			gridView.RowDoubleClicked += new DataDrivenGridView.DataDrivenEventHandler(OnDataDrivenInfoDoubleClicked);

			ContextMenu menu = new ContextMenu();

			// The context menu offers properties, exclusion and printing; exclusion raises
			// Removed, which is handled by OnDataDrivenInfoRemoved.
			menu.MenuItems.Add(new WrapperMenuCommand(new PropertiesMenuCommand(gridView, deletionAttributes)));
            menu.MenuItems.Add(new WrapperMenuCommand(new RemoveMenuCommand(gridView, "Exclude Matter from Deletion")));
            menu.MenuItems.Add(new WrapperMenuCommand(new PrintMenuCommand(gridView, "Print View", DomainManager.Instance.CaseSingular + " Deletion")));
            gridView.RightClickOptions = menu;

			gridView.Removed += new DataDrivenGridView.DataDrivenEventHandler(OnDataDrivenInfoRemoved);
			AddTopPanel();
            // This ResumeLayout pairs with the SuspendLayout called in AddTopPanel.
            this.ResumeLayout(false);
		}

		/// <summary>
		/// Adds the top panel.  This is where the user can indicate how the matter should be deleted
		/// </summary>
		private void AddTopPanel()
		{
			// Creates the components container that Dispose releases, and suspends layout until
			// the constructor resumes it.
			this.components = new System.ComponentModel.Container();
			this.SuspendLayout();

			// create the controls
			this.deletionPanel = new System.Windows.Forms.Panel() { Size = new System.Drawing.Size(624, 30), Dock = System.Windows.Forms.DockStyle.Top };

			// Heading text is chosen by permanentDeletion, so the user sees which kind of deletion
			// the Delete button performs.
			this.deletionTypeLabel = new System.Windows.Forms.Label()
			{
				Name = "deletionTypeLabel",
				AutoSize = true,
				Location = new System.Drawing.Point(15, 8),
                Text = this.permanentDeletion ? "Permanently Delete Matters" : "Logically Delete Matters",
				Font = new Font(DefaultFont, FontStyle.Bold)
			};

			this.deletionPanel.Controls.Add(this.deletionTypeLabel);
			// The heading panel docks at the top of the main panel, above the grid.
			this.panel.Controls.Add(this.deletionPanel);
		}

		/// <summary>
		/// A report is kept when it has at least one model ID and every model that resolves is a
		/// case or generic case model. IDs that do not resolve are ignored. For example, model IDs
		/// [unknown, case] qualify, while a report with no model IDs does not.
		/// </summary>
		public List<IReportInfo> FindCaseReports()
		{
			List<IReportInfo> result = new List<IReportInfo>();

			List<IReportInfo> reportinfos = ReportsUtil.Instance.Session.GetAll();
			foreach (IReportInfo reportInfo in reportinfos)
			{
				// Starts false when there are no model IDs, so such reports are excluded.
				bool attributesAreCases = reportInfo.ModelIds.Count > 0;

				foreach (string modelId in reportInfo.ModelIds)
				{
					IDataDrivenModel model = DDMdlCache.Instance.GetModel(modelId);

					if (model == null)
						continue;

					// A single non-case model disqualifies the whole report.
					if (!(model is IDataDrivenCaseModel) && !(model is IGenericCaseDataDrivenModel))
					{
						attributesAreCases = false;
						break;
					}
				}

				if (attributesAreCases)
				{
					result.Add(reportInfo);
				}

			}
			return result;
		}

		/// <summary>
		/// A null report, or a run with no rows, leaves mattersFound false and the delete button
		/// disabled. Report is assigned before SetRows because SetRows needs the columns that the
		/// setter builds.
		/// </summary>
		public void SetReportData(IReportInfo reportInfo)
		{
			mattersFound = false;
			List<IReportRow> results = new List<IReportRow>();
			if (reportInfo != null)
				results = ReportsUtil.Instance.RunReport(reportInfo, true);

			if (results != null && results.Count > 0)
			{
				this.Report = reportInfo;
				SetRows(results);
				mattersFound = true;
			}
            // Enabled only when rows were found and no retrieved case is open.
            deleteButton.Enabled = (mattersFound && !anyCasesNotClosed);
        }

        // this is triggered after the grid has removed the selected attribute rows from the entity
        // we need to remove the matter from the grid
        void OnDataDrivenInfoRemoved(List<IDataDrivenInfo> infos)
		{
			// Drops the removed IDs from deletionDetailsSetList; IDs not present are ignored.
			foreach (IDataDrivenInfo info in infos)
			{
				if (deletionDetailsSetList.Contains(info.ID))
				{
					deletionDetailsSetList.Remove(info.ID);
				}
			}

            // Count and closed state are recomputed from the rows that remain, so excluding the
            // last open matter enables the delete button.
            captionText.Text = String.Format("Total results: {0}", gridView.DataDrivenInfos.Count());
            anyCasesNotClosed = gridView.DataDrivenInfos.Any(c => !(c as ICaseInfo).Closed);
            deleteButton.Enabled = (gridView.DataDrivenInfos.Count() > 0 && !anyCasesNotClosed);
        }

		protected override void OnLoad(EventArgs e)
		{
			// Fills the "{0}" placeholder in the designer title with the domain name.
			base.OnLoad(e);
			this.Text = string.Format(this.Text, DomainManager.Instance.Domain);
		}

		/// <summary>
		/// Called when a selected grid row has been double-clicked
		/// </summary>
		/// <param name="infos"></param>
		void OnDataDrivenInfoDoubleClicked(List<IDataDrivenInfo> infos)
		{
			// remove the column labels added by the grid - these can only be edited separately
            gridView.EditSelectedDataDrivenInfos(deletionAttributes);
		}

		/// <summary>
		/// Closes the dialog without deleting anything.
		/// </summary>
		void OnCancelClicked(object sender, EventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Close();
		}

        // This thread get the cases from the database to delete
        // This is a separate process as it may need to examine a lot of records so better to do it separately and provide feedback to the user
        private void AsyncRetrieveCases(object state)
        {
            // Runs on the thread started by SetRows; the arguments arrive as progress, rows,
            // parameter list.
            object[] args = state as object[];
            IProgressCallback progress = args[0] as IProgressCallback;
            List<IReportRow> rows = args[1] as List<IReportRow>;
            List<string> paramList = args[2] as List<string>;

            // A new list is created before the loop, so after an abort or an exception SetRows
            // still sees the cases collected so far.
            cases = new List<IDataDrivenCaseInfo>();
            
            try
            {
                // Progress runs from 0 to the number of report rows.
                progress.Begin(0, rows.Count);
                progress.SetText("Retrieving");

                for (int i = 0; i < rows.Count; i++)
                {
                    IReportRow rowInfo = rows[i];

                    progress.StepTo(i);
                    // Abort stops collecting; End is called here and again by the finally block.
                    if (progress.IsAborting)
                    {
                        progress.End();
                        return;
                    }

                    // A row whose case cannot be loaded is skipped.
                    IDataDrivenCaseInfo caseInfo = CMS.Business.Case.DDCaseMgmtSession.Session.GetCaseByCaseID(rowInfo.ID, null, false, true);
                    if (caseInfo == null) continue;
                    // make sure the matter status is completed
                    var result = EntityUtil.GetAttribute("Matter Status", caseInfo);
                    // Status is compared in lowercase, so "Completed" passes and "Open" is
                    // skipped.
                    if ((result.Value).ToString().ToLower() != COMPLETED) continue;
                    // Check the Date of Destruction attribute has been set in the matter and its not in the future
                    if (!IsDateSetForDeletion(caseInfo)) continue;

                    // Only completed cases whose destruction date has already passed reach the
                    // grid.
                    cases.Add(caseInfo);
                }
            }
            catch (Exception e)
            {
		        // Any failure ends the loop early; the error is logged and cases keeps what was
		        // gathered so far.
		        CMSLogger.Logger.Error(e);
            }
            finally
            {
                // Ending the progress is what lets SetRows continue past ShowDialog.
                progress.End();
            }
        }
        
        // Delete the cases
        private void BatchDeletion(object threadState)
        {
            // Runs on the thread pool and reads cases and results, which OnDeleteClicked prepares
            // before queueing this method.
            object[] args = threadState as object[];
            IProgressCallback progress = args[0] as IProgressCallback;

            // Begin is called before the try block, so it runs even if the loop below fails at
            // once.
            progress.Begin(0, cases.Count);

            try
            {
                int i = 0;

                foreach (IDataDrivenCaseInfo caseInfo in cases)
                {
                    progress.StepTo(i);
                    // After an abort, unprocessed cases keep their preset "Failure", and the
                    // finally block still ends the progress.
                    if (progress.IsAborting) return;
                    progress.SetText("Deleting '" + caseInfo.Name + "'");

                    try
                    {
                        // The ordinary delete runs first; the permanent purge below only follows
                        // if it succeeded.
                        if (DDCaseMgmtSession.Session.Delete(caseInfo as ICaseInfo, Authentication.Instance.LoggedOnUser, true))
                            results[caseInfo.ID] = SUCCESS;
                        else
                            results[caseInfo.ID] = "Matter delete failed";

                        // for obliteration we need to delete the matter related entities and documents from the database
                        if (permanentDeletion && results[caseInfo.ID] == SUCCESS)
                        {
                            // Documents are purged before the matter. If they fail, the matter is
                            // left and the outcome says so; a case with no documents counts as a
                            // successful document purge.
                            IDocumentMgmtSession docSession = SessionResolver.Resolve<IDocumentMgmtSession>(DocumentMgmtSessionName.NAME);
                            IDeleteDocumentMgmtSession deleteSession = SessionResolver.Resolve<IDeleteDocumentMgmtSession>(DocumentMgmtSessionName.NAME);

                            List<IDocumentInfo> documents = docSession.GetDocuments(new CaseInfoDescriptor(caseInfo));
                            bool documentsDeleted = true;
                            if (documents.Count > 0) documentsDeleted = deleteSession.PermanentlyDeleteDocuments(documents);

                            if (documentsDeleted)
                            {
                                // A failed matter purge overwrites the earlier "Success" with
                                // "Delete failed".
                                if (DDCaseMgmtSession.Session.PermanentlyDeleteMatter(caseInfo as ICaseInfo, Authentication.Instance.LoggedOnUser))
                                    results[caseInfo.ID] = SUCCESS;
                                else
                                    results[caseInfo.ID] = "Delete failed";
                            }
                            else
                                results[caseInfo.ID] = "Document Deletion failed, matter not deleted";
                        }
                    }
                    catch (Exception e)
                    {
                        // The exception text becomes the row's outcome, which appears in the grid
                        // and in the failure summary.
                        results[caseInfo.ID] = e.Message;
                        CMSLogger.Logger.Error(e);
                    }
                    // Advances for every processed case, whether or not it failed.
                    i++;
                }
            }
            finally
            {
                progress.End();
                // Restores the default cursor once the batch finishes.
                Cursor.Current = Cursors.Default;
            }
        }

        #region messages

        /// <summary>
        /// Shows a message box
        /// </summary>
        /// <param name="msg">The text to display in the message box</param>
        /// <param name="messageBoxButtons">The buttons to display on the message box</param>
        /// <param name="messageBoxIcon">The icon to display on the message box</param>
        /// <returns></returns>
        private DialogResult ShowMessage(String msg, MessageBoxButtons messageBoxButtons = MessageBoxButtons.OK, MessageBoxIcon messageBoxIcon = MessageBoxIcon.Asterisk)
        {
	        // Every message box uses the domain name as its caption.
	        return MessageBox.Show(msg, DomainManager.Instance.Domain, messageBoxButtons, messageBoxIcon);
        }

        #endregion

        #region supporting methods


        /// <summary>
        /// Gets the generic case attribute.
        /// </summary>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <returns>Returns the matching attribute if found, otherwise returns null.</returns>
        private IDataDrivenAttributeModel GetGenericCaseAttribute(String attributeName)
        {
            // Get a list of IDataDrivenCaseModel models
            foreach (IDataDrivenCaseModel ddmodel in DDMdlCache.Instance.GetModels<IDataDrivenCaseModel>(true).Values)
            {
                // Case models are searched in turn; the first that defines the attribute wins, and
                // null is returned if none does.
                IDataDrivenAttributeModel cma = EntityUtil.GetAttribute(attributeName, ddmodel, false);
                if (cma != null) return cma;
            }
            return null;

        }

        /// <summary>
        /// Gets a generic client attribute
        /// </summary>
        /// <param name="attributeName"></param>
        /// <returns></returns>
        private IDataDrivenAttributeModel GetGenericClientAttribute(String attributeName)
        {
            // get the DD model with the 'client' identifier
            var model = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT);

            // if no model, there are no attributes
            if (model == null)
                return null;

            // Get the attribute from the client model. If not found, return null
            var cma = EntityUtil.GetAttribute(attributeName, model, false);
            // Returns null when the client model lacks the attribute.
            return (cma == null ? null : cma);
        }

        /// <summary>
        /// Checks the deletion date value to determine if a matter is suitable for deletion
        /// </summary>
        /// <param name="caseInfo"></param>
        /// <returns></returns>
        private bool IsDateSetForDeletion(IDataDrivenCaseInfo caseInfo)
        {
            // True only for a parsed date strictly earlier than now. A date yesterday passes; an
            // unparseable, minimum or 1900-01-01 value gives null and fails.
            DateTime? deletionDate = ConvertToDateTime(EntityUtil.GetAttribute(DATEOFDESTRUCTION, caseInfo).Value, caseInfo);
            if (deletionDate.HasValue && deletionDate < DateTime.Now) return true;
            return false;
        }

        /// <summary>
        /// Converts the passed in date into a nullable date time value.
        /// </summary>
        /// <param name="inDate">A date time value to be converted.</param>
        /// <returns>returns date time or null</returns>
        private DateTime? ConvertToDateTime(object inDate, IDataDrivenCaseInfo caseInfo)
        {
            // Parsing uses the current culture; any exception, including one from a null value, is
            // logged and treated as no date.
            DateTime dt;
            try
            {
                // Parse the date time value
                dt = DateTime.Parse(inDate.ToString());
                // Both sentinel minimum dates count as unset.
                if (dt == DateTime.MinValue || dt == SQLMINDATETIME) return null;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return null;
            }
            return (DateTime?)(dt);
        }

        /// <summary>
        /// Bytes are divided by 1024², then formatted to two decimals: 1572864 gives "1.50 mb".
        /// </summary>
        private string ConvertToMbs(long bytesSize)
        {
            return (((Double)(bytesSize / Math.Pow(1024, 2))).ToString("0.00") + " mb");
        }

        #endregion

        #region code generated by windows forms


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			// Releases the components container that AddTopPanel created.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel = new System.Windows.Forms.Panel();
			this.buttonsPanel = new System.Windows.Forms.Panel();
			this.deleteButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			gridView = new CMS.Ui.DataDriven.Forms.DataDrivenGridView();
			this.panel.SuspendLayout();
			this.buttonsPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel
			// 
			this.panel.Controls.Add(gridView);
			this.panel.Controls.Add(this.buttonsPanel);
			this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel.Location = new System.Drawing.Point(0, 0);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(1070, 712);
			this.panel.TabIndex = 4;
			// 
			// dataDrivenGridView
			// 
			gridView.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// buttonsPanel
			// 
			this.buttonsPanel.Controls.Add(this.deleteButton);
			this.buttonsPanel.Controls.Add(this.cancelButton);
			this.buttonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonsPanel.Location = new System.Drawing.Point(446, 669);
			this.buttonsPanel.Name = "buttonsPanel";
			this.buttonsPanel.Size = new System.Drawing.Size(624, 43);
			this.buttonsPanel.TabIndex = 6;
			// 
			// deleteButton
			// 
			this.deleteButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.deleteButton.Enabled = false;
            this.deleteButton.Location = new System.Drawing.Point(416, 8);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(115, 23);
            this.deleteButton.TabIndex = 2;
            this.deleteButton.Text = "Delete Matters";
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new System.EventHandler(this.OnDeleteClicked);
            this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.cancelButton.Location = new System.Drawing.Point(537, 8);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 3;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.OnCancelClicked);
            // 
            // MatterDeletionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1070, 712);
            this.Controls.Add(this.panel);
            this.Name = "MatterDeletionForm";
            this.Text = "{0} - Matter Deletion";
            this.panel.ResumeLayout(false);
			this.buttonsPanel.ResumeLayout(false);
			this.ResumeLayout(false);
        }

        /// <summary>
        /// The confirmation warns that checked-out documents are lost; permanent mode adds that
        /// deleted matters cannot be retrieved.
        /// </summary>
        private void OnDeleteClicked(object sender, EventArgs e)
        {
            string message = "All selected matters will have their CRM, Diary, Scheduling and Document Information removed.";
			message = string.Format("{0}{1}{1}N.B. If any documents are checked out these will also be deleted and the checked out changes will not be recoverable{1}{1}", message, Environment.NewLine);
			if (this.permanentDeletion)
				message = string.Format("{0}Once matters are deleted they cannot be retrieved.{1}{1}", message, Environment.NewLine);

            message = string.Format("{0}Are you sure you want to continue?", message);

            // Only YesNo buttons are shown, so No is the only way to back out.
            if (ShowMessage(message, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No) return;

            try
            {
                // Display a message showing that deletion has started
                var progressWindow = new ProgressWindow();
                progressWindow.Text = "Batch Deletion";

                // The case list is rebuilt from the current grid, skipping rows already marked
                // "Success" and any row whose Matter Status is not completed.
                cases = new List<IDataDrivenCaseInfo>();

                foreach (DataDrivenGridView.DataDrivenInfoGridRow gridRow in gridView.Rows)
		        {
			        if (gridRow.GetFieldValue(deletionStatusFieldName)?.ToString() == SUCCESS)
                        continue;

			        var matterStatus = EntityUtil.GetAttribute("Matter Status", gridRow.Info);

			        if (gridRow.Info is IDataDrivenCaseInfo &&
			            (matterStatus.Value).ToString().ToLower() == COMPLETED)
				        cases.Add(gridRow.Info as IDataDrivenCaseInfo);
		        }

                // Every queued case starts as "Failure", so cases skipped by an abort are reported
                // as failures.
                results = new Dictionary<int, string>();
                foreach (IDataDrivenCaseInfo c in cases) results[c.ID] = "Failure";

                object[] args = new object[] { progressWindow };

                // Start processing the cases to be deleted in a separate thread
                ThreadPool.QueueUserWorkItem(BatchDeletion, args);

                // Show progress
                progressWindow.ShowDialog();

                // Build the list of cases to update on the grid and also the failures (so  we can report)
		        var infos = new List<IDataDrivenInfo>();
                // Failure lines for the summary, with count tracking how many failures there are.
                var failures = new List<string>();
                int count = 0;

                // display the results
                foreach (DataDrivenGridView.DataDrivenInfoGridRow gridRow in gridView.Rows)
		        {
                    // Rows whose case was not queued keep their existing status.
                    DataDrivenCaseInfo info = gridRow.GetInfo() as DataDrivenCaseInfo;
			        if (info == null || !results.ContainsKey(info.ID)) continue;
			        gridRow.SetFieldValue(deletionStatusFieldName, results[info.ID]);
                    infos.Add(info);
                    if (string.Compare(results[info.ID], SUCCESS, true) != 0)
                    {
                        // The first ten failures are listed and the eleventh adds one "more
                        // failures" line. With 15 failures the summary shows 10 lines plus that
                        // note.
                        if (count < 10)
                            failures.Add(" " + info.Name + " (" + info.Reference + ") - Reason: " + results[info.ID]);
                        else if (count == 10)
                            failures.Add(" ...There are more failures, see grid for reasons");
                        count += 1;
                    }
                }
		        // Refreshes the grid for the cases that were processed.
		        gridView.UpdateDataDrivenInfos(infos);

                // clean up
                cases = null;
                // Shared state is cleared so the next run starts fresh.
                results = null;

                // Inform the user that deletion has completed
                // Build a message describing what happened
                string msg = failures.Any() ? string.Format("Matter Deletion completed with errors.{0}The following matters failed to delete:{0}{0}{1}{0}{0}Check these matters for the reasons given.", Environment.NewLine, string.Join(Environment.NewLine, failures)) : "Matter Deletion Complete.";

                // The summary lists failures, or reports that deletion is complete when there are
                // none.
                ShowMessage(msg, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // Exceptions here are only logged; the user gets no message.
                CMSLogger.Logger.Error(ex);
            }
        }

        #endregion
        #endregion
    }
}
