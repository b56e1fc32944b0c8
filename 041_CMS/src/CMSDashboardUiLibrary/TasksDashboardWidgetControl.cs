/*
 * Shows the logged-on user's unhandled reminders as tasks in a DevExpress grid, with a Handled
 * checkbox, a clickable subject and a due date. LoadData fills a BindingList of TaskBindingInfo
 * rows, binds it to the grid, and registers an EventSink for reminder notifications. The sink
 * keeps the list current by calling AddTask, UpdateTask or DeleteTask on the UI thread. Each of
 * these, like LoadData, passes the count "Tasks (N Unhandled)" back to the owning widget. Ticking
 * a checkbox either hands the reminder to a hook or a task-request manager, or asks the user,
 * saves the status and broadcasts an update.
 */
using System;
using System.Collections;
using CMS.Business;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Business.Reminder;
using CMS.Business.Util;
using CMS.Dashboard.Ui;
using CMS.Ui.Diary;
using CMS.Ui.Diary.Beta.Features;
using CMS.Ui.Notification;
using CMS.Ui.Reminder.Wizards;
using CMS.Ui.Util;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Collections.Generic;

namespace CMSDashboardUiLibrary
{
  /// <summary>
  /// One grid row wrapping a ReminderInfo; its property names match the field names the grid
  /// columns are bound to.
  /// </summary>
  [Serializable]
  class TaskBindingInfo
  {
    /// <summary>
    /// Copies the display values out of the reminder once, so later changes to the reminder show
    /// only after UpdateTask copies them again.
    /// </summary>
    public TaskBindingInfo(ReminderInfo task)
    {
      Task = task;
      Name = task.Subject;
      // The reminder time passes through DateTimeUtil.ToLocalDt before display, so the Due column
      // shows the converted value.
      Due = DateTimeUtil.ToLocalDt(task.When);
      // Only ReminderStatus.Handled counts as handled; any other status leaves the box clear.
      Handled = task.Status == ReminderStatus.Handled;
    }

    public String Name
    {
      get;
      set;

    }

    public bool Handled
    {
      get;
      set;
    }

    public DateTime Due
    {
      get;
      set;
    }

    public ReminderInfo Task
    {
      get;
      set;
    }

  }



  public class TasksDashboardWidgetControl : UserControl
  {
    private GridControl control = null;
    private GridView view = null;
    private EventSink eventSink = null;

    private TasksDashboardWidget widget = null;

    private IContainer components = null;



