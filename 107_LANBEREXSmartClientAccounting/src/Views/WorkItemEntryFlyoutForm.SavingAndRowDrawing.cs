/*
 * Saves time entries through the presenter and updates the entry grid and editors that show them.
 * SaveEntry checks the current entry, stops its timer, applies the status and itemised-fee fields,
 * saves it and then switches back to the list. Leaving a modified grid row starts a quick commit,
 * and the row-style and cell-draw handlers colour rows by their modified, finalised, error and
 * timed state, read from the user configuration. Other handlers keep the billing stage, rate and
 * tag editors in step with _currentEntry and add or re-enable work item tags through the
 * accounting service.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Configurations;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using DevExpress.Utils;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using IconResources = LANBEREX.SmartClient.Accounting.IconResources;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using DevExpress.XtraEditors.Controls;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Infrastructure.Security;
using SelbeRa.SmartClient.Accounting.Interface.Data;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Work Item Entry List Flyout Form class.
    /// </summary>
    public partial class WorkItemEntryFlyoutForm : Form, IWorkItemEntryListView, IItemListView
    {
        #region Private Event Handlers

        /// <summary>
        /// Validates, prepares and saves _currentEntry. A null status keeps the entry's existing
        /// status, and createNew opens a fresh entry after the list view is shown again.
        /// </summary>
        private void SaveEntry(WorkItemStatusType? status, bool createNew)
        {
            if (_currentEntry == null)
            {
                return;
            }

            // Full validation runs only when the entry is being finalised. Drafts can be saved
            // while still incomplete.
            if(status == WorkItemStatusType.Finalized && !_presenter.ValidateWorkItemEntry(_currentEntry, true))
            {
                ShowEntryValidation(_currentEntry);
                return;
            }

            // Even a draft cannot be saved while the matter requires a billing plan and no stage
            // is selected in the lookup.
            if (_presenter.IsBillingPlanMandatory(_currentEntry) && billingStageTreeListLookUpEdit.EditValue == null)
            {
                ShowEntryValidation(_currentEntry);
                return;
            }

            // Entries without a matter skip the time-entry restriction check.
            if(_currentEntry.MatterID.HasValue)
            {
                _presenter.AccountingService.FireTimeEntryCreationRestrictionCheck(_currentEntry.MatterID.Value);
            }

            // The timer is stopped before the status and units are written, so a running entry is
            // not saved while it is still being timed.
            StopTimer(_currentEntry);

            if (status.HasValue)
            {
                _currentEntry.WorkItemStatus = (short)status.Value;
            }

            // The visible itemised panel is what marks the entry as an itemised fee. Units come
            // from the quantity box: "3" gives 3, while an empty or non-numeric value such as
            // "abc" falls back to 1.
            if (itemisedPanelControl.Visible)
            {
                _currentEntry.WorkItemTypeID = (short)WorkItemType.ItemisedFee;
                int number;
                _currentEntry.Units = int.TryParse(quantityTextEdit.Text, out number) ? number : 1;
            }

            _presenter.SaveEntry(_currentEntry);
            ShowEntryListView();
            if (createNew)
            {
                CreateEntry();
            }
        }
        
        #endregion

        /// <summary>
        /// Copies the chosen billing stage's ID onto the current entry and clears the lookup's
        /// error marker. A null selection leaves BillingStageID as it was; clearing is done by the
        /// double-click handler.
        /// </summary>
        private void StageTreeLookUpEdit_EditValueChanged(
            object sender,
            System.EventArgs e)
        {
            this.dxErrorProvider.SetError(this.billingStageTreeListLookUpEdit, null);

            if (this._currentEntry == null)
                return;

            UIMatterBillingStage billingStage = (UIMatterBillingStage)(sender as TreeListLookUpEdit).EditValue;
            if (billingStage != null)
                _currentEntry.BillingStageID = billingStage.MatterBillingStageID;
        }

        /// <summary>
        /// Double-clicking the stage lookup clears the selected entry's stage on both the ID and
        /// the object. It does nothing when the presenter says a billing plan is mandatory for that
        /// entry.
        /// </summary>
        private void StageTreeLookUpEdit_DoubleClick(object sender, System.EventArgs e)
        {
            if (SelectedEntry == null)
                return;

            if (_presenter.IsBillingPlanMandatory(SelectedEntry))
                return;

            SelectedEntry.BillingStageID = null;
            SelectedEntry.BillingStage = null;

            ((TreeListLookUpEdit)sender).EditValue = null;
        }

        /// <summary>
        /// Releasing a key while Ctrl is not held turns off save-and-new mode and puts the save
        /// button's caption back to plain save.
        /// </summary>
        private void WorkItemEntryFlyoutForm_KeyUp(object sender, KeyEventArgs e)
        {
            if (!e.Control)
            {
                _saveAndNewMode = false;
                saveButton.Text = "Save (Ctrl + S)";
                e.Handled = false;
            }
        }

        private void WorkItemEntryFlyoutForm_MouseEnter(object sender, System.EventArgs e)
        {
            this.Opacity = 1;
        }

        private void WorkItemEntryFlyoutForm_MouseLeave(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Builds a per-row appearance from a copy of the alternating base style and merges it into
        /// the event. Later checks override earlier ones: modified, then finalised or normal, then
        /// error or timed.
        /// </summary>
        private void entryListGridView_RowStyle(object sender, RowStyleEventArgs e)
        {
            var view = (GridView)sender;
            if (!view.IsValidRowHandle(e.RowHandle))
                return;

            // get the even or odd row background
            var originalStyle = ((view.GetVisibleIndex(e.RowHandle) % 2) == 0) ? view.Appearance.Row : view.Appearance.EvenRow;

            // clone it (we don't want to change the real appearance object!)
            AppearanceObject appearance = (AppearanceObject) originalStyle.Clone();

            // Any exception raised while styling a row is swallowed, so that row keeps its default
            // look.
            try
            {
                var entry = (FormattedWorkItemEntry)view.GetRow(e.RowHandle);

                if (entry == null)
                {
                    return;
                }
                
                // Normal entry
                FontStyle fStyle = FontStyle.Regular;
                // The colours start from the cloned base appearance, so unconfigured cases keep
                // the alternating background.
                Color fColor = appearance.ForeColor;
                Color bgColor = appearance.BackColor;
                // The focused row is never shown as modified, even when the presenter reports
                // unsaved changes on it.
                if(_presenter.IsWorkItemEntryModified(entry) && view.FocusedRowHandle != e.RowHandle)
                {
                    if (_userConfig.ModifiedRowStyle != null)
                    {
                        fStyle = _userConfig.ModifiedRowStyle.GetFontStyle();
                        fColor = _userConfig.ModifiedRowStyle.Color;
                        bgColor = _userConfig.ModifiedRowStyle.BackColor;
                    }
                    else
                    {
                        // With no styles configured, a modified, unfocused, non-finalised row gets
                        // Italic here and Bold below, ending as Bold|Italic. A finalised row is
                        // reset to Regular.
                        fStyle |= FontStyle.Italic;
                    }
                }

                // Finalised item (overrides normal item)
                if (entry.WorkItemStatus == (short)WorkItemStatusType.Finalized)
                {
                    if (_userConfig.FinalisedRowStyle != null)
                    {
                        fStyle = _userConfig.FinalisedRowStyle.GetFontStyle();
                        fColor = _userConfig.FinalisedRowStyle.Color;
                        bgColor = _userConfig.FinalisedRowStyle.BackColor;
                    }
                    else
                    {
                        fStyle = FontStyle.Regular;
                    }
                }
                else
                {
                    if (_userConfig.NormalRowStyle != null)
                    {
                        fStyle = _userConfig.NormalRowStyle.GetFontStyle();
                        fColor = _userConfig.NormalRowStyle.Color;
                        bgColor = _userConfig.NormalRowStyle.BackColor;
                    }
                    else
                    {
                        fStyle |= FontStyle.Bold;
                    }
                }

                // Timed (and paused) takes precedence over normal or finalised
                lock(_presenter.TimedEntries)
                {
                    // The lock on the presenter's TimedEntries object covers the lookup. An error
                    // style wins over a timed style, and both replace the background set by the
                    // earlier branches.
                    if (entry.HasError)
                    {
                        if(_userConfig.ErrorRowStyle != null)
                        {
                            bgColor = _userConfig.ErrorRowStyle.BackColor;
                            fColor = _userConfig.ErrorRowStyle.Color;
                            fStyle = _userConfig.ErrorRowStyle.GetFontStyle();
                        }
                        else
                        {
                            bgColor = Color.MistyRose;
                        }
                    }
                    else if (_presenter.TimedEntries.ContainsKey(entry))
                    {
                        if(_userConfig.TimedRowStyle != null)
                        {
                            bgColor = _userConfig.TimedRowStyle.BackColor;
                            fColor = _userConfig.TimedRowStyle.Color;
                            fStyle = _userConfig.TimedRowStyle.GetFontStyle();
                        }
                        else
                        {
                            // This light green matches the duration box's colour while its timer
                            // runs.
                            bgColor = Color.FromArgb(0xc0, 0xff, 0xc0);
                        }
                    }
                }

                // A new font is built from the grid's row font family with the chosen style. The
                // merged appearance is applied only to this row's drawing.
                appearance.Font = new Font(view.Appearance.Row.Font, fStyle);
                appearance.ForeColor = fColor;
                appearance.BackColor = bgColor;
                e.CombineAppearance(appearance);
            }
            catch
            {
                // just in case it's a bad row
            }
        }

        /// <summary>
        /// When focus leaves a row, unsaved entries are flagged and modified ones are committed at
        /// once. This is skipped while the view data is being refreshed.
        /// </summary>
        private void entryListGridView_BeforeLeaveRow(object sender, RowAllowEventArgs e)
        {
            // We were triggered at the end of initialisation, ignore it.
            if (_isViewDataUpdating)
            {
                return;
            }

            var entry = entryListGridView.GetRow(e.RowHandle) as FormattedWorkItemEntry;
            // An EntryID of 0 marks an entry that has not been saved yet. Its change notification
            // is raised before the modified check below.
            if (entry != null && entry.EntryID == 0)
            {
                entry.NotifyChanged();
            }

            if (entry != null && _presenter.IsWorkItemEntryModified(entry))
            {
                QuickCommit();
            }
        }

        /// <summary>
        /// The _inQuickCommit flag blocks nested commits started while a save is already in
        /// progress. The finally block clears it even when the save fails.
        /// </summary>
        private void QuickCommit()
        {
            if(_inQuickCommit)
            {
                return;
            }

            // With no data bound to the grid there is nothing to commit.
            if(entryBindingSource.DataSource == null)
            {
                return;
            }

            try
            {
                _inQuickCommit = true;
                var entries = new List<FormattedWorkItemEntry>();
                _presenter.SaveEntries(entries, false);
            }
            catch(Exception ex)
            {
                // A failed save is reported as an error status message instead of being thrown out
                // of the grid event.
                _presenter.ShowStatusMessage(ex.Message, StatusMessageType.Error);
            }
            finally
            {
                _inQuickCommit = false;  
            }
        }

        /// <summary>
        /// Draws each cell the default way first, then adds a bottom border to the narration and
        /// duration columns. Narration cells also get a warning icon when the entry's matter has
        /// notifications.
        /// </summary>
        private void entryListGridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // Let the default drawing happen.
            CellDrawHelper.DoDefaultDrawCell(sender as GridView, e);

            // always draw a border below certain columns
            if (e.Column == colNarration || e.Column == colDuration)
            {
                CellDrawHelper.DrawCellBorder(e);
            }

            // draw matter 
            if (e.Column == colNarration)
            {
                var entry = entryListGridView.GetRow(e.RowHandle) as FormattedWorkItemEntry;
                // Rows with no entry, no matter or no matter notifications return here without
                // drawing the icon.
                if ((entry == null) || (entry.Matter == null) || (entry.Matter.MatterNotifications.Count == 0))
                {
                    return;
                }

                DrawWarningIcon(e, IconResources.Warning_16);
            }

            e.Handled = true;
        }

        /// <summary>
        /// Paints the given icon on top of the already drawn cell and marks the draw as handled.
        /// </summary>
        private static void DrawWarningIcon(RowCellCustomDrawEventArgs e, Bitmap icon)
        {
            // Places the 16x16 icon near the cell's right side. With a right edge of 300 and a top
            // of 40, it lands at x 280, y 43.
            var miniRectangle = new Rectangle(new Point(e.Bounds.Right, e.Bounds.Top), new Size(16, 16));
            miniRectangle.Offset(-20, 3);
            e.Graphics.DrawImage(icon, miniRectangle);
            e.Handled = true;
        }

        /// <summary>
        /// Opens the selected entry's matter through the presenter. It then fires the global
        /// RestoreAndBringToFront event topic on the work item.
        /// </summary>
        private void openMatterBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (SelectedEntry == null || !SelectedEntry.MatterID.HasValue)
            {
                return;
            }

            _presenter.OpenMatter(SelectedEntry.MatterID.Value);
            WorkItem.EventTopics["RestoreAndBringToFront"].Fire(this, EventArgs.Empty, null, PublicationScope.Global);
        }

        private void narrationMemoEdit_TextChanged(object sender, EventArgs e)
        {
            dxErrorProvider.SetError(narrationMemoEdit, null);
        }

        /// <summary>
        /// Toggles timing of _currentEntry based on whether the presenter already holds it in
        /// TimedEntries. The duration box colour, the button image and the tray icon are all
        /// switched together, and the tray tooltip is refreshed.
        /// </summary>
        private void resumePauseButton_Click(object sender, EventArgs e)
        {
            if (_presenter.TimedEntries.ContainsKey(_currentEntry))
            {
                StopTimer(_currentEntry);
                durationTextEdit.BackColor = Color.Empty;
                resumePauseButton.Image = IconResources.WorkItemEntry_Start_16;
                // A new icon handle is made from the bitmap on each toggle, for both the start and
                // stop images.
                trayIcon.Icon = Icon.FromHandle(IconResources.WorkItemEntry_Start_16.GetHicon());
                UpdateTrayIconTooltip();
            }
            else
            {
                StartTimer(_currentEntry);
                durationTextEdit.BackColor = Color.FromArgb(0xc0, 0xff, 0xc0);
                resumePauseButton.Image = IconResources.WorkItemEntry_Stop_16;
                trayIcon.Icon = Icon.FromHandle(IconResources.WorkItemEntry_Stop_16.GetHicon());
                UpdateTrayIconTooltip();
            }
        }

        /// <summary>
        /// When a RateInfo is picked, the editor keeps only its Amount as the value instead of the
        /// rate object.
        /// </summary>
        private void rateDefinitionComboBox_Properties_EditValueChanging(object sender, ChangingEventArgs e)
        {
            if (e.NewValue is RateInfo ri)
            {
                e.NewValue = ri.Amount;
            }
        }

        /// <summary>
        /// Occurs when an item is selected.
        /// Only one item can be selected at once
        /// </summary>
        public event EventHandler<SelectEventArgs> ItemSelect;

        /// <summary>
        /// Occurs when an item is double clicked/selection commited.
        /// </summary>
        public event EventHandler<SelectEventArgs> ItemSelectionCommit;

        /// <summary>
        /// Occurs when an item needs to be open.
        /// </summary>
        public event EventHandler<SelectEventArgs> ItemOpen;

        /// <summary>
        /// Occurs when a new item needs to be created.
        /// </summary>
        public event EventHandler<EventArgs> ItemCreate;

        /// <summary>
        /// Occurs when an item needs to be deleted.
        /// </summary>
        public event EventHandler<EventArgs> ItemDelete;

        /// <summary>
        /// Occurs when an item needs to be printed.
        /// </summary>
        public event EventHandler<EventArgs> ItemPrint;

        /// <summary>
        /// Occurs when the cancel button is clicked.
        /// </summary>
        public event EventHandler<EventArgs> CancelButtonClick;

        /// <summary>
        /// Occurs when the context menu is to show.
        /// </summary>
        public event EventHandler<ContextMenuEventArgs> ShowContextMenu;

        /// <summary>
        /// Handles text typed into the tag lookup that matches no list item. The trimmed text is
        /// compared with the current user's tags; a matching unavailable tag can be re-enabled, and
        /// unknown text can be created as a new tag.
        /// </summary>
        private void LookUpEdit1_ProcessNewValue(object sender, ProcessNewValueEventArgs e)
        {
            EmployeeAggregate employee = _presenter.BusinessCoreService.GetEmployeeByUserName(BDIdentity.GetCurrent().Name);
            // This is a deferred LINQ query, so each Any and FirstOrDefault below runs it again
            // over workItemTags.
            var allTagsOwnedByEmployee = workItemTags.Where(t => t.EmployeeID == employee.UserID.Value);
            e.DisplayValue = e.DisplayValue.ToString().Trim();

            // A match with IsAvailable false leads to a Yes/No/Cancel prompt. Only Yes re-enables
            // the tag.
            if (allTagsOwnedByEmployee.Any(t => t.Description == e.DisplayValue.ToString() && (t.IsAvailable == false)))
            {
                if(MessageBox.Show(this, "The typed tag already exists as an inactive tag, would you like to enable the tag?", "Confirm", MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
                {
                    var theTag = allTagsOwnedByEmployee.FirstOrDefault(t=> t.Description == e.DisplayValue.ToString() && t.EmployeeID == employee.UserID);
                    // The existing WorkItemTagID is reused, so the service call updates the stored
                    // tag and does not create a second one.
                    var newTag = new WorkItemTag
                    {
                        WorkItemTagID = theTag.WorkItemTagID,
                        EmployeeID    = employee.Employee.EmployeeID,
                        Description   = e.DisplayValue.ToString(),
                        IsActive      = true,
                    };

                    var createdTag = _presenter.AccountingService.CreateOrUpdateWorkItemTag(newTag);
                    // The old list item is replaced with the returned tag, and the full list is
                    // rebound, undoing any filter set by the popup handler.
                    workItemTags.Remove(theTag);
                    workItemTags.Add(new FormattedWorkItemTag(createdTag));
                    formattedWorkItemTagBindingSource.DataSource = workItemTags;
                    e.Handled = true;
                }
                else
                {
                    // No or Cancel empties the typed text and marks the value as handled, so
                    // nothing is added.
                    e.DisplayValue = String.Empty;
                    e.Handled = true;
                }
                return;
            }
            else if(allTagsOwnedByEmployee.Any(t => t.Description == e.DisplayValue.ToString() && (t.IsAvailable == true)))
            {
                MessageBox.Show(this, "The typed tag already exists", "Confirm", MessageBoxButtons.OK);
                return;
            }

            // Empty text after trimming skips the prompt, so no nameless tag is created.
            if ((string)e.DisplayValue != String.Empty && MessageBox.Show(this, "Create the '" + e.DisplayValue.ToString() + "' Work Item Tag?", "Confirm", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                var newTag = new WorkItemTag
                {
                    EmployeeID = employee.Employee.EmployeeID,
                    Description = e.DisplayValue.ToString(),
                    IsActive = true,
                    IsAvailable = true,
                };

                var createdTag = _presenter.AccountingService.CreateOrUpdateWorkItemTag(newTag);
                workItemTags.Add(new FormattedWorkItemTag(createdTag));
                formattedWorkItemTagBindingSource.DataSource = workItemTags;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Before the dropdown opens, the bound list is narrowed to active tags. Each popup filters
        /// the current binding again until ProcessNewValue rebinds the full workItemTags list.
        /// </summary>
        private void workItemTagLookUpEdit_BeforePopup(object sender, EventArgs e)
        {
            formattedWorkItemTagBindingSource.DataSource = ((List<FormattedWorkItemTag>)formattedWorkItemTagBindingSource.DataSource).Where(t => t.IsActive).ToList();
        }

        #region IWorkItemEntryListView Implementation

        public ListViewModes ListViewMode { get; set; }

        /// <summary>
        /// Can be set only from inside this form; other code can only read it.
        /// </summary>
        public SelbeRa.SmartClient.Accounting.Interface.Data.WorkItemEntryPromptTarget queuedToLoad
        {
            get;
            private set;
        }
        #endregion
    }
}
