/*
 * Handles the work item entry list's toolbar, grid and editor events: it finalises or reverts
 * selected entries, saves, creates and prints entries, and opens the focused entry's matter. When
 * a matter is picked or the entry date changes, it re-prices the focused entry. It does this by
 * asking the presenter twice for rate definitions, once for the base rate and once for the billing
 * (adjusted) rate. The handlers then apply the results according to the entry's work item type.
 * The rest of the handlers convert edit values for the rate and duration editors, and route task
 * type choices from the popup list, the auto-corrector and double clicks into OnTaskTypeSelected.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Interface.Constants;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraScheduler.Native;
using EventArgs = System.EventArgs;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Infrastructure.Interface;
using SelbeRa.SmartClient.Accounting.Interface.Constants;
using Common.Logging;
using LANBEREX.SmartClient.BusinessCore.Constants;
using LANBEREX.Infrastructure.Interface;
using System.IO;
using Microsoft.Practices.ObjectBuilder;
using DevExpress.XtraPrinting;
using System.Collections.Concurrent;
using System.Dynamic;
using LANBEREX.SmartClient.Infrastructure.Library;
using DevExpress.XtraBars;
using DevExpress.XtraPrinting.Preview;
using System.Globalization;
using LANBEREX.Accounting.Interface.Constants;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using LANBEREX.Accounting.Interface.Services;
using Humanizer;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public partial class WorkItemEntryListView : BaseView, IWorkItemEntryListView, IItemListView, IRibbonTabPageView, IAvailableTimeEntryView
    {
        #region UI Event Handlers
        /// <summary>
        /// finalise the selected entries
        /// </summary>
        private void FinaliseSelectedEntries()
        {
            // The finalising flag makes a second call return at once while a finalise is still
            // running. It is set before any work and cleared on both the success and the exception
            // path.
            if (!finalising)
            {
                try
                {                 
                    finalising = true;
                    // A user without CanManageOthersEntries can only finalise their own entries or
                    // entries with no employee. Other rows in the selection are dropped here and
                    // are not counted as validation errors.
                    var toFinalise = entryListDataGridView.GetSelectedRows()
                                                .Select(handle=> (FormattedWorkItemEntry)entryListDataGridView.GetRow(handle))
                                                .Where(se=> _presenter.CanManageOthersEntries || se.Employee == null || se.Employee.EmployeeID == _presenter.Identity.Employee.EmployeeID).ToArray();
                    // Only entries that pass validation are collected here, so one invalid row
                    // does not stop the others from being finalised.
                    List<FormattedWorkItemEntry> selectedPendingEntriesForFinalise = new List<FormattedWorkItemEntry>();

                    int totalErrors = 0;
                    foreach (var entry in toFinalise)
                    {
                        // An entry that fails the presenter's validation (called with true as its
                        // second argument) is counted and left untouched. A valid entry has its
                        // timer stopped before it is queued, so its running time is included when
                        // it is finalised.
                        if (!_presenter.ValidateWorkItemEntry(entry, true))
                        {
                            totalErrors++;
                        }
                        else
                        {
                            StopTimer(entry);
                            selectedPendingEntriesForFinalise.Add(entry);
                        }
                    }

                    if (selectedPendingEntriesForFinalise.Count > 0)
                    {
                        // The presenter is called once with the whole batch, and only when at
                        // least one entry passed.
                        _presenter.FinaliseEntries(selectedPendingEntriesForFinalise.ToArray());
                    }

                    if (totalErrors > 0)
                    {
                        // The count is written in words and sentence-cased. Under an English
                        // culture, 3 errors gives "Three entries could not be finalised" and 1
                        // gives "One entry could not be finalised".
                        _presenter.ShowMessageDialog(totalErrors.ToWords(CultureInfo.CurrentCulture).Transform(To.SentenceCase)
                                                        + (totalErrors == 1 ? " entry " : " entries ") + "could not be finalised",
                                                         "Validation Errors", MessageBoxIcon.Warning, MessageBoxButtons.OK);
                    }

                    // The focused row's status may have changed, so the side panel is reformatted
                    // for it.
                    FormatPanelForRow(entryListDataGridView.FocusedRowHandle, true);
                    finalising = false;
                }
                catch (Exception ex)
                {
                    // The flag is reset before rethrowing so that later finalise requests are not
                    // blocked for good.
                    finalising = false;
                    throw ex;
                }
            }
        }
        /// <summary>
        /// set the selected entries to pending
        /// </summary>
        private void PendingSelectedEntries()
        {
            // Unlike finalising, every selected row is included whatever its owner, and no
            // validation runs. The status is only changed on the in-memory entries.
            var toSetToPending = entryListDataGridView.GetSelectedRows()
                                                .Select(handle=> (FormattedWorkItemEntry)entryListDataGridView.GetRow(handle)).ToArray();

            foreach (var entry in toSetToPending)
            {
                entry.WorkItemStatus = (short)WorkItemStatusType.Pending;
            }

            // RefreshData makes the grid show the new status before the focused row is reformatted
            // for editing and its panel is refreshed.
            entryListDataGridView.RefreshData();
            FormatRowForEditing(entryListDataGridView.FocusedRowHandle);

            FormatPanelForRow(entryListDataGridView.FocusedRowHandle, true);
        }

        /// <summary>
        /// save changes and entries
        /// </summary>
        /// <param name="sender">button item</param>
        /// <param name="e">event args</param>
        private void submitBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Settings are saved before the entries are saved.
            OnSaveSettings();
            SaveAllEntries();
        }

        /// <summary>
        /// create a new work item entry to capture event
        /// </summary>
        /// <param name="sender">button item</param>
        /// <param name="e">event args</param>
        void newEntryBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            CreateEntry();
        }

        private void quickPrintFileNote_Click(object sender, EventArgs e)
        {
            QuickPrintFileNote();

        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            PrintFileNote();

        }

        /// <summary>
        /// open the matter in the current time entry
        /// </summary>
        /// <param name="sender">button item</param>
        /// <param name="e">event arg</param>
        void openMatterBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Nothing happens when no entry is selected or the selected entry has no matter.
            if (SelectedEntry != null)
            {
                if (SelectedEntry.MatterID.HasValue)
                {
                    _presenter.OpenMatter(SelectedEntry.MatterID.Value);
                }
            }
        }

        /// <summary>
        /// matter list view item select committed
        /// </summary>
        /// <param name="sender">matter list view</param>
        /// <param name="e">select event args</param>
        private void matterListView_SelectionCommitted(object sender, SelectEventArgs e)
        {
            // lvm is null when the committed item is not a FormattedMatter. In that case only the
            // file note rule and the refocusing below run.
            FormattedMatter lvm = e.SelectedItem as FormattedMatter;
            FormattedWorkItemEntry workItemEntry = entryListDataGridView.GetRow(entryListDataGridView.FocusedRowHandle) as FormattedWorkItemEntry;
            
            // When no entry row is focused, a new row is added and committed at once, so the
            // chosen matter is applied to a real entry.
            if (workItemEntry == null)
            {
                entryListDataGridView.AddNewRow();
                entryListDataGridView.UpdateCurrentRow();
                workItemEntry = entryListDataGridView.GetRow(entryListDataGridView.FocusedRowHandle) as FormattedWorkItemEntry;
            }
           
            if (lvm != null)
            {
                // The criteria use the employee's billing grade as at the entry's start time. Only
                // the first matching definition is used; this lookup (GetBillingRate false)
                // supplies Rate.
                var rate = _presenter.FindRateDefinitions(new BillingRateExpressionCriteria()
                {
                    TaskTypeID = workItemEntry.TaskTypeID,
                    MatterID = lvm.MatterID,
                    ClientID = lvm.ClientID,
                    EmployeeID = workItemEntry.EmployeeID,
                    EmployeeRateSetID = workItemEntry.Employee?.RateSetID,
                    BillingGradeID = workItemEntry.Employee?.EffectiveAsAtBillingGradeId(workItemEntry.StartTime),
                    JobTitle = workItemEntry.Employee?.JobTitle,
                    MatterCategory = lvm.MatterCategory,
                    EntryTypeID = workItemEntry.WorkItemTypeID,
                    Time = workItemEntry.StartTime,
                    GetBillingRate=false
                }).FirstOrDefault();

                // This is the same criteria with GetBillingRate true, and its first match supplies
                // AdjustedRate.
                var adjustedRate = _presenter.FindRateDefinitions(new BillingRateExpressionCriteria()
                {
                    TaskTypeID = workItemEntry.TaskTypeID,
                    MatterID = lvm.MatterID,
                    ClientID = lvm.ClientID,
                    EmployeeID = workItemEntry.EmployeeID,
                    EmployeeRateSetID = workItemEntry.Employee?.RateSetID,
                    BillingGradeID = workItemEntry.Employee?.EffectiveAsAtBillingGradeId(workItemEntry.StartTime),
                    JobTitle = workItemEntry.Employee?.JobTitle,
                    MatterCategory = lvm.MatterCategory,
                    EntryTypeID = workItemEntry.WorkItemTypeID,
                    Time = workItemEntry.StartTime,
                    GetBillingRate = true
                }).FirstOrDefault();

                // A custom rate is kept when the matter changes, except on TimedFee entries, which
                // are always re-priced.
                if (!workItemEntry.IsCustomRateSet || workItemEntry.WorkItemTypeID == (int)WorkItemType.TimedFee)
                {
                    workItemEntry.Rate = rate?.Amount;
                    workItemEntry.AdjustedRate = adjustedRate?.Amount;

                    if (adjustedRate != null)
                    {
                        // Non-TimedFee entries are always billed as itemised. A TimedFee entry is
                        // itemised only when its adjusted rate definition says so, and is not
                        // itemised when no definition is found.
                        workItemEntry.BillAsItemised = workItemEntry.WorkItemTypeID != (int)WorkItemType.TimedFee
                        || adjustedRate.BillAsItemised;
                    }
                    else
                    {
                        workItemEntry.BillAsItemised = workItemEntry.WorkItemTypeID != (int)WorkItemType.TimedFee;
                    }
                }

                if (workItemEntry.WorkItemTypeID == (int)WorkItemType.TimedFee || workItemEntry.WorkItemTypeID == (int)WorkItemType.ItemisedFee)
                {
                    // Fee entries take the first child stage returned for the new matter and their
                    // current stage id. Every other type has its billing stage cleared.
                    workItemEntry.BillingStage = _presenter.FindBillingStages(lvm.MatterID, workItemEntry.BillingStageID).ChildStages.FirstOrDefault();
                }
                else
                {
                    workItemEntry.BillingStage = null;
                }
            }

            // File notes never carry a rate, whatever the lookups returned.
            if (workItemEntry.WorkItemTypeID == (int)WorkItemType.FileNote)
            {
                workItemEntry.Rate = workItemEntry.AdjustedRate = null;
            }

            // Focus goes back to the matter number cell with its editor open, and the matter
            // selector popup is closed.
            entryListDataGridView.FocusedColumn = colMatterNumber;
            entryListDataGridView.ShowEditor();
            matterSelector.Hide();
        }

        /// <summary>
        /// datetimeedit changed
        /// </summary>
        /// <param name="sender">date edit changed</param>
        /// <param name="e">event args</param>
        private void entryDateEdit_EditValueChanged(object sender, EventArgs e)
        {
            // The new date from the editor, not the entry's StartTime, drives both rate lookups
            // and the billing grade below.
            DateTime time = (sender as DateEdit).DateTime;
            FormattedWorkItemEntry workItemEntry = entryListDataGridView.GetRow(entryListDataGridView.FocusedRowHandle) as FormattedWorkItemEntry;
            
            // The matter and client come from the entry's own Matter here. Unlike the matter
            // selection handler, any custom rate is overwritten unconditionally.
            var rate = _presenter.FindRateDefinitions(new BillingRateExpressionCriteria()
            {
                TaskTypeID = workItemEntry.TaskTypeID,
                MatterID = workItemEntry.MatterID,
                ClientID = workItemEntry.Matter?.ClientID,
                EmployeeID = workItemEntry.EmployeeID,
                EmployeeRateSetID = workItemEntry.Employee?.RateSetID,
                BillingGradeID = workItemEntry.Employee?.EffectiveAsAtBillingGradeId(time),
                JobTitle = workItemEntry.Employee?.JobTitle,
                MatterCategory = workItemEntry.Matter?.MatterCategory,
                EntryTypeID = workItemEntry.WorkItemTypeID,
                Time = time,
                GetBillingRate=false
            }).FirstOrDefault();

            var adjustedRate = _presenter.FindRateDefinitions(new BillingRateExpressionCriteria()
            {
                TaskTypeID = workItemEntry.TaskTypeID,
                MatterID = workItemEntry.MatterID,
                ClientID = workItemEntry.Matter?.ClientID,
                EmployeeID = workItemEntry.EmployeeID,
                EmployeeRateSetID = workItemEntry.Employee?.RateSetID,
                BillingGradeID = workItemEntry.Employee?.EffectiveAsAtBillingGradeId(time),
                JobTitle = workItemEntry.Employee?.JobTitle,
                MatterCategory = workItemEntry.Matter?.MatterCategory,
                EntryTypeID = workItemEntry.WorkItemTypeID,
                Time = time,
                GetBillingRate = true
            }).FirstOrDefault();

            // Either rate becomes null when no definition matches.
            workItemEntry.Rate = rate?.Amount;
            workItemEntry.AdjustedRate = adjustedRate?.Amount;

            // This uses the same itemised rule as matter selection: non-TimedFee entries are
            // always itemised, and TimedFee entries follow the adjusted rate definition.
            if (adjustedRate != null)
            {
                workItemEntry.BillAsItemised = workItemEntry.WorkItemTypeID != (int)WorkItemType.TimedFee
                || adjustedRate.BillAsItemised;
            }
            else
            {
                workItemEntry.BillAsItemised = workItemEntry.WorkItemTypeID != (int)WorkItemType.TimedFee;
            }

            if (workItemEntry.WorkItemTypeID == (int)WorkItemType.FileNote)
            {
                workItemEntry.Rate = workItemEntry.AdjustedRate = null;
            }
            
            // The entry's billing grade is updated to the one in effect on the new date, but only
            // when the entry has an employee.
            if (workItemEntry.Employee != null)
            {
                workItemEntry.BillingGradeID = workItemEntry.Employee.EffectiveAsAtBillingGradeId(time);
            }
        }

        /// <summary>
        /// the rate definition has been parsed
        /// </summary>
        /// <param name="sender">the rate definition combobox</param>
        /// <param name="e">convert edit value arg</param>
        private void rateDefinitionComboBox_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            // if the value is a definition then take the amount
            if (e.Value is RateInfo)
            {
                // A RateInfo picked from the dropdown is stored as its Amount alone, so the cell
                // value is always a number.
                e.Value = ((RateInfo)e.Value).Amount;
                e.Handled = true;
            }
            else
            {
                // parse the currency string and take the numerical value
                decimal value;
                // Typed text is parsed with the Currency number style and the current culture;
                // under en-US "$150.00" becomes 150.00. When parsing fails, Handled stays false
                // and the editor's default parsing applies.
                if (e.Value is string && decimal.TryParse((string)e.Value, NumberStyles.Currency, null, out value))
                {
                    e.Value = value;
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// the duration edit time item and editor
        /// </summary>
        /// <param name="sender">button barr item | editor</param>
        /// <param name="e">convert value event args</param>
        private void durationEditRepositoryItem_FormatEditValue(object sender, ConvertEditValueEventArgs e)
        {
            if (!(e.Value is TimeSpan)) return;
            TimeSpan editValue = (TimeSpan)e.Value;
            // Each part is zero-padded to two digits, so 1 hour 5 minutes 9 seconds shows as
            // "01:05:09".
            e.Value = string.Format("{0:00}:{1:00}:{2:00}", editValue.Hours, editValue.Minutes, editValue.Seconds);
            e.Handled = true;
        }

        /// <summary>
        /// the duration has been parsed in edit mode
        /// </summary>
        /// <param name="sender">button barr item | editor</param>
        /// <param name="e">convert value event args</param>
        private void durationEditRepositoryItem_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            if (!(e.Value is string)) return;

            // The check treats TimeSpan.MinValue as a parse failure. In that case the string is
            // left for the editor's default handling.
            TimeSpan parsedValue = HumanReadableTimeSpanHelper.Parse((string)e.Value);
            if (parsedValue != TimeSpan.MinValue)
            {
                e.Value = parsedValue;
                e.Handled = true;
            }
        }

        /// <summary>
        /// The task type selection has changed
        /// </summary>
        /// <param name="sender">the task type combo box</param>
        /// <param name="e">event args</param>
        private void taskTypeComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            // Any change of selection in the popup list applies that task type to the entry
            // immediately.
            FormattedTaskType taskType = (FormattedTaskType)((ListBoxControl)sender).SelectedItem;
            OnTaskTypeSelected(taskType);
        }

        /// <summary>
        /// this has to be done like this because the mouse leave will not get called on the combo box popup control
        /// </summary>
        /// <param name="sender">the task type combo box</param>
        /// <param name="e">event args</param>
        private void taskTypeListBox_MouseMove(object sender, MouseEventArgs e)
        {
            FormattedTaskType taskType = (FormattedTaskType)((ListBoxControl)sender).SelectedItem;
            // The label is cleared when nothing is selected.
            taskDescriptionLabel.Text = taskType == null ? "" : taskType.LongDescription;
        }

        /// <summary>
        /// select the text after the task type narration
        /// </summary>
        /// <param name="sender">the task type combobox</param>
        /// <param name="e">event args</param>
        private void taskTypeComboBox_Closed(object sender, ClosedEventArgs e)
        {
            // This returns quietly when no entry is focused or no editor is active. The cast
            // assumes the active editor is a TextEdit.
            var editor = ((TextEdit)entryListDataGridView.ActiveEditor);
            var focusedEntry = (FormattedWorkItemEntry)entryListDataGridView.GetRow(entryListDataGridView.FocusedRowHandle);
            if (focusedEntry == null || editor == null) return;

            var taskType = taskTypes.FirstOrDefault(tt => tt.TaskTypeID == focusedEntry.TaskTypeID);
            if (taskType != null)
            {
                // The selection starts right after the task type's narration prefix and runs to
                // the end, so typing replaces only the user's own text. For example, a
                // 10-character narration in 25 characters of text selects characters 10 to 24.
                editor.SelectionStart = taskType.Narration.Length;
                editor.SelectionLength = editor.Text.Length - editor.SelectionStart;
            }
            else
            {
                // When the entry's task type is not in the list, the caret is simply placed at the
                // end of the text.
                editor.SelectionStart = editor.Text.Length;
            }
        }

        /// <summary>
        /// select a task type list box option
        /// </summary>
        /// <param name="sender">the task type list box</param>
        /// <param name="e">event args</param>
        private void taskTypeAutoCorrector_MatchChanged(object sender, EventArgs<FormattedTaskType> e)
        {
            // A null match, when no task type fits the typed text, leaves the entry unchanged.
            if (e.Data == null) return;

            OnTaskTypeSelected(e.Data);
        }

        /// <summary>
        /// On task type list box double click
        /// </summary>
        /// <param name="sender">task type list box</param>
        /// <param name="e">event args</param>
        private void taskTypeListBox_DoubleClick(object sender, EventArgs e)
        {
            // This reads SelectedValue rather than SelectedItem. After applying the choice, it
            // closes the popup of the active grid editor, which is assumed to be a PopupBaseEdit.
            FormattedTaskType taskType = (FormattedTaskType)taskTypeListBox.SelectedValue;
            OnTaskTypeSelected(taskType);
            ((PopupBaseEdit)entryListDataGridView.ActiveEditor).ClosePopup();
        }

        private void taskTypeListBox_SelectedValueChanged(object sender, EventArgs e)
        {
           
        }
        #endregion
    }
}