    /// <summary>
    /// Builds the grid and its three columns but binds no data; LoadData must be called before
    /// AddTask, UpdateTask or DeleteTask, which all read view.DataSource.
    /// </summary>
    public TasksDashboardWidgetControl(TasksDashboardWidget widget)
    {
      InitializeComponent();
      this.widget = widget;
      control = new GridControl();
      control.Dock = System.Windows.Forms.DockStyle.Fill;

      view = new GridView();
      view.OptionsView.ShowGroupPanel = false;
      view.OptionsView.ShowColumnHeaders = true;
      view.OptionsView.ShowIndicator = false;
      view.OptionsView.ShowVerticalLines = DefaultBoolean.False;
      view.OptionsView.ShowHorizontalLines = DefaultBoolean.False;

      view.OptionsSelection.EnableAppearanceFocusedCell = false;
      view.OptionsSelection.EnableAppearanceFocusedRow = false;
      view.OptionsSelection.EnableAppearanceHideSelection = false;
      view.FocusRectStyle = DrawFocusRectStyle.None;

      control.MainView = view;
      control.ViewCollection.AddRange(new BaseView[] { view });
      view.GridControl = control;

      RepositoryItemCheckEdit completedSummaryItem = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
      control.RepositoryItems.Add(completedSummaryItem);
      // Every checkbox change in the Handled column goes through CheckEdit_CheckedChanged.
      completedSummaryItem.CheckedChanged += CheckEdit_CheckedChanged;

      // AddField("Handled") binds the column by name to TaskBindingInfo.Handled and shows it with
      // the shared checkbox editor.
      GridColumn c2 = view.Columns.AddField("Handled");
      c2.Visible = true;
      c2.Width = 20;
      c2.OptionsColumn.AllowEdit = true;
      c2.ColumnEdit = completedSummaryItem;
      c2.Caption = "Handled";
      c2.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      c2.UnboundType = DevExpress.Data.UnboundColumnType.Boolean;


      // The subject cell is a single-click hyperlink; clicking it opens the reminder in a modify
      // wizard through HyperlinkEdit_OpenLink.
      GridColumn c = view.Columns.AddField("Name");
      RepositoryItemHyperLinkEdit nameItem = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
      nameItem.LinkColor = System.Drawing.Color.Black;
      nameItem.OpenLink += HyperlinkEdit_OpenLink;
      nameItem.SingleClick = true;
      control.RepositoryItems.Add(nameItem);

      c.ColumnEdit = nameItem;
      c.Visible = true;
      c.OptionsColumn.AllowEdit = true;
      c.Caption = "Subject";
      c.AppearanceCell.Options.UseTextOptions = true;
      c.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;//position text in cell y axis
      c.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      c.UnboundType = DevExpress.Data.UnboundColumnType.String;


      // The Due column is read-only, so the date can only change through a reminder update.
      GridColumn c3 = view.Columns.AddField("Due");
      c3.Visible = true;
      c3.OptionsColumn.AllowEdit = false;
      c3.Caption = "Due";
      c3.AppearanceCell.Options.UseTextOptions = true;
      c3.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;//position text in cell y axis
      c3.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      c3.UnboundType = DevExpress.Data.UnboundColumnType.DateTime;

    }

    private void OnRowStyle(object sender, RowStyleEventArgs e)
    {

      GridView view = sender as GridView;

    }

    /// <summary>
    /// Sets the border of the user control and the grid view together, so both show borders or
    /// neither does.
    /// </summary>
    public bool DisplayBorders
    {
      set
      {
        this.BorderStyle = (value ? System.Windows.Forms.BorderStyle.FixedSingle : System.Windows.Forms.BorderStyle.None);
        view.BorderStyle = value ? DevExpress.XtraEditors.Controls.BorderStyles.Default : DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      }
    }


    /// <summary>
    /// Fetches the logged-on user's unhandled reminders, sorts them with ReminderComparer, wraps
    /// each in a TaskBindingInfo and binds the list. It then registers the notification sink on the
    /// current SynchronizationContext and reports the caption; for 3 reminders the caption is
    /// "Tasks (3 Unhandled)".
    /// </summary>
    public void LoadData()
    {
      ArrayList tasks = IteratorUtil.GetAllAndRelease(BusinessAdapter.Instance.Reminder.GetAllReminders(Authentication.Instance.LoggedOnUser, ReminderStatus.Unhandled));
      tasks.Sort(new ReminderComparer());

      BindingList<TaskBindingInfo> reminders = new BindingList<TaskBindingInfo>();
      // The grid is added to the form here and not in the constructor, so it appears only once
      // data has been loaded.
      this.Controls.Add(control);
      foreach (ReminderInfo reminder in tasks)
      {
        reminders.Add(new TaskBindingInfo(reminder));
      }

      control.DataSource = reminders;
      view.Appearance.HeaderPanel.TextOptions.HAlignment = HorzAlignment.Center;
      view.UserCellPadding = new System.Windows.Forms.Padding(6);
      control.ForceInitialize();
      view.RowStyle += OnRowStyle;

      eventSink = new EventSink(this, SynchronizationContext.Current);
      eventSink.Register();

      if (widget != null)
      {
        widget.CaptionChanged(string.Format("Tasks ({0} Unhandled)", reminders.Count));
      }
    }

