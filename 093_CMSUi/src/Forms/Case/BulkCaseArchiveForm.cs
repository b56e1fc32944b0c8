/*
 * Provides a screen for archiving (closing) many cases at once. A caller sets Report, which builds
 * the grid's columns from the report's models and columns plus every common attribute flagged as
 * an archive attribute. It then calls SetRows, which loads each case on a background thread behind
 * a modal progress window and pre-fills archivedBy and dateArchived. Users can also add single
 * cases by typing a matter number and pressing Enter, and can edit archive details in the grid.
 * Pressing Archive runs BatchArchive on a thread-pool worker, which checks and closes each case
 * and writes a per-case outcome into results; the UI thread then shows these in an unbound
 * "Archive Result" column.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Business.Reports;
using CMS.Business.Search;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Config;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.DataDriven.MenuCommands;
using CMS.Ui.Forms.Doc;
using CMS.Ui.MenuCommands;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using CMS.Ui.Forms.Security;
using log4net;

namespace CMS.Ui.Forms.Case
{
	public class BulkCaseArchiveForm : CMSForm
	{
		#region Private Variables

        /// <summary>
        /// When checked, AddToList opens the archive detail editor for each newly added case
        /// straight away.
        /// </summary>
        System.Windows.Forms.CheckBox chkShow;
		#endregion

		#region Public Properties

		/// <summary>
		/// Must be set before SetRows, because SetRows takes its attribute names from
		/// gridView.AttributeModels, which are filled here.
		/// </summary>
		public IReportInfo Report
		{
			set
			{
				List<IDataDrivenAttributeModel> attributeModels = new List<IDataDrivenAttributeModel>();
				List<IDataDrivenModel> models = new List<IDataDrivenModel>();
				List<string> archiveList = new List<string>();

				// Each id is tried first as a model id and then as a role; unresolved ids are
				// logged and skipped. A generic case model is replaced by every case model in the
				// cache.
				foreach (string modelId in value.ModelIds)
					{
					IDataDrivenModel model = DDMdlCache.Instance.GetModel(modelId);
					if (model == null) model = DDMdlCache.Instance.GetModelByRole(modelId);
					if (model == null)
					{
					CMSLogger.Logger.Warn("Bulk Archive Report model:" + modelId + " not found, could not add columns to archive screen");
					continue;
					}
					if (model is IGenericCaseDataDrivenModel)
						models.AddRange(DDMdlCache.Instance.GetModels<IDataDrivenCaseModel>(true).Values);
					else
						models.Add(model);
					}

				foreach (IReportColumn reportColumn in value.Columns)
				{
					if (string.IsNullOrEmpty(reportColumn.Attribute))
						continue;

					IDataDrivenAttributeModel attributeModel = null;
					// The loop stops at the first model that yields the attribute. Prefixed
					// columns resolve the same way whatever the model, so only the non-prefixed
					// branch gains from trying each model in turn.
					foreach (IDataDrivenModel model in models)
					{
					if (reportColumn.Attribute.StartsWith(string.Format("Matter{0}", ReportsUtil.AttributeSeparator)) || reportColumn.Attribute.StartsWith(string.Format("Case{0}", ReportsUtil.AttributeSeparator)))
						{
						// Takes the segment after the first separator, trimmed, and looks it up
						// across all case models rather than the report's own models.
						attributeModel = GetGenericCaseAttribute(reportColumn.Attribute.Split(ReportsUtil.AttributeSeparator)[1].Trim());
						}
					else
					if (reportColumn.Attribute.StartsWith(string.Format("Client{0}", ReportsUtil.AttributeSeparator)))
						{
						attributeModel = GetGenericClientAttribute(reportColumn.Attribute.Split(ReportsUtil.AttributeSeparator)[1].Trim());
						}
					else
						{
						attributeModel = EntityUtil.GetAttribute(reportColumn.Attribute, model, false);
						if (attributeModel == null) attributeModel = EntityUtil.Instance.GetAttributeModelByRole(reportColumn.Attribute, model);
						}

					if (attributeModel != null)
					{
						// When two columns reach the same attribute model it is added once, and
						// its title is recorded only with it, so archiveList holds the titles of
						// added columns.
						if (!attributeModels.Contains(attributeModel))
						{
						attributeModels.Add(attributeModel);
						archiveList.Add(reportColumn.Title);
						}
						break;
						}
					}
				}
				foreach (IDataDrivenAttributeModel attributeModel in EntityUtil.CommonAttributeModels(models))
				{
					if (attributeModel.Attributes.ContainsKey("common.archived.attribute"))
					{
					// The flag is compared case-insensitively with "True"; a missing value
					// defaults to "False".
					if (string.Compare(attributeModel.Attributes.GetString("common.archived.attribute", Boolean.FalseString), Boolean.TrueString, true) == 0)
						{
						// Only the column add depends on EntityUtil.IsAttribute matching against
						// the collected titles. Every flagged attribute's name still goes into
						// archiveAttributes, the set edited as archive details.
						if (!EntityUtil.IsAttribute(archiveList, attributeModel, false))
						attributeModels.Add(attributeModel);
						archiveAttributes.Add(attributeModel.Name);
						}
					}
				}
				gridView.AttributeModels = attributeModels;
				gridView.CommonAttributeModelNames = archiveAttributes;
                // A field name built from the current tick count, so it is unlikely to clash with
                // an attribute name. OnArchiveClicked writes each row's outcome under this name.
                archiveStatusFieldName = Convert.ToString(DateTime.Now.Ticks);
				DevExpress.XtraGrid.Columns.GridColumn column = gridView.View.Columns.AddField(archiveStatusFieldName);
				column.View.OptionsSelection.MultiSelect = true;
				column.Caption = "Archive Result";
				column.UnboundType = DevExpress.Data.UnboundColumnType.String;
				column.OptionsColumn.AllowEdit = false;
				column.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
				column.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
				column.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
				column.Visible = true;
				this.Text = string.Format("{0} - Bulk Archive by '{1}'", DomainManager.Instance.Domain, value.Name);
			}
		}
		#endregion

		/// <summary>
		/// Blocks on the progress dialog until AsyncRetrieveCases, running on its own thread, calls
		/// End. Only after that is cases filled in and shown in the grid.
		/// </summary>
		public void SetRows(List<IReportRow> value)
		{
			ProgressWindow pw = new ProgressWindow();
			pw.Text = string.Format("Retrieving {0}", DomainManager.Instance.CasePlural);

			List<string> storedAttributes = new List<string>();
			foreach (IDataDrivenAttributeModel attributeModel in gridView.AttributeModels)
			{
				storedAttributes.Add(attributeModel.Name);
			}
			object[] parameters = new object[] { pw, value, storedAttributes };
			new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(this.AsyncRetrieveCases)).Start(parameters);

			pw.StartPosition = FormStartPosition.CenterScreen;
			pw.ShowDialog(this);

			captionText.Text = string.Format("Total results: {0}", cases.Count);
			if (cases == null)
			{
				CMSLogger.Logger.Warn("No cases found.");
			}
			else
			{
				// Archive starts enabled when any loaded case is still open. This replaces the
				// value the worker set from the detail count.
				acceptButton.Enabled = cases.Any(c => !(c as ICaseInfo).Closed);
				gridView.DataDrivenInfos = cases.Cast<IDataDrivenInfo>().ToList();
			}
		}

		/// <summary>
		/// Names of the attributes flagged as archive attributes; the properties command and the
		/// detail editor are limited to these.
		/// </summary>
		List<string> archiveAttributes = new List<string>();
		/// <summary>
		/// IDs of cases whose archive details count as set. The update and remove handlers enable
		/// Archive once this covers every grid row.
		/// </summary>
		List<int> archiveDetailsSetList = new List<int>();
		System.Windows.Forms.Label captionText = null;
		string archiveStatusFieldName = null;
		/// <summary>
		/// Shared between the UI thread and the workers: AsyncRetrieveCases fills it,
		/// OnArchiveClicked rebuilds it from the grid, and it is set to null after archiving.
		/// </summary>
		List<IDataDrivenCaseInfo> cases = null;
		/// <summary>
		/// Outcome text per case ID. It is seeded with "Failure" before BatchArchive runs, so any
		/// case the worker never reaches keeps that value.
		/// </summary>
		Dictionary<int, string> results = null;
		#region Private Members
		private System.ComponentModel.IContainer components = null;

		#endregion

		#region Constructors


        /// <summary>
        /// The designer controls must exist first, because CustomInitializeComponent reads
        /// acceptButton's position and adds controls to the panels.
        /// </summary>
        public BulkCaseArchiveForm()
		{
			InitializeComponent();
			CustomInitializeComponent();
        }

        private System.Windows.Forms.Panel adhocArchivePanel;
        private System.Windows.Forms.Label lblMatterNumber;
        private DDAutoSuggestTextBox txtMatterNumber;
        private System.Windows.Forms.ToolTip toolTip;
        private bool matchesFound = false;

        private Panel panel;
        private Panel buttonsPanel;
        private Button acceptButton;
        private Button cancelButton;
        private Button detailsButton;
        private DataDrivenGridView gridView;

        /// <summary>
        /// Adds the caption label, grid handlers, right-click menu and the matter-number panel.
        /// KeyPreview lets the form's KeyDown handler see Enter before the text box does. The
        /// tooltip and icon lookups depend on the suggest box having inner children with those
        /// exact names.
        /// </summary>
        private void CustomInitializeComponent()
        {
            KeyPreview = true;
            captionText = new Label();
            captionText.AutoSize = true;
            captionText.Location = new Point(3, acceptButton.Location.Y);
            buttonsPanel.Controls.Add(captionText);
            
            FormBorderStyle = FormBorderStyle.Sizable;
            gridView.UsePreferences = false;
            gridView.View.OptionsView.ShowGroupPanel = false;
            gridView.RowDoubleClicked += new DataDrivenGridView.DataDrivenEventHandler(OnDataDrivenInfoDoubleClicked);
            ContextMenu rightClickOptions = new ContextMenu();
            rightClickOptions.MenuItems.Add(new WrapperMenuCommand(new PropertiesMenuCommand(gridView, archiveAttributes)));
            rightClickOptions.MenuItems.Add(new WrapperMenuCommand(new RemoveMenuCommand(gridView, "Archive Later")));
            rightClickOptions.MenuItems.Add(new WrapperMenuCommand(new CMSMenuCommand("-")));
            rightClickOptions.MenuItems.Add(new WrapperMenuCommand(new PrintMenuCommand(gridView, "Print View", string.Format("{0} Archive", DomainManager.Instance.CaseSingular))));
            gridView.RightClickOptions = rightClickOptions;
            
            gridView.Removed += new DataDrivenGridView.DataDrivenEventHandler(OnDataDrivenInfoRemoved);
            gridView.Updated += new DataDrivenGridView.DataDrivenEventHandler(OnDataDrivenInfoUpdated);
            gridView.SelectionChanged += new DataDrivenGridView.DataDrivenEventHandler(OnDataDrivenInfosSelected);

            components = new System.ComponentModel.Container();

            this.SuspendLayout();
            this.adhocArchivePanel = new System.Windows.Forms.Panel() { Size = new Size(624, 50), Dock = System.Windows.Forms.DockStyle.Top };
            this.lblMatterNumber = new System.Windows.Forms.Label() { AutoSize = true, Location = new System.Drawing.Point(35, 17), Name = "lblMatterNumber", Size = new System.Drawing.Size(77, 13), TabIndex = 0, Text = "Matter Number:" };
            this.txtMatterNumber = new DDAutoSuggestTextBox() { AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink, Location = new System.Drawing.Point(110, 13), Name = "txtMatterNumber", Size = new System.Drawing.Size(180, 25), TabIndex = 1, ModelId = KnownDataDrivenEntities.CASE, AttributeId = "reference" };
            this.chkShow = new System.Windows.Forms.CheckBox() { AutoSize = true, Checked = true, CheckState = System.Windows.Forms.CheckState.Checked, Location = new System.Drawing.Point(305, 16), Name = "chkShow", Size = new System.Drawing.Size(230, 17), TabIndex = 2, Text = "Show Archive Details Form when adding new item", UseVisualStyleBackColor = true };
            this.toolTip = new ToolTip(this.components) { AutomaticDelay = 1000 };
            
            this.toolTip.SetToolTip(this.txtMatterNumber.Controls["_textBoxPanel"].Controls["_autoCompleteTextBox"], "Enter the matter number you want to archive.");
            this.toolTip.SetToolTip(this.chkShow, "When selected the Archive Details form will be shown.");
            this.txtMatterNumber.MatchedEvent += new System.EventHandler(this.OnReferenceMatched);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnTxtAutoReferencePreviewKeyDown);
            this.adhocArchivePanel.Controls.Add(this.lblMatterNumber);
            this.adhocArchivePanel.Controls.Add(this.txtMatterNumber);
            this.adhocArchivePanel.Controls.Add(this.chkShow);
            panel.Controls.Add(this.adhocArchivePanel);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Set Details is usable only while at least one row is selected.
        /// </summary>
        private void OnDataDrivenInfosSelected(List<IDataDrivenInfo> infos)
		{
			detailsButton.Enabled = (infos != null && infos.Count > 0);
        }

        /// <summary>
        /// Edited rows count as having details. For example, with 3 rows and 2 IDs recorded Archive
        /// stays disabled; editing the third row gives 3 &gt;= 3, which enables it.
        /// </summary>
        private void OnDataDrivenInfoUpdated(List<IDataDrivenInfo> infos)
        {
            foreach (IDataDrivenInfo info in infos)
            {
                if (!archiveDetailsSetList.Contains(info.ID))
                {
                    archiveDetailsSetList.Add(info.ID);
                }
            }

            acceptButton.Enabled = archiveDetailsSetList.Count >= gridView.DataDrivenInfos.Count;
        }

        /// <summary>
        /// Dropping the IDs of removed rows keeps the count honest. For example, with 3 rows and 2
        /// set, removing the unset row leaves 2 rows and 2 IDs, which enables Archive.
        /// </summary>
        private void OnDataDrivenInfoRemoved(List<IDataDrivenInfo> infos)
        {
            foreach (IDataDrivenInfo info in infos)
            {
                if (archiveDetailsSetList.Contains(info.ID))
                {
                    archiveDetailsSetList.Remove(info.ID);
                }
            }

            acceptButton.Enabled = archiveDetailsSetList.Count >= gridView.DataDrivenInfos.Count;
        }

		/// <summary>
		/// Fills the designer title's {0} placeholder with the domain name and puts focus in the
		/// matter number box.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			Text = string.Format(Text, DomainManager.Instance.Domain);
			ActiveControl = this.txtMatterNumber;
		}

		private void OnDataDrivenInfoDoubleClicked(List<IDataDrivenInfo> infos)
		{
			gridView.EditSelectedDataDrivenInfos(archiveAttributes);
		}

		private void OnCancelClicked(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void OnSetDetailsClicked(object sender, EventArgs e)
		{
			gridView.EditSelectedDataDrivenInfos(archiveAttributes);
		}

        /// <summary>
        /// Records whether the typed text matched a case reference; Enter adds a case only while
        /// this is true.
        /// </summary>
        private void OnReferenceMatched(object sender, EventArgs e)
        {
            MatchedEventArgs args = (MatchedEventArgs)e;
            if (args == null) return;
            matchesFound = args.Matched;
        }

        /// <summary>
        /// Acts only when the matter box is the active control (compared by Name), so the cast of
        /// ActiveControl to the suggest box holds. After adding, it clears the text and hides both
        /// match icons.
        /// </summary>
        private void OnTxtAutoReferencePreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (((BulkCaseArchiveForm)sender).ActiveControl.Name != this.txtMatterNumber.Name) return;
            if (e.KeyCode == Keys.Return)
            {
                if (matchesFound)
                {
                    AddToList(((DDAutoSuggestTextBox)((BulkCaseArchiveForm)sender).ActiveControl).Text);
                    txtMatterNumber.Text = string.Empty;
                    this.txtMatterNumber.Controls["_iconPanel"].Controls["_errorPictureBox"].Visible = false;
                    this.txtMatterNumber.Controls["_iconPanel"].Controls["_checkPictureBox"].Visible = false;
                }
            }
        }

        /// <summary>
        /// Rejects an empty reference and one already in the grid (an exact string match on
        /// Reference). It then resolves the reference to a descriptor and from that to the full
        /// case, and refuses cases already closed.
        /// </summary>
        private void AddToList(string caseReference)
        {
            if (string.IsNullOrEmpty(caseReference))
            {
                ShowMessage("Please enter a matter number.");
                return;
            }

            #region Check if already added to list

            foreach (IDataDrivenInfo addedInfo in gridView.DataDrivenInfos)
            {
                if (((DataDrivenCaseInfo)addedInfo).Reference == caseReference)
                {
                    ShowMessage("Matter number '" + caseReference + "' has already been added to the list.");
                    return;
                }
            }

            #endregion

            // Two lookups are needed: the reference gives only a descriptor, whose ID is then used
            // to load the full data-driven case.
            ICaseInfoDescriptor caseDescriptor = DDCaseMgmtSession.Session.GetCaseByReference(caseReference);
            if (caseDescriptor == null)
            {
                ShowMessage("Matter number '" + caseReference + "' could not be found.");
            }
            else
            {
                IDataDrivenCaseInfo info = DDCaseMgmtSession.Session.GetCaseByCaseID(caseDescriptor.ID) as IDataDrivenCaseInfo;
                if (info == null)
                {
                    ShowMessage("Case information for matter number '" + caseReference + "' could not be found.");
                    return;
                }
                else
                {
                    if (((ICaseInfo)info).Closed)
                    {
                        System.Windows.Forms.MessageBox.Show("Matter number '" + caseReference + "' has already been archived", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    #region Set generic Archive attributes
                    IDataDrivenAttribute archivedBy = EntityUtil.GetAttribute("archivedBy", info);
                    // Fills archivedBy with the logged-on user when it is empty or holds a user
                    // with ID -1. The same variable is then reused for dateArchived.
                    if (archivedBy != null && (archivedBy.Value == null || ((UserInfo)archivedBy.Value).ID == -1))
                        archivedBy.Value = Authentication.Instance.LoggedOnUser;
                    archivedBy = EntityUtil.GetAttribute("dateArchived", info);
                    if (archivedBy != null && (archivedBy.Value == null || (DateTime)archivedBy.Value == DateTimeUtil.MIN_VALUE))
                    {
                        // DateTime.Now.Date has Kind Local, so the SpecifyKind branch applies:
                        // local midnight of today stays 00:00 and is relabelled UTC rather than
                        // shifted by the offset.
                        DateTime today = DateTime.Now.Date; today = today.Kind == DateTimeKind.Local ? DateTime.SpecifyKind(today, DateTimeKind.Utc) : DateTimeUtil.AsUtcDt(today.Date);
                        archivedBy.Value = today;
                    }
                    else
                    {
                        // Reached when dateArchived already held a real date or the attribute is
                        // absent; either way the case counts as having its details set.
                        if (info != null)
                        {
                            if (!archiveDetailsSetList.Contains(info.ID))
                            {
                                archiveDetailsSetList.Add(info.ID);
                            }
                        }
                    }
                    #endregion
                    List<IDataDrivenInfo> infos = new List<IDataDrivenInfo> { info };
                    gridView.AddDataDrivenInfos(infos);
                    gridView.SelectedDataDrivenInfos = infos;
                    // Adds and selects the new row so that the detail editor, when opened, edits
                    // just that case.
                    if (chkShow.Checked) gridView.EditSelectedDataDrivenInfos(archiveAttributes);
                }
            }
        }
        /// 
		/// Handles the form's Accept button's click event.
		/// 
		private void OnArchiveClicked(object sender, EventArgs e)
		{
			try
			{
				// Collects the grid's case rows into cases, seeds results, queues BatchArchive on
				// the thread pool, and waits on the progress dialog. It then copies each outcome
				// into the row's Archive Result cell.
				ProgressWindow pw = new ProgressWindow();
				pw.Text = "Batch Archiving";

				cases = new List<IDataDrivenCaseInfo>();
				foreach (IDataDrivenInfo info in gridView.DataDrivenInfos)
				{
					if (info is IDataDrivenCaseInfo)
					{
						cases.Add(info as IDataDrivenCaseInfo);
					}
				}

				string standardAttributesString = CMSConfigurationSettings.RemoteAppSettings.GetConfigString("cms.case.archivenumber.standard.attributes", string.Empty);
				// The config value is split on ';', so "a;b" gives ["a", "b"]. An empty setting
				// gives an empty list, which makes BatchArchive skip refreshing those attributes.
				List<string> standardAttributes = (!string.IsNullOrEmpty(standardAttributesString)) ? new List<string>(standardAttributesString.Split(';')) : new List<string>();

				results = new Dictionary<int, string>();
				foreach (IDataDrivenInfo info in cases)
				{
					results[info.ID] = "Failure";
				}
				object[] parameters = new object[] { pw, standardAttributes };
				System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(this.BatchArchive), parameters);

				// Returns only after BatchArchive's finally block ends the progress, so results is
				// complete by the time the loop below reads it.
				pw.ShowDialog();

				List<IDataDrivenInfo> archivedCases = new List<IDataDrivenInfo>();
				List<string> failedCaseNames = new List<string>();
				foreach (DataDrivenGridView.DataDrivenInfoGridRow row in gridView.Rows)
				{
					IDataDrivenInfo info = row.GetInfo();
					if (info == null)
						continue;
					// Rows that are not cases never got a results entry and keep their cell blank.
					if (!results.ContainsKey(info.ID))
						continue;
					row.SetFieldValue(archiveStatusFieldName, results[info.ID]);
					// Anything other than "Success" counts as failed, including "Running
					// Workflows", which has no "Failure" prefix.
					if (String.Compare(results[info.ID], "Success", true) == 0)
					{
						archivedCases.Add(info);
					}
					else
					{
						// Builds a label such as "Name (Ref: 123)", or just the name when "Matter
						// Reference" is missing or blank.
						IDataDrivenAttribute refAttribute = EntityUtil.GetAttribute("Matter Reference", info);
						string caseReferenceText = (refAttribute != null && refAttribute.Value != null) ? refAttribute.Value.ToString() : string.Empty;
						string caseReference = !string.IsNullOrWhiteSpace(caseReferenceText) ? string.Format(" (Ref: {0})", caseReferenceText) : string.Empty;
						failedCaseNames.Add( string.Format("{0}{1}",info.Name, caseReference));
					}
				}
				gridView.UpdateDataDrivenInfos(archivedCases);

				// The worker removed the IDs of cases that failed its checks, so this can disable
				// Archive again.
				acceptButton.Enabled = archiveDetailsSetList.Count >= gridView.DataDrivenInfos.Count;
				cases = null;
				results = null;

				string text = failedCaseNames.Any() ? string.Format("Archive Complete. The following matters failed to archive:{0}{0}{1}{0}{0}Check these matters for outstanding balances.", Environment.NewLine, string.Join(Environment.NewLine, failedCaseNames)) : "Archive Complete.";
				var okCancel = ShowMessage(text);
				// Dismissing the summary with OK disables Archive; the grid still shows every row
				// with its outcome.
				if (okCancel == DialogResult.OK) acceptButton.Enabled = false;
			}
			catch (Exception ex)
			{
				// Exceptions here are logged only; the user sees no message.
				CMSLogger.Logger.Error(ex);
			}
		}
		/// <summary>
		/// Handles cases in grid order. It fails a case that has checked-out documents, a child
		/// that is missing or open, or a running workflow of the same model, and it skips cases
		/// already closed. Otherwise it closes the case through the session and records "Success".
		/// </summary>
		private void BatchArchive(object threadState)
        {
			object[] parameters = threadState as object[];
			IProgressCallback progress = parameters[0] as IProgressCallback;
			List<string> standardAttributes = parameters[1] as List<string>;

			// The progress range is 0 to the case count; each step reports the index before that
			// case is handled.
			progress.Begin(0, cases.Count);
			ICaseInfoDescriptor refreshedCase = null;
            try
            {
				for (int stepper = 0; stepper < cases.Count; stepper++)
				{
					IDataDrivenCaseInfo dataDrivenCase = cases[stepper];
					progress.StepTo(stepper);
					if (progress.IsAborting)
					{
						// Aborting leaves every remaining case at its seeded "Failure". The
						// finally block still ends the progress so the dialog returns.
						return;
					}
					#region Archive Case
					progress.SetText(string.Format("Archiving {0}", dataDrivenCase.Name));
					#region Checked out documents?
					int checkedOut = DocumentMgmtSessionSingleton.MasterSession.GetCheckedOutDocumentCount(dataDrivenCase.ID);
					if (checkedOut > 0)
					{
						// Removing the ID lowers the detail count, so Archive is re-evaluated as
						// not ready once the run finishes.
						archiveDetailsSetList.Remove(dataDrivenCase.ID);
						results[dataDrivenCase.ID] = "Failure: Documents Checked Out";
						continue;
					}
					#endregion
					#region Child Cases Closed?
					ArrayList childIDs = Ui.Util.BusinessAdapter.Instance.Relationship.GetChildIds(dataDrivenCase.ID);
					if (childIDs != null && childIDs.Count > 0)
					{
						bool allClosed = true;
						foreach (int id in childIDs)
						{
							ICaseInfoDescriptor caseDesc = Ui.Util.BusinessAdapter.Instance.Case.GetCaseDescriptorById(id);
							if (caseDesc == null || !caseDesc.Closed)
							{
								allClosed = false;
								break;
							}
						}
						if (!allClosed)
						{
							archiveDetailsSetList.Remove(dataDrivenCase.ID);
							results[dataDrivenCase.ID] = string.Format("Failure: Active Child {0}", DomainManager.Instance.CasePlural);
							continue;
						}
					}
					#endregion
					#region Running Workflows?
					// This check runs only when the workflow session answers a ping. Any error
					// while checking is swallowed and the case proceeds to closing.
					try
					{
						if (SessionResolver.PingSession("WorkflowFeatureSession"))
						{
							List<WorkflowInstanceInfo> instances = Ui.Util.BusinessAdapter.Instance.Workflow.GetInstances(dataDrivenCase.ID);
							int runningCount = 0;
							foreach (WorkflowInstanceInfo info in instances)
							{
								if (String.Compare(dataDrivenCase.ModelId, info.SourceObject.ModelId, true) == 0 && info.State == WorkflowInstanceState.Running)
								{
									runningCount++;
								}
							}
							if (runningCount > 0)
							{
								archiveDetailsSetList.Remove(dataDrivenCase.ID);
								results[dataDrivenCase.ID] = "Running Workflows";
								continue;
							}
						}
					}
					catch (Exception)
					{
					}
					#endregion
					try
					{
						refreshedCase = DDCaseMgmtSession.Session.GetCaseDescriptorById(dataDrivenCase.ID);
						if (!refreshedCase.Closed)
						{
							if (standardAttributes.Count != 0)
							{
								// Re-reads only the configured standard attributes from the store.
								// The model is resolved from the case's category and instance, and
								// the fresh values overwrite the grid copy's values.
								IDataDrivenInfo refreshedInfo = EntityUtil.Instance.FindByPrimaryKey(DDMdlCache.Instance.GetModelByCategoryAndInstance(cases[stepper].Category, cases[stepper].Instance).ID,
									dataDrivenCase.ID, standardAttributes);
								if (refreshedInfo != null)
								{
									foreach (String attributeName in standardAttributes)
									{
										IDataDrivenAttribute refreshedAttribute = EntityUtil.GetAttribute(attributeName, refreshedInfo);
										if (refreshedAttribute != null)
										{
											IDataDrivenAttribute dataDrivenCaseAttribute = EntityUtil.GetAttribute(attributeName, dataDrivenCase);
											if (dataDrivenCaseAttribute != null)
											{
												dataDrivenCaseAttribute.Value = refreshedAttribute.Value;
											}
										}
									}
								}
							}
							refreshedCase.Closed = true;
						}
						else
						{
							results[dataDrivenCase.ID] = "Failure: Already Archived";
							continue;
						}
						// Marking accounts.status as Completed makes it dirty, so the loop below
						// carries it over with the edited archive details.
						IDataDrivenAttribute accStatus = EntityUtil.GetAttribute("accounts.status", dataDrivenCase);
						if (accStatus != null) accStatus.Value = "Completed";
						// A fresh copy of the case receives every dirty value from the grid copy,
						// skipping dummy attribute models, before it is closed.
						IDataDrivenCaseInfo updated = DDCaseMgmtSession.Session.GetCaseByCaseID(dataDrivenCase.ID) as IDataDrivenCaseInfo;
						foreach (var item in dataDrivenCase.Attributes.Where(a => a.IsDirty))
						{
							if (!(item.Model is DummyDataDrivenAttributeModel))
							{
								((IDataDrivenInfo)updated)[item.Model.Name].Value = item.Value;
							}
						}
						((ICaseInfo)updated).Closed = true;
						// CloseCase is given the fresh copy and hands back its result through the
						// same variable.
						DDCaseMgmtSession.Session.CloseCase(updated, out updated, Authentication.Instance.LoggedOnUser);
						results[dataDrivenCase.ID] = "Success";
						// Broadcasts an update for the refreshed descriptor so other open views
						// can react to the closure.
						EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.OPEN_CASE, NotificationType.UPDATE, refreshedCase));
					}
					catch (Exception ex)
					{
						// Any error while refreshing or closing is recorded as the row's outcome
						// and logged, and the loop moves on to the next case.
						results[dataDrivenCase.ID] = string.Format("Failure: {0}", ex.Message);
						CMSLogger.Logger.Error(ex);
					}
					#endregion
				}
            }
            finally
            {
                // Always ends the progress, so the modal dialog in OnArchiveClicked returns even
                // after an abort or an exception. It also restores the default cursor.
                progress.End();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }
		/// <summary>
		/// Runs on the thread started by SetRows. It loads each report row's case by ID, skips rows
		/// that do not resolve to a data-driven case, and pre-fills the archive defaults the same
		/// way AddToList does.
		/// </summary>
		private void AsyncRetrieveCases(object state)
		{
			object[] parameters = state as object[];
			IProgressCallback progress = parameters[0] as IProgressCallback;
			List<IReportRow> reportRows = parameters[1] as List<IReportRow>;
			List<string> storedAttributes = parameters[2] as List<string>;
			cases = new List<IDataDrivenCaseInfo>();
			try
			{
				progress.Begin(0, reportRows.Count);
				progress.SetText("Retrieving");
				for (int stepper = 0; stepper < reportRows.Count; stepper++)
				{
					IReportRow retrievedRow = reportRows[stepper];
					progress.StepTo(stepper);
					if (progress.IsAborting)
					{
						progress.End();
						return;
					}
					IDataDrivenCaseInfo retrievedCase = DDCaseMgmtSession.Session.GetCaseByCaseID(retrievedRow.ID) as IDataDrivenCaseInfo;
					if (retrievedCase == null) continue;
					#region Set generic Archive attributes
					IDataDrivenAttribute archivedBy = EntityUtil.GetAttribute("archivedBy", retrievedCase);
					if (archivedBy != null && (archivedBy.Value == null || ((UserInfo)archivedBy.Value).ID == -1))
						archivedBy.Value = Authentication.Instance.LoggedOnUser;
					archivedBy = EntityUtil.GetAttribute("dateArchived", retrievedCase);
					if (archivedBy != null && (archivedBy.Value == null || (DateTime)archivedBy.Value == DateTimeUtil.MIN_VALUE))
					{
						DateTime today = DateTime.Now.Date; today = today.Kind == DateTimeKind.Local ? DateTime.SpecifyKind(today, DateTimeKind.Utc) : DateTimeUtil.AsUtcDt(today.Date);
						archivedBy.Value = today;
					}
					else
					{
						if (!archiveDetailsSetList.Contains(retrievedCase.ID))
						{
						archiveDetailsSetList.Add(retrievedCase.ID);
						}
					}
					#endregion
					cases.Add(retrievedCase);
				}
				// The detail count is compared with the loaded cases; SetRows replaces this value
				// once the dialog closes.
				acceptButton.Enabled = archiveDetailsSetList.Count >= cases.Count;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
			finally
			{
				progress.End();
			}
		}

        #endregion
        /// 
		/// Helper function to spawn a modal message box.
		/// 
		/// The message to display.
		/// A dialog result indicating what the user chose.
		private DialogResult ShowMessage(string msg)
		{
			// Shows only an OK button with an information icon, titled with the domain name.
			return MessageBox.Show(msg, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Returns the first case model in cache order that defines the attribute, or null when
		/// none does.
		/// </summary>
		private IDataDrivenAttributeModel GetGenericCaseAttribute(string attributeName)
		{
			foreach (IDataDrivenCaseModel model in DDMdlCache.Instance.GetModels<IDataDrivenCaseModel>(true).Values)
			{
				IDataDrivenAttributeModel attribute = EntityUtil.GetAttribute(attributeName, model, false);
				if (attribute != null) return attribute;
			}
			return null;
		}

		/// <summary>
		/// Returns null when the client model is not cached or does not define the attribute.
		/// </summary>
		private IDataDrivenAttributeModel GetGenericClientAttribute(string attributeName)
		{
			IDataDrivenModel clientModel = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT);
			if (clientModel == null) return null;
			var clientAttribute = EntityUtil.GetAttribute(attributeName, clientModel, false);
			return clientAttribute != null ? clientAttribute : null;
		}

        /// 
        /// Clean up any resources being used.
        /// 
        protected override void Dispose( bool disposing )
        {
            // components holds the tooltip created in CustomInitializeComponent, so it is disposed
            // here.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#region Windows Form Designer generated code
        /// 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// 
        private void InitializeComponent()
        {
	        this.panel = new System.Windows.Forms.Panel();
	        this.buttonsPanel = new System.Windows.Forms.Panel();
	        this.detailsButton = new System.Windows.Forms.Button();
	        this.acceptButton = new System.Windows.Forms.Button();
	        this.cancelButton = new System.Windows.Forms.Button();
	        this.gridView = new CMS.Ui.DataDriven.Forms.DataDrivenGridView();
	        this.panel.SuspendLayout();
	        this.buttonsPanel.SuspendLayout();
	        this.SuspendLayout();
	        // 
	        // panel
	        // 
	        this.panel.Controls.Add(this.gridView);
	        this.panel.Controls.Add(this.buttonsPanel);
	        this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
	        this.panel.Location = new System.Drawing.Point(0, 0);
	        this.panel.Name = "panel";
	        this.panel.Size = new System.Drawing.Size(1070, 712);
	        this.panel.TabIndex = 4;
	        // 
	        // gridView
	        // 
	        this.gridView.Dock = System.Windows.Forms.DockStyle.Fill;
	        // 
	        // buttonsPanel
	        // 
	        this.buttonsPanel.Controls.Add(this.detailsButton);
	        this.buttonsPanel.Controls.Add(this.acceptButton);
	        this.buttonsPanel.Controls.Add(this.cancelButton);
	        this.buttonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
	        this.buttonsPanel.Location = new System.Drawing.Point(446, 669);
	        this.buttonsPanel.Name = "buttonsPanel";
	        this.buttonsPanel.Size = new System.Drawing.Size(624, 43);
	        this.buttonsPanel.TabIndex = 6;
	        // 
	        // detailsButton
	        // 
	        this.detailsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
	        this.detailsButton.Enabled = false;
	        this.detailsButton.Location = new System.Drawing.Point(375, 8);
	        this.detailsButton.Name = "detailsButton";
	        this.detailsButton.Size = new System.Drawing.Size(75, 23);
	        this.detailsButton.TabIndex = 1;
	        this.detailsButton.Text = "Set Details";
	        this.detailsButton.UseVisualStyleBackColor = true;
	        this.detailsButton.Click += new System.EventHandler(this.OnSetDetailsClicked);
	        // 
	        // acceptButton
	        // 
	        this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
	        this.acceptButton.Enabled = false;
	        this.acceptButton.Location = new System.Drawing.Point(456, 8);
	        this.acceptButton.Name = "acceptButton";
	        this.acceptButton.Size = new System.Drawing.Size(75, 23);
	        this.acceptButton.TabIndex = 2;
	        this.acceptButton.Text = "Archive";
	        this.acceptButton.UseVisualStyleBackColor = true;
	        this.acceptButton.Click += new System.EventHandler(this.OnArchiveClicked);
	        // 
	        // cancelButton
	        // 
	        this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
	        this.cancelButton.Location = new System.Drawing.Point(537, 8);
	        this.cancelButton.Name = "cancelButton";
	        this.cancelButton.Size = new System.Drawing.Size(75, 23);
	        this.cancelButton.TabIndex = 3;
	        this.cancelButton.Text = "Close";
	        this.cancelButton.UseVisualStyleBackColor = true;
	        this.cancelButton.Click += new System.EventHandler(this.OnCancelClicked);
	        // 
	        // BulkCaseArchiveForm
	        // 
	        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
	        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
	        this.ClientSize = new System.Drawing.Size(1070, 712);
	        this.Controls.Add(this.panel);
	        this.Name = "BulkCaseArchiveForm";
	        this.Text = "{0} - Bulk Archive";
	        this.panel.ResumeLayout(false);
	        this.buttonsPanel.ResumeLayout(false);
	        this.ResumeLayout(false);
        }
        #endregion
    }
}
