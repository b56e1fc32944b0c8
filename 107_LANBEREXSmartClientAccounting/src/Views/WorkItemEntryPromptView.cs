/*
 * Lets the user record one work item entry, prefilled from a WorkItemEntryPromptTarget, and saves
 * it through WorkItemEntryListViewPresenter. The Presenter setter must run first, because
 * LoadEntry calls the presenter to load lookups, create the entry and find rates. OnLoad then
 * reads the entry's matter and the task type list that UpdateLookupData stored. Choosing a task
 * type, a matter or opening the rate list recomputes the entry's rates through
 * FindRateDefinitions. Saving sets the status, validates, saves, invokes OnCommit and closes the
 * form; many list-view interface members throw NotSupportedException.
 */
using SelbeRa.SmartClient.Accounting.Interface;
using AutoMapper;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Resources;
using LANBEREX.SmartClient.Accounting;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using Humanizer;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Spring.Objects;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Accounting.Properties;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Blending;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout;
using IxmeVex.Infrastructure.Client.Interface;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using SelbeRa.SmartClient.Accounting.Interface.Data;
using DevExpress.XtraBars;
using IxmeVex.Infrastructure.Client;
using EmployeeInfo = LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedEmployee;

namespace LANBEREX.SmartClient.Accounting.Views
{
	[SmartPart]
	public partial class WorkItemEntryPromptView : Form, IWorkItemEntryListView, IItemListView
	{
		/// <summary>
		/// Matter property type whose true boolean value makes OnTaskTypeSelected replace the task
		/// type's tax code with the configured tax-free code.
		/// </summary>
		private const long TaxFreeMatterPropertyTypeID = 20;

		/// <summary>
		/// Matter property type whose true boolean value forces a task type's default billing
		/// status to NonBillable.
		/// </summary>
		private const long WipWriteOffMatterPropertyTypeID = 2001;

		/// <summary>
		/// Work item type for which ShowValidRates offers no rates and which UpdateLookupData drops
		/// from the entry type list.
		/// </summary>
		private const short UnitCountedWorkItemTypeID = 3;

		/// <summary>
		/// Status written to WorkItemStatus by the save-as-pending path; FinalisedStatusID below is
		/// written by the save-and-finalise path.
		/// </summary>
		private const short PendingCertificationStatusID = 1;

		private const short FinalisedStatusID = 2;

		/// <summary>
		/// Filled from the target that the manage-entries catalog action populates.
		/// </summary>
		private IWorkItemEntryListView _entryListView;

		private Microsoft.Practices.CompositeUI.WorkItem _entryListViewWorkItem;

		/// <summary>
		/// The single entry this prompt edits, created in LoadEntry and bound through
		/// entryBindingSource; the rate, stage and matter handlers dereference it without a null
		/// check.
		/// </summary>
		private FormattedWorkItemEntry entry;

		private WorkItemEntryListViewPresenter _presenter;

		/// <summary>
		/// Set only after a successful save so FormClosing closes without asking about unsaved
		/// changes.
		/// </summary>
		private bool _timeEntrySaved;

		private readonly Size _listSize = new Size(382, 266);

		private readonly Size _editorSize = new Size(382, 466);

		private MatterSelector _matterSelector;

		/// <summary>
		/// Current task type list, shared by the lookup handler, the auto corrector and
		/// OnTaskTypeSelected.
		/// </summary>
		private IList<FormattedTaskType> taskTypes;

		private IList<EmployeeInfo> employees;

		public event ChangesCommittedEventHandler ChangesCommitted;
		public event SelectedEntryChangedEventHandler SelectedEntryChanged;

		/// <summary>
		/// The prompt holds one entry, so the list-view selection property throws.
		/// </summary>
		public FormattedWorkItemEntry SelectedEntry { get { throw new NotSupportedException(); } }

		private AutoCorrector taskTypeAutoCorrector;

		/// <summary>
		/// Public delegate invoked after the presenter saves the entry and before the form closes.
		/// </summary>
		public EventHandler OnCommit;

		public WorkItemEntryPromptView()
		{
			InitializeComponent();

			// Computed once at construction in the current culture, so the header keeps that day
			// even if the form stays open past midnight.
			dayOfWeekLabel.Text = string.Format("{0:dddd}", DateTime.Today);
			shortDateLabel.Text = string.Format("{0:d MMM}", DateTime.Today);
		}