    /// <summary>
    /// Does the same as the parameterless LoadData but takes the reminders from the caller, without
    /// fetching or sorting them, so rows keep the order of the list passed in.
    /// </summary>
    public void LoadData(List<ReminderInfo> tasks)
    {
      BindingList<TaskBindingInfo> reminders = new BindingList<TaskBindingInfo>();
      this.Controls.Add(control);
      foreach (ReminderInfo reminder in tasks)
      {
        reminders.Add(new TaskBindingInfo(reminder));
      }

      control.DataSource = reminders;
      view.Appearance.HeaderPanel.TextOptions.HAlignment = HorzAlignment.Center;
      view.UserCellPadding = new System.Windows.Forms.Padding(6);
      control.ForceInitialize();
      view.RowStyle += OnRowStyle;

      eventSink = new EventSink(this, SynchronizationContext.Current);
      eventSink.Register();

      if (widget != null)
      {
        widget.CaptionChanged(string.Format("Tasks ({0} Unhandled)", reminders.Count));
      }
    }

    /// <summary>
    /// Appends the new reminder as the last row, refreshes the grid and reports the new count, so
    /// two rows give "Tasks (3 Unhandled)".
    /// </summary>
    public void AddTask(ReminderInfo reminderInfo)
    {
      (view.DataSource as BindingList<TaskBindingInfo>).Add(new TaskBindingInfo(reminderInfo));
      
      control.RefreshDataSource();
      if (widget != null)
      {
        widget.CaptionChanged(string.Format("Tasks ({0} Unhandled)", (view.DataSource as BindingList<TaskBindingInfo>).Count));
      }
    }

    /// <summary>
    /// Finds the first row whose reminder ID matches and copies over the subject, due time, handled
    /// flag and the reminder itself. If no row matches, nothing changes, but the caption is still
    /// re-sent with the same count.
    /// </summary>
    public void UpdateTask(ReminderInfo reminderInfo)
    {

      foreach (TaskBindingInfo task in (view.DataSource as BindingList<TaskBindingInfo>))
      {

        if (task.Task.ID == reminderInfo.ID)
        {
          task.Name = reminderInfo.Subject;
          task.Due = DateTimeUtil.ToLocalDt(reminderInfo.When);
          task.Handled = reminderInfo.Status == ReminderStatus.Handled;
          task.Task = reminderInfo;
          break;
        }
      }

      if (widget != null)
      {
        widget.CaptionChanged(string.Format("Tasks ({0} Unhandled)", (view.DataSource as BindingList<TaskBindingInfo>).Count));
      }
      control.RefreshDataSource();
    }

    /// <summary>
    /// Removes the first row with a matching reminder ID and refreshes the grid. An unknown ID
    /// removes nothing, yet the caption is still reported with the current count.
    /// </summary>
    public void DeleteTask(ReminderInfo reminderInfo)
    {

      TaskBindingInfo t = null;

      foreach (TaskBindingInfo task in (view.DataSource as BindingList<TaskBindingInfo>))
      {
        if (task.Task.ID == reminderInfo.ID)
        {
          t = task;
          break;
        }
      }

      if (t != null)
      {
        (view.DataSource as BindingList<TaskBindingInfo>).Remove(t);
        control.RefreshDataSource();
      }

      if (widget != null)
      {
        widget.CaptionChanged(string.Format("Tasks ({0} Unhandled)", (view.DataSource as BindingList<TaskBindingInfo>).Count));

      }
    }

    /// <summary>
    /// Opens the reminder of the first selected row. GetDataSourceRowIndex maps the visible row to
    /// its list index, so after sorting visible row 0 may be list index 2. The dialog is modal.
    /// </summary>
    private void HyperlinkEdit_OpenLink(object sender, OpenLinkEventArgs e)
    {
      BindingList<TaskBindingInfo> al = (control.DataSource as BindingList<TaskBindingInfo>);

      int row = view.GetSelectedRows()[0];
      TaskBindingInfo task = al[view.GetDataSourceRowIndex(row)];

      ReminderInfo reminderInfo = task.Task;
      ReminderWizard wizard = new ReminderWizard(ReminderWizard.ReminderWizardType.Modify);
      wizard.StartPosition = FormStartPosition.CenterParent;
      wizard.Reminder = reminderInfo;
      wizard.ShowDialog();
    }


