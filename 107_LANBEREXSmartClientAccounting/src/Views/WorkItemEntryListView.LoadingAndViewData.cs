/*
 * Connects a work item entry list view to its presenter and keeps the grid, lookups and menus
 * filled from the data the presenter pushes back. The Presenter setter runs first, when the
 * presenter is injected. It loads the user's accounting config, creates the matter selectors and
 * sets up spell checking. OnLoad then builds the ribbon and distribution buttons, creates the task
 * type auto corrector and asks the presenter for its data. LoadData and UpdateView share
 * updateViewLock, so a reload request and an incoming data refresh never touch the grid at once.
 * OnClosing and HasChanges both rely on the presenter's change tracking.
 */
using System;
using BaseView = LANBEREX.SmartClient.Infrastructure.Library.Views.BaseView;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.BusinessCore.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting.Configurations;
using LANBEREX.Infrastructure.Library.Configuration;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.Accounting.Interface.Constants;
using DevExpress.XtraEditors.Controls;
using SelbeRa.Accounting.Resources;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Security;
using System.ComponentModel.Design;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Base;
using LANBEREX.Infrastructure.Domain;
using DevExpress.Data;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using DevExpress.XtraSpellChecker;
using System.Windows.Forms.VisualStyles;
using DevExpress.XtraGrid.Columns;
using System.Globalization;
using LANBEREX.Accounting.Interface.Services;
using LANBEREX.Accounting.Interface.Security;
using DevExpress.XtraPrinting.Design;
using LANBEREX.Infrastructure.Resources;
using DevExpress.XtraEditors;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public partial class WorkItemEntryListView : BaseView, IWorkItemEntryListView, IAvailableTimeEntryView
    {
        /// <summary>
        /// CreateNew makes the ObjectBuilder container build a new presenter and pass it in here,
        /// so this setter is the view's setup point and runs before OnLoad.
        /// </summary>
        [CreateNew]
        public WorkItemEntryListViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                // The presenter gets its back reference before any presenter service is used
                // below.
                _presenter.View = this;

                // Reads the user-scoped config for the signed-in user. If there is no record or
                // its data is null, a default AccountingUserConfig is used, so _userConfig is
                // never left null.
                ConfigurationSetting userConfig = _presenter.ConfigurationService.GetConfig(LANBEREX.Infrastructure.Domain.Constants.ConfigScopeType.User, "config://SelbeRa/Accounting/UserConfig", "Global", _presenter.Identity.UserID);
                if (userConfig != null && userConfig.ConfigData != null)
                {
                    _userConfig = ConfigurationUtils.Unpack<AccountingUserConfig>(userConfig.ConfigData);
                }
                else
                {
                    _userConfig = new AccountingUserConfig();
                }

                // The grid column selector reports committed choices through
                // matterListView_SelectionCommitted. The popup selector below gets no such
                // handler.
                matterSelector = new MatterSelector(colMatterNumber);
                _presenter.WorkItem.Items.Add(matterSelector);
                matterSelector.ItemSelectionCommitted += new EventHandler<SelectEventArgs>(matterListView_SelectionCommitted);

                popupMatterSelector = new MatterSelector(matterItemSearchLookUpEdit);
                _presenter.WorkItem.Items.Add(popupMatterSelector);

                this.dictionaryCulture = _presenter.InfrastructureConfig.DictionaryCulture;
                // Spell checking while typing is set up only when a dictionary culture is
                // configured. Without one, the checker falls back to on-demand mode and no focus
                // handlers are attached.
                if (!string.IsNullOrEmpty(dictionaryCulture))
                {
                    ManagedSpellCheckerDictionary.Instance.SetCulture(dictionaryCulture);
                    spellChecker.Culture = CultureInfo.GetCultureInfo(dictionaryCulture);

                    spellChecker.Check(this.fileNoteMemoEdit);
                    spellChecker.Check(this.fileNoteMemoEdit1);
                    spellChecker.Check(this.narrationMemoEdit);
                    spellChecker.Check(this.narrationMemoEdit1);
                    this.fileNoteMemoEdit.GotFocus += MemoEditFocused_GotFocus;
                    this.fileNoteMemoEdit1.GotFocus += MemoEditFocused_GotFocus;
                    this.narrationMemoEdit.GotFocus += MemoEditFocused_GotFocus;
                    this.narrationMemoEdit1.GotFocus += MemoEditFocused_GotFocus;

                    // These are registrations on the DevExpress default managers, not on this
                    // control. They let the spell checker find and edit the text inside
                    // MemoButtonEdit controls.
                    DevExpress.XtraSpellChecker.Native.SpellCheckTextControllersManager.Default.RegisterClass(typeof(MemoButtonEdit), typeof(DevExpress.XtraSpellChecker.Native.SimpleTextEditTextController));
                    DevExpress.XtraSpellChecker.Native.SpellCheckTextBoxBaseFinderManager.Default.RegisterClass(typeof(MemoButtonEdit), typeof(DevExpress.XtraSpellChecker.Native.TextEditTextBoxFinder));
                }
                else
                {
                    spellChecker.SpellCheckMode = SpellCheckMode.OnDemand;
                }
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // HasLoaded stops a second load from rebuilding the buttons and adding their click
            // handlers again.
            if (this.HasLoaded)
                return;

            base.OnLoad(e);

            loadFromFileBarButton.Visibility = (_presenter.CanLoadFromBackup ? BarItemVisibility.Always : BarItemVisibility.Never);
            // The apply-rate button appears only if the current identity holds the permission to
            // set a custom billing rate.
            applyRateToSelectedButton.Visibility = new WorkItemEntryPermission { SetCustomBillingRate = true }.IsGranted() ? BarItemVisibility.Always : BarItemVisibility.Never;

            try
            {
                // Layout is suspended while the presenter loads its first data. ResumeLayout sits
                // in finally so the layout is resumed even if OnViewReady throws.
                this.SuspendLayout();

                this.selectedDate = DateTime.Today;
                // The auto corrector is created here, after the Presenter setter. It takes
                // whatever task types UpdateLookupData has already stored.
                taskTypeAutoCorrector = new AutoCorrector(this.entryListDataGridView, memoButtonEdit);
                taskTypeAutoCorrector.TaskTypes = taskTypes;
                taskTypeAutoCorrector.MatchChanged += taskTypeAutoCorrector_MatchChanged;
                _presenter.OnViewReady();
                ShowRibbonPage();
            }
            finally
            {
                this.ResumeLayout(true);
            }

            // The tag list is cached here, and UpdateView later filters it by employee.
            workItemTags = _presenter.FindWorkItemTags(0);

            entryListDataGridView.OptionsView.ShowFooter = true;
            billingRateDefinitionComboBox.Mask.MaskType = rateDefinitionComboBox.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            // Both rate combo boxes accept numbers only, shown with four decimals.
            billingRateDefinitionComboBox.Mask.EditMask = rateDefinitionComboBox.Mask.EditMask = "n4";

            // Each non-standard distributor becomes a ribbon button. Each lambda captures its own
            // distributor d, so every button distributes through the channel it was built for.
            var filteredDistributors = DistributionService.GetDistributors().Where(d => !d.IsStandard);
            var distributors = filteredDistributors.Select(d =>
            {
                var barItem = new BarButtonItem(contextualRibbonControl.Manager, d.QuickDistributionChannelName) { Tag = d };
                barItem.ItemClick += (s1, e1) => DistributeItemClick(d);
                barItem.Glyph = d.Glyph;
                if (d.ShortcutKey != null)
                {
                    barItem.ItemShortcut = d.ShortcutKey;
                }
                if (d.ToolTipArgs != null)
                {
                    var superToolTip = new DevExpress.Utils.SuperToolTip();
                    var setupArgs = new DevExpress.Utils.SuperToolTipSetupArgs();
                    setupArgs.Title.Text = string.Format(d.ToolTipArgs.Title.Text, UIResources.FileNote);
                    setupArgs.Contents.Text = string.Format(d.ToolTipArgs.Contents.Text, UIResources.FileNote);
                    superToolTip.Setup(setupArgs);
                    barItem.SuperTip = superToolTip;
                }

                return barItem;
            }).ToArray();

            filePopupMenu.AddItems(distributors);
            // With exactly one distributor, the drop-down arrow is hidden because there is nothing
            // else to pick. In every case the first distributor becomes the default click action
            // of both buttons.
            if (distributors.Count() > 0)
            {
                if (distributors.Count() == 1)
                {
                    this.distributionDropDownButton.DropDownArrowStyle = this.distributionDropDownButton1.DropDownArrowStyle = DropDownArrowStyle.Hide;
                }

                this.distributionDropDownButton.Visible = this.distributionDropDownButton1.Visible = true;
                var firstItem = distributors.First().Tag as IDistributor;
                distributionDropDownButton.Click += (s1, e1) => DistributeItemClick(firstItem);
                distributionDropDownButton1.Click += (s1, e1) => DistributeItemClick(firstItem);
                distributionDropDownButton.Image = firstItem.Glyph;
                distributionDropDownButton1.Image = firstItem.Glyph;
                distributionDropDownButton.Text = firstItem.QuickDistributionChannelName;
                this.distributionDropDownButton1.Text = firstItem.QuickDistributionChannelName;
                if (firstItem.ToolTipArgs != null)
                {
                    var superToolTip = new DevExpress.Utils.SuperToolTip();
                    var setupArgs = new DevExpress.Utils.SuperToolTipSetupArgs();
                    setupArgs.Title.Text = string.Format(firstItem.ToolTipArgs.Title.Text, UIResources.FileNote);
                    setupArgs.Contents.Text = string.Format(firstItem.ToolTipArgs.Contents.Text, UIResources.FileNote);
                    superToolTip.Setup(setupArgs);
                    this.distributionDropDownButton.SuperTip = superToolTip;
                    this.distributionDropDownButton1.SuperTip = superToolTip;
                }
            }
            else
            {
                // With no distributors, both panels are moved to the position of the distribution
                // button.
                this.panelControl3.Location = this.panelControl2.Location = new Point(distributionDropDownButton.Left, distributionDropDownButton.Top);
            }
        }

        /// <summary>
        /// Turns off the grid's new-item row and makes Enter stop moving to the next column.
        /// </summary>
        private void DisableNewRow()
        {
            entryListDataGridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            entryListDataGridView.OptionsView.NewItemRowPosition = NewItemRowPosition.None;
            entryListDataGridView.OptionsNavigation.EnterMoveNextColumn = false;
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // The base handler runs first. If it has already cancelled, no save prompt is shown.
            base.OnClosing(e);

            if (e.Cancel)
                return;

            //use the unchanged presenter entries to prompt for save
            //we may have unsaved changes even if the ItemTracking list is empty
            //due to deletions
            if (_presenter.HasChanges())
            {
                // Yes saves and closes only if the save leaves nothing pending. Cancel keeps the
                // view open. No closes and drops the changes.
                DialogResult result = ConfirmSave();

                if (result == DialogResult.Yes)
                {
                    try
                    {
                        SaveAllEntries();
                    }
                    catch
                    {
                        // A failed save keeps the view open, and the exception is not rethrown.
                        e.Cancel = true;
                    }

                    // Saving may finish without clearing every change, for example when some
                    // entries are not stored. The view then stays open.
                    if (_presenter.HasChanges())
                    {
                        e.Cancel = true;
                    }
                }
                else if (result == DialogResult.Cancel)
                {
                    e.Cancel = true;
                }
            }
        }

        public override bool HasChanges
        {
            get
            {
                // The answer always comes from the presenter. A value assigned through the setter
                // is passed to the base but never read back here.
                return _presenter.HasChanges();
            }
            set
            {
                base.HasChanges = value;
            }
        }

        public override bool ValidateChildren()
        {
            // The && short-circuits, so the presenter validates entries only when the child
            // controls are already valid.
            return base.ValidateChildren() && _presenter.ValidateEntries();
        }

        public override DevExpress.XtraBars.Ribbon.RibbonPageCategory ContextualRibbonPageCategory
        {
            get
            {
                return null;
            }
        }

        public event ChangesCommittedEventHandler ChangesCommitted;
        public event SelectedEntryChangedEventHandler SelectedEntryChanged;

        public bool LoadData(WorkItemEntryLoadArgs args)
        {
            lock (updateViewLock)
            {
                // CloseEditor commits a cell edit that is still open before the presenter reloads.
                // Without it, that edit could be lost or written into the old rows.
                entryListDataGridView.CloseEditor();
                return _presenter.LoadData(args);
            }
        }

        /// <summary>
        /// isViewDataUpdating stays true for the whole refresh, including the selection event, and
        /// is cleared in finally even if binding fails.
        /// </summary>
        public void UpdateView(WorkItemEntryLoadArgs loadArguments, IList<FormattedWorkItemEntry> workItems)
        {
            try
            {
                isViewDataUpdating = true;
                FormattedWorkItemEntry[] broken = null;
                lock (updateViewLock)
                {
                    this.loadArgs = loadArguments;
                    UpdateFilterDescription();

                    entryListDataGridView.BeginDataUpdate();

                    if (loadArgs.ExcludingWorkItemIds != null && loadArgs.ExcludingWorkItemIds.Any())
                    {
                        // broken holds the items that are not excluded. For example, with
                        // ExcludingWorkItemIds {5} and entries 4, 5 and 6, the grid shows 4 and 6,
                        // while this.workItems keeps all three.
                        broken = workItems.Where(wi => !loadArgs.ExcludingWorkItemIds.Contains(wi.EntryID)).ToArray();
                    }

                    // The list must really be an ItemTrackingList; any other IList fails this
                    // cast.
                    this.workItems = (ItemTrackingList<FormattedWorkItemEntry>)workItems;

                    // Builds a lookup of the employees already loaded. ToDictionary requires their
                    // EmployeeIDs to be unique.
                    Dictionary<long, bool> loadedEmployees = employees.ToDictionary(em => em.EmployeeID, em => true);

                    // Inactive employees who own entries but are not in the lookup list are
                    // fetched, deleted and inactive ones included, and appended. This lets the
                    // employee column still show their names.
                    var ids = this.workItems.Where(we => we.Employee != null && we.Employee.Inactive && !loadedEmployees.ContainsKey(we.EmployeeID)).Select(we => we.EmployeeID).ToArray();
                    if (ids != null && ids.Count() > 0)
                    {
                        _presenter.ModuleServices
                            .FindEmployeesByCriteria(new EmployeeSearchCriteria { EmployeeID = ids, ShowDeleted = true, ShowInactive = true }, false)
                            .ForEach(me => employees.Add(me));
                    }

                    if (loadArgs.ExcludingWorkItemIds != null && loadArgs.ExcludingWorkItemIds.Any())
                    {
                        workItemEntryBindingSource.DataSource = broken.ToList();
                    }
                    else
                    {
                        workItemEntryBindingSource.DataSource = this.workItems;
                    }

                    // Tags are narrowed to the selected employee only when one is given. Otherwise
                    // the tag source keeps whatever was bound before.
                    if (loadArguments.EmployeeID.HasValue)
                    {
                        formattedWorkItemTagBindingSource.DataSource = workItemTags.Where(t => t.EmployeeID == loadArguments.EmployeeID.Value);
                    }

                    entryListDataGridView.EndDataUpdate();
                    UpdateTimeScheduler();
                    // The freshly loaded data counts as the saved state, so the page is marked
                    // clean.
                    SetPageDirty(false);
                }

                // The selection event is raised after the lock is released, with the grid already
                // bound to the new rows.
                OnItemSelect(new SelectEventArgs(SelectedEntry));
            }
            finally
            {
                isViewDataUpdating = false;
            }
        }

        /// <summary>
        /// Replaces the task types and tags. The auto corrector is used without a null check, so
        /// this overload expects OnLoad to have created it.
        /// </summary>
        void IWorkItemEntryListView.UpdateLookupData(IList<FormattedTaskType> taskTypes, IList<FormattedWorkItemTag> workItemTags)
        {
            taskTypeBindingSource.DataSource = this.taskTypes = taskTypes;
            taskTypeComboBox.Items.Clear();
            taskTypeComboBox.Items.AddRange(taskTypes.ToArray());
            taskTypeAutoCorrector.TaskTypes = taskTypes;
            formattedWorkItemTagBindingSource.DataSource = workItemTags;
        }

        void IWorkItemEntryListView.UpdateLookupData(IList<BillingStatusTypeInfo> billingStatusTypes,
            IList<WorkItemStatusTypeInfo> workItemStatusTypes, IList<WorkItemTypeInfo> workItemTypes,
            IList<FormattedEmployee> employees, IList<TaxCodeDefinition> taxCodes, IList<FormattedWorkItemTag> workItemTags)
        {
            // The employees are copied into a new ItemTrackingList, which UpdateView can later
            // extend with inactive employees.
            workItemTypeBindingSource.DataSource = this.workItemTypes = workItemTypes;
            employeeBindingSource.DataSource = this.employees = new ItemTrackingList<FormattedEmployee>(employees);
            billingStatusBindingSource.DataSource = billingStatusTypes;
            workItemStatusBindingSource.DataSource = workItemStatusTypes;
            taxCodeBindingSource.DataSource = taxCodes;
            formattedWorkItemTagBindingSource.DataSource = workItemTags;
            taskTypeComboBox.Items.Clear();

            // The combo box is refilled from the task types stored by the other overload. The null
            // check below covers calls made before OnLoad has created the auto corrector.
            taskTypeComboBox.Items.AddRange(taskTypes.ToArray());
            if (taskTypeAutoCorrector != null)
            {
                taskTypeAutoCorrector.TaskTypes = taskTypes;
            }

            billingStatusSubMenu.ItemLinks.Clear();
            // Only the Delete, NonBillable and Withhold statuses are offered for batch change.
            // Each item is a check button in group 1, and its Tag carries the status value read
            // back by the click handler.
            foreach (BillingStatusTypeInfo billingStatusType in billingStatusTypes.Where(bs => bs.Value == (int)BillingStatusType.Delete || bs.Value == (int)BillingStatusType.NonBillable || bs.Value == (int)BillingStatusType.Withhold))
            {
                var menuItem = new BarButtonItem(contextualRibbonControl.Manager, billingStatusType.DisplayName)
                {
                    ButtonStyle = BarButtonStyle.Check,
                    Down = false,
                    GroupIndex = 1,
                    Tag = billingStatusType.InternalValue
                };
                // DownChanged fires both when a button is pressed and when it is released. The
                // handler acts only on the pressed state.
                menuItem.DownChanged += batchChangeBillingStatusItem_Click;
                billingStatusSubMenu.ItemLinks.Add(menuItem);
            }

            // Every entry status gets a check button in group 2, which keeps these separate from
            // the billing status group.
            entryStatusSubMenu.ItemLinks.Clear();
            foreach (WorkItemStatusTypeInfo workItemStatusType in workItemStatusTypes)
            {
                var menuItem = new BarButtonItem(contextualRibbonControl.Manager, workItemStatusType.DisplayName)
                {
                    ButtonStyle = BarButtonStyle.Check,
                    Down = false,
                    GroupIndex = 2,
                    Tag = workItemStatusType.InternalValue
                };
                menuItem.DownChanged += batchChangeEntryStatusItem_Click;
                entryStatusSubMenu.ItemLinks.Add(menuItem);
            }
        }

        void IWorkItemEntryListView.BeginDataUpdate()
        {
            // The grid control stays disabled while the loading panel shows, so no edits are made
            // during a data update.
            this.entryListDataGridView.ShowLoadingPanel();
            entryListDataGridControl.Enabled = false;
        }

        void IWorkItemEntryListView.EndDataUpdate()
        {
            this.entryListDataGridView.HideLoadingPanel();
            entryListDataGridControl.Enabled = true;
        }

        private void batchChangeBillingStatusItem_Click(object sender, ItemClickEventArgs e)
        {
            var item = (BarButtonItem)sender;
            // Releasing a check button, or a button without a Tag, changes nothing.
            if (item == null || item.Tag == null || !item.Down)
            {
                return;
            }

            // The selected rows are copied with ToArray before any change. Rows are kept only if
            // the user may manage others' entries, the entry has no employee, or it belongs to the
            // current employee.
            foreach (var workItem in entryListDataGridView.GetSelectedRows().Select(hd => (FormattedWorkItemEntry)entryListDataGridView.GetRow(hd)).Where(se => _presenter.CanManageOthersEntries || se.Employee == null || se.EmployeeID == _presenter.Identity.Employee.EmployeeID).ToArray())
            {
                // The Tag is unboxed as BillingStatusType and then stored as a short, so it must
                // hold that enum type.
                workItem.BillingStatus = (short)(BillingStatusType)item.Tag;
            }
        }
    }
}
