/*
 * Handles the saving, printing and ribbon side of the work item entry list view. Grid edit events
 * fill in rates for the focused entry, and save and refresh calls go to the presenter. File notes
 * are built into a FileNoteReport for preview, direct print or distribution. Ribbon groups are
 * added to the shell's UI extension sites when the page is activated and removed when it is
 * deactivated. The presenter does all lookups and persistence, while this part keeps the hasLoaded
 * and _inQuickCommit flags and reads loadArgs, _listViewMode and SelectedEntry. Keyboard shortcuts
 * handled at the parent route into the same save, print, status and refresh methods the ribbon
 * buttons use.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.Services;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Services;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Infrastructure.Module.Constants;
using DistributionItemArgKey = LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey;
using UIExtensionSiteNames = LANBEREX.SmartClient.Accounting.Interface.Constants.UIExtensionSiteNames;
using LANBEREX.WebService.ServiceContracts;
using SelbeRa.Accounting.Resources;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;


namespace LANBEREX.SmartClient.Accounting.Views
{
    public partial class WorkItemEntryListView : BaseView, IWorkItemEntryListView, IItemListView, IRibbonTabPageView, IAvailableTimeEntryView
    {
        /// <summary>
        /// When the employee on the focused row changes, looks up that employee's department and
        /// two rates and writes them into the entry: a rate with GetBillingRate false and a billing
        /// rate with GetBillingRate true. If no row is focused, a new row is added and committed
        /// first so there is an entry to fill in.
        /// </summary>
        private void employeeLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            var currentEntry = entryListDataGridView.GetRow(entryListDataGridView.FocusedRowHandle) as FormattedWorkItemEntry;
            if (currentEntry == null)
            {
                entryListDataGridView.AddNewRow();
                entryListDataGridView.UpdateCurrentRow();
                currentEntry = entryListDataGridView.GetRow(entryListDataGridView.FocusedRowHandle) as FormattedWorkItemEntry;
            }

            // Only a grid look-up editor can supply the employee; any other sender returns here,
            // leaving the entry unchanged, including a row just added above.
            var control = sender as GridLookUpEdit;
            if (control == null) return;
            var selectedEmployee = control.EditValue as FormattedEmployee;
			// The client comes from the entry's matter, so an entry with no matter searches rates
			// with a null client.
			long? clientID = currentEntry.Matter != null ? currentEntry.Matter.ClientID : null;
            if (selectedEmployee != null)
            {
                // The department comes from the presenter's employee list when the employee is
                // found there, otherwise from the look-up's own employee object.
                var empDetails = _presenter.FindEmployees().Where(a => a.EmployeeID == selectedEmployee.EmployeeID).FirstOrDefault();
                currentEntry.EmployeeDepartment = empDetails != null ? empDetails.DepartmentName : selectedEmployee.DepartmentName;

                // Both rate queries use the same criteria apart from GetBillingRate. The billing
                // grade is the one in effect at the entry's start time, and only the first match
                // of each query is used.
                RateInfo rateInfo = _presenter.FindRateDefinitions(new BillingRateExpressionCriteria
                                            {
                                                TaskTypeID = currentEntry.TaskTypeID
                                                ,
                                                MatterID = currentEntry.MatterID,
                                                ClientID = clientID,
                                                EmployeeID = selectedEmployee.EmployeeID,
                                                EmployeeRateSetID = selectedEmployee.RateSetID,
												BillingGradeID = selectedEmployee.EffectiveAsAtBillingGradeId(currentEntry.StartTime),
                                                JobTitle = selectedEmployee.JobTitle,
                                                MatterCategory = currentEntry.Matter == null ? null : currentEntry.Matter.MatterCategory,
                                                EntryTypeID = currentEntry.WorkItemTypeID,
                                                Time = currentEntry.StartTime,
                                                GetBillingRate = false
                                            }).FirstOrDefault();

                RateInfo billingRateInfo = _presenter.FindRateDefinitions(new BillingRateExpressionCriteria
                                            {
                                                TaskTypeID = currentEntry.TaskTypeID
                                                ,
                                                MatterID = currentEntry.MatterID,
                                                ClientID = clientID,
                                                EmployeeID = selectedEmployee.EmployeeID,
                                                EmployeeRateSetID = selectedEmployee.RateSetID,
												BillingGradeID = selectedEmployee.EffectiveAsAtBillingGradeId(currentEntry.StartTime),
												JobTitle = selectedEmployee.JobTitle,
                                                MatterCategory = currentEntry.Matter == null ? null : currentEntry.Matter.MatterCategory,
                                                EntryTypeID = currentEntry.WorkItemTypeID,
                                                Time = currentEntry.StartTime,
                                                GetBillingRate = true
                                            }).FirstOrDefault();
            
                // A missing rate definition leaves the rate null rather than zero.
                currentEntry.Rate = rateInfo == null ? null : rateInfo.Amount;
                currentEntry.AdjustedRate = billingRateInfo == null ? null : billingRateInfo.Amount;
                if (billingRateInfo != null)
                {
                    // Only timed fees take BillAsItemised from the billing rate, and every other
                    // entry type is billed itemised. For example, a TimedFee whose billing rate
                    // has BillAsItemised false stays false, while any other type is true either
                    // way.
                    currentEntry.BillAsItemised = (currentEntry.WorkItemTypeID != (short)WorkItemType.TimedFee) ? true : billingRateInfo.BillAsItemised;
                }
                else
                    currentEntry.BillAsItemised = (currentEntry.WorkItemTypeID != (short)WorkItemType.TimedFee) ? true : false;

				// Stores the same grade, effective at the entry's start time, that was used for
				// both rate lookups.
				currentEntry.BillingGradeID = selectedEmployee.EffectiveAsAtBillingGradeId(currentEntry.StartTime);

				// File notes keep no rates: both are cleared after the lookups, overriding
				// whatever was found.
				if (currentEntry.WorkItemTypeID == (short)WorkItemType.FileNote)
				{
					currentEntry.Rate = null;
					currentEntry.AdjustedRate = null;
				}
			}
		}

        private void workItemEntryBindingSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Marks the page dirty when an existing item in the bound list changes.
            if (e.ListChangedType != ListChangedType.ItemAdded && e.ListChangedType == ListChangedType.ItemChanged)
                SetPageDirty(true);
        }

        private void workItemEntryBindingSource_CurrentItemChanged(object sender, EventArgs e)
        {
            // The current item is null when the list is empty or the item is not a
            // FormattedWorkItemEntry, and that null is passed on as the selection.
            var item = workItemEntryBindingSource.Current as FormattedWorkItemEntry;
            OnSelectedEntryChanged(new SelectedEntryChangedEventArgs(item, null));
        }

        private void billingStatusLookUpEdit_CloseUp(object sender, CloseUpEventArgs e)
        {
            if (e.Value != null)
            {
                // A status picked in the drop-down is accepted only when it is Invalid, Pending or
                // Finalized; any other value is rejected and the editor keeps its previous value.
                // A null value leaves AcceptValue as it was.
                e.AcceptValue = ((short)e.Value == (short)WorkItemStatusType.Invalid) || ((short)e.Value == (short)WorkItemStatusType.Pending) || ((short)e.Value == (short)WorkItemStatusType.Finalized);
            }
        }

        BarCheckItem IRibbonTabPageView.TabBarItem
        {
            // The check item that represents this page on the ribbon tab bar.
            get { return this.tabBarCheckItem; }
        }

        void IRibbonTabPageView.OnPageActivate()
        {
            // Data is loaded once, on the first activation. Later activations only put the ribbon
            // items back, so switching pages does not reload the list.
            if (!hasLoaded)
            {
                _presenter.RefreshData();
                hasLoaded = true;
            }
            ShowRibbonPage();
        }

        /// <summary>
        /// Removes the ribbon page from the contextual main menu and the tab and show-only groups
        /// from the contextual tab page site. Each item is checked with Contains first, so a second
        /// deactivation finds nothing to remove.
        /// </summary>
        void IRibbonTabPageView.OnPageDeactivate()
        {
            var menu = this._presenter.WorkItem.UIExtensionSites[UIExtensionSiteNames.ContextualMainMenu];
            if (menu.Contains(this.workItemRibbonPage))
            {
                menu.Remove(this.workItemRibbonPage);
            }

            if (this._presenter.WorkItem.UIExtensionSites.Contains(UIExtensionSiteNames.ContextualRibbonTabPage))
            {
                var tabpage = _presenter.WorkItem.UIExtensionSites[UIExtensionSiteNames.ContextualRibbonTabPage];
                if (tabpage != null)
                {
                    if (tabpage.Contains(this.tabRibbonPageGroup))
                    {
                        tabpage.Remove(this.tabRibbonPageGroup);
                    }
                    if (tabpage.Contains(this.showOnlyRibbonPageGroup))
                    {
                        tabpage.Remove(this.showOnlyRibbonPageGroup);
                    }
                }
            }
        }

        void IRibbonTabPageView.OnPageLoad()
        {

        }

        private void printEntriesBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            PrintWorkItemEntryList();
        }

        private void PrintWorkItemEntryList()
        {
            // Prints the list using the same load arguments that selected the rows currently
            // shown.
            _presenter.PrintEntries(loadArgs);
        }

        private void autoSaveTimer_Tick(object sender, EventArgs e)
        {
            // Each tick asks the presenter to persist its local store, independently of any
            // explicit save.
            _presenter.PersistLocalStore();
        }

        /// <summary>
        /// Saves through the presenter without refreshing the grid. The _inQuickCommit flag stops a
        /// second save from starting while one is in progress, and the finally block clears it even
        /// when saving throws.
        /// </summary>
        private void QuickCommit(bool showErrorDialog = false)
        {
            if (_inQuickCommit)
                return;

            // There is nothing to save before the entry list has been loaded.
            if (workItems == null)
                return;

            try
            {
                _inQuickCommit = true;
                IList<FormattedWorkItemEntry> invalidEntries = new List<FormattedWorkItemEntry>();
				// The page is marked clean only when the save succeeds and the presenter reports
				// nothing left unsaved.
				if (_presenter.SaveEntries(invalidEntries, showErrorDialog))
                    if (!_presenter.HasChanges())
					    SetPageDirty(false);
            }
            catch (Exception ex)
            {
                // A failure is shown as a warning in the status bar instead of propagating.
                _presenter.ShowStatusMessage(ex.Message, StatusMessageType.Warning);
            }
            finally
            {
                _inQuickCommit = false;
            }
        }

        /// <summary>
        /// Commits the grid's pending edit before saving. CloseEditor pushes the editor value into
        /// the row, and UpdateCurrentRow posts it; if that fails, nothing is saved. After saving,
        /// the data is always reloaded.
        /// </summary>
        public void SaveAllEntries()
        {
            entryListDataGridView.CloseEditor();
            if (!entryListDataGridView.UpdateCurrentRow())
                return;

            _presenter.SaveEntries();
            // Entries still unsaved after the save are loaded as invalid entries before the
            // refresh.
            if (_presenter.HasChanges())
                _presenter.LoadInvalidEntries();

            _presenter.RefreshData();
        }

        [EventSubscription(LANBEREX.SmartClient.BusinessCore.Interface.Constants.EventTopicNames.MatterEditMatterCommitted)]
        public void OnMatterEditMatterCommitted(object sender, LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<FormattedMatter> e)
        {
            // When a matter edit is committed, the view settings are saved first, then all entries
            // are saved and the list is reloaded.
            OnSaveSettings();
            SaveAllEntries();
        }

        private void PrintFileNote()
        {
            // Shows a print preview of the selected entry as a file note. An entry that fails
            // validation stops the print, and focus returns to its row in edit format. Entries
            // without a matter, or that cannot become a distributable item, are skipped without a
            // message.
            if (!_presenter.ValidateWorkItemEntry(SelectedEntry, true))
            {
                entryListDataGridView.Focus();
                FormatRowForEditing(entryListDataGridView.FocusedRowHandle);
                return;
            }

            if (SelectedEntry != null)
            {
                if (SelectedEntry.MatterID != null)
                {

                    var distributableItem = CreateDistributableItem();
                    if (distributableItem != null)
                    {
                        // The preview title is the DistributableTitle built in
                        // CreateDistributableItem.
                        _presenter.WorkItem.Services.Get<IPrintingService>().ShowPrintPreview((string)distributableItem.DistributionArgs[DistributionItemArgKey.DistributableTitle], distributableItem);
                    }
                }
            }
        }

        private void QuickPrintFileNote()
        {
            // Prints the selected file note directly, without preview. It builds the report
            // itself, so unlike PrintFileNote it needs only a matter ID, not a title or a saved
            // EntryID.
            if (!_presenter.ValidateWorkItemEntry(SelectedEntry, true))
            {
                entryListDataGridView.Focus();
                FormatRowForEditing(entryListDataGridView.FocusedRowHandle);
                return;
            }

            if (SelectedEntry != null)
            {
                if (SelectedEntry.MatterID != null)
                {
                    var state = new ReportContext();

                    // The division ID goes into the report context only when the matter object is
                    // loaded on the entry.
                    if (SelectedEntry.Matter != null)
                        state.State["DivisionID"] = SelectedEntry.Matter.DivisionID;

                    var report = _presenter.ReportRegistryService.CreateReport<LANBEREX.SmartClient.Accounting.Reports.FileNoteReport>(@"report://LANBEREX.SmartClient.Accounting/FileNoteReport", state);
                    // The report gets a new wrapper around the result of Clone on the inner entry.
                    // Its matter and employee are looked up again by ID rather than taken from the
                    // grid row.
                    FormattedWorkItemEntry entry = new FormattedWorkItemEntry(SelectedEntry.Inner.Clone(), _presenter.WorkItem);
                    entry.Matter = SelectedEntry.MatterID != null ? _presenter.GetMatterByID(SelectedEntry.MatterID.GetValueOrDefault()) : null;
                    entry.Employee = _presenter.GetEmployeeByID(SelectedEntry.EmployeeID);
                    report.WorkItemEntry = entry;

                    report.Print("");
                }
            }
        }

        private void DistributeItemClick(IDistributor distributor)
        {
            // Sends the selected file note through the given distributor using the config from
            // CreateConfig(null). A validation failure returns focus to the row, and an entry that
            // cannot become a distributable item is not sent.
            if (!_presenter.ValidateWorkItemEntry(SelectedEntry, true))
            {
                entryListDataGridView.Focus();
                FormatRowForEditing(entryListDataGridView.FocusedRowHandle);
                return;
            }
            var distributableItem = CreateDistributableItem();
            if (distributableItem != null)
            {
                distributor.DistributeItem(distributableItem, distributor.CreateConfig(null));
            }
        }

        private GenericDistributableItem CreateDistributableItem()
        {
            // Builds the FileNoteReport for the selected entry the same way QuickPrintFileNote
            // does, then wraps it with the distribution arguments below.
            var state = new ReportContext();

            if (SelectedEntry.Matter != null)
                state.State["DivisionID"] = SelectedEntry.Matter.DivisionID;

            var report = _presenter.ReportRegistryService.CreateReport<LANBEREX.SmartClient.Accounting.Reports.FileNoteReport>(@"report://LANBEREX.SmartClient.Accounting/FileNoteReport", state);
            FormattedWorkItemEntry entry = new FormattedWorkItemEntry(SelectedEntry.Inner.Clone(), _presenter.WorkItem);
            entry.Matter = SelectedEntry.MatterID != null ? _presenter.GetMatterByID(SelectedEntry.MatterID.GetValueOrDefault()) : null;
            entry.Employee = _presenter.GetEmployeeByID(SelectedEntry.EmployeeID);
            report.WorkItemEntry = entry;

            // A null result means the entry cannot be distributed: it needs a title, a matter that
            // the presenter resolves from its ID, and a non-zero EntryID, which is passed on below
            // as the EvlaLinID.
            if (SelectedEntry == null || SelectedEntry.Title == null || entry.Matter == null || SelectedEntry.EntryID == 0)
            {
                return null;
            }
            else
            {
                // The title is the file note resource text plus the start of the entry title,
                // capped at 100 characters. For example, a 250-character title with no surrounding
                // spaces contributes its first 100 characters.
                var distributableItem = new GenericDistributableItem
                {
                    Distributable = report,
                    DistributionArgs = {
                                           [DistributionItemArgKey.DistributableTitle] = string.Format("{0} - {1}", UIResources.FileNote, SelectedEntry.Title.Substring(0, Math.Min(SelectedEntry.Title.Trim().Length, 100)))
                                           ,[DistributionItemArgKey.MatterID] = entry.Matter.MatterID
                                           ,[DistributionItemArgKey.ClientID] = entry.Matter.ClientID
                                           ,[DistributionItemArgKey.DistributableItemType] = "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.FileNote"
                                           ,[DistributionItemArgKey.ShowNotification] = true
                                           ,[DistributionItemArgKey.EvlaLinID] = SelectedEntry.EntryID
                                           ,[DistributionItemArgKey.DistributableItemTypeName] = UIResources.FileNote

                                       }
                };

                return distributableItem;
            }
        }

        private void SetPageDirty(bool dirty)
        {
        }

        private void UpdateFilterDescription()
        {
            // Builds the label text that describes the current load filter.
            var descriptions = new List<string>();
            // The label is visible for the invalid-only filter, or whenever the view is not in
            // matter-specific mode.
            currentFilterLabel.Visible = loadArgs.InvalidOnly || !isMatterSpecificMode;
            // The invalid-only filter replaces every other description.
            if (loadArgs.InvalidOnly)
            {
                currentFilterLabel.Text = @"Invalid Entries Only";
                return;
            }

            if (loadArgs.EmployeeID != null)
            {
                var employee = _presenter.GetEmployeeByID(loadArgs.EmployeeID.Value);
                // An employee the presenter cannot find is shown by ID, for example "Employee 42".
                descriptions.Add(employee == null ? "Employee " + loadArgs.EmployeeID : employee.FullName);
            }

            // Two different dates show as a short-date range. One date, or two equal dates, show
            // as a single long date; in the equal case MinDate is used.
            if (loadArgs.MinDate != null && loadArgs.MaxDate != null && (loadArgs.MinDate != loadArgs.MaxDate))
                descriptions.Add(string.Format("{0} to {1}", loadArgs.MinDate.Value.ToShortDateString(), loadArgs.MaxDate.Value.ToShortDateString()));
            else if (loadArgs.MinDate != null || loadArgs.MaxDate != null)
                descriptions.Add((loadArgs.MinDate ?? loadArgs.MaxDate).Value.ToLongDateString());

            if (loadArgs.WorkItemStatus != null)
            {
                // Only Pending adds text; any other status adds nothing.
                switch (loadArgs.WorkItemStatus)
                {
                    case WorkItemStatusType.Pending:
                        descriptions.Add("Pending Entries");
                        break;
                }
            }

            // Parts are joined with commas, for example an employee name, a date range and
            // "Pending Entries". An empty list gives an empty label.
            currentFilterLabel.Text = String.Join(", ", descriptions.ToArray());
        }

        private void taskTypeComboBox_Spin(object sender, SpinEventArgs e)
        {
            // The spin event is marked handled, so spinning does not change the task type.
            e.Handled = true;
        }

        private void unitsTextEdit_Enter(object sender, EventArgs e)
        {
        }

        private void unitsTextEdit_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Does nothing in Generate mode. When the shell offers a WorkItemEntryPageGroups site,
        /// each group of the ribbon page is added there. Otherwise the whole page is added to the
        /// contextual main menu, once only.
        /// </summary>
        private void ShowRibbonPage()
        {
            if (_listViewMode == ListViewModes.Generate) return;
            var menu = this._presenter.WorkItem.UIExtensionSites[UIExtensionSiteNames.ContextualMainMenu];
            if (this._presenter.WorkItem.UIExtensionSites.Contains(UIExtensionSiteNames.WorkItemEntryPageGroups))
            {
                foreach (object grp in workItemRibbonPage.Groups)
                {
                    _presenter.WorkItem.UIExtensionSites[UIExtensionSiteNames.WorkItemEntryPageGroups].Add(grp);
                }
            }
            else if (!menu.Contains(workItemRibbonPage))
            {
                menu.Add(workItemRibbonPage);
            }
            // The tab and show-only groups go to the contextual tab page site when it exists;
            // Contains checks keep them from being added twice.
            if (this._presenter.WorkItem.UIExtensionSites.Contains(UIExtensionSiteNames.ContextualRibbonTabPage))
            {
                var pageSite = this._presenter.WorkItem.UIExtensionSites[UIExtensionSiteNames.ContextualRibbonTabPage];
                if (!pageSite.Contains(this.tabRibbonPageGroup))
                {
                    pageSite.Add(tabRibbonPageGroup);
                }
                if (!pageSite.Contains(this.showOnlyRibbonPageGroup))
                {
                    pageSite.Add(showOnlyRibbonPageGroup);
                }
            }
        }


        /// <summary>
        /// Handles the view's keyboard shortcuts. Every key is marked handled up front and released
        /// in the last branch only when no shortcut matches. Ctrl+T toggles the timer, Ctrl+P
        /// previews the file note, Ctrl+S saves, Ctrl+M opens the entry's matter, and F5 reloads.
        /// </summary>
        protected override void OnParentKeyDown(KeyEventArgs e)
        {
            e.Handled = true;
            if (e.Control && e.KeyCode == Keys.T)
            {
                // toggle time
                ToggleTimer();
            }
            else if (e.Control && e.KeyCode == Keys.P)
            {
                // print current file note
                PrintFileNote();
            }
            else if (e.Control && e.Shift && e.KeyCode == Keys.D)
            {
                // Ctrl+Shift+D sets the selected entries pending. The next branch also requires
                // Shift to be up, so plain Ctrl+D finalises them instead.
                PendingSelectedEntries();
            }
            else if (e.Control && e.KeyCode == Keys.D && e.Shift == false)
            {
                FinaliseSelectedEntries();
            }
            else if (e.Control && e.KeyCode == Keys.S)
            {
                // save any changes
                SaveAllEntries();
            }
            else if (e.Control && e.KeyCode == Keys.M)
            {
                if (SelectedEntry != null)
                {
                    if (SelectedEntry.MatterID != null)
                    {
                        // Ctrl+M opens a matter only when an entry is selected and has a matter
                        // ID.
                        _presenter.OpenMatter((long)SelectedEntry.MatterID);
                    }
                }
            }
            else if (e.KeyCode == Keys.F5)
            {
                // F5 clears the selection and makes the grid read-only before reloading from the
                // presenter.
                entryListDataGridView.ClearSelection();
                entryListDataGridView.OptionsBehavior.Editable = false;
                _presenter.RefreshData();
            }
            else
            {
                e.Handled = false;
            }

        }

        private void printFileNoteBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The ribbon button prints directly, while Ctrl+P goes through the preview.
            QuickPrintFileNote();
        }

        private void timerItemButtonEdit_KeyDown(object sender, KeyEventArgs e)
        {
            // Space in the timer editor toggles the timer. The key is not marked handled, so the
            // editor still receives it.
            if (e.KeyCode == Keys.Space)
            {
                // toggle time
                ToggleTimer();
            }
        }

        private void entryDateEdit_Popup(object sender, EventArgs e)
        {

        }


    }
}