		/// <summary>
		/// CreateNew makes the container build a fresh presenter for this view; the setter links it
		/// back to the view.
		/// </summary>
		[CreateNew]
		public WorkItemEntryListViewPresenter Presenter
		{
			set
			{
				_presenter = value;
				_presenter.View = this;

				// With a configured culture, the shared dictionary and the checker switch to it
				// and both memos are checked at once; otherwise checking drops to on-demand
				// instead of as-you-type with the designer's culture.
				var dict = _presenter.InfrastructureConfig.DictionaryCulture;
				if (!string.IsNullOrEmpty(dict))
				{
					ManagedSpellCheckerDictionary.Instance.SetCulture(dict);
					spellChecker.Culture = CultureInfo.GetCultureInfo(dict);
					spellChecker.Check(narrationMemoEdit);
					spellChecker.Check(fileNoteMemoEdit);
				}
				else
				{
					spellChecker.SpellCheckMode = DevExpress.XtraSpellChecker.SpellCheckMode.OnDemand;
				}
			}
		}

		/// <summary>
		/// Load a work item entry based off the target
		/// </summary>
		public void LoadEntry(WorkItemEntryPromptTarget target)
		{
			// Lookups load before the entry is created so the lists the entry depends on are
			// present.
			_presenter.LoadLookUpData();

			// The presenter creates the entry with default load arguments; the target's values
			// then overwrite its fields.
			entry = CreateEntry();
			entry.Title = target.Narration;
			entry.Description = target.FileNote;
			entry.Units = target.Units;
			entry.TaskTypeID = target.TaskTypeID;
			entry.WorkItemTypeID = target.WorkItemTypeID;

			// Employee and matter change only when the target supplies them, otherwise the
			// presenter's defaults remain.
			if (target.EmployeeID.HasValue)
				entry.EmployeeID = target.EmployeeID.Value;

			if (target.MatterID.HasValue)
				entry.Matter = _presenter.GetMatterByID(target.MatterID.Value);

			// For the unit-counted type ShowValidRates returns before touching Rate, so the
			// target's rate applies whenever the new entry had none.
			ShowValidRates();

			// If no rate definition applied, fall back to the rate supplied with the target.
			if (!entry.Rate.HasValue)
			{
				// This gets manipulated by the previous call ShowValidRates();
				if (target.Rate.HasValue)
					entry.Rate = target.Rate;
			}

			// Bound only after every field is set so the controls read the final values in one
			// pass.
			entryBindingSource.DataSource = entry;

			// Each call appends these two columns to the stage tree, showing stage name and
			// description in the drop-down.
			this.stageTreeLookUpEdit.Properties.TreeList.Columns.AddRange(new[] {
					new DevExpress.XtraTreeList.Columns.TreeListColumn()
			{Name = "Name", Caption = "Name", FieldName = "StageName", Visible=true}
			, new DevExpress.XtraTreeList.Columns.TreeListColumn()
			{Name = "Description", Caption = "Description", FieldName = "Description", Visible=true}
			});
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// The selector wraps the matter search lookup and is registered with the WorkItem,
			// which raises SelectionCommitted when the user commits a matter.
			_matterSelector = new MatterSelector(matterSearchLookUpEdit);
			_matterSelector.ItemSelectionCommitted += matterListView_SelectionCommitted;
			this.WorkItem.Items.Add(_matterSelector);

			// A matter from the target is preloaded, locked and its stages loaded here, because no
			// selection event will fire to load them.
			if (entry?.Matter != null)
			{
				_matterSelector.InitialValues.Clear();
				_matterSelector.InitialValues.Add(entry.Matter);
				// As we assume that the prompt always has a Matter attached to it and for performance purposes we do not want the matter to be changed
				matterSearchLookUpEdit.ReadOnly = true;
				LoadMatterStages();
			}

			// Created after the task type list is normally present; later list changes reach it
			// through UpdateTaskTypeLookup.
			taskTypeAutoCorrector = new AutoCorrector(narrationMemoEdit)
			{
				TaskTypes = taskTypes
			};
			taskTypeAutoCorrector.MatchChanged += taskTypeAutoCorrector_MatchChanged;
		}

