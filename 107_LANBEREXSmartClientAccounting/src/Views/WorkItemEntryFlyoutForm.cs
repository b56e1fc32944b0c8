/*
 * A tray-resident form for entering work items, either timed fees or itemised entries. It works as
 * a list view and an editor bound to a presenter. The constructor creates a notification-area icon
 * that shows and hides the form, and it sets up the duration binding to show hours beyond a day.
 * When the entry grid first gets its data source, a placeholder row is added and removed, and the
 * form is marked as loaded. A broker event can then create a new entry from a prompt target,
 * either at once or queued until loading finishes. Lookup handlers copy the selected task type,
 * tag and item type onto the grid's focused entry.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.Constants;
using LANBEREX.Infrastructure.Library.Configuration;
using LANBEREX.Infrastructure.Resources;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Configurations;
using LANBEREX.SmartClient.Accounting.Constants;
using SelbeRa.SmartClient.Accounting.Interface.Data;
using SelbeRa.SmartClient.Accounting.Interface.Events;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.BandedGrid;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;

#endregion

namespace LANBEREX.SmartClient.Accounting.Views {
    [SmartPart]
    public partial class WorkItemEntryFlyoutForm : Form, IWorkItemEntryListView, LANBEREX.SmartClient.Infrastructure.Library.Views.IItemListView {
        /// <summary>
        /// Notification-area icon that stays visible while the form itself is hidden; clicking it
        /// toggles the form through TrayIcon_Click.
        /// </summary>
        private readonly NotifyIcon trayIcon;
        private readonly ContextMenu trayMenu;

        private IWorkItemEntryListView _entryListView;
        private WorkItem _entryListViewWorkItem;
        private Size _listSize = new Size(382, 266);
        private Size _editorSize = new Size(382, 546);

        private FormattedWorkItemEntry _currentEntry;
        private bool _keepOpen;
        private bool _creatingNew;
        private AccountingUserConfig _userConfig;
        private WorkItemEntryListViewPresenter _presenter;
        private MatterSelector _matterSelector;

        /// <summary>
        /// Task types searched by TaskTypeID when a task type is picked or a prompt target names
        /// one; the same reference is handed to the narration auto-corrector in OnLoad.
        /// </summary>
        private IList<FormattedTaskType> taskTypes;
        private IList<FormattedWorkItemTag> workItemTags;
        private IList<WorkItemTypeInfo> workitemTypes;

        /// <summary>
        /// Watches the narration memo and reports a matching task type, which is applied through
        /// OnTaskTypeSelected.
        /// </summary>
        private AutoCorrector taskTypeAutoCorrector;

        private bool _isViewDataUpdating;

        private bool _inQuickCommit;

        private bool _saveAndNewMode;
        private bool _editMode;

        /// <summary>
        /// Set once the grid's data source has arrived and the placeholder row is gone. Until then,
        /// prompt targets go to queuedToLoad instead of being created.
        /// </summary>
        private bool loaded;

        private FormattedMatter selectedMatter;

        /// <summary>
        /// Set to true whenever an entry is requested through the CreateNewFloatingWorkItem event.
        /// </summary>
        private bool _closeOnSave;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.PictureEdit applicationLogoPictureEdit;
        private DevExpress.XtraBars.PopupMenu savePopupMenu;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.LinkLabel openManageScreenLinkLabel;
        private System.Windows.Forms.BindingSource entryBindingSource;
        private DevExpress.XtraEditors.PanelControl editPanelControl;
        private DevExpress.XtraEditors.LookUpEdit taskTypeLookUpEdit;
        private DevExpress.XtraEditors.DropDownButton saveButton;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.MemoEdit fileNoteMemoEdit;
        private DevExpress.XtraEditors.MemoEdit narrationMemoEdit;
        private DevExpress.XtraGrid.GridControl entryListDataGridControl;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit startTimerButtonEdit;
        private DevExpress.XtraEditors.PanelControl listPanelControl;
        private DevExpress.XtraEditors.LabelControl shortDateLabel;
        private DevExpress.XtraEditors.LabelControl dayOfWeekLabel;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.CheckButton newButton;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.SearchLookUpEdit matterSearchLookUpEdit;
        private DevExpress.XtraGrid.Views.Grid.GridView matterLookUpEditView;
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView entryListGridView;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colMatterDisplay;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colTimer;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colNarration;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colDuration;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand1;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand2;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colStartTime;
        private DevExpress.XtraScheduler.UI.RepositoryItemDuration durationEditRepositoryItem;
        private System.Windows.Forms.BindingSource matterBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colMatterNumber1;
        private DevExpress.XtraGrid.Columns.GridColumn colDetails1;
        private DevExpress.XtraGrid.Columns.GridColumn colClientName1;
        private System.Windows.Forms.BindingSource rateTypeBindingSource;
        private System.Windows.Forms.BindingSource taskTypeBindingSource;
        private DevExpress.XtraBars.BarButtonItem saveAndFinaliseBarButton;
        private DevExpress.XtraBars.BarButtonItem saveAsPendingBarButton;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit stopTimerButtonEdit;
        private DevExpress.XtraBars.PopupMenu entryListPopupMenu;
        private DevExpress.XtraBars.BarButtonItem finaliseBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem deleteBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem editBarButton;
        private DevExpress.XtraBars.BarButtonItem openMatterBarButton;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider;
        private DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider dxValidationProvider;
        private DevExpress.XtraEditors.LookUpEdit itemTypeLookUpEdit;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private System.Windows.Forms.BindingSource workItemTypeBindingSource;
        private DevExpress.XtraEditors.PanelControl timeItemPanel;
        private DevExpress.XtraEditors.SimpleButton resumePauseButton;
        private DevExpress.XtraEditors.ComboBoxEdit rateDefinitionComboBox;
        private DevExpress.XtraEditors.TextEdit unitsTextEdit;
        private DevExpress.XtraEditors.TextEdit durationTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.PanelControl itemisedPanelControl;
        private DevExpress.XtraEditors.TextEdit unitPriceTextBox;
        private DevExpress.XtraEditors.TextEdit quantityTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit itemisedButtonEdit;
        private DevExpress.XtraEditors.LookUpEdit workItemTagLookUpEdit;
        private DevExpress.XtraEditors.LabelControl lblWorkItemTag;
        private DevExpress.Utils.ToolTipController warningToolTipController;
        private System.Windows.Forms.BindingSource formattedWorkItemTagBindingSource;
        private DevExpress.XtraEditors.TreeListLookUpEdit billingStageTreeListLookUpEdit;
        private DevExpress.XtraTreeList.TreeList billingStageTreeListLookUpEditTreeList;
        private DevExpress.XtraEditors.LabelControl labelBillingStage;
        private System.Windows.Forms.BindingSource billingStageBindingSource;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colParentStage;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colCostPerHour;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colCost;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colIsFixed;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colIsVariable;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colCommencedOn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colIsCommenced;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colCompletedOn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colIsCompleted;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colFeesValue;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colFeesMinimum;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colFeesMaximum;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colMatterID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colBillingPlanID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colBillingGradeID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colOrderIndex;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colStageName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colDescription;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colJobTitle;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colEstimatedHours;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colActivityType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colDisbursementCategoryID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colEstimatedDisbursements;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colTemplateID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colFeesFixed;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colAdjustToValue;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colProgressMemo;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colExcludeFromInvoicing;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colInvoiceID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colCommencedBy;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colCompletedBy;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colIsDeleted;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colTimestamp;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colCreatedOn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colCreatedBy;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colLastUpdatedOn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colLastUpdatedBy;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colUniqueID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colBillingGrade;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colBillingPlan;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colInvoice;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colMatter;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colInner;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colSyncContext;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colHasError;

        /// <summary>
        /// Builds the tray icon and menu after the designer controls exist, shows the list panel,
        /// and attaches the duration converters and the grid data-source hook.
        /// </summary>
        public WorkItemEntryFlyoutForm() {
            InitializeComponent();

            trayMenu   = new ContextMenu();
            trayIcon   = new NotifyIcon();
            trayIcon.Text = string.Format("{0}", Application.ProductName);
            // The tray icon is created from the bitmap resource's icon handle.
            trayIcon.Icon = System.Drawing.Icon.FromHandle(IconResources.WorkItemEntry_Start_16.GetHicon());

            trayIcon.Click += TrayIcon_Click;

            trayIcon.ContextMenu = trayMenu;
            // Making the icon visible here puts it in the notification area as soon as the form is
            // constructed, even though OnLoad keeps the form itself hidden.
            trayIcon.Visible = true;

            applicationLogoPictureEdit.Image = LANBEREX.Infrastructure.Resources.IconResources.ApplicationIcon_36;

            listPanelControl.Visible = true;
            // Chained assignment: the editor panel is hidden and _editMode is cleared in one step,
            // so the form always starts in list mode.
            editPanelControl.Visible = _editMode = false;

            // Special time format
            Action<object, ConvertEventArgs> convertTo = (sender, e) => {
                // Only TimeSpan values are reformatted; anything else reaches the editor
                // unchanged. Example: 26 h 5 min 3 s gives TotalHours 26.08, floored to 26, so the
                // text is "26:05:03" and not a day-prefixed form.
                if(e.Value is TimeSpan) {
                    var time = (TimeSpan)e.Value;

                    e.Value = string.Format("{0:00}:{1:00}:{2:00}", Math.Floor(time.TotalHours), time.Minutes, time.Seconds);
                }
            };
            Action<object, ConvertEventArgs> convertFrom = (sender, e) => {
                TimeSpan time;
                // Text that TimeSpan.TryParse rejects is left as a string, so the binding gets an
                // unconverted value instead of an exception. Text in the "hours:minutes:seconds" form
                // shown above is read as total hours, so values over 23 hours round-trip.
                var parts = (e.Value as string)?.Split(':');
                // Each of the three parts must parse as an int; otherwise the fallback
                // TimeSpan.TryParse branch is tried.
                int hours, minutes, seconds;
                if(parts != null && parts.Length == 3 && int.TryParse(parts[0], out hours)
                    && int.TryParse(parts[1], out minutes) && int.TryParse(parts[2], out seconds)) {
                    // The TimeSpan(hours, minutes, seconds) constructor normalises overflow. For
                    // example, "30:15:00" becomes 1 day 6 h 15 min, and "1:90:00" becomes 2 h 30
                    // min.
                    e.Value = new TimeSpan(hours, minutes, seconds);
                } else if(e.Value is string && TimeSpan.TryParse((string)e.Value, out time)) {
                    e.Value = time;
                }
            };

            // Format runs when the bound value is shown in the duration editor and Parse runs when
            // typed text is written back, so the two lambdas form a round trip.
            var durationBinding = durationTextEdit.DataBindings["EditValue"];
            durationBinding.Format += new ConvertEventHandler(convertTo.Invoke);
            durationBinding.Parse += new ConvertEventHandler(convertFrom.Invoke);

            // subscribe to the banded grid view datasource event which is used for 
            // initializing bindingsource
            entryListGridView.DataSourceChanged += OnDataSourceChanged;
        }

        /// <summary>
        /// Runs on each data source change until the grid yields a focused entry. It then unhooks
        /// itself, so the placeholder work and the release of a queued target happen only once. If
        /// the focused row is null, the handler stays attached and tries again on the next change.
        /// </summary>
        private void OnDataSourceChanged(object sender, EventArgs e) {
            var view = sender as AdvBandedGridView;
            if(view == null) {
                return;
            }

            // make sure we add a new row after Datasource has been initialized
            view.AddNewRow();

            var row = (FormattedWorkItemEntry) entryListGridView.GetRow(entryListGridView.FocusedRowHandle);
            if (row != null) {
                // Unhooking before Remove ensures later data-source changes never add and remove
                // another placeholder.
                view.DataSourceChanged -= OnDataSourceChanged;
                // The placeholder is taken out of the binding source, so it never shows up as a
                // real entry in the list.
                entryBindingSource.Remove(row);
                
                this.loaded = true;
                // A target that arrived through AddNewItemFromTarget before loading finished is
                // created now and then cleared, so it is used only once.
                if (this.queuedToLoad != null)
                {
                    this.CreateNewItemFromTarget(this.queuedToLoad);
                    this.queuedToLoad = null;
                }
            }
        }


        /// <summary>
        /// Broker handler marshalled to the UI thread. It marks the form to close on save, adopts
        /// the authenticated principal, shows the form if hidden, and creates the entry now or
        /// queues it. Only one target is held while loading, so a later event before load replaces
        /// an earlier queued one.
        /// </summary>
        [EventSubscription("event://LANBEREX/Accounting/CreateNewFloatingWorkItem", ThreadOption = ThreadOption.UserInterface)]
        public void AddNewItemFromTarget(object sender, WorkItemEntryPromptTargetEventArgs args) {
            this._closeOnSave = true;

            // The current thread's principal is set from the authentication service, so code that
            // later runs on this UI thread sees that identity.
            Thread.CurrentPrincipal = WorkItem.Services.Get<ISmartClientAuthenticationService>().Principal;

            if(!this.Visible) {
                // TrayIcon_Click ignores its arguments and toggles visibility. Because this branch
                // runs only while the form is hidden, the call always shows and focuses it.
                this.TrayIcon_Click(null, null);
            }

            if (this.loaded) {
                this.CreateNewItemFromTarget(args.Target);
            } else {
                this.queuedToLoad = args.Target;
            }
         }

        /// <summary>
        /// Starts from a new entry made by CreateEntry and fills it from the target. The duration
        /// becomes zero when none is given. A matter is resolved by ID, and a task type is applied
        /// only when its ID is in taskTypes. Narration becomes the title, and the units editor is
        /// made editable.
        /// </summary>
        private void CreateNewItemFromTarget(WorkItemEntryPromptTarget target)
        {
            var r = this.CreateEntry();

            // When the new entry is already in the presenter's timed entries, the resume/pause
            // handler is invoked for it before the duration is overwritten.
            if(this._presenter.TimedEntries.ContainsKey(r)) {
                this.resumePauseButton_Click(null, null);
            }

            // new TimeSpan(0) is zero ticks, so a target without a duration starts at 00:00:00.
            r.Duration = target.Duration ?? new TimeSpan(0);

            if(target.MatterID.HasValue)
            {
                var matter = this._presenter.GetMatterByID(target.MatterID.Value);
                r.Matter = matter;

                // The matter is added to the selector's initial values only when absent, so
                // repeated targets for the same matter add no duplicates; the lookup is then
                // refreshed to pick up the new value.
                if(!this._matterSelector.InitialValues.Contains(matter)) {
                    this._matterSelector.InitialValues.Add(matter);
                    this.matterSearchLookUpEdit.Refresh();
                }
            }
            if (target.TaskTypeID.HasValue)
            {
                var type = this.taskTypes.Where(tt => tt.TaskTypeID == target.TaskTypeID).FirstOrDefault();
                // An ID that matches no loaded task type is silently ignored, and the entry keeps
                // its current type.
                if (type != null)
                    this.OnTaskTypeSelected(type);
            }
         
            r.Title = target.Narration;
            
            this.unitsTextEdit.Properties.ReadOnly = false;
            
        }

        /// <summary>
        /// ObjectBuilder creates a new presenter for this view. The setter links the presenter back
        /// to the form and loads the user's accounting settings. When no stored config or config
        /// data exists, a default AccountingUserConfig is used.
        /// </summary>
        [CreateNew]
        public WorkItemEntryListViewPresenter Presenter {
            set {
                this._presenter = value;
                this._presenter.View = this;
                
                // The settings are read at user scope, under this config key and the "Global"
                // section, for the presenter's current user ID.
                ConfigurationSetting config = this._presenter.ConfigurationService.GetConfig(ConfigScopeType.User, "config://SelbeRa/Accounting/UserConfig", "Global", this._presenter.Identity.UserID);
                if(config != null && config.ConfigData != null)
                    this._userConfig = ConfigurationUtils.Unpack<AccountingUserConfig>(config.ConfigData);
                else
                    this._userConfig = new AccountingUserConfig();
             }
        }

        /// <summary>
        /// Each call flips visibility, and focus is requested only when the form has just been
        /// shown.
        /// </summary>
        private void TrayIcon_Click(Object sender, EventArgs e) {
                this.Visible = !this.Visible;

                if(this.Visible) {
                    this.Focus();
                }
        }

        private void WorkItemEntryFlyoutForm_Leave(object sender, EventArgs e) {

        }

        /// <summary>
        /// Visibility and taskbar display are switched off before base.OnLoad, so the form lives
        /// only behind the tray icon. The matter selector and narration auto-corrector are created
        /// here, after the designer controls exist.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            this.Visible = false;
            this.ShowInTaskbar = false;

            base.OnLoad(e);

            // Matter selection box
            this._matterSelector = new MatterSelector(this.matterSearchLookUpEdit){ HideMattersWithTimeEntryRestrictions = true};
            this._matterSelector.ItemSelectionCommitted += new EventHandler<LANBEREX.SmartClient.Infrastructure.Interface.SelectEventArgs>(matterListView_SelectionCommitted);
            // Adding the selector to the WorkItem's items places it in the CAB container with the
            // form.
            this.WorkItem.Items.Add(_matterSelector);

            taskTypeAutoCorrector = new AutoCorrector(this.narrationMemoEdit);
            // This assigns the list reference that taskTypes holds at load time.
            taskTypeAutoCorrector.TaskTypes = this.taskTypes;
            taskTypeAutoCorrector.MatchChanged += new MatchEventHandler(taskTypeAutoCorrector_MatchChanged);
        }

        private void taskTypeAutoCorrector_MatchChanged(object sender, LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<FormattedTaskType> e) {
            // A null match is ignored, so losing a match in the narration never clears an already
            // chosen task type.
            if(e.Data == null) {
                return;
            }

            this.OnTaskTypeSelected(e.Data);
        }

        private void taskTypeLookUpEdit_EditValueChanged(object sender, EventArgs e) {
            // Any EditValue that is not a long turns into null through the as-cast, and the
            // handler returns without changing anything.
            var value = this.taskTypeLookUpEdit.EditValue as long?;

            if(value == null) {
                return;
            }

            var row =
                this.taskTypes.Where(tt => tt.TaskTypeID == value).FirstOrDefault();

            if(row == null) {
                return;
            }

            this.OnTaskTypeSelected(row);
            // The error on the task type lookup is cleared only after a known task type has been
            // applied.
            dxErrorProvider.SetError(this.taskTypeLookUpEdit, null);
        }

        /// <summary>
        /// Resolves the chosen tag ID against workItemTags and writes its Inner object onto the
        /// focused grid entry. Unknown IDs, a null value, or no focused entry leave everything
        /// unchanged.
        /// </summary>
        private void workItemTagLookUpEdit_EditValueChanged(object sender, EventArgs e) {
            var value = this.workItemTagLookUpEdit.EditValue as long?;

            if (value == null) {
                return;
            }

            var row =
                this.workItemTags.Where(tt => tt.WorkItemTagID == value).FirstOrDefault();

            if (row == null) {
                return;
            }

            // Update the inner object
            var entry = (FormattedWorkItemEntry)this.entryListGridView.GetRow(this.entryListGridView.FocusedRowHandle);

            if (entry != null) {
                // When the entry already carries this tag ID, it returns without reassigning, so
                // selecting the same tag again changes nothing.
                if (entry.WorkItemTagID == row.WorkItemTagID) {
                    return;
                }

                entry.WorkItemTag = row.Inner;
            }           
        }

        /// <summary>
        /// Switches the editor between the timed panel and the itemised panel, then stores the type
        /// ID on the focused entry. Values that are not a short are ignored.
        /// </summary>
        private void itemTypeLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            var value = this.itemTypeLookUpEdit.EditValue as short?;

            if(value == null) {
                return;
            }

            // Time item
            if (value == (int?)WorkItemType.TimedFee) {
                this.itemisedPanelControl.Visible = false;
                this.timeItemPanel.Visible = true;
            } else {
                // Every non-timed type starts with a quantity of "1" whenever it is selected.
                this.quantityTextEdit.Text = "1";
                this.itemisedPanelControl.Visible = true;
                this.timeItemPanel.Visible = false;
            }

            this.OnItemTypeChanged(value);
            // After a type change, the error shown on the task type lookup is cleared.
            dxErrorProvider.SetError(this.taskTypeLookUpEdit, null);
        }

        /// <summary>
        /// Writes the new type ID onto the grid's focused entry. When no row is focused or the
        /// value is null, nothing is changed.
        /// </summary>
        private void OnItemTypeChanged(short? newValue) {
            var entry = (FormattedWorkItemEntry)this.entryListGridView.GetRow(this.entryListGridView.FocusedRowHandle);
            if(entry != null && newValue != null) {
                entry.WorkItemTypeID = newValue.Value;
            }
        }

    }
}
