/*
 * Shows reminder tasks in an editable DevExpress grid whose unbound columns are filled on demand
 * by a private TaskRow wrapper. Cell editors route edits to handlers that change the selected
 * ReminderInfo in place and queue it through UpdateTask. SaveChanges then creates or updates each
 * queued task and announces it as a local notification. It runs whenever the focused row changes,
 * or when a new row is committed with Tab or Ctrl+N. Changes made elsewhere arrive through OnEvent
 * once RegisterForEvents is on, and reach the grid through Add, Remove and Update, which marshal
 * to the UI thread. When the grid is sorted by Priority, rows can be dragged to renumber and save
 * priorities; LoadPreferences restores the saved layout and attaches the custom Priority comparer.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using CMS.Business;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.FollowUp;
using CMS.Business.Reminder;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Business.Hooks;
using CMS.Business.Security.Shared;
using CMS.Business.Search;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.Case.Digest;
using CMS.Ui.FollowUp;
using CMS.Ui.Notification;
using CMS.Ui.MenuCommands;
using CMS.Ui.Forms;
using CMS.Ui.Util;
using CMS.Ui.Forms.Search;
using CMS.Ui.Preference;
using CMS.Ui.Reminder.Wizards;
using CMS.Ui.SnapIn;
using CMS.Ui.User;
using CMS.Ui.Diary.Sync;
using CMS.Config;
using CMS.Util;

namespace CMS.Ui.Diary.Beta.Features
{
	/// <summary>
	/// Hosts one GridControl and acts as a notification sink for reminder events; all grid state
	/// lives in the fields below and is built once in the constructor.
	/// </summary>
	public class TaskListViewControl : System.Windows.Forms.UserControl, INotificationSink
	{
		#region Control declarations
		/// <summary>
		/// Created in CustomInitializeComponent; its DataSource is expected to be a
		/// BindingList&lt;TaskRow&gt;, and most members check for that type before touching rows.
		/// </summary>
		private DevExpress.XtraGrid.GridControl gridControl = null;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView;
		private RepositoryItemImageComboBox imageRepositoryItem = null;
		/// <summary>
		/// Shared by every editable Boolean column (Handled and, when present, Key Date); its
		/// Changing event is where ticking Handled can be vetoed.
		/// </summary>
		private RepositoryItemCheckEdit checkEdit = new RepositoryItemCheckEdit();
		private RepositoryItemTextEdit textEdit = new RepositoryItemTextEdit();
		/// <summary>
		/// Used for When and Reminder Date; it fires EditValueChanged in buffered mode after a
		/// configurable pause, 5000 ms by default, so a date is not stored on every keystroke.
		/// </summary>
		private RepositoryItemDateEdit dateEdit = new RepositoryItemDateEdit();
		/// <summary>
		/// Editor for the Client, case and Document columns; pressing Return in it runs a search
		/// and relinks the task rather than storing typed text.
		/// </summary>
		private RepositoryItemTextEdit searchTextEdit = new RepositoryItemTextEdit();
		/// <summary>
		/// Lists an empty entry followed by every follow-up type name; the chosen text is mapped
		/// back to a FollowUpType in OnFollowUpChanged.
		/// </summary>
		private RepositoryItemComboBox colorEdit = new RepositoryItemComboBox();
		/// <summary>
		/// Filled with a UserItem per active user, sorted by friendly name. When two users share a
		/// friendly name, both get their ID appended, e.g. two users named Front Desk with IDs 4
		/// and 9 become "Front Desk(4)" and "Front Desk(9)".
		/// </summary>
		private RepositoryItemComboBox userEdit = new RepositoryItemComboBox();
		private RepositoryItemMemoEdit memoEdit = new RepositoryItemMemoEdit();
		/// <summary>
		/// Editor for Integer columns such as % Completed: range 0 to 100, stepping by 25, with a
		/// percentage mask.
		/// </summary>
		private RepositoryItemSpinEdit spinEdit = new RepositoryItemSpinEdit();
		private RepositoryItemSpinEdit spinEdit2 = new RepositoryItemSpinEdit();
		/// <summary>
		/// Holds the display text of each ReminderTimeComboBox value; OnTaskReminderDueChanged maps
		/// the chosen text back to its item.
		/// </summary>
		private RepositoryItemComboBox dueEdit = new RepositoryItemComboBox();
		/// <summary>
		/// Editor for the Priority column: range 0 to 100, stepping by 1.
		/// </summary>
		private RepositoryItemSpinEdit prioritySpinEdit = new RepositoryItemSpinEdit();
		private System.ComponentModel.IContainer components = null;
		#endregion

		#region Member declarations
		/// <summary>
		/// Raised with the first selected task when the selection changes, after a save of the
		/// selected task, and just before TaskChecked.
		/// </summary>
		[field: NonSerialized]
		public event TaskEventHandler SelectedTaskChanged;
		/// <summary>
		/// Raised when Handled is ticked on a saved task; a subscriber can set the ref cancel flag
		/// to keep the box unticked.
		/// </summary>
		[field: NonSerialized]
		public event TaskCancelEventHandler TaskChecked;
		/// <summary>
		/// Receives grid key presses that are not Ctrl+C, or Ctrl+V while copied tasks are waiting.
		/// </summary>
		[field: NonSerialized]
		public event KeyEventHandler TaskKeyDown;
		/// <summary>
		/// Raised once per task actually added to the list; tasks whose ID is already present do
		/// not raise it.
		/// </summary>
		[field: NonSerialized]
		public event TaskEventHandler TaskAdded;
		[field: NonSerialized]
		public event TaskEventHandler TaskUpdated;
		[field: NonSerialized]
		public event TaskEventHandler TaskDeleted;
		/// <summary>
		/// Raised on F5 so the owner can refetch; the control does not reload anything itself.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler ReloadTasks;
		/// <summary>
		/// Users whose tasks belong in this list; a task's ToUser must match one of them by ID to
		/// be accepted by CurrentlyValidForCreate.
		/// </summary>
		private List<IUserInfo> currentUsers = null;
		private DevExpress.Utils.ToolTipController toolTipController;
		/// <summary>
		/// When set, the list is scoped to one linked record; new rows are linked to it and
		/// incoming tasks must link to the same ID.
		/// </summary>
		private IDDInfoDescriptor currentViewInfo = null;
		/// <summary>
		/// Also serves as the default When of the next new row. OnDateValueChaging overwrites it
		/// with the date being typed, and OnValidateRow resets it to MIN_VALUE once a row is
		/// validated.
		/// </summary>
		private DateTime currentStartDate = DateTime.Now;
		/// <summary>
		/// Remembered from the user combo while editing, used as ToUser by OnInitNewTask, and
		/// cleared after row validation.
		/// </summary>
		private IUserInfo selectedToUser = null;
		private DateTime currentEndDate = DateTime.Now;
		/// <summary>
		/// AllActive makes ThreadSafeUpdate drop handled tasks; any value other than AllTasks makes
		/// OnEvent remove tasks that an update marks as handled.
		/// </summary>
		private TaskStatus currentStatus = TaskStatus.AllTasks;
		private TaskViews currentView = TaskViews.ByDay;
		private bool allowNew = true;
		/// <summary>
		/// Built once in CustomInitializeComponent and reused by every context menu; their Enabled
		/// flag is reset each time the menu is built.
		/// </summary>
		private List<CMSMenuCommand> taskMenuCommands = null;
		private BindingList<TaskRow> values = new BindingList<TaskRow>();
		/// <summary>
		/// Tasks edited but not yet saved; UpdateTask adds each task only once, OnSetRowCellStyle
		/// shows them in bold, and SaveChanges, CancelChanges and Escape empty the list.
		/// </summary>
		private List<ReminderInfo> dirtyTasks = new List<ReminderInfo>();
		/// <summary>
		/// Snapshot of the selection taken on Ctrl+C; each entry is deep-copied into a new task on
		/// Ctrl+V.
		/// </summary>
		private List<ReminderInfo> copyReminders = new List<ReminderInfo>();
		/// <summary>
		/// Hit info of the last left press on a data row; it is the drag source for reordering and
		/// a double-click only opens a wizard while it is set.
		/// </summary>
		private GridHitInfo downHitInfo = null;
		/// <summary>
		/// Handle from the notification service while registered; INVALID_ID means not registered.
		/// </summary>
		private int cookie = InfoBase.INVALID_ID;
		/// <summary>
		/// Set by OnValidateRow and read by OnEditorKeyDown to decide whether the new row may be
		/// saved.
		/// </summary>
		private bool validNewRow = false;
		/// <summary>
		/// Part of the layout file name, so layouts saved under another version number are ignored.
		/// </summary>
		private static int PreferenceVersion = 1;
		/// <summary>
		/// The 20-pixel column with an empty field name, kept pinned at visible index 0 by
		/// OnColumnPositionChanged.
		/// </summary>
		private GridColumn fixedFirstColumn = null;
		/// <summary>
		/// Set when columns are moved, resized or sorted; SavePreferences rewrites an existing
		/// layout file only while this is true.
		/// </summary>
		private bool columnsChanged = false;
		/// <summary>
		/// Priority style items of the logged-on user, loaded once. An item applies to a row when
		/// its Order equals the row's Priority, which drives cell colours and the Priority tooltip.
		/// </summary>
		private List<TaskPriorityStyleItem> tpsis = new List<TaskPriorityStyleItem>();
		#endregion

		#region Properties
		public List<IUserInfo> CurrentUsers
		{
            // Returns a fresh empty list when nothing is assigned, so items added to the returned
            // list are not kept.
            get { return currentUsers == null ? (new List<IUserInfo>()) : currentUsers; }
			set { currentUsers = value; }
		}

		public IDDInfoDescriptor CurrentViewInfo
		{
			get { return currentViewInfo; }
			set
			{
				currentViewInfo = value;

                // Locks the three link columns while the list is scoped to a record. The case
                // column is named after DomainManager.Instance.CaseSingular, and each name must
                // match a column created in CustomInitializeComponent.
                List<string> columnsToDisable = new List<string>() { "Client", DomainManager.Instance.CaseSingular, "Document" };
                foreach (string columnName in columnsToDisable)
                {
                    this.gridView.Columns[columnName].OptionsColumn.ReadOnly = (value != null);
                }
			}
		}

		public DateTime CurrentStartDate
		{
			// MIN_VALUE's date counts as unset and falls back to now, because OnValidateRow resets
			// the field to MIN_VALUE after each new row.
			get { return (currentStartDate.Date == DateTimeUtil.MIN_VALUE.Date) ? DateTime.Now : currentStartDate; }
			set { currentStartDate = value; }
		}

		public DateTime CurrentEndDate
		{
			get { return (currentEndDate.Date == DateTimeUtil.MIN_VALUE.Date) ? DateTime.Now : currentEndDate; }
			set { currentEndDate = value; }
		}

		public TaskStatus CurrentStatus
		{
			get { return currentStatus; }
			set { currentStatus = value; }
		}

		public TaskViews CurrentView
		{
			get { return currentView; }
			set { currentView = value; }
		}

		public bool AllowNew
		{
			get { return allowNew; }
			set 
			{ 
				allowNew = value;
				// Shows or hides the "Click here to add a new Task" row at the top of the grid.
				this.gridView.OptionsView.NewItemRowPosition = (value) ? NewItemRowPosition.Top : NewItemRowPosition.None;
			}
		}

		public bool CheckBoxes
		{
			// Reads and writes the AllowEdit flag of the When column.
			get { return this.gridView.Columns["When"].OptionsColumn.AllowEdit; }
			set { this.gridView.Columns["When"].OptionsColumn.AllowEdit = value; }
		}

		public List<ReminderInfo> DirtyTasks
		{
            get { return dirtyTasks == null ? (new List<ReminderInfo>()) : dirtyTasks; }
			set { dirtyTasks = value; }
		}

		public List<ReminderInfo> SelectedTasks
		{
			get
			{
				// Maps each selected row handle to its index in the BindingList, so the result
				// follows selection order regardless of sorting or grouping.
				List<ReminderInfo> list = new List<ReminderInfo>();

				if (!(this.gridControl.DataSource is BindingList<TaskRow>))
				{
					return list;
				}

				BindingList<TaskRow> tasks = this.gridControl.DataSource as BindingList<TaskRow>;
				foreach (int row in this.gridView.GetSelectedRows())
				{
					list.Add(tasks[this.gridView.GetDataSourceRowIndex(row)].Task);
				}

				// We got the selected rows, but if we're on the last row, and it's a new blank one we need to add it to the list
				if (this.gridView.IsNewItemRow(this.gridView.FocusedRowHandle))
				{
					int index = this.gridView.GetDataSourceRowIndex(this.gridView.FocusedRowHandle);
					if ((index >= 0) && (index < tasks.Count))
					{
						list.Add(tasks[index].Task);
					}
				}

				return list;
			}
			set
			{
				BindingList<TaskRow> tasks = this.gridControl.DataSource as BindingList<TaskRow>;
				if ((tasks == null) || (tasks.Count == 0))
				{
					return;
				}

				// Matches each requested task by ID with a linear scan and adds its row to the
				// current selection; earlier selections are not cleared, and IDs not present are
				// skipped.
				foreach (ReminderInfo selectTask in value)
				{
					for (int loop = 0; loop < tasks.Count; loop++)
					{
						if (tasks[loop].Task.ID == selectTask.ID)
						{
							this.gridView.SelectRow(this.gridView.GetRowHandle(loop));
							break;
						}
					}
				}
			}
		}

		public ReminderInfo SelectedTask
		{
			get
			{
				List<ReminderInfo> list = this.SelectedTasks;
				// Takes the first task in the order GetSelectedRows returns, or null when nothing
				// is selected.
				return (list.Count == 0) ? null : list[0];
			}
			set
			{
				// Null is ignored, so the current selection is left unchanged.
				if (value == null)
				{
					return;
				}

				this.SelectedTasks = new List<ReminderInfo>() { value };
			}
		}

		/// <summary>
		/// Little helper function to return true if ALL the
		/// tasks are unhandled.
		/// </summary>
		/// <param name="tasks"></param>
		/// <returns></returns>
		private bool IsAllUnhandled(List<ReminderInfo> tasks)
		{
			// An empty list returns true, which is why ContextMenuCommands also requires at least
			// one task.
			foreach (ReminderInfo taskInfo in tasks)
			{
				if (taskInfo.Status != ReminderStatus.Unhandled)
				{
					return false;
				}
			}
			 
			return true;
		}

		private CMSMenuCommand[] ContextMenuCommands
		{
			get
			{
				// The menu is built in a fixed order: Handle (only if every selected task is
				// unhandled), Create (if AllowNew), then Print with the shared task commands and
				// Follow Up. Snap-in commands follow for a single workflow task, and Synchronise
				// comes last when task sync is on.
				List<ReminderInfo> list = this.SelectedTasks;

				ArrayList commands = new ArrayList();
				if ((list.Count > 0) && this.IsAllUnhandled(list))
				{
					commands.Add( new MenuCommands.HandleTaskMenuCommand(this) );
				}
				if (commands.Count > 0)
				{
					commands.Add(new SeparatorMenuCommand());
				}

				if (this.AllowNew)
				{
					commands.Add(new MenuCommands.CreateTaskMenuCommand(
						CurrentUsers.FirstOrDefault() ?? UserInfo.EmptyUser,
						DateTimeUtil.StartOfDay(CurrentStartDate), 
						this.CurrentViewInfo));
				}

				if (list.Count > 0)
				{
					commands.Add(new MenuCommands.PrintTaskMenuCommand(this));
					commands.Add(new SeparatorMenuCommand());

					foreach (CMSMenuCommand command in this.taskMenuCommands)
					{
						// Modify works on one task, so it is disabled whenever more than one task
						// is selected; every other shared command is re-enabled.
						command.Enabled = (list.Count <= 1 || !(command is MenuCommands.ModifyTaskMenuCommand));
						commands.Add(command);
					}

					List<IFollowUpInfo> items = new List<IFollowUpInfo>(list.ToArray());
					FollowUpMenuCommand menuCommand = new FollowUpMenuCommand(items, EnumUtil.GetDescription(NotificationClass.REMINDER), CurrentUsers.FirstOrDefault() ?? UserInfo.EmptyUser, this.CurrentStartDate);

					commands.Add(new SeparatorMenuCommand());
					commands.Add(menuCommand);
				}

				// Any other SnapIn commands to add to the menu?
				// NOTE: The below code will only display SnapIns that work on a ReminderInfo object and not just an array of them.
				if (list.Count == 1 && list[0] != null && list[0].RequestId != InfoBase.INVALID_ID)
				{
					ArrayList snapInCommands = SnapInManager.Instance.GetSnapInMenuCommands(list[0]);
					if (snapInCommands != null && snapInCommands.Count > 0)
					{
						commands.Add(new SeparatorMenuCommand());
						commands.AddRange(snapInCommands);
					}
				}

				if (CMS.Ui.Diary.Sync.OutlookDiarySync.SynchroniseTasks)
				{
					commands.Add(new SeparatorMenuCommand());
					commands.Add(new SynchroniseMenuCommand(true, false, false));
				}

				// Every element added above must be a CMSMenuCommand, or the typed ToArray
				// conversion throws.
				return (CMSMenuCommand[])commands.ToArray(typeof(CMSMenuCommand));
			}
		}

		public ReminderInfo[] Tasks
		{
			get
			{
				List<ReminderInfo> list = new List<ReminderInfo>();

				// Returns every task in the data source in list order, including rows the grid
				// currently filters out.
				BindingList<TaskRow> rows = this.gridControl.DataSource as BindingList<TaskRow>;
				if (rows == null)
				{
					return list.ToArray();
				}
				foreach (TaskRow row in rows)
				{
					list.Add(row.Task);
				}

				return list.ToArray();
			}
		}

		public ReminderInfo[] VisibleTasks
		{
			get
			{
				List<ReminderInfo> list = new List<ReminderInfo>();

				BindingList<TaskRow> rows = this.gridControl.DataSource as BindingList<TaskRow>;
				if (rows == null)
				{
					return list.ToArray();
				}
				// Walks row handles 0 to RowCount-1 in display order, so filtered rows are left
				// out and the grid's sort order is kept.
				for (int loop = 0 ; loop < this.gridView.RowCount ; loop++)
				{
					list.Add((rows[gridView.GetDataSourceRowIndex(loop)]).Task);
				}

				return list.ToArray();
			}
		}

		public bool IsGrouped
		{
			get { return (this.gridView.GroupedColumns.Count > 0); }
		}

		/// <summary>
		/// Set to False to disable listening on task events.
		/// </summary>
		public bool RegisterForEvents
		{
			set
			{
				// Setting the same value twice has no effect; true registers only when not already
				// registered, and false unregisters only when a cookie is held.
				if (this.cookie != InfoBase.INVALID_ID && value == false)
				{
					BusinessAdapter.Instance.Notification.Unregister(this.cookie);
					this.cookie = InfoBase.INVALID_ID;
				}
				else if (this.cookie == InfoBase.INVALID_ID && value == true)
				{
					this.cookie = BusinessAdapter.Instance.Notification.Register(this, NotificationClass.REMINDER.ToString(), NotificationType.ALL);
				}
			}
		}

		public bool EnablePriority
		{
			set
			{
				// AllowDrop gates drag reordering in OnMouseMove; the loop then hides the column
				// whose field name is Priority, compared without case.
				this.gridControl.AllowDrop = value;
				foreach (GridColumn col in this.gridView.Columns)
				{
					if (string.Compare(col.FieldName, "Priority", true) != 0)
						continue;
					col.Visible = false;
				}

			}
		}
		#endregion

		public TaskListViewControl()
		{
			// InitializeComponent must run first because it creates the components container that
			// the tooltip controller is attached to.
			InitializeComponent();

			CustomInitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			// Disposing the container also disposes the tooltip controller created into it.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.SuspendLayout();
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "TaskListViewControl";
			this.Size = new System.Drawing.Size(643, 337);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Builds editors, grid, columns and menu commands in that order. Columns follow the order
		/// of the field map. Key Date is added only when the first case model found has a key date
		/// attribute. Editor choice comes from the unbound type and is then overridden by field
		/// name for memo, follow-up, search, user, due and priority columns. Priority uses custom
		/// sort mode, which only takes effect once LoadPreferences attaches OnCustomColumnSort.
		/// </summary>
		private void CustomInitializeComponent()
		{
			// Setup repository controls
			this.imageRepositoryItem = new RepositoryItemImageComboBox();
			((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)(this.imageRepositoryItem)).AutoHeight = false;
			((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)(this.imageRepositoryItem)).Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.imageRepositoryItem.GlyphAlignment = DevExpress.Utils.HorzAlignment.Near;

			this.spinEdit2.MinValue = this.spinEdit.MinValue = 0;
			this.spinEdit2.MaxValue = this.spinEdit.MaxValue = 100;
			this.spinEdit2.Increment = 1;
			this.spinEdit.Increment = 25;
			this.spinEdit.Mask.EditMask = "##0 %%;";
			this.spinEdit2.IsFloatValue = false;

			var lookup = new Dictionary<string, List<IUserInfo>>(StringComparer.OrdinalIgnoreCase);
			foreach (var user in UserSessionProxy.Instance.ActiveUsers)
			{
				if (!lookup.ContainsKey(user.FriendlyName))
				{
					lookup[user.FriendlyName] = new List<IUserInfo>();
				}
				lookup[user.FriendlyName].Add(user);
			}
			var userNames = new List<string>(lookup.Keys);
			userNames.Sort();
			foreach (var username in userNames)
			{
				foreach (var user in lookup[username])
				{
					string name = (lookup[username].Count() == 1) ? user.FriendlyName : string.Format("{0}({1})", user.FriendlyName, user.ID);
					this.userEdit.Items.Add(new UserItem(name, user));
				}
			}

			foreach (ReminderTimeComboBox.TimeItem item in ReminderTimeComboBox.VALUES)
			{
				this.dueEdit.Items.Add(item.text);
			}

			this.colorEdit.CloseUp += new DevExpress.XtraEditors.Controls.CloseUpEventHandler(OnFollowUpSelected);
			this.colorEdit.Items.Add(String.Empty);
			foreach (FollowUpType type in FollowUpDisplayManager.Instance.FollowUpTypes)
			{
				this.colorEdit.Items.Add(type.ToString());
			}

			this.prioritySpinEdit.MinValue = this.spinEdit.MinValue = 0;
			this.prioritySpinEdit.MaxValue = this.spinEdit.MaxValue = 100;
			this.prioritySpinEdit.Increment = 1;

			foreach (TaskPriorityStyleItem item in BusinessAdapter.Instance.Reminder.GetAllTaskPriorityStyles(Authentication.Instance.LoggedOnUser))
			{
				tpsis.Add(item);
			}
			#region Repository item events

			this.userEdit.AllowMouseWheel = CMSConfigurationSettings.GetConfigBoolean("cms.task.list.mousewheel.enabled", true);
			this.userEdit.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.OnTaskUserChanged);
			this.userEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.OnTaskUserChanging);
			this.colorEdit.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.OnFollowUpChanged);
			this.checkEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(OnTaskCheckChanging);
			this.checkEdit.EditValueChanged += new EventHandler(OnTaskBoolChanged);
			this.textEdit.EditValueChanged += new EventHandler(OnTaskTextChanged);
			this.textEdit.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
			this.dateEdit.EditValueChanged += new EventHandler(OnTaskDateChanged);
			this.dateEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(OnDateValueChaging);
			this.dateEdit.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
			this.dateEdit.EditValueChangedDelay = CMSConfigurationSettings.GetConfigInt("cms.task.dateeditor.pause", 5000);
			this.memoEdit.EditValueChanged += new EventHandler(OnTaskTextChanged);
			this.memoEdit.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
			this.memoEdit.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.memoEdit.Appearance.Options.UseTextOptions = true;
			this.dueEdit.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.OnTaskReminderDueChanged);
			this.searchTextEdit.KeyDown += new KeyEventHandler(this.OnSearchEditKeyDown);
			this.spinEdit.EditValueChanged += new EventHandler(OnTaskSpinChanged);
			this.spinEdit.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
			this.spinEdit2.EditValueChanged += new EventHandler(OnTaskSpinChanged);
			this.spinEdit2.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
			this.prioritySpinEdit.EditValueChanged += new EventHandler(OnTaskSpinChanged);
			this.prioritySpinEdit.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
			this.dateEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
			this.dateEdit.Mask.EditMask = "g";
			this.dateEdit.Mask.UseMaskAsDisplayFormat = true;
			this.dateEdit.NullDate = DateTimeUtil.MIN_VALUE.Date;
			this.toolTipController = new DevExpress.Utils.ToolTipController(components);
			this.toolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(toolTipController_GetActiveObjectInfo);
			#endregion

			// Setup the controls for this control
			this.gridControl = new GridControl();
			this.gridView = new GridView();
			this.gridControl.SuspendLayout();
			this.SuspendLayout();

			#region Setup the GridView
			this.gridView.GridControl = this.gridControl;
			this.gridView.Name = "gridView";
			this.gridView.OptionsView.ColumnAutoWidth = false;
			this.gridView.OptionsDetail.EnableDetailToolTip = true;
			this.gridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(OnTaskSelectionChanged);
			this.gridView.KeyDown += new KeyEventHandler(OnTaskKeyDown);
			this.gridView.DoubleClick += new EventHandler(OnTaskDoubleClicked);
			this.gridView.RowCellStyle += new RowCellStyleEventHandler(OnSetRowCellStyle);
			this.gridView.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(OnCustomUnboundColumnData);
			this.gridView.InitNewRow += new InitNewRowEventHandler(OnInitNewTask);
			this.gridView.ValidateRow += new DevExpress.XtraGrid.Views.Base.ValidateRowEventHandler(OnValidateRow);
			this.gridView.InvalidRowException += new DevExpress.XtraGrid.Views.Base.InvalidRowExceptionEventHandler(OnInvalidRowException);
			this.gridView.ShowingEditor += new System.ComponentModel.CancelEventHandler(OnShowingCellEditor);
			this.gridView.OptionsView.NewItemRowPosition = NewItemRowPosition.Top;
			this.gridView.NewItemRowText = "Click here to add a new Task";
			this.gridView.MouseMove += new MouseEventHandler(OnMouseMove);
			this.gridView.MouseDown += new MouseEventHandler(OnMouseDown);
			this.gridView.MouseUp += new MouseEventHandler(OnMouseUp);
			this.gridView.KeyDown += new KeyEventHandler(OnKeyDown);
			this.gridView.ColumnPositionChanged += new EventHandler(OnColumnPositionChanged);
			this.gridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(OnCustomDrawCell);
			this.gridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(OnFocusedRowChanged);
			this.gridView.ColumnWidthChanged += new DevExpress.XtraGrid.Views.Base.ColumnEventHandler(OnColumnWidthChanged);
			this.gridView.StartSorting += new EventHandler(OnStartSorting);

			this.gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
			#endregion

			#region Setup GridControl a.k.a. the control
			// 
			// gridControl
			// 
			this.gridControl.AllowDrop = true;
			this.gridControl.Dock = DockStyle.Fill;
			this.gridControl.Location = new System.Drawing.Point(0, 0);
			this.gridControl.MainView = this.gridView;
			this.gridControl.Name = "gridControl";
			this.gridControl.Size = new System.Drawing.Size(575, 377);
			this.gridControl.TabIndex = 0;
			this.gridControl.ViewCollection.AddRange(new BaseView[] { this.gridView });
			this.gridControl.ToolTipController = this.toolTipController;

			// Add repository controls
			this.gridControl.RepositoryItems.Add(this.imageRepositoryItem);
			this.gridControl.RepositoryItems.Add(this.checkEdit);
			this.gridControl.RepositoryItems.Add(this.dateEdit);
			this.gridControl.RepositoryItems.Add(this.textEdit);
			this.gridControl.RepositoryItems.Add(this.colorEdit);
			this.gridControl.RepositoryItems.Add(this.userEdit);
			this.gridControl.RepositoryItems.Add(this.memoEdit);
			this.gridControl.RepositoryItems.Add(this.dueEdit);
			this.gridControl.RepositoryItems.Add(this.spinEdit);
			this.gridControl.RepositoryItems.Add(this.spinEdit2);
			this.gridControl.RepositoryItems.Add(this.prioritySpinEdit);

			// Setup events for dragging rows around
			this.gridControl.DragOver += new DragEventHandler(OnDragOver);
			this.gridControl.DragDrop += new DragEventHandler(OnDragDrop);
			this.gridControl.DragLeave += new EventHandler(OnDragLeave);
			this.gridControl.EditorKeyDown += new KeyEventHandler(OnEditorKeyDown);

			// Configure the control
			this.gridControl.DataSource = new BindingList<TaskRow>();
			this.gridControl.CausesValidation = false;

			// Add the control
			this.Controls.Add(this.gridControl);

			#endregion

			#region Setup Columns
			bool keyDateAttributeFound = false;
			foreach (IDataDrivenModel model in DDMdlCache.Instance.GetModels(true).Values)
			{
				if (model is IDataDrivenCaseModel)
				{
					keyDateAttributeFound = (ScheduleTaskHook.GetKeyDateAttribute(model) != null);
					break;
				}
			}

			Dictionary<string, UnboundColumnType> map = new Dictionary<string, UnboundColumnType>()
			{
				{ string.Empty, UnboundColumnType.String }, 
				{ "Handled", UnboundColumnType.Boolean },
				{ "When", UnboundColumnType.DateTime },
				{ "Reference", UnboundColumnType.String },
				{ "Subject", UnboundColumnType.String },
				{ "Message", UnboundColumnType.String },
				{ "Client", UnboundColumnType.String },
				{ DomainManager.Instance.CaseSingular, UnboundColumnType.String },
				{ "Document", UnboundColumnType.String },
				{ "From", UnboundColumnType.String },
				{ "To", UnboundColumnType.String },
				{ "Handled By", UnboundColumnType.String },
				{ "Follow Up", UnboundColumnType.String },
				{ "Workflow", UnboundColumnType.String },
				{ "% Completed", UnboundColumnType.Integer },
				{ "Priority", UnboundColumnType.Integer },
				{ "Key Date", UnboundColumnType.Boolean },
				{ "Reminder Date", UnboundColumnType.DateTime },
				{ "Reminder Due", UnboundColumnType.String },
				{ "Reminder User", UnboundColumnType.String },
				{ "Reminder Note", UnboundColumnType.String },
			};

			List<string> readOnlyColumns = new List<string>() { "Key Date", "Workflow", "Reference", "From", "Workflow" };

			foreach (string fieldname in map.Keys)
			{
				// Don't show Key Dates if no attribute set
				if (string.Compare(fieldname, "Key Date", true) == 0 && !keyDateAttributeFound)
				{
					continue;
				}

				GridColumn column = this.gridView.Columns.AddField(fieldname);
				column.View.OptionsSelection.MultiSelect = true;
				column.Caption = fieldname;
				column.UnboundType = map[fieldname];
				column.Visible = true;
				column.OptionsColumn.AllowEdit = !readOnlyColumns.Contains(fieldname);
				column.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
				column.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
				if (column.OptionsColumn.AllowEdit)
				{
					if (column.UnboundType == UnboundColumnType.Boolean)
					{
						column.ColumnEdit = this.checkEdit;
					}
					else if(column.UnboundType == UnboundColumnType.DateTime)
					{
						column.ColumnEdit = this.dateEdit;
						column.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
						column.DisplayFormat.FormatString = "g";
						column.GroupInterval = DevExpress.XtraGrid.ColumnGroupInterval.DateRange;
						column.ColumnEdit.NullText = string.Empty;
					}
					else if (column.UnboundType == UnboundColumnType.String)
					{
						column.ColumnEdit = this.textEdit;
					}
					else if (column.UnboundType == UnboundColumnType.Integer)
					{
						column.ColumnEdit = this.spinEdit;
						column.ColumnEdit.NullText = string.Empty;
					}
				}

				if (string.Compare(column.FieldName, string.Empty, true) == 0)
				{
					column.OptionsFilter.AllowFilter = false;
					column.OptionsColumn.AllowMove = false;
					column.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
					column.OptionsColumn.AllowEdit = false;
					column.OptionsColumn.AllowFocus = false;
					column.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
					column.OptionsColumn.AllowShowHide = false;
					column.OptionsColumn.AllowSize = false;
					column.OptionsColumn.FixedWidth = true;
					column.Width = 20;
					column.Caption = string.Empty;
					this.fixedFirstColumn = column;
				}

				if (string.Compare(column.FieldName, "Message", true) == 0 || string.Compare(column.FieldName, "Reminder Note", true) == 0)
				{
					column.ColumnEdit = this.memoEdit;
				}

				if (string.Compare(column.FieldName, "Follow Up", true) == 0)
				{
					column.ColumnEdit = colorEdit;
				}
				else if (string.Compare(column.FieldName, "Client", true) == 0 || 
						string.Compare(column.FieldName, DomainManager.Instance.CaseSingular, true) == 0 || 
						string.Compare(column.FieldName, "Document", true) == 0)
				{
					column.ColumnEdit = this.searchTextEdit;
				}
				else if (string.Compare(column.FieldName, "To", true) == 0 || string.Compare(column.FieldName, "Reminder User", true) == 0)
				{
					column.ColumnEdit = this.userEdit;
				}
				else if (string.Compare(column.FieldName, "Reminder Due", true) == 0)
				{
					column.ColumnEdit = this.dueEdit;
				}
				else if (string.Compare(column.FieldName, "Priority", true) == 0)
				{
					column.ColumnEdit = this.prioritySpinEdit;
					column.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
				}
			}
			#endregion
			 
			#region Setup task menu commands
			this.taskMenuCommands = new List<CMSMenuCommand>();
			this.taskMenuCommands.Add(new MenuCommands.SaveTaskMenuCommand(this));
			this.taskMenuCommands.Add(new MenuCommands.ModifyTaskMenuCommand(this));
			this.taskMenuCommands.Add(new MenuCommands.ReassignTaskMenuCommand(this));
			this.taskMenuCommands.Add(new MenuCommands.QuickFileTaskMenuCommand(this));
			this.taskMenuCommands.Add(new MenuCommands.CopyTaskMenuCommand(this));
			this.taskMenuCommands.Add(new MenuCommands.DeleteTaskMenuCommand(this));
			this.taskMenuCommands.Add(new MenuCommands.OpenTaskLinkMenuCommand(this));
			this.taskMenuCommands.Add(new MenuCommands.MoveTaskForwardMenuCommand(this));
			#endregion

			this.gridControl.ResumeLayout(false);
			this.ResumeLayout(false);
		}

        /// <summary>
        /// Queues a task for the next SaveChanges; the ref parameter is only read, and a task
        /// already queued is not added twice.
        /// </summary>
        private void UpdateTask(ref ReminderInfo taskInfo)
		{
			if (this.dirtyTasks == null)
			{
				this.dirtyTasks = new List<ReminderInfo>();
			}

			if (!this.dirtyTasks.Contains(taskInfo))
			{
				this.dirtyTasks.Add(taskInfo);
			}
		}

		/// <summary>
		/// Only forgets which tasks are pending and reverts the grid's current row; values already
		/// written into ReminderInfo objects by the edit handlers are not restored here.
		/// </summary>
		public void CancelChanges()
		{
			this.dirtyTasks = new List<ReminderInfo>();
			this.gridView.CancelUpdateCurrentRow();
		}

		public bool SaveChanges()
		{
			try
			{
				// Iterates a copy, because raising SelectedTaskChanged or the notifications below
				// may lead back into code that touches the dirty list.
				List<ReminderInfo> tasks = new List<ReminderInfo>(this.DirtyTasks);
				List<TaskRow> invalidRows = new List<TaskRow>();
				for (int loop = 0; loop < tasks.Count; loop++)
				{
					ReminderInfo taskInfo = tasks[loop];
					// An INVALID_ID marks a task never stored; it is created, and the grid row
					// that held the unsaved instance is removed after the loop, while the CREATE
					// notification announces the stored task.
					if (taskInfo.ID == InfoBase.INVALID_ID)
					{
						TaskRow row = this.GetRow(taskInfo);
						BusinessAdapter.Instance.Reminder.CreateReminder(ref taskInfo, Authentication.Instance.LoggedOnUser);
						if (row != null)
						{
							invalidRows.Add(row);
						}
						EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.REMINDER, NotificationType.CREATE, taskInfo));
					}
					else
					{
						// HandledBy is derived from status on every update: the logged-on user for
						// handled tasks, the empty user otherwise.
						taskInfo.HandledBy = taskInfo.Status == ReminderStatus.Handled ? Authentication.Instance.LoggedOnUser.ID : UserInfo.EmptyUser.ID;
						BusinessAdapter.Instance.Reminder.UpdateReminder(taskInfo, Authentication.Instance.LoggedOnUser);
						EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.REMINDER, NotificationType.UPDATE, taskInfo));

						ReminderInfo selected = this.SelectedTask;
						if ((selected != null) && (selected.ID == taskInfo.ID))
						{
							if (this.SelectedTaskChanged != null)
							{
								this.SelectedTaskChanged(taskInfo);
							}
						}
					}
				}

				// Cleared only after every task saved; if any call throws, the catch leaves the
				// dirty list as it was and returns false after logging and a message box.
				this.DirtyTasks = new List<ReminderInfo>();
				foreach (TaskRow row in invalidRows)
				{
					(this.gridControl.DataSource as BindingList<TaskRow>).Remove(row);
				}

				return true;
			}
			catch (Exception exc)
			{
				CMSLogger.Logger.Error(exc);
				MessageBox.Show("Failed to save changes", DomainManager.Instance.Domain, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Information);
			}

			return false;
		}

		public bool SavePreferences(string name)
		{
			// Builds a per-name layout file, e.g. name "Diary" gives
			// "<ConfigRoot>\<ClientPath>\Diary-TaskListViewControl.1.xml". The file is written
			// when missing or when columns changed, and true is returned either way.
			string folder = string.Format("{0}\\{1}", PreferenceController.ConfigRoot, PreferenceController.ClientPath);
			FileSystemLayer.GetOrCreateDirectory(folder);
			string file = string.Format("{0}\\{1}-TaskListViewControl.{2}.xml", folder, name, PreferenceVersion);
			if (!FileSystemLayer.FileExists(file) || this.columnsChanged)
			{
				FileSystemLayer.TryDeleteIfExists(file);
				this.gridView.SaveLayoutToXml(file);
			}
			return true;
		}

		public bool LoadPreferences(string name)
		{
			string folder = string.Format("{0}\\{1}", PreferenceController.ConfigRoot, PreferenceController.ClientPath);
			FileSystemLayer.GetOrCreateDirectory(folder);
			string file = string.Format("{0}\\{1}-TaskListViewControl.{2}.xml", folder, name, PreferenceVersion);
			// ForceInitialize makes sure the columns exist before the saved layout is applied to
			// them.
			this.gridControl.ForceInitialize();
			if (FileSystemLayer.FileExists(file))
			{
				this.gridView.RestoreLayoutFromXml(file);
			}
			// Restoring the layout is not a user change, so the flag is reset before the custom
			// Priority sort handler is attached.
			this.columnsChanged = false;
			this.gridView.CustomColumnSort += new CustomColumnSortEventHandler(OnCustomColumnSort);
			return true;
		}

		public void Clear()
		{
			// Runs ThreadSafeClear on the grid's thread when called from another thread.
			if (this.gridControl.InvokeRequired)
			{
				this.gridControl.Invoke(new ThreadSafeMethod(this.ThreadSafeClear), new object[] { this.gridControl });
				return;
			}
			ThreadSafeClear(this.gridControl);
		}

		public bool Contains(ReminderInfo taskInfo)
		{
			if (this.gridControl.InvokeRequired)
			{
				// Invoke returns object, so the bool result of ThreadSafeContains is unboxed here;
				// matching is by task ID.
				return (bool)this.gridControl.Invoke(new ThreadSafeReturnMethod(this.ThreadSafeContains), new object[] { taskInfo });
			}
			return ThreadSafeContains(taskInfo);
		}

		public void Add(ReminderInfo taskInfo)
		{
			this.AddRange(new List<ReminderInfo>() { taskInfo });
		}

		public void AddRange(List<ReminderInfo> tasks)
		{
			// An empty list returns before any marshalling or BeginUpdate.
			if (tasks.Count == 0)
			{
				return;
			}

			if (this.gridControl.InvokeRequired)
			{
				this.gridControl.Invoke(new Action<List<ReminderInfo>>(ThreadSafeAddTasks), new object[] { tasks });
				return;
			}
			ThreadSafeAddTasks(tasks);
		}

		public void Remove(ReminderInfo taskInfo)
		{
			if (this.gridControl.InvokeRequired)
			{
				this.gridControl.Invoke(new ThreadSafeMethod(this.ThreadSafeRemove), new object[] { taskInfo });
				return;
			}
			ThreadSafeRemove(taskInfo);
		}

		public void Update(ReminderInfo taskInfo)
		{
			if (this.gridControl.InvokeRequired)
			{
				this.gridControl.Invoke(new ThreadSafeMethod(this.ThreadSafeUpdate), new object[] { taskInfo });
				return;
			}
			ThreadSafeUpdate(taskInfo);
		}

		public void OnEvent(ObjectEventArgs e)
		{
			// Only ReminderInfo payloads are handled; CREATE events that do not fit the current
			// view are dropped before the switch.
			ReminderInfo taskInfo = e.EventObject as ReminderInfo;
			if (taskInfo == null)
			{
				return;
			}

			if (e.EventType == NotificationType.CREATE)
			{
				if (!this.CurrentlyValidForCreate(taskInfo))
				{
					return;
				}
			}

			// If the current view is not showing all tasks then handled tasks are removed
			if (e.EventType == NotificationType.UPDATE && this.CurrentStatus != TaskStatus.AllTasks && taskInfo.Status == ReminderStatus.Handled)
			{
				this.Remove(taskInfo);
			}

			switch (e.EventType)
			{
				case NotificationType.CREATE:
					this.Add(taskInfo);
					break;
				case NotificationType.DELETE:
					this.Remove(taskInfo);
					break;
				case NotificationType.UPDATE:
					// A task already listed is refreshed in place; one not listed is added when it
					// now fits the view, for example after being reassigned to a current user.
					if (this.Contains(taskInfo))
					{
						this.Update(taskInfo);
					}
					else
					{
						if (this.CurrentlyValidForCreate(taskInfo))
						{
							this.Add(taskInfo);
						}
					}
					break;
			}
		}

		/// <summary>
		/// Accepts a task only if it links to the scoped record (when one is set) and fits the
		/// view. For day, week and month views, that means the same local period as
		/// CurrentStartDate, a ToUser in CurrentUsers, and not handled. For instance, a ByWeek view
		/// starting Wednesday accepts an unhandled task for a listed user due Friday of the same
		/// week.
		/// </summary>
		private bool CurrentlyValidForCreate(ReminderInfo taskInfo)
		{
			if (taskInfo == null)
			{
				return false;
			}

			if (currentViewInfo != null)
			{
				if ((taskInfo.Info == null) || (taskInfo.Info.ID != currentViewInfo.ID))
				{
					return false;
				}
			}

			switch (this.currentView)
			{
				case TaskViews.ByDay:
					if (DateTimeUtil.StartOfDay(CurrentStartDate) != DateTimeUtil.StartOfDay(DateTimeUtil.ToLocalDt(taskInfo.When))
						|| (this.CurrentUsers.Any(u => u.ID == taskInfo.ToUser.ID)) == false || taskInfo.Status == ReminderStatus.Handled)
					{
						return false;
					}
					break;

				case TaskViews.ByWeek:
					if (DateTimeUtil.StartOfWeek(CurrentStartDate) != DateTimeUtil.StartOfWeek(DateTimeUtil.ToLocalDt(taskInfo.When))
						|| (this.CurrentUsers.Any(u => u.ID == taskInfo.ToUser.ID)) == false || taskInfo.Status == ReminderStatus.Handled)
					{
						return false;
					}
					break;

				case TaskViews.ByMonth:
					if (DateTimeUtil.StartOfMonth(CurrentStartDate) != DateTimeUtil.StartOfMonth(DateTimeUtil.ToLocalDt(taskInfo.When))
						|| (this.CurrentUsers.Any(u => u.ID == taskInfo.ToUser.ID)) == false || taskInfo.Status == ReminderStatus.Handled)
					{
						return false;
					}
					break;

				case TaskViews.AllTime:
					// With a scoped record, AllTime accepts any user and status once the record ID
					// check above has passed; without one, the user and handled checks still
					// apply.
					if ((this.currentViewInfo == null) && ((this.CurrentUsers.Any(u => u.ID == taskInfo.ToUser.ID)) == false || taskInfo.Status == ReminderStatus.Handled))
					{
						return false;
					}
					break;

				default:
					// Any other view value never accepts incoming tasks.
					return false;
			}
			return true;
		}

		#region Events

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// This is a work around for a bug in the control.
			// When pre-sorting by priority on the first load, it appears
			// to reverse the sorting
			if ((gridView.SortedColumns.Count == 1) && (string.Compare(gridView.SortedColumns[0].FieldName, "Priority", true) == 0))
			{
				// Clearing the sort order and setting it back makes the grid sort again; an order
				// of None becomes Ascending.
				DevExpress.XtraGrid.Columns.GridColumn sortedColumn = this.gridView.SortedColumns[0];
				DevExpress.Data.ColumnSortOrder order = sortedColumn.SortOrder;
				sortedColumn.SortOrder = DevExpress.Data.ColumnSortOrder.None;
				sortedColumn.SortOrder = order == DevExpress.Data.ColumnSortOrder.None ? DevExpress.Data.ColumnSortOrder.Ascending : order;
			}
		}

		/// <summary>
		/// Called by the grid before it commits a row and directly by OnEditorKeyDown. validNewRow
		/// ends true unless the Key Date rule fails, and a missing ToUser is replaced by the
		/// logged-on user in either case.
		/// </summary>
		private void OnValidateRow(object sender, DevExpress.XtraGrid.Views.Base.ValidateRowEventArgs e)
		{
			TaskRow row = e.Row as TaskRow;
			if (row == null)
			{
				return;
			}

			this.validNewRow = true;

			if (row.Task.KeyDate && !(row.Task.Info is ICaseInfoDescriptor))
			{
				this.validNewRow = e.Valid = false;
				// The error is attached to the case column, which is made visible if hidden so the
				// message can be seen.
				this.gridView.SetColumnError(this.gridView.Columns[DomainManager.Instance.CaseSingular], string.Format("Key Dates can only be set for {0}", DomainManager.Instance.CasePlural));
				if (!this.gridView.VisibleColumns.Contains(this.gridView.Columns[DomainManager.Instance.CaseSingular]))
				{
					this.gridView.Columns[DomainManager.Instance.CaseSingular].Visible = true;
				}
			}

			// Don't allow saving / creating tasks that have no To User
			if (row.Task.ToUser.ID == UserInfo.EmptyUser.ID)
			{
				row.Task.ToUser = Authentication.Instance.LoggedOnUser;
			}

			// Clear for next note
			this.currentStartDate = DateTimeUtil.MIN_VALUE;
			selectedToUser = null;
		}

		private void OnInvalidRowException(object sender, DevExpress.XtraGrid.Views.Base.InvalidRowExceptionEventArgs e)
		{
			// There are some situations that the grid is calling this after it has committed the creation
			// Recreating the row that's triggering the firing here, and it really does seem
			// to be limited to deleting using CTRL+D on the delete menu command.
			// We have manually committed this row to database, so don't let the grid control throw its undo
			// its not in a position to UNDO
			e.ExceptionMode = DevExpress.XtraEditors.Controls.ExceptionMode.NoAction;
		}

		private void OnFocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			// Apply changes if the user has decided to make a new row
			// Do it before committing changes to make sure items have a chance to resort, otherwise we have a problem editing the task
			// if we edit the task and go to another row then it won't resort
			// if the task then gets put into the position it wants and we try to edit it, we're not editing the right row
			
			this.SaveChanges();
		}

		private void OnEditorKeyDown(object sender, KeyEventArgs e)
		{
			// Tab from the last visible column, or Ctrl+N, while on the new row: the editor value
			// is posted and the row committed, then validated again. The row is saved only if
			// validation passed, and focus then leaves the new row.
			if (((e.KeyCode == Keys.Tab && e.Shift == false && this.gridView.FocusedColumn == this.gridView.VisibleColumns[this.gridView.VisibleColumns.Count - 1]) || (e.KeyCode == Keys.N && e.Control)) &&
				this.gridView.IsNewItemRow(this.gridView.FocusedRowHandle))
			{
				// If Valid creation of the row, set top most row to focus so we can see the sorted order
				this.validNewRow = false;
				this.gridView.PostEditor();
				this.gridView.UpdateCurrentRow();
				this.OnValidateRow(this.gridView, new DevExpress.XtraGrid.Views.Base.ValidateRowEventArgs(this.gridView.FocusedRowHandle, this.gridView.GetRow(this.gridView.FocusedRowHandle)));
				if (this.validNewRow)
				{
					this.SaveChanges();
					this.gridView.FocusedRowHandle = -1;
				} 
			}
			else if (e.KeyCode == Keys.Escape)
			{
				// Escape forgets every queued task, not only the one in the current row.
				this.dirtyTasks = new List<ReminderInfo>(); // Clear dirty tasks - cancel changes to all items
				this.gridView.CancelUpdateCurrentRow();
			}
		}

		/// <summary>
		/// Formats % Completed as text, e.g. 25 becomes "25 %". Each row then gets the style item
		/// whose Order equals its Priority text, drawn with the handled style when Handled is true.
		/// Otherwise the overdue style is used once When has passed, else the normal style. Rows
		/// without a priority are not styled. Only the first matching item is applied, and Follow
		/// Up cells that hold a value keep their follow-up colours.
		/// </summary>
		private void OnCustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
		{
			// Draw percentages as a percentage?
			if (string.Compare(e.Column.FieldName, "% Completed", true) == 0 && e.CellValue != null)
			{
				e.DisplayText = string.Format("{0} %", e.CellValue);
			}

			foreach (TaskPriorityStyleItem item in tpsis)
			{
				if (e.Column.FieldName == "Follow Up")
				{
					if (!String.IsNullOrEmpty((string)gridView.GetRowCellValue(e.RowHandle, gridView.Columns["Follow Up"])))
					{
						continue;
					}
				}

				if (gridView.GetRowCellValue(e.RowHandle, gridView.Columns["Priority"]) == null)
					continue;

				if ((item.Order.ToString() == gridView.GetRowCellValue(e.RowHandle, gridView.Columns["Priority"]).ToString()))
				{
					if (((bool)gridView.GetRowCellValue(e.RowHandle, gridView.Columns["Handled"])))
					{
						e.Appearance.BackColor = Color.FromArgb(item.HandledBackColour);
						e.Appearance.ForeColor = Color.FromArgb(item.HandledForeColour);
						FontStyle _style = FontStyle.Regular;

						if (item.HandledBold) _style = FontStyle.Bold;
						if (item.HandledItalics) _style = _style | FontStyle.Italic;
						if (item.HandledStrikethrough) _style = _style | FontStyle.Strikeout;

						e.Appearance.Font = new Font(e.Appearance.Font.FontFamily, e.Appearance.Font.Size, _style);
					}
					else
					{
						if (DateTime.Now > (DateTime)gridView.GetRowCellValue(e.RowHandle, gridView.Columns["When"]))
						{
							e.Appearance.BackColor = Color.FromArgb(item.OverdueBackColour);
							e.Appearance.ForeColor = Color.FromArgb(item.OverdueForeColour);
							FontStyle _style = FontStyle.Regular;

							if (item.OverdueBold) _style = FontStyle.Bold;
							if (item.OverdueItalics) _style = _style | FontStyle.Italic;

							e.Appearance.Font = new Font(e.Appearance.Font.FontFamily, e.Appearance.Font.Size, _style);
						}
						else
						{
							e.Appearance.BackColor = Color.FromArgb(item.NormalBackColour);
							e.Appearance.ForeColor = Color.FromArgb(item.NormalForeColour);
							FontStyle _style = FontStyle.Regular;

							if (item.NormalBold) _style = FontStyle.Bold;
							if (item.NormalItalics) _style = _style | FontStyle.Italic;

							e.Appearance.Font = new Font(e.Appearance.Font.FontFamily, e.Appearance.Font.Size, _style);
						}
					}

					break;
				}
			}
		}

		/// <summary>
		/// Tasks with a priority above zero are ordered ahead of unprioritised ones; for those two
		/// mixed cases the result's sign is flipped for descending order. Two prioritised tasks
		/// compare by number (3 before 5 ascending), and two unprioritised ones compare by When.
		/// </summary>
		private void OnCustomColumnSort(object sender, CustomColumnSortEventArgs e)
		{
			// Equality means if they are both zero they both have no values
			if (e.Column.FieldName == "Priority")
			{
				TaskRow row1 = e.RowObject1 as TaskRow;
				TaskRow row2 = e.RowObject2 as TaskRow;

				if (row1.Task.Priority <= 0 && row2.Task.Priority > 0)
				{
					e.Result = 1;
					e.Result *= e.SortOrder == DevExpress.Data.ColumnSortOrder.Ascending ? 1 : -1;
				}
				else if (row1.Task.Priority > 0 && !(row2.Task.Priority > 0))
				{
					e.Result = -1;
					e.Result *= e.SortOrder == DevExpress.Data.ColumnSortOrder.Ascending ? 1 : -1;
				}
				else if (row1.Task.Priority > 0 && row2.Task.Priority > 0)
				{
					e.Result = row1.Task.Priority == row2.Task.Priority ? 0 : row1.Task.Priority > row2.Task.Priority ? 1 : -1;
				}
				else if (row1.Task.Priority <= 0 && !(row2.Task.Priority > 0))
				{
					e.Result = row1.Task.When.CompareTo(row2.Task.When);
				}
				else
				{
					e.Handled = false;
					return;
				}

				e.Handled = true;
			}
			else e.Handled = false;
		}

		/// <summary>
		/// The new row is always editable. With no selected task the editor is refused, and handled
		/// tasks that belong to a workflow are locked.
		/// </summary>
		private void OnShowingCellEditor(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ReminderInfo taskInfo = null;
			if (this.gridView.IsNewItemRow(this.gridView.FocusedRowHandle))
			{
				return;
			}

			taskInfo = this.SelectedTask;
			if (taskInfo == null)
			{
				e.Cancel = true;
				return;
			}

			if(taskInfo.Status == ReminderStatus.Handled && taskInfo.RequestId != InfoBase.INVALID_ID)
			{
				e.Cancel = true;
				return;
			}

			List<string> columnsToAllow = new List<string>();
			columnsToAllow.Add("Client");
			columnsToAllow.Add(DomainManager.Instance.CaseSingular);
			columnsToAllow.Add("Document");
			foreach (string columnName in columnsToAllow)
			{
				if (string.Compare(this.gridView.FocusedColumn.FieldName, columnName, true) == 0)
				{
					return;
				}
			}
		}

		private void OnSearchEditKeyDown(object sender, KeyEventArgs e)
		{
			// Does nothing in a record-scoped list, where the link columns are read-only, or when
			// the focused column is the last visible one.
			if (this.CurrentViewInfo != null || (this.gridView.VisibleColumns.Count > 0 && this.gridView.FocusedColumn == this.gridView.VisibleColumns[this.gridView.VisibleColumns.Count - 1]))
			{
				return;
			}

			try
			{
				Cursor.Current = Cursors.WaitCursor;
				TextEdit textEdit = sender as TextEdit;
				// Acts only on plain Return with non-blank text; Shift+Return and every other key
				// pass through.
				if (textEdit == null || e.Shift != false || e.KeyCode != Keys.Return || String.IsNullOrWhiteSpace(textEdit.Text))
				{
					return;
				}

				ReminderInfo taskInfo = this.SelectedTask;
				if (taskInfo == null)
				{
					return;
				}

				IDDInfoDescriptor result = null;
				bool search = false;
				List<SearchType> searchTypes = new List<SearchType>();

				// Work out what we're doing
				if (this.gridView.FocusedColumn.FieldName == "Client")
				{
					searchTypes.Add(new SearchType(DefaultInfoTypes.Instance.ClientType));
				}
				else if (this.gridView.FocusedColumn.FieldName == DomainManager.Instance.CaseSingular)
				{
					searchTypes.Add(new SearchType(DefaultInfoTypes.Instance.CaseType));
					// Only the case column sets this flag, so only case searches are narrowed to
					// the task's client.
					search = true;
				}
				else if (this.gridView.FocusedColumn.FieldName == "Document")
				{
					searchTypes.Add(new SearchType(DefaultInfoTypes.Instance.DocumentType));
				}
				else
				{
					return;
				}

				SearchTextParser parser = new SearchTextParser();

				// Client specific filter for searches
				if (taskInfo.Info is IClientInfoDescriptor && search)
				{
					parser.Add("ClientID", taskInfo.Info.ID.ToString(), SearchFieldsAppendType.ANY_WORDS);
					parser.PadddedAnd();
					parser.OpenBracket();
				}

				string text = textEdit.Text.Trim();
				bool leadingWildcard = text.StartsWith("*");
				bool trailingWildcard = text.EndsWith("*");
				// The text is wrapped in wildcards without doubling them, e.g. "smith" and
				// "smith*" both become "*smith*".
				text = string.Format("{0}{1}{2}", leadingWildcard ? string.Empty : "*", text, trailingWildcard ? string.Empty : "*");
				parser.Add(text);

				if (taskInfo.Info is IClientInfoDescriptor && search)
				{
					parser.CloseBracket();
				}

				SearchDetails details = new SearchDetails(parser.Text, searchTypes);
				details.Total = CMSConfigurationSettings.GetConfigInt("cms.search.list.total", 100);
				details.MaxResults = CMSConfigurationSettings.GetConfigInt("cms.search.list.max", 1000);
				ISearchPagedResult results = SearchMgmtSessionSingleton.Session.Search(details, false);

				// No hits shows a message; exactly one is used directly, and several open a
				// browser dialog where cancelling leaves the task unchanged.
				if (results.TotalResults == 0)
				{
					MessageBox.Show("No results found.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				if (results.TotalResults == 1)
				{
					result = results.Results[0].InfoDes;
				}
				else
				{
					SearchBrowserForm form = new SearchBrowserForm();
					form.Results = results;
					if (form.ShowDialog() == DialogResult.Cancel || form.SelectedResult == null)
					{
						return;
					}
					result = form.SelectedResult.InfoDes;
				}

				// The chosen record becomes the task's link and the task is queued for saving.
				taskInfo.Info = result;
				this.UpdateTask(ref taskInfo);

			}
			catch (Exception exc)
			{
				CMSLogger.Logger.Error(exc);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Handled tasks are drawn struck out and queued tasks in bold, combining both when they
		/// apply. Follow Up cells take their colours from FollowUpDisplayManager for the task.
		/// </summary>
		private void OnSetRowCellStyle(object sender, RowCellStyleEventArgs e)
		{
			TaskRow row = (this.gridView.GetRow(e.RowHandle) as TaskRow);
			if (row == null)
			{
				return;
			}

			bool handled = false;
			bool dirty = false;
			if (row.Task.Status == ReminderStatus.Handled)
			{
				handled = true;
			}

			if (this.dirtyTasks.Contains(row.Task))
			{
				dirty = true;
			}

			if (handled || dirty)
			{
				FontStyle style = handled ? FontStyle.Strikeout : FontStyle.Regular;
				if (dirty)
				{
					style = style | FontStyle.Bold;
				}
				Font font = new Font(e.Column.AppearanceCell.Font, style);
				e.Appearance.Font = font;
			}

			if (string.Compare(e.Column.FieldName, "Follow Up", true) == 0 &&
				(row.Task.FollowUp != FollowUpType.None || row.Task.FollowUp != FollowUpType.Complete))
			{
				string text = string.Empty;
				Color backColor = Color.White;
				Color foreColor = Color.Black;
				FollowUpDisplayManager.Instance.GetDetails(row.Task,
					ref text,
					ref backColor,
					ref foreColor);
				e.Appearance.BackColor = backColor;
				e.Appearance.ForeColor = foreColor;
			}
		}

		/// <summary>
		/// If another column is dragged to the first position, the fixed empty column is put back
		/// at index 0.
		/// </summary>
		private void OnColumnPositionChanged(object sender, EventArgs e)
		{
			this.columnsChanged = true;
			GridColumn column = sender as GridColumn;
			if (this.fixedFirstColumn != null && column != null)
			{
				if (column.VisibleIndex == 0)
				{
					if (this.fixedFirstColumn != column)
					{
						this.fixedFirstColumn.VisibleIndex = 0;
					}
				}
			}
		}

		private void OnStartSorting(object sender, EventArgs e)
		{
			this.columnsChanged = true;
		}

		private void OnColumnWidthChanged(object sender, ColumnEventArgs e)
		{
			this.columnsChanged = true;
		}

		/// <summary>
		/// Runs when the new row starts. When comes from the date last typed, else start of today,
		/// stored as UTC. A scoped record becomes the link, and its client, case and document names
		/// are filled in through the shared caches. From is the logged-on user, and To is the
		/// picked user or the logged-on user. The row is queued for saving.
		/// </summary>
		private void OnInitNewTask(object sender, InitNewRowEventArgs e)
		{
			TaskRow row = (this.gridView.GetRow(this.gridView.FocusedRowHandle) as TaskRow);
			if (row == null)
			{
				return;
			}
			this.gridView.SelectRow(this.gridView.FocusedRowHandle);

			ReminderInfo taskInfo = row.Task;
			taskInfo.When = (this.currentStartDate == DateTimeUtil.MIN_VALUE) ? DateTimeUtil.StartOfDay(DateTime.Now).ToUniversalTime() : this.currentStartDate.ToUniversalTime();

			Dictionary<string, object> set = new Dictionary<string, object>();

			if (this.currentViewInfo != null)
			{
				taskInfo.Info = this.currentViewInfo;
				
				if (this.currentViewInfo is IClientInfoDescriptor)
				{
					set["Client"] = this.currentViewInfo.Name;
				}
				else if (this.currentViewInfo is ICaseInfoDescriptor)
				{
					ICaseInfoDescriptor descriptor = this.currentViewInfo as ICaseInfoDescriptor;
					if (false == TaskRow.ClientLookup.ContainsKey(descriptor.ClientId))
					{
						// The client lookup may return null; that null is cached, and the name is
						// then not filled in.
						TaskRow.ClientLookup[descriptor.ClientId] = ClientMgmtSessionSingleton.Session.GetClientDescriptor(descriptor.ClientId);
					}
					if (TaskRow.ClientLookup[descriptor.ClientId] != null)
					{
						set["Client"] = TaskRow.ClientLookup[descriptor.ClientId].Name;
					}
						set[DomainManager.Instance.CaseSingular] = descriptor.Name;
				}
				else if (this.currentViewInfo is IDocumentInfoDescriptor)
				{
					IDocumentInfoDescriptor descriptor = this.currentViewInfo as IDocumentInfoDescriptor;
					if (false == TaskRow.CaseLookup.ContainsKey(descriptor.InfoId))
					{
						TaskRow.CaseLookup[descriptor.InfoId] = DDCaseMgmtSession.Session.GetCaseDescriptorById(descriptor.InfoId);
					}
					if (false == TaskRow.ClientLookup.ContainsKey(descriptor.FsId))
					{
						TaskRow.ClientLookup[descriptor.FsId] = ClientMgmtSessionSingleton.Session.GetClientDescriptor(descriptor.FsId);
					}
					if (TaskRow.CaseLookup[descriptor.InfoId] != null)
					{
						set[DomainManager.Instance.CaseSingular] = TaskRow.CaseLookup[descriptor.InfoId].Name;
					}
					if (TaskRow.ClientLookup[descriptor.FsId] != null)
					{
						set["Client"] = TaskRow.ClientLookup[descriptor.FsId].Name;
					}
					set["Document"] = descriptor.Name;
				}
			}

			taskInfo.FromUser = Authentication.Instance.LoggedOnUser;
			set["From"] = Authentication.Instance.LoggedOnUser.FriendlyName;
			row.Task.ToUser = (this.selectedToUser != null) ? this.selectedToUser : Authentication.Instance.LoggedOnUser;
			set["To"] = row.Task.ToUser.FriendlyName;
			set["When"] = DateTimeUtil.ToLocalDt(taskInfo.When);

			foreach (string name in set.Keys)
			{
				this.gridView.SetRowCellValue(this.gridView.FocusedRowHandle, name, set[name]);
			}

			this.UpdateTask(ref taskInfo);
			row.Task = taskInfo;
		}

		/// <summary>
		/// Called per cell; the value is computed from the task each time, and the row shares the
		/// control's priority style list.
		/// </summary>
		private void OnCustomUnboundColumnData(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs e)
		{
			BindingList<TaskRow> rows = this.gridControl.DataSource as BindingList<TaskRow>;
			if (rows.Count == 0) return;

			TaskRow row = rows[e.ListSourceRowIndex];
			row.tpsis = tpsis;

			if (row != null)
			{
				e.Value = row.GetFieldValue(e.Column.FieldName);
			}
		}


		private void OnTaskKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Control && e.KeyCode == Keys.C)
			{
				// Ctrl+C keeps references to the selected tasks; they are copied only when pasted.
				this.copyReminders = new List<ReminderInfo>();
				foreach (ReminderInfo taskInfo in this.SelectedTasks)
				{
					this.copyReminders.Add(taskInfo);
				}
			}
			else if (e.Control && e.KeyCode == Keys.V && this.copyReminders.Count > 0)
			{
				try
				{
					Cursor.Current = Cursors.WaitCursor;
					foreach (ReminderInfo reminder in this.copyReminders)
					{
						// Each paste creates a stored deep copy: new ID, unhandled, from the
						// current user, due now in UTC, and without a workflow link. An exception
						// stops the copies that remain.
						ReminderInfo newReminder = EntityUtil.DeepCopy<ReminderInfo>(reminder);
						newReminder.ID = InfoBase.INVALID_ID;
						newReminder.Status = ReminderStatus.Unhandled;
						newReminder.FromUser = Authentication.Instance.LoggedOnUser;
						newReminder.When = DateTimeUtil.CurrentUtcTime;
						newReminder.RequestId = InfoBase.INVALID_ID;
						BusinessAdapter.Instance.Reminder.CreateReminder(ref newReminder, Authentication.Instance.LoggedOnUser);
						EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.REMINDER, NotificationType.CREATE, newReminder));
						this.Add(newReminder);
					}
				}
				catch (Exception exc)
				{
					CMSLogger.Logger.Error(exc);
				}
				finally
				{
					Cursor.Current = Cursors.Default;
				}
			}
			else if (this.TaskKeyDown != null)
			{
				this.TaskKeyDown(sender, e);
			}
		}

		/// <summary>
		/// Forwards only the first selected task, or null, not the whole selection.
		/// </summary>
		void OnTaskSelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
		{
			if (this.SelectedTaskChanged != null)
			{
				this.SelectedTaskChanged(this.SelectedTask);
			}
		}

		private void OnFollowUpSelected(object sender, DevExpress.XtraEditors.Controls.CloseUpEventArgs e)
		{
			// Runs when the follow-up list closes and colours the editor to match the chosen type;
			// unknown text leaves the colours unchanged.
			string value = (string)e.Value;

			DevExpress.XtraEditors.ComboBoxEdit edit = sender as DevExpress.XtraEditors.ComboBoxEdit;
			foreach (FollowUpType followUp in FollowUpDisplayManager.Instance.FollowUpTypes)
			{
				if (string.Compare(followUp.ToString(), value, true) == 0)
				{
					edit.BackColor = FollowUpDisplayManager.Instance.GetBackColor(followUp);
					edit.ForeColor = FollowUpDisplayManager.Instance.GetBackColor(followUp);
					break;
				}
			}
		}

		/// <summary>
		/// Remembers the chosen user so that OnInitNewTask can use it when a new row starts.
		/// </summary>
		private void OnTaskUserChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
		{
			if (e.NewValue is UserItem)
			{
				UserItem item = (UserItem)e.NewValue;
				this.selectedToUser = item.User;
			}
		}

		/// <summary>
		/// Like the other edit handlers, it acts only with exactly one selected task, a focused
		/// column, and a selected row or the new row. Text is matched without case against the
		/// combo item text, which may include an "(ID)" suffix. The cell is then given the plain
		/// friendly name.
		/// </summary>
		private void OnTaskUserChanged(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
		{
			try
			{
				if ((e.Value is IUserInfo) || (this.SelectedTasks.Count != 1))
				{
					return;
				}

				DevExpress.XtraEditors.ComboBoxEdit edit = sender as DevExpress.XtraEditors.ComboBoxEdit;

				ReminderInfo taskInfo = this.SelectedTask;
				if (taskInfo == null) 
				{
					return;
				}

				GridColumn column = this.gridView.FocusedColumn;
				if (column == null)
				{
					return;
				}

				int[] selectedRows = this.gridView.GetSelectedRows();
				if ((selectedRows.Length == 0) && !this.gridView.IsNewItemRow(this.gridView.FocusedRowHandle))
				{
					return;
				}

				bool existing = false;
				IUserInfo user = null;
				if (e.Value is string)
				{
					foreach (UserItem item in this.userEdit.Items)
					{
						if (string.Compare(item.Text, e.Value as string, true) == 0)
						{
							user = item.User;
							break;
						}
					}
				}
				else
				{
					user = (e.Value as UserItem).User;
				}
				if (user == null)
				{
					return;
				}

				switch (column.FieldName)
				{
					case "To":
						if (taskInfo.ToUser.ID != user.ID)
						{
							taskInfo.ToUser = user;
							existing = true;
						}
						break;
					case "Reminder User":
						// Choosing a reminder user also defaults the due date to now and the
						// reminder to instant when they were unset.
						if (taskInfo.FollowUpUserID != user.ID)
						{
							taskInfo.FollowUpUserID = user.ID; // Set Followup User
							if (taskInfo.FollowUpDueDate.Date <= DateTimeUtil.MIN_VALUE.Date)
							{
								taskInfo.FollowUpDueDate = System.DateTime.Now.ToUniversalTime();
							}
							if (taskInfo.FollowUpReminder == FollowUpInfoBase.NO_REMINDER)
							{
								taskInfo.FollowUpReminder = FollowUpInfoBase.INSTANT_REMINDER;
							}
							existing = true;
						}
						break;
				}

				if (existing)
				{
					this.UpdateTask(ref taskInfo);
				}

				e.Value = user.FriendlyName;
			}
			catch (Exception exc)
			{
				CMSLogger.Logger.Error(exc);
			}
		}

		/// <summary>
		/// Matches the chosen text against the follow-up type names without case; text that matches
		/// none, including the empty entry, sets None.
		/// </summary>
		private void OnFollowUpChanged(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
		{
			try
			{
				if (this.SelectedTasks.Count != 1)
				{
					return;
				}

				ReminderInfo taskInfo = this.SelectedTask;
				if (taskInfo == null)
				{
					return;
				}

				GridColumn column = this.gridView.FocusedColumn;
				if (column == null)
				{
					return;
				}

				int[] selectedRows = this.gridView.GetSelectedRows();
				if ((selectedRows.Length == 0) && !this.gridView.IsNewItemRow(this.gridView.FocusedRowHandle))
				{
					return;
				}

				bool existing = false;
				switch (column.FieldName)
				{
					case "Follow Up":
						FollowUpType type = FollowUpType.None;
						string text = (string)e.Value;
						foreach (FollowUpType followUp in FollowUpDisplayManager.Instance.FollowUpTypes)
						{
							if (string.Compare(followUp.ToString(), text, true) == 0)
							{
								type = followUp;
								break;
							}
						}

						if (taskInfo.FollowUp != type)
						{
							taskInfo.FollowUp = type;
							existing = true;
						}

						break;
				}

				if (existing)
				{
					this.UpdateTask(ref taskInfo);
				}
			}
			catch (Exception exc)
			{
				CMSLogger.Logger.Error(exc);
			}
		}

		private void OnTaskBoolChanged(object sender, EventArgs e)
		{
			try
			{
				if (!(sender is DevExpress.XtraEditors.CheckEdit))
				{
					return;
				}

				if (this.SelectedTasks.Count != 1)
				{
					return;
				}

				ReminderInfo taskInfo = this.SelectedTask;
				if (taskInfo == null)
				{
					return;
				}

				TaskRow row = this.GetRow(taskInfo);

				GridColumn column = this.gridView.FocusedColumn;
				if (column == null)
				{
					return;
				}

				int[] selectedRows = this.gridView.GetSelectedRows();
				if ((selectedRows.Length == 0) && !this.gridView.IsNewItemRow(this.gridView.FocusedRowHandle))
				{
					return;
				}

				bool value = (bool)((sender as DevExpress.XtraEditors.CheckEdit).EditValue);
				bool existing = false;
				switch (column.FieldName)
				{
					case "Key Date":
						// Unticking Key Date is ignored unless the task is already queued, so a
						// stored task is never queued just to clear its key date here.
						if (!value && !this.dirtyTasks.Contains(taskInfo))
						{
							return;
						}

						if (taskInfo.KeyDate != value)
						{
							taskInfo.KeyDate = value;
							existing = true;
						}
						break;
					case "Handled":
						ReminderStatus status = (value) ? ReminderStatus.Handled : ReminderStatus.Unhandled;
						// Workflow tasks and unchanged statuses are skipped; otherwise the box
						// toggles between Handled and Unhandled.
						if (taskInfo.RequestId != InfoBase.INVALID_ID || taskInfo.Status == status)
						{
							return;
						}
						taskInfo.Status = status;
						existing = true;
						break;
				}

				if (existing)
				{
					this.UpdateTask(ref taskInfo);
				}
			}
			catch (Exception exc)
			{
				CMSLogger.Logger.Error(exc);
			}
		}

		private void OnTaskTextChanged(object sender, EventArgs e)
		{
			try
			{
				// Fires for both the single-line and memo editors; the focused column decides
				// which field receives the text.
				string text = (sender is DevExpress.XtraEditors.TextEdit) ? (string)((sender as DevExpress.XtraEditors.TextEdit).EditValue) : null;
				if (text == null)
				{
					return;
				}

				if (this.SelectedTasks.Count != 1)
				{
					return;
				}

				ReminderInfo taskInfo = this.SelectedTask;
				if (taskInfo == null)
				{
					return;
				}

				GridColumn column = this.gridView.FocusedColumn;
				if (column == null)
				{
					return;
				}

				int[] selectedRows = this.gridView.GetSelectedRows();
				if ((selectedRows.Length == 0) && !this.gridView.IsNewItemRow(this.gridView.FocusedRowHandle))
				{
					return;
				}

				bool existing = false;
				switch (column.FieldName)
				{
					case "Subject":
						// The comparison ignores case, so changing "Call" to "call" is not
						// recorded as an edit.
						if (string.Compare(taskInfo.Subject, text, true) != 0)
						{
							taskInfo.Subject = text;
							existing = true;
						}
						break;
					case "Message":
						if (string.Compare(taskInfo.MessageBody, text, true) != 0)
						{
							taskInfo.MessageBody = text;
							existing = true;
						}
						break;
					case "Reminder Note":
						if (string.Compare(taskInfo.FollowUpNote, text, true) != 0)
						{
							taskInfo.FollowUpNote = text;
							existing = true;
						}
						break;
				}

				if (existing)
				{
					this.UpdateTask(ref taskInfo);
				}
			}
			catch (Exception exc)
			{
				CMSLogger.Logger.Error(exc);
			}
		}

		private void OnTaskReminderDueChanged(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
		{
			try
			{
				if (this.SelectedTasks.Count != 1)
				{
					return;
				}

				ReminderInfo taskInfo = this.SelectedTask;
				if (taskInfo == null)
				{
					return;
				}

				GridColumn column = this.gridView.FocusedColumn;
				if (column == null)
				{
					return;
				}

				int[] selectedRows = this.gridView.GetSelectedRows();
				if ((selectedRows.Length == 0) && !this.gridView.IsNewItemRow(this.gridView.FocusedRowHandle))
				{
					return;
				}

				bool existing = false;
				switch (column.FieldName)
				{
					case "Reminder Due":
						ReminderTimeComboBox.TimeItem item = null;

						if (e.Value is string)
						{
							foreach (ReminderTimeComboBox.TimeItem timeItem in ReminderTimeComboBox.VALUES)
							{
								if (string.Compare(timeItem.text, (string)e.Value, true) == 0)
								{
									item = timeItem;
									break;
								}
							}
						}
						else
						{
							item = (ReminderTimeComboBox.TimeItem)e.Value;
						}

						if (item == null)
						{
							return;
						}

						if (item.data != taskInfo.FollowUpReminder)
						{
							// Choosing no reminder also clears the due date, reminder user and
							// note.
							if (item.data == FollowUpInfoBase.NO_REMINDER)
							{
								// Assume we're going to "No" because the values are default
								// defaults done in set of the followup reminder below
								taskInfo.FollowUpDueDate = DateTimeUtil.MIN_VALUE.ToUniversalTime();
								taskInfo.FollowUpUserID = UserInfo.EmptyUser.ID;
								taskInfo.FollowUpNote = string.Empty;
							}
							taskInfo.FollowUpReminder = item.data;
							existing = true;
						}
						break;
				}

				if (existing)
				{
					this.UpdateTask(ref taskInfo);
				}

				// Marks the parsed value as handled, so the grid keeps the chosen text.
				e.Handled = true;
			}
			catch (Exception exc)
			{
				CMSLogger.Logger.Error(exc);
			}
		}

		private void OnTaskSpinChanged(object sender, EventArgs e)
		{
			try
			{
				DevExpress.XtraEditors.SpinEdit spinEdit = sender as DevExpress.XtraEditors.SpinEdit;
				if (spinEdit == null)
				{
					return;
				}
				if (this.SelectedTasks.Count != 1)
				{
					return;
				}

				ReminderInfo taskInfo = this.SelectedTask;
				if (taskInfo == null)
				{
					return;
				}

				GridColumn column = this.gridView.FocusedColumn;
				if (column == null)
				{
					return;
				}

				int[] selectedRows = this.gridView.GetSelectedRows();
				if ((selectedRows.Length == 0) && !this.gridView.IsNewItemRow(this.gridView.FocusedRowHandle))
				{
					return;
				}

				bool existing = false;
				// Both % Completed and Priority arrive as the spin value converted to int.
				int value = Convert.ToInt32(spinEdit.EditValue);
				switch (column.FieldName)
				{
					case "% Completed":
						if (value != taskInfo.Completed)
						{
							taskInfo.Completed = value;
							existing = true;
						}

						break;
					case "Priority":
						if (value != taskInfo.Priority)
						{
							taskInfo.Priority = value;
							existing = true;
						}
						break;
				}

				if (existing)
				{
					this.UpdateTask(ref taskInfo);
				}
			}
			catch (Exception exc)
			{
				CMSLogger.Logger.Error(exc);
			}
		}

		/// <summary>
		/// Tracks every date being typed, in either date column, so that a new row started
		/// afterwards defaults to it.
		/// </summary>
		private void OnDateValueChaging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
		{
			DateTime? dateTime = e.NewValue as DateTime?;

			if (dateTime != null)
				currentStartDate = dateTime.Value;			
		}
		
		private void OnTaskDateChanged(object sender, EventArgs e)
		{
			try
			{
				DevExpress.XtraEditors.DateEdit dateEdit = sender as DevExpress.XtraEditors.DateEdit;
				if (dateEdit == null)
				{
					return;
				}
				if (this.SelectedTasks.Count != 1)
				{
					return;
				}

				ReminderInfo taskInfo = this.SelectedTask;
				if (taskInfo == null)
				{
					return;
				}

				GridColumn column = this.gridView.FocusedColumn;
				if (column == null)
				{
					return;
				}

				int[] selectedRows = this.gridView.GetSelectedRows();
				if ((selectedRows.Length == 0) && !this.gridView.IsNewItemRow(this.gridView.FocusedRowHandle))
				{
					return;
				}

				bool existing = false;
				// A cleared editor counts as MIN_VALUE's date, and other values are treated as
				// local time.
				DateTime value = (dateEdit.EditValue == null) ? DateTimeUtil.MIN_VALUE.Date : DateTimeUtil.AsLocalDt((DateTime)dateEdit.EditValue);

				switch (column.FieldName)
				{
					case "When":
						// Clearing When is ignored; only a real date that differs from the current
						// one is stored.
						if ((value.Date > DateTimeUtil.MIN_VALUE.Date) && (value != taskInfo.When))
						{
							taskInfo.When = value;
							existing = true;
						}
						break;
					case "Reminder Date":
						TaskRow row = this.GetRow(taskInfo);
						if (row == null)
						{
							break;
						}

						// Clearing Reminder Date resets the whole follow-up: no reminder, marked
						// Complete, no user and no note.
						if (value.Date <= DateTimeUtil.MIN_VALUE.Date)
						{
							row.Task.FollowUpDueDate = DateTimeUtil.MIN_VALUE.ToUniversalTime();
							row.Task.FollowUpReminder = FollowUpInfoBase.NO_REMINDER;
							row.Task.FollowUp = FollowUpType.Complete;
							row.Task.FollowUpUserID = UserInfo.EmptyUser.ID;
							row.Task.FollowUpNote = string.Empty;
							existing = true;
						}
						else if (value != taskInfo.FollowUpDueDate)
						{
							// Setting a new reminder date flags the follow-up Red. If no reminder
							// was chosen it becomes instant, and if no reminder user was set
							// either, the logged-on user is used.
							taskInfo.FollowUpDueDate = value;
							taskInfo.FollowUp = FollowUpType.Red;
							if (taskInfo.FollowUpReminder == FollowUpInfoBase.NO_REMINDER)
							{
								taskInfo.FollowUpReminder = FollowUpInfoBase.INSTANT_REMINDER; // Automatically pick an Instant alert for the user if none has been set.
								if (taskInfo.FollowUpUserID == UserInfo.EmptyUser.ID)
								{
									taskInfo.FollowUpUserID = Authentication.Instance.LoggedOnUser.ID; // Set the usage ID at the same time if none has been previously set. This will default the userlook up value.
								}
							}
							existing = true;
						}
						break;
				}

				if (existing)
				{
					this.UpdateTask(ref taskInfo);
				}
			}
			catch (Exception exc)
			{
				CMSLogger.Logger.Error(exc);
			}
		}

		private void OnTaskCheckChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
		{
			// If not on hand then do nothing
			if (string.Compare(this.gridView.FocusedColumn.FieldName, "Handled", true) != 0)
			{
				return;
			}

			if (this.gridView.SelectedRowsCount == 0)
			{
				e.Cancel = true;
				return;
			}

			ReminderInfo taskInfo = this.SelectedTask;
			// Ticking a stored task needs UPDATE permission on Tasks. SelectedTaskChanged is
			// raised before TaskChecked, and when a subscriber lets the tick stand, the task is
			// marked 100% done and handled by the current user, then refreshed in the grid.
			if (taskInfo != null && taskInfo.ID != InfoBase.INVALID_ID && (bool)e.NewValue == true)
			{
				if (RoleController.Instance.HasPermission("Tasks", new string[] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID) == false)
				{
					MessageBox.Show("You do not have the necessary security clearance to handle this task.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
					e.Cancel = true;
					return;
				}
				if (this.SelectedTaskChanged != null)
				{
					this.SelectedTaskChanged(taskInfo);
				}
				bool cancel = false;
				if (this.TaskChecked != null)
				{
					this.TaskChecked(ref taskInfo, ref cancel);
					if (cancel)
					{
						e.Cancel = true;
					}
					else
					{
						taskInfo.Completed = 100;
						taskInfo.HandledBy = Authentication.Instance.LoggedOnUser.ID;
						this.Update(taskInfo);
					}
				}
			}
			else
			{
				// Unticking, or ticking an unsaved task, is refused only when no task is selected
				// or the task belongs to a workflow.
				e.Cancel = taskInfo == null || taskInfo.RequestId != InfoBase.INVALID_ID;
			}
		}

		private void OnTaskDoubleClicked(object sender, EventArgs e)
		{
			// Ignored unless the preceding press landed on a data row.
			if (this.downHitInfo == null)
			{
				return;
			}
			#region New Task Openned from Tasklist
			ReminderInfo taskInfo = this.SelectedTask;
			ReminderWizard wizard = null;
			if (taskInfo == null)
			{
				// Without a selection, a blank new task is prepared for the current date, first
				// listed user and scoped record; with one, the selected task opens for
				// modification.
				taskInfo = new ReminderInfo(InfoBase.INVALID_ID, string.Empty, DateTimeUtil.AsLocalDt(currentStartDate), string.Empty, Authentication.Instance.LoggedOnUser, this.CurrentUsers.FirstOrDefault() ?? UserInfo.EmptyUser, ReminderStatus.Unhandled, this.CurrentViewInfo);
				wizard = new ReminderWizard(ReminderWizard.ReminderWizardType.New);
				wizard.Reminder = taskInfo;
				wizard.ToUsers = new List<IUserInfo>();
			}
			#endregion
			#region Existing Task Opened from Tasklist
			else
			{
				wizard = new ReminderWizard(ReminderWizard.ReminderWizardType.Modify);
				wizard.Reminder = taskInfo;
			}
			#endregion

			if (wizard == null)
			{
				return;
			}

			wizard.StartPosition = FormStartPosition.CenterParent;
			wizard.ShowDialog();
		}

		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			// Start a new row quickly
			if (e.KeyCode == Keys.N && e.Control)
			{
				// Ctrl+N opens the new row and focuses the first visible column.
				this.gridView.AddNewRow();
				this.gridView.FocusedColumn = this.gridView.VisibleColumns[0]; // Select first column
			}
			else if (e.KeyData == Keys.F5)
			{
				if (this.ReloadTasks != null)
				{
					this.ReloadTasks(this, EventArgs.Empty);
				}
			}
		}

		private void toolTipController_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
		{
			// Shows the name of the matching priority style over Priority cells; the key includes
			// the row handle so each cell gets its own tooltip.
			if (e.SelectedControl != gridControl) return;			

			DevExpress.Utils.ToolTipControlInfo info = null;
			GridView view = gridControl.GetViewAt(e.ControlMousePosition) as GridView;
			if (view == null) return;
			GridHitInfo hitInfo = view.CalcHitInfo(e.ControlMousePosition);
			if (hitInfo.InRowCell)
			{
				object o;
				DevExpress.XtraGrid.Views.Base.GridCell cell = new DevExpress.XtraGrid.Views.Base.GridCell(hitInfo.RowHandle, hitInfo.Column);

				if (cell.Column.FieldName == "Priority")
				{
					int value;
					string key = hitInfo.Column.FieldName + hitInfo.RowHandle.ToString();
					o = gridView.GetRowCellValue(hitInfo.RowHandle, "Priority");
					if (o != null && int.TryParse(o.ToString(), out value))
					{
						TaskPriorityStyleItem style = this.tpsis.FirstOrDefault(a => a.Order == value);
						if (style != null) info = new DevExpress.Utils.ToolTipControlInfo(key, "Priority Style is '" + style.Name + "'");
					}
				}
			}

			if (info != null) e.Info = info;
		}

		private void OnMouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Right)
			{
				return;
			}

			// Uses the cursor's current position rather than the event coordinates, and only opens
			// the menu over a data row, offset 5 pixels from the pointer.
			Point pos = this.PointToClient(Cursor.Position);

			if (pos == System.Drawing.Point.Empty)
			{
				return;
			}

			GridHitInfo hitInfo = this.gridView.CalcHitInfo(pos);
			if (!hitInfo.InRow)
			{
				return;
			}

			PopupMenu menu = new PopupMenu();
			menu.MenuCommands.AddRange(ContextMenuCommands);
			if (menu.MenuCommands.Count != 0)
			{
				menu.TrackPopup(this, this.PointToScreen(new Point(pos.X + 5, pos.Y + 5)));
			}
		}

		private void OnMouseDown(object sender, MouseEventArgs e)
		{
			// Cleared on every press so neither a drag nor a double-click can use an older hit.
			this.downHitInfo = null;

			GridHitInfo hitInfo = this.gridView.CalcHitInfo(new Point(e.X, e.Y));
			if (this.gridView.SortedColumns.Count == 1)
			{
				// Don't allow the grid to be dragged around if not sorted by priority.
				// If in between, we cant reorganise the priorities.
				if (string.Compare(this.gridView.SortedColumns[0].FieldName, "Priority", true) != 0)
				{
					// The hit is still kept for double-clicks; OnMouseMove refuses the drag.
					if (e.Button == MouseButtons.Left && hitInfo.InRow && hitInfo.RowHandle != DevExpress.XtraGrid.GridControl.NewItemRowHandle)
					{
						this.downHitInfo = hitInfo;
					}
					return;
				}
			}

			if (e.Button == MouseButtons.Left && hitInfo.InRow && hitInfo.RowHandle != DevExpress.XtraGrid.GridControl.NewItemRowHandle)
			{
				this.downHitInfo = hitInfo;
			}

		}

		private void OnMouseMove(object sender, MouseEventArgs e)
		{
			// A drag starts only with AllowDrop on, the grid sorted first by Priority, and the
			// pointer moved outside the system drag rectangle centred on the press point.
			if (e.Button == MouseButtons.Left && this.downHitInfo != null && this.gridControl.AllowDrop)
			{
				if (this.gridView.SortedColumns.Count == 0 || string.Compare(this.gridView.SortedColumns[0].FieldName, "Priority", true) != 0)
				{
					return;
				}

				Size dragSize = SystemInformation.DragSize;
				Rectangle dragRect = new Rectangle(new Point(this.downHitInfo.HitPoint.X - dragSize.Width / 2, this.downHitInfo.HitPoint.Y - dragSize.Height / 2), dragSize);

				if (!dragRect.Contains(new Point(e.X, e.Y)))
				{
					this.gridControl.DoDragDrop(this.downHitInfo, DragDropEffects.All);
					this.downHitInfo = null;
				}
			}
		}

		private void OnDragOver(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(GridHitInfo)))
			{
				GridHitInfo startInfo = e.Data.GetData(typeof(GridHitInfo)) as GridHitInfo;
				if (startInfo == null)
				{
					return;
				}

				GridHitInfo info = this.gridView.CalcHitInfo(gridControl.PointToClient(new Point(e.X, e.Y)));
				// Dropping is allowed only on a data row other than the source row and not on the
				// new row.
				e.Effect = (((info.InRow && info.RowHandle != startInfo.RowHandle) && info.RowHandle != DevExpress.XtraGrid.GridControl.NewItemRowHandle)) ? DragDropEffects.Move : DragDropEffects.None;
			}
		}

		private void OnDragLeave(object sender, EventArgs e)
		{
		}

		private void OnDragDrop(object sender, DragEventArgs e)
		{
			// Passes the source and drop row handles to MoveRow.
			GridHitInfo startInfo = e.Data.GetData(typeof(GridHitInfo)) as GridHitInfo;
			GridHitInfo info = gridView.CalcHitInfo(gridControl.PointToClient(new Point(e.X, e.Y)));

			int sourceRow = startInfo.RowHandle;
			int targetRow = info.RowHandle;

			this.MoveRow(sourceRow, targetRow);
		}

		private void MoveRow(int sourceRow, int targetRow)
		{
			// Does nothing unless sorted by Priority, the rows differ, and the data source is the
			// expected list.
			if (this.gridView.SortedColumns.Count == 0 || string.Compare(this.gridView.SortedColumns[0].FieldName, "Priority", true) != 0 || sourceRow == targetRow)
			{
				return;
			}

			if (!(this.gridControl.DataSource is BindingList<TaskRow>))
			{
				return;
			}

			try
			{
				Cursor.Current = Cursors.WaitCursor;

				this.gridControl.BeginUpdate();

				int newPriority = 1;
				TaskRow row = null;

				// The concept is that we re-enumerate all visible rows from the top down and re-assign "good"
				// priorities, the code works out what the source is, where the target is and essentially shuffles
				// left, right, up and or down putting the source row into a chosen location
				if (this.gridView.SortedColumns[0].SortOrder == DevExpress.Data.ColumnSortOrder.Ascending)
				{
					if (sourceRow > targetRow)
					{
						for (int loop = 0; loop < targetRow; loop++)
						{
							row = this.gridView.GetRow(loop) as TaskRow;
							row.Task.Priority = newPriority++;
						}
						int targetPriority = newPriority++;
						row = this.gridView.GetRow(targetRow) as TaskRow;
						row.Task.Priority = newPriority++;

						bool placedSource = false;
						for (int loop = targetRow + 1; loop < this.gridView.RowCount; loop++)
						{
							row = this.gridView.GetRow(loop) as TaskRow;
							// Numbering stops at the first unprioritised row, since those rows
							// sort after all prioritised ones.
							if (row.Task.Priority <= 0)
								break;
							row.Task.Priority = (loop == sourceRow) ? targetPriority : newPriority++;
							if (loop == sourceRow)
								placedSource = true;
						}

						// Hack in the source priority else it disappears from the grid
						if(placedSource == false)
						{
							row = this.gridView.GetRow(sourceRow) as TaskRow;
							row.Task.Priority = targetPriority;
						}
					}
					else
					{
						// Moving downward: rows above the target are renumbered without the
						// source, and the slot after the target is reserved. Dragging row 1 onto
						// row 3 gives row 0=1, row 2=2, row 3=3, row 1=4, row 4=5.
						for (int loop = 0; loop < targetRow; loop++)
						{
							if(loop == sourceRow)
							{
								continue;
							}
							row = this.gridView.GetRow(loop) as TaskRow;
							row.Task.Priority = newPriority++;
						}
						row = this.gridView.GetRow(targetRow) as TaskRow;
						row.Task.Priority = newPriority++;
						int targetPriority = newPriority++;

						bool placedSource = false;
						for (int loop = targetRow+1; loop < this.gridView.RowCount; loop++)
						{
							row = this.gridView.GetRow(loop) as TaskRow;
							if (row.Task.Priority <= 0)
								break;
							row.Task.Priority = (loop == sourceRow) ? targetPriority : newPriority++;
							if (loop == sourceRow)
								placedSource = true;
						}
						
						// Hack in the source priority else it disappears from the grid
						if (placedSource == false)
						{
							row = this.gridView.GetRow(sourceRow) as TaskRow;
							row.Task.Priority = targetPriority;
						}
					}
				}
				else
				{
					// Descending order mirrors this by numbering from the bottom row upward, so
					// the lowest visible row gets 1.
					if(sourceRow > targetRow)
					{
						// Iterate the visible rows backwards, when the target is found, get the priority to hack the source into 
						for (int loop = this.gridView.RowCount-1; loop > targetRow; loop--)
						{
							if (loop == sourceRow)
							{
								continue;
							}
							row = this.gridView.GetRow(loop) as TaskRow;
							row.Task.Priority = newPriority++;
						}
						row = this.gridView.GetRow(targetRow) as TaskRow;
						row.Task.Priority = newPriority++;
						int targetPriority = newPriority++;

						bool placedSource = false;
						// If the source is above the target, set the source priority, then iterate back to the source
						for(int loop=targetRow-1; loop >= 0; loop--)
						{
							row = this.gridView.GetRow(loop) as TaskRow;
							if (row.Task.Priority <= 0)
								break;
							row.Task.Priority = (loop == sourceRow) ? targetPriority : newPriority++;
							if (loop == sourceRow)
								placedSource = true;
						}

						// Hack in the source priority else it disappears from the grid
						if(placedSource == false)
						{
							row = this.gridView.GetRow(sourceRow) as TaskRow;
							row.Task.Priority = targetPriority;
						}
					}
					else
					{
						// Iterate the visible rows backwards, when the target is found, get the priority to hack the source into 
						for (int loop = this.gridView.RowCount-1; loop > targetRow; loop--)
						{
							row = this.gridView.GetRow(loop) as TaskRow;
							row.Task.Priority = newPriority++;
						}
						int targetPriority = newPriority++;
						row = this.gridView.GetRow(targetRow) as TaskRow;
						row.Task.Priority = newPriority++;

						bool placedSource = false;
						// If the source is above the target, set the source priority, then iterate back to the source
						for (int loop = targetRow - 1; loop >= 0; loop--)
						{
							row = this.gridView.GetRow(loop) as TaskRow;
							if (row.Task.Priority <= 0)
								break;
							row.Task.Priority = (loop == sourceRow) ? targetPriority : newPriority++;
							if (loop == sourceRow)
								placedSource = true;
						}
						// Hack in the source priority else it disappears from the grid
						if (placedSource == false)
						{
							row = this.gridView.GetRow(sourceRow) as TaskRow;
							row.Task.Priority = targetPriority;
						}
					}
				}
			}
			catch (Exception exc)
			{
				CMSLogger.Logger.Error(exc);
			}
			finally
			{
				// Runs even after an error: every stored task's current priority is saved in one
				// call, then the sort is toggled off and back on to re-sort the rows before the
				// update batch ends.
				Dictionary<int, int> priorities = new Dictionary<int, int>();
				foreach (TaskRow row in (gridControl.DataSource as BindingList<TaskRow>))
				{
					if (row.Task.ID == InfoBase.INVALID_ID)
					{
						continue;
					}
					priorities[row.Task.ID] = row.Task.Priority;
				}
				BusinessAdapter.Instance.Reminder.SavePriorities(priorities);

				// Finally force a resort by changing the sort order - done this way to make sure its resorting on the source
				DevExpress.XtraGrid.Columns.GridColumn sortedColumn = this.gridView.SortedColumns[0];
				DevExpress.Data.ColumnSortOrder order = sortedColumn.SortOrder;
				sortedColumn.SortOrder = DevExpress.Data.ColumnSortOrder.None;
				sortedColumn.SortOrder = order;
				this.gridControl.EndUpdate();
			}
		}

		#endregion

		#region tool
		/// <summary>
		/// Finds the row whose task is the given instance, compared with ==, not by ID.
		/// </summary>
		private TaskRow GetRow(ReminderInfo taskInfo)
		{
			if (this.gridControl.DataSource == null)
			{
				return null;
			}

			foreach (TaskRow row in (this.gridControl.DataSource as BindingList<TaskRow>))
			{
				if (row.Task == taskInfo)
				{
					return row;
				}
			}
			return null;
		}
		#endregion

		#region Thread safe methods

		private delegate void ThreadSafeMethod(object obj);
		private delegate bool ThreadSafeReturnMethod(object obj);

		/// <summary>
		/// Batches the adds within BeginUpdate and EndUpdate. A data source of any other type is
		/// replaced with an empty list, and tasks whose ID is already listed are skipped.
		/// </summary>
		private void ThreadSafeAddTasks(List<ReminderInfo> tasks)
		{
			try
			{
				this.gridControl.BeginUpdate();

				if (!(this.gridControl.DataSource is BindingList<TaskRow>))
				{
					this.gridControl.DataSource = new BindingList<TaskRow>();
				}

				foreach (ReminderInfo taskInfo in tasks)
				{
					if (!this.ThreadSafeContains(taskInfo))
					{
						(this.gridControl.DataSource as BindingList<TaskRow>).Add(new TaskRow(taskInfo));
						if (this.TaskAdded != null)
						{
							this.TaskAdded(taskInfo);
						}
					}
				}
			}
			finally
			{
				this.gridControl.EndUpdate();
			}
		}

		protected void ThreadSafeClear(object obj)
		{
			// TaskDeleted is raised for every row before the list is swapped for an empty one.
			if (this.TaskDeleted != null)
			{
				if (this.gridControl.DataSource is BindingList<TaskRow>)
				{
					foreach (TaskRow row in (this.gridControl.DataSource as BindingList<TaskRow>))
					{
						this.TaskDeleted(row.Task);
					}
				}
			}
			this.gridControl.DataSource = new BindingList<TaskRow>();
		}

		/// <summary>
		/// Matches by ID, so a different instance of a listed task counts as present.
		/// </summary>
		protected bool ThreadSafeContains(object obj)
		{
			if (!(obj is ReminderInfo))
			{
				return false;
			}

			ReminderInfo taskInfo = obj as ReminderInfo;
			if (!(this.gridControl.DataSource is BindingList<TaskRow>))
			{
				return false;
			}

			foreach (TaskRow row in (this.gridControl.DataSource as BindingList<TaskRow>))
			{
				if (row.Task.ID == taskInfo.ID)
				{
					return true;
				}
			}
			return false;
		}

		protected void ThreadSafeRemove(object obj)
		{
			if (!(obj is ReminderInfo))
			{
				return;
			}

			ReminderInfo taskInfo = obj as ReminderInfo;
			if (!(this.gridControl.DataSource is BindingList<TaskRow>))
			{
				return;
			}

			// A removed task is also dropped from the dirty list so that a later save does not
			// resend it.
			if (this.dirtyTasks.Contains(taskInfo))
			{
				this.dirtyTasks.Remove(taskInfo);
			}

			TaskRow toremove = null;
			foreach (TaskRow row in (this.gridControl.DataSource as BindingList<TaskRow>))
			{
				if (row.Task == null)
					continue;

				if (row.Task.ID == taskInfo.ID)
				{
					toremove = row;
					break;
				}
			}

			if (toremove != null)
			{
				(this.gridControl.DataSource as BindingList<TaskRow>).Remove(toremove);
				if (this.TaskDeleted != null)
				{
					this.TaskDeleted(toremove.Task);
				}
			}
		}

		protected void ThreadSafeUpdate(object obj)
		{
			if (!(obj is ReminderInfo))
			{
				return;
			}

			ReminderInfo taskInfo = obj as ReminderInfo;
			if (!(this.gridControl.DataSource is BindingList<TaskRow>))
			{
				return;
			}

			if (this.dirtyTasks.Contains(taskInfo))
			{
				this.dirtyTasks.Remove(taskInfo);
			}

			// Check it should go into the list
			if ((this.CurrentUsers.Count > 0 && this.CurrentUsers.Any(u => u.ID == taskInfo.ToUser.ID) == false) || (this.currentStatus == TaskStatus.AllActive && taskInfo.Status == ReminderStatus.Handled))
			{
				this.ThreadSafeRemove(obj);
				return;
			}

			foreach (TaskRow row in (this.gridControl.DataSource as BindingList<TaskRow>))
			{
				if (row.Task == null)
					continue;

				if (row.Task.ID == taskInfo.ID)
				{
					// Replacing the row's task raises PropertyChanged, which tells the binding to
					// refresh that row; tasks not listed are left alone.
					row.Task = taskInfo;
					if (this.TaskUpdated != null)
					{
						this.TaskUpdated(row.Task);
					}
					return;
				}
			}
		}
		#endregion

		#region TaskRow
		/// <summary>
		/// Binds one ReminderInfo to a grid row and computes each column's value. The static
		/// lookups are shared by every row and control, keyed by record ID, and may hold cached
		/// nulls.
		/// </summary>
		private class TaskRow : INotifyPropertyChanged
		{
			#region Member declarations
			private ReminderInfo taskInfo = null;
			public static ConcurrentDictionary<int, IClientInfoDescriptor> ClientLookup = new ConcurrentDictionary<int, IClientInfoDescriptor>();
			public static ConcurrentDictionary<int, ICaseInfoDescriptor> CaseLookup = new ConcurrentDictionary<int, ICaseInfoDescriptor>();
			[field: NonSerialized]
			public event PropertyChangedEventHandler PropertyChanged;
			#endregion

			#region Properties
			public ReminderInfo Task
			{
				get { return this.taskInfo; }
				set 
				{
					this.taskInfo = value;
					if (this.PropertyChanged != null)
					{
						this.PropertyChanged(this, new PropertyChangedEventArgs("Task"));
					}
				}
			}
			#endregion
			internal List<TaskPriorityStyleItem> tpsis = new List<TaskPriorityStyleItem>();
			#region Constructors
			public TaskRow()
			{
				this.taskInfo = new ReminderInfo();
			}

			/// <summary>
			/// Seeds the shared caches with the task's own client or case link so that later name
			/// lookups can skip the session calls.
			/// </summary>
			public TaskRow(ReminderInfo taskInfo)
			{
				this.taskInfo = taskInfo;

				if (this.taskInfo.Info is IClientInfoDescriptor)
				{
					ClientLookup[this.taskInfo.Info.ID] = this.taskInfo.Info as IClientInfoDescriptor;
				}
				else if (this.taskInfo.Info is ICaseInfoDescriptor)
				{
					CaseLookup[this.taskInfo.Info.ID] = this.taskInfo.Info as ICaseInfoDescriptor;
				}
			}
			#endregion

			#region Public methods
			/// <summary>
			/// The case column shows a case link's name, a document's case via the cache, or
			/// "ModelName: Name" for other records, e.g. "Matter: Smith" when the model name is
			/// Matter. Priority and % Completed return null outside their ranges, leaving the cell
			/// blank. Unknown fields, including the empty first column, return an empty string.
			/// </summary>
			public object GetFieldValue(string field)
			{
				// Handle different types of record links for task parent
				if (string.Compare(field, DomainManager.Instance.CaseSingular, true) == 0)
				{
					IDDInfoDescriptor linkedInfo = taskInfo.Info;

					if (linkedInfo == null)
						return string.Empty;

					if (linkedInfo is ICaseInfoDescriptor)
					{
						return linkedInfo.Name;
					}
					else if (linkedInfo is IDocumentInfoDescriptor)
					{
						IDocumentInfoDescriptor docInfo = linkedInfo as IDocumentInfoDescriptor;
						if (!CaseLookup.ContainsKey(docInfo.InfoId))
						{
							CaseLookup[docInfo.InfoId] = DDCaseMgmtSession.Session.GetCaseDescriptorById(docInfo.InfoId);
						}
						return (CaseLookup[docInfo.InfoId] == null) ? string.Empty : CaseLookup[docInfo.InfoId].Name;
					}
					else
					{
						IDataDrivenModel model = DDMdlCache.Instance.GetModel(linkedInfo.ModelId); 
						return (model == null) ? linkedInfo.Name : string.Format("{0}: {1}", model.ModelName, linkedInfo.Name);
					}
				}

				switch(field)
				{
					case "When":
						return DateTimeUtil.ToLocalDt(this.taskInfo.When);
					case "Reference":
						if (this.taskInfo.Info is IClientInfoDescriptor)
						{
							return (this.taskInfo.Info as IClientInfoDescriptor).Reference;
						}
						else if (this.taskInfo.Info is ICaseInfoDescriptor)
						{
							return (this.taskInfo.Info as ICaseInfoDescriptor).Reference;
						}
						break;
					case "Client":
						{
							IDDInfoDescriptor linkedInfo = this.taskInfo.Info;
							if (linkedInfo == null)
							{
								return string.Empty;
							}

							if (linkedInfo is IClientInfoDescriptor)
							{
								return linkedInfo.Name;
							}
							else if (linkedInfo is ICaseInfoDescriptor)
							{
								// The client name comes from the case's ClientId, or below from
								// the document's FsId, looked up once and cached.
								ICaseInfoDescriptor caseInfo = linkedInfo as ICaseInfoDescriptor;
								if (!ClientLookup.ContainsKey(caseInfo.ClientId))
								{
									ClientLookup[caseInfo.ClientId] = ClientMgmtSessionSingleton.Session.GetClientDescriptor(caseInfo.ClientId);
								}
								return (ClientLookup[caseInfo.ClientId] == null) ? string.Empty : ClientLookup[caseInfo.ClientId].Name;
							}
							else if (linkedInfo is IDocumentInfoDescriptor)
							{
								IDocumentInfoDescriptor docInfo = linkedInfo as IDocumentInfoDescriptor;
								if (!ClientLookup.ContainsKey(docInfo.FsId))
								{
									ClientLookup[docInfo.FsId] = ClientMgmtSessionSingleton.Session.GetClientDescriptor(docInfo.FsId);
								}
								return (ClientLookup[docInfo.FsId] == null) ? string.Empty : ClientLookup[docInfo.FsId].Name;
							}
							else
							{
								return string.Empty;
							}
						}
					case "Document":
						return (this.taskInfo.Info is IDocumentInfoDescriptor) ? this.taskInfo.Info.Name : string.Empty;
					case "Subject":
						return this.taskInfo.Subject;
					case "Message":
						return this.taskInfo.MessageBody;
					case "From":
						return new UserItem(this.taskInfo.FromUser).User.FriendlyName;
					case "To":
						return new UserItem(this.taskInfo.ToUser).User.FriendlyName;
					case "Handled By":
						return (this.taskInfo.HandledBy != UserInfo.EmptyUser.ID) ? new UserItem(UserSessionProxy.Instance.GetUserByID(this.taskInfo.HandledBy)).User.FriendlyName : string.Empty;
					case "Handled":
						return (this.taskInfo.Status == ReminderStatus.Handled);
					case "Follow Up":
						IFollowUpInfo info = this.taskInfo;
						return (info.FollowUp == FollowUpType.None || info.FollowUp == FollowUpType.Complete) ? string.Empty : info.FollowUp.ToString();
					case "Workflow":
						return (this.taskInfo.RequestId != InfoBase.INVALID_ID) ? "Yes" : string.Empty;
					case "Reminder Date":
						{
							DateTime value = DateTimeUtil.ToLocalDt(taskInfo.FollowUpDueDate);
							if (value.Date <= DateTimeUtil.MIN_VALUE.Date)
							{
								return null;
							}
							return value;
						}
					case "Reminder Due":
						if (taskInfo.FollowUpReminder == FollowUpInfoBase.NO_REMINDER)
						{
							return string.Empty;
						}
						object[] reminderItems = ReminderTimeComboBox.VALUES;
						for (int loop = 0; loop < (reminderItems).Length; loop++)
						{
							ReminderTimeComboBox.TimeItem item = (ReminderTimeComboBox.TimeItem)(reminderItems)[loop];
							if (item.data == taskInfo.FollowUpReminder)
							{
								return item.text;
							}
						}
						return string.Empty;
					case "Reminder User":
						return new UserItem(UserSessionProxy.Instance.GetUserByID(taskInfo.FollowUpUserID)).User.FriendlyName;
					case "Reminder Note":
						return taskInfo.FollowUpNote;
					case "% Completed":
						if (this.taskInfo.Completed <= 0 || this.taskInfo.Completed > 100)
						{
							return null;
						}
						return this.taskInfo.Completed;
					case "Priority":
						if (this.taskInfo.Priority < 1 || this.taskInfo.Priority > 100)
						{
							return null;
						}
						return this.taskInfo.Priority;
					case "Key Date":
						return this.taskInfo.KeyDate;
					default:
						break;
				}
				return string.Empty;
			}
			#endregion
			#region Overrides
			public override string ToString()
			{
				// A row without a task shows as an empty string.
				return (this.taskInfo == null) ? string.Empty : this.taskInfo.Subject;
			}

			#endregion
		}

		#endregion

		#region UI Widget handling
		/// <summary>
		/// Combo item pairing display text with a user; the text can differ from FriendlyName when
		/// duplicates need an ID suffix.
		/// </summary>
		public class UserItem : IComparable
		{
			#region Member declarations
			private string text = string.Empty;
			private IUserInfo userInfo = null;
			#endregion

			#region Properties
			public IUserInfo User
			{
				get { return this.userInfo; }
			}

			public string Text
			{
				get { return this.text; }
			}
			#endregion

			#region Constructors
			public UserItem(IUserInfo userInfo)
			{
				// A null user becomes the empty user, so the FriendlyName lookups in GetFieldValue
				// have an object to read.
				if (userInfo == null)
				{
					userInfo = UserInfo.EmptyUser;
				}
				this.text = userInfo.FriendlyName;
				this.userInfo = userInfo;
			}

			public UserItem(string text, IUserInfo userInfo)
			{
				this.text = text;
				this.userInfo = userInfo;
			}
			#endregion

			#region Overrides
			public override string ToString()
			{
				return this.Text;
			}

			public int CompareTo(object obj)
			{
				// Anything that is not a UserItem is compared as if it were the empty user's text.
				return this.Text.CompareTo(((obj as UserItem) != null ? (obj as UserItem) : new UserItem(UserInfo.EmptyUser)).Text);
			}
			#endregion
		}
		#endregion
	}
}