		void taskTypeAutoCorrector_MatchChanged(object sender, EventArgs<FormattedTaskType> e)
		{
			if (e.Data == null)
				return;

			OnTaskTypeSelected(e.Data);
		}

		private void taskTypeLookUpEdit_EditValueChanged(object sender, EventArgs e)
		{
			// The bound value is a boxed long; null or any other type is ignored rather than
			// matched by id.
			if (taskTypeLookUpEdit.EditValue == null || !(taskTypeLookUpEdit.EditValue is long))
				return;

			var taskType = taskTypes.Where(tt => tt.TaskTypeID == (long)taskTypeLookUpEdit.EditValue)
				.FirstOrDefault();

			if (taskType == null)
				return;

			OnTaskTypeSelected(taskType);
		}

		/// <summary>
		/// Applies the task type's tax code even on reselection, then, only for a different task
		/// type, sets its billing status, entry type, rates and itemised flag.
		/// </summary>
		private void OnTaskTypeSelected(FormattedTaskType selectedTaskType)
		{
			if (selectedTaskType == null)
				return;

			FormattedTaskType ttMatch = null;
			string oldNarration = null;

			if (entry != null)
			{
				if (selectedTaskType.TaxCodeDefinitionID != null)
				{
					var taxCode = selectedTaskType.TaxCodeDefinitionID.Value;

					//Check Gst Matter Property & Make necessary changes
					if (entry.Matter != null)
					{
						var matterProperty = entry.Matter.GetMatterProperty(TaxFreeMatterPropertyTypeID);

						// A matter with the tax-free property set to true gets
						// DefaultTaxFreeCodeID, falling back to code 1 when that setting is null.
						if (matterProperty?.PropertyValue.BooleanValue == true)
						{
							taxCode = _presenter.AccountingConfig.DefaultTaxFreeCodeID ?? 1;
						}
					}

					entry.TaxCode = taxCode;
				}

				// Returning here keeps repeated matches of the same task type from resetting rates
				// and billing status the user may have changed.
				if (entry.TaskTypeID == selectedTaskType.TaskTypeID)
					return;

				entry.TaskType = selectedTaskType.Inner;

				//Set a default billing status
				if (selectedTaskType.BillingStatus != null)
				{
					var billingStatus = selectedTaskType.BillingStatus.Value;

					//Check WIP write-off Matter Property & Make necessary changes
					if (entry.Matter != null)
					{
						var matterProperty = entry.Matter.GetMatterProperty(WipWriteOffMatterPropertyTypeID);

						if (matterProperty?.PropertyValue.BooleanValue == true)
						{
							billingStatus = (short)BillingStatusType.NonBillable;
						}
					}

					entry.BillingStatus = billingStatus;
				}

				//Set a default work active type
				if (selectedTaskType.ItemType != null)
				{
					entry.WorkItemTypeID = selectedTaskType.ItemType.Value;
				}

				var matchedTaskType = taskTypes
					.FirstOrDefault(tt => true.Equals(entry.Title?.StartsWith(tt.Narration, StringComparison.CurrentCultureIgnoreCase)));
				ttMatch = matchedTaskType;

				oldNarration = entry.Title;

				// Both lookups take only the first definition found; the false lookup feeds Rate
				// and the true lookup feeds AdjustedRate, each null when nothing matches.
				var rateInfo = _presenter.FindRateDefinitions(entry, false).FirstOrDefault();
				var adjustedRateInfo = _presenter.FindRateDefinitions(entry, true).FirstOrDefault();

				entry.Rate = rateInfo?.Amount;
				entry.AdjustedRate = adjustedRateInfo?.Amount;
				// Any entry type other than TimedFee is itemised; a TimedFee entry is itemised
				// only when the adjusted rate definition says so, and not when none was found.
				entry.BillAsItemised = entry.WorkItemTypeID != (short)WorkItemType.TimedFee || //When prompt receives a count, related entry will be forcibly be Unitised(Hard Code) 
															 (adjustedRateInfo != null && adjustedRateInfo.BillAsItemised);
			}

			if (!string.IsNullOrEmpty(oldNarration) && ttMatch != null)
			{
				oldNarration = selectedTaskType.Narration + " " + oldNarration.Substring(ttMatch.Narration.Length).Trim();
			}
			else if (string.IsNullOrEmpty(oldNarration))
			{
				oldNarration = selectedTaskType.Narration;
			}
		}