    /// <summary>
    /// Uses the first selected row, not necessarily the row whose box was clicked. The first hook
    /// whose IsSupported accepts the reminder handles it, and nothing else runs.
    /// </summary>
    private void CheckEdit_CheckedChanged(object sender, EventArgs e)
    {
      BindingList<TaskBindingInfo> al = (control.DataSource as BindingList<TaskBindingInfo>);

      int row = view.GetSelectedRows()[0];
      TaskBindingInfo task = al[view.GetDataSourceRowIndex(row)];

      ReminderInfo reminderInfo = task.Task;

      foreach (ITaskHandleHook hook in TaskHandleHookManager.Instance.Hooks)
      {
        if (hook.IsSupported(reminderInfo))
        {
          hook.HandleTask(reminderInfo);
          return;
        }
      }

      //reminder from a task request so a message needs to be sent
      if (reminderInfo.RequestId != -1)
      {
        // When the task-request manager returns false, the method stops without saving a status.
        if (!TaskRequestManager.Instance.HandleTask(ref reminderInfo))
        {
          return;
        }
      }
      else
      {

        // Answering No puts the reminder back to Unhandled and clears the checkbox. Answering Yes
        // marks it Handled, saves it for the logged-on user and broadcasts a reminder UPDATE.
        if (MessageBox.Show("Are you sure this Task has been handled?", DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
        {
          reminderInfo.Status = ReminderStatus.Unhandled;
          DevExpress.XtraEditors.CheckEdit checkBox = sender as DevExpress.XtraEditors.CheckEdit;
          checkBox.Checked = false;
          return;
        }
        else
        {
          reminderInfo.Status = ReminderStatus.Handled;

          BusinessAdapter.Instance.Reminder.UpdateReminder(reminderInfo, Authentication.Instance.LoggedOnUser);

          EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.REMINDER, NotificationType.UPDATE, reminderInfo));
        }
      }
    }

    /// <summary>
    /// Unregisters from notifications whether disposing is true or false, before the usual release
    /// of components.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (eventSink != null)
      {
        eventSink.Unregister();
      }
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.SuspendLayout();
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Name = "UserControl1";
      this.Size = new System.Drawing.Size(203, 150);
      this.ResumeLayout(false);
    }

    /// <summary>
    /// Receives reminder notifications from the business layer and forwards them to the control.
    /// The cookie stays -1 until Register succeeds, so Unregister does nothing for a sink that was
    /// never registered.
    /// </summary>
    private class EventSink : UiEventSink
    {
      private int cookie = -1;
      private TasksDashboardWidgetControl control = null;
      public EventSink(TasksDashboardWidgetControl control, SynchronizationContext context) :
        base(context)
      {
        this.control = control;
      }
      public void Register()
      {
        cookie = BusinessAdapter.Instance.Notification.Register(
            this,
            NotificationClass.REMINDER.ToString(),
            NotificationType.EventNotification);
      }
      public void Unregister()
      {
        if (cookie != -1) BusinessAdapter.Instance.Notification.Unregister(cookie);
      }
      /// <summary>
      /// Drops events that carry no reminder, reminders already Handled and reminders addressed to
      /// another user. The rest are passed to the matching add, update or delete method through
      /// control.Invoke, which runs them on the control's UI thread. Other event types are ignored.
      /// </summary>
      public override void OnUiEvent(ObjectEventArgs e)
      {

        ReminderInfo reminder = e.EventObject as ReminderInfo;

        if ((reminder == null) || (reminder.Status == ReminderStatus.Handled))
        {
          return;
        }

        if (reminder.ToUser.ID != Authentication.Instance.LoggedOnUser.ID) return;


        switch (e.EventType)
        {
          case NotificationType.CREATE:
            {
              control.Invoke(new Action<ReminderInfo>(control.AddTask), reminder);
              break;
            }
          case NotificationType.UPDATE:
            {
              control.Invoke(new Action<ReminderInfo>(control.UpdateTask), reminder);
              break;
            }
          case NotificationType.DELETE:
            {
              control.Invoke(new Action<ReminderInfo>(control.DeleteTask), reminder);
              break;
            }
        }
      }
    }
  }
}