		/// <summary>
		/// Recomputes rates for the chosen matter using its ids and category plus the entry's task,
		/// employee, entry type and start time; the GetBillingRate false result goes to Rate and
		/// the true result to AdjustedRate.
		/// </summary>
		private void matterListView_SelectionCommitted(object sender, SelectEventArgs e)
		{
			var selected = (e.SelectedItem as FormattedMatter);

			if (selected != null)
			{
				var adjustedRateInfo = _presenter.FindRateDefinitions(new BillingRateExpressionCriteria()
				{
					TaskTypeID = entry.TaskTypeID,
					MatterID = selected.MatterID,
					ClientID = selected.ClientID,
					EmployeeID = entry.EmployeeID,
					EmployeeRateSetID = entry.Employee?.RateSetID,
					BillingGradeID = entry.Employee?.EffectiveAsAtBillingGradeId(entry.StartTime),
					JobTitle = entry.Employee == null ? null : entry.Employee.JobTitle,
					MatterCategory = selected.MatterCategory,
					EntryTypeID = entry.WorkItemTypeID,
					Time = entry.StartTime,
					GetBillingRate = false
				}).FirstOrDefault();

				var rateInfo = _presenter.FindRateDefinitions(new BillingRateExpressionCriteria()
				{
					TaskTypeID = entry.TaskTypeID,
					MatterID = selected.MatterID,
					ClientID = selected.ClientID,
					EmployeeID = entry.EmployeeID,
					EmployeeRateSetID = entry.Employee?.RateSetID,
					BillingGradeID = entry.Employee?.EffectiveAsAtBillingGradeId(entry.StartTime),
					JobTitle = entry.Employee == null ? null : entry.Employee.JobTitle,
					MatterCategory = selected.MatterCategory,
					EntryTypeID = entry.WorkItemTypeID,
					Time = entry.StartTime,
					GetBillingRate = true
				}).FirstOrDefault();

				entry.Rate = adjustedRateInfo?.Amount;

				entry.AdjustedRate = rateInfo?.Amount;

				// Same itemised rule as OnTaskTypeSelected: non-TimedFee always itemised, TimedFee
				// only when the found rate says so.
				if (rateInfo != null)
				{
					entry.BillAsItemised = entry.WorkItemTypeID != (short)WorkItemType.TimedFee || //When prompt receives a count, related entry will be forcibly be Unitised(Hard Code) 
					                       rateInfo.BillAsItemised;
				}
				else
				{
					entry.BillAsItemised = entry.WorkItemTypeID != (short)WorkItemType.TimedFee;
				}

				//We should only load matter stages once matter has been selected
				LoadMatterStages();
			}
		}

		private void LoadMatterStages()
		{
			// The returned stages replace the designer's binding source as the lookup's data
			// source, keyed by the entry's matter and current stage.
			var dataSource = _presenter.FindBillingStages(entry.MatterID, entry.BillingStageID);
			stageTreeLookUpEdit.Properties.DataSource = dataSource;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The catalog action fills the target with the opened view and its WorkItem, which are
		/// kept here.
		/// </summary>
		private void openManageScreenLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			var target = new ManageWorkItemEntriesTarget();

			this.ActionCatalogService.Execute("O:Accounting.ManageWorkItemEntries", this.WorkItem, this, target);

			this._entryListView = target.View;
			this._entryListViewWorkItem = target.WorkItem;
		}

		/// <summary>
		/// Clears earlier errors, flags an empty or whitespace narration and a missing rate, and
		/// returns true when any error was set.
		/// </summary>
		private bool ShowEntryValidation(FormattedWorkItemEntry entry)
		{
			dxErrorProvider.ClearErrors();

			if (string.IsNullOrWhiteSpace(narrationMemoEdit.Text))
			{
				dxErrorProvider.SetIconAlignment(narrationMemoEdit, ErrorIconAlignment.TopLeft);
				dxErrorProvider.SetError(narrationMemoEdit, "Please specify a narration");
			}

			if (!entry.Rate.HasValue)
			{
				dxErrorProvider.SetIconAlignment(rateDefinitionComboBox, ErrorIconAlignment.TopLeft);
				dxErrorProvider.SetError(rateDefinitionComboBox, "Please specify a rate");
			}
			return dxErrorProvider.HasErrors;
		}

		/// <summary>
		/// Rebuilds the rate list from the presenter, skipping the unit-counted type. Free text is
		/// allowed for non-TimedFee entries or when custom rates are permitted. A single rate is
		/// preselected, and Rate becomes the first amount or null; with rates 250 and 300 nothing
		/// is selected but Rate becomes 250.
		/// </summary>
		private void ShowValidRates()
		{
			rateDefinitionComboBox.Properties.Items.Clear();
			if (entry != null)
			{

				if (entry.WorkItemTypeID == UnitCountedWorkItemTypeID)
					return;

				var rates = _presenter.FindRateDefinitions(entry, false);
				rateDefinitionComboBox.Properties.Items.AddRange(rates.ToArray());

				rateDefinitionComboBox.Properties.TextEditStyle = entry.WorkItemTypeID != (short)WorkItemType.TimedFee || _presenter.CanSetCustomBillingRate
					                                                  ? TextEditStyles.Standard
					                                                  : TextEditStyles.DisableTextEditor;

				if (rates.Count == 1)
					rateDefinitionComboBox.SelectedIndex = 0;


				entry.Rate = rates.FirstOrDefault()?.Amount;

			}
		}

		private void StartTimer(FormattedWorkItemEntry entry)
		{
		}

		private void StopTimer(FormattedWorkItemEntry entry)
		{
		}

		#region IWorkItemEntryListView Members

		/// <summary>
		/// Both properties are injected by the container when the view is built.
		/// </summary>
		[ServiceDependency]
		public Microsoft.Practices.CompositeUI.WorkItem WorkItem { get; set; }

		[ServiceDependency]
		public IActionCatalogService ActionCatalogService { get; set; }

		/// <summary>
		/// List loading and context switching have no meaning for a single-entry prompt, so these
		/// members throw.
		/// </summary>
		public bool LoadData(WorkItemEntryLoadArgs args)
		{
			throw new NotSupportedException();
		}

		public void UpdateView(WorkItemEntryLoadArgs loadArgs, IList<FormattedWorkItemEntry> workItems)
		{
			throw new NotSupportedException();
		}

		public void SetContextMode(DateTime date)
		{
			throw new NotSupportedException();
		}

		public void SetContextMode(FormattedMatter matter)
		{
			throw new NotSupportedException();
		}

		public event EventHandler<SelectEventArgs> ItemSelect;
		public event EventHandler<SelectEventArgs> ItemSelectionCommit;
		public event EventHandler<SelectEventArgs> ItemOpen;
		public event EventHandler<EventArgs> ItemCreate;
		public event EventHandler<EventArgs> ItemDelete;
		public event EventHandler<EventArgs> ItemPrint;
		public event EventHandler<EventArgs> CancelButtonClick;
		public event EventHandler<ContextMenuEventArgs> ShowContextMenu;

		/// <summary>
		/// Reported as date-specific regardless of state.
		/// </summary>
		public WorkItemEntryListDisplayMode ContextMode
		{
			get { return WorkItemEntryListDisplayMode.DateSpecific; }
		}

		public ListViewModes ListViewMode
		{
			get { throw new NotSupportedException(); }
			set { throw new NotSupportedException(); }
		}

		public void UpdateLookupData(IList<FormattedTaskType> taskTypes, IList<FormattedWorkItemTag> workItemTags)
		{
			UpdateTaskTypeLookup(taskTypes);
		}

		/// <summary>
		/// This overload has no task type parameter, so it re-pushes the list already held in the
		/// field.
		/// </summary>
		public void UpdateLookupData(IList<BillingStatusTypeInfo> billingStatusTypes, IList<WorkItemStatusTypeInfo> workItemStatusTypes, IList<WorkItemTypeInfo> workItemTypes, IList<EmployeeInfo> employees, IList<TaxCodeDefinition> taxCodes, IList<FormattedWorkItemTag> workItemTags)
		{
			UpdateTaskTypeLookup(taskTypes);
			employeeBindingSource.DataSource = this.employees = employees;
			// Only write-off, non-billable and task-completed statuses are offered; the filter is
			// not materialised, so it is evaluated against the source list whenever the binding
			// enumerates it.
			billingStatusBindingSource.DataSource = billingStatusTypes.Where(bs => bs.Value == (short)BillingStatusType.WriteOff ||
																			   bs.Value == (short)BillingStatusType.NonBillable ||
																			   bs.Value == (short)BillingStatusType.TaskCompleted);
			workItemTypeBindingSource.DataSource = workItemTypes.Where(it => it.Value != UnitCountedWorkItemTypeID).ToList();
		}

		private void UpdateTaskTypeLookup(IList<FormattedTaskType> taskTypes)
		{
			// Field and binding source share one list; before OnLoad the auto corrector is null
			// and picks up the field when created.
			taskTypeBindingSource.DataSource = this.taskTypes = taskTypes;
			if (taskTypeAutoCorrector != null)
			{
				taskTypeAutoCorrector.TaskTypes = taskTypes;
			}
		}

		public void QueryClosing(CancelEventArgs e) { }
		public void BeginDataUpdate() { }
		public void EndDataUpdate() { }

		#endregion

		#region IWorkItemEntryListView Members

		/// <summary>
		/// Delegates to the presenter, which decides the new entry's defaults.
		/// </summary>
		public FormattedWorkItemEntry CreateEntry()
		{
			return _presenter.AddNewEntry(new WorkItemEntryLoadArgs());
		}

		public FormattedWorkItemEntry CreateEntry(FormattedMatter matter)
		{
			throw new NotSupportedException();
		}

		FormattedWorkItemEntry IWorkItemEntryListView.ToggleTimer()
		{
			throw new NotSupportedException();
		}

		public FormattedWorkItemEntry EntryWithActiveTimer { get { throw new NotSupportedException(); } }

		#endregion

		private void matterSearchLookUpEdit_QueryPopUp(object sender, CancelEventArgs e)
		{

		}

		private void newButton_CheckedChanged(object sender, EventArgs e)
		{
		}


		private void matterSearchLookUpEdit_Closed(object sender, ClosedEventArgs e)
		{
		}

		const string _unsaveEntryWarningMessage = "Are you sure you want to close without saving?";

		/// <summary>
		/// Runs for the Close button and the window's own close alike, since CloseView calls Close;
		/// answering No cancels the close.
		/// </summary>
		private void WorkItemEntryPromptView_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (!_timeEntrySaved && !ClosePrompt())
			{
				e.Cancel = true;
				return;
			}
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			CloseView();
		}

		private bool ClosePrompt()
		{
			// The default button is No, so pressing Enter keeps the form open.
			if (MessageBox.Show(this, _unsaveEntryWarningMessage, "Work Item Entry", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
			{
				return false;
			}

			return true;
		}

		private void saveButton_Click(object sender, EventArgs e)
		{
			SaveAndFinaliseEntry();
		}

		/// <summary>
		/// Pending and finalised saves differ only in the status written before SaveEntry.
		/// </summary>
		private void saveAsPendingBarButton_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (entry == null)
			{
				return;
			}

			entry.WorkItemStatus = PendingCertificationStatusID;

			SaveEntry();
		}

		private void saveAndFinaliseBarButton_ItemClick(object sender, ItemClickEventArgs e)
		{
			SaveAndFinaliseEntry();
		}

		private void SaveAndFinaliseEntry()
		{
			if (entry == null)
			{
				return;
			}

			entry.WorkItemStatus = FinalisedStatusID;

			SaveEntry();
		}

		/// <summary>
		/// Validation failure shows the error icons and keeps the form open; success saves,
		/// notifies OnCommit, then closes.
		/// </summary>
		private void SaveEntry()
		{
			if (entry == null)
			{
				return;
			}

			if (!_presenter.ValidateWorkItemEntry(entry))
			{
				ShowEntryValidation(entry);
				return;
			}

			StopTimer(entry);

			_presenter.SaveEntry(entry);

			OnCommit?.Invoke(this, EventArgs.Empty);

			// Must be set before CloseView so FormClosing does not ask to discard a saved entry.
			_timeEntrySaved = true;
			CloseView();
		}

		private void CloseView()
		{
			this.Close();
		}

		private void editBarButton_ItemClick(object sender, ItemClickEventArgs e)
		{
		}

		private void deleteBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			DeleteEntry();
		}

		private void DeleteEntry()
		{

		}

		/// <summary>
		/// Allow enter and spacebar to count as a click.
		/// </summary>
		private void saveButton_KeyUp(object sender, KeyEventArgs e)
		{
			// Fires only while Control is held, so Ctrl+Space or Ctrl+Enter performs a click.
			if (e.Control)
			{
				if (e.KeyCode == Keys.Space || e.KeyCode == Keys.Return || e.KeyCode == Keys.Enter)
					saveButton.PerformClick();
			}
		}

		/// <summary>
		/// A picked RateInfo becomes its Amount; typed text is parsed with currency style in the
		/// current culture, so "$250.00" becomes 250.00 where $ is the currency symbol; anything
		/// else falls to default parsing.
		/// </summary>
		private void rateDefinitionComboBox_ParseEditValue(object sender, ConvertEditValueEventArgs e)
		{
			if (e.Value is RateInfo)
			{
				e.Value = ((RateInfo)e.Value).Amount;
				e.Handled = true;
			}
			else if (e.Value is string && decimal.TryParse((string)e.Value, NumberStyles.Currency, null, out decimal value))
			{
				e.Value = value;
				e.Handled = true;
			}
		}

		private void WorkItemEntryFlyoutForm_MouseEnter(object sender, EventArgs e)
		{
			// Restores full opacity when the pointer enters the form.
			this.Opacity = 1;
		}

		private void WorkItemEntryFlyoutForm_MouseLeave(object sender, EventArgs e)
		{
		}

		private void narrationMemoEdit_TextChanged(object sender, EventArgs e)
		{
			// Clears the narration error as soon as the user types.
			dxErrorProvider.SetError(narrationMemoEdit, null);
		}

		private void resumePauseButton_Click(object sender, EventArgs e)
		{
		}

		private void rateDefinitionComboBox_CloseUp(object sender, CloseUpEventArgs e)
		{
		}

		private void rateDefinitionComboBox_SelectedValueChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Picking a list item writes its amount straight to the entry; typed values reach it
		/// through the binding.
		/// </summary>
		private void rateDefinitionComboBox_EditValueChanged(object sender, EventArgs e)
		{
			object value = rateDefinitionComboBox.EditValue;

			if (value is RateInfo)
			{
				entry.Rate = ((RateInfo)value).Amount;
			}
		}

		/// <summary>
		/// While the combo has focus, entry changes such as ShowValidRates resetting Rate on popup
		/// do not overwrite what the user is typing.
		/// </summary>
		private void rateDefinitionComboBox_Enter(object sender, EventArgs e)
		{
			rateDefinitionComboBox.DataBindings["EditValue"].ControlUpdateMode
				= ControlUpdateMode.Never;
		}

		private void rateDefinitionComboBox_Leave(object sender, EventArgs e)
		{
			// On leaving, the typed value is written into the entry first, then the control
			// resumes following the entry's changes.
			var binding = rateDefinitionComboBox.DataBindings["EditValue"];
			binding.WriteValue();
			binding.ControlUpdateMode = ControlUpdateMode.OnPropertyChanged;
		}

		private void stageTreeLookUpEdit_EditValueChanged(object sender, EventArgs e)
		{
			var bindingEditValue = ((TreeListLookUpEdit)sender).EditValue;
			var selectedStage = (SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UIMatterBillingStage)bindingEditValue;
			// Stores the chosen stage's id on the entry.
			entry.BillingStageID = selectedStage.MatterBillingStageID;
		}

		private void rateDefinitionComboBox_QueryPopUp(object sender, CancelEventArgs e)
		{
			// The list is rebuilt on each popup so it reflects the current task type, matter and
			// employee, which also resets Rate to the first rate found.
			ShowValidRates();
		}
	}
}
