/*
 * Shows call logs in a details list of CallLogItem rows, with a dictionary keyed by call log ID to
 * skip duplicates and to find rows for selection, update and removal. The public Add, AddRange,
 * Remove, Update and Clear methods marshal through the list's Invoke onto its UI thread.
 * Mouse-down records double- and right-click flags that the check handler reads to veto check
 * changes. Checking a row asks for confirmation and raises CallLogHandled. A right mouse-up builds
 * a context menu from the current selection. SelectedCallLogChanged fires on selection changes,
 * when the list empties on removal, and when the selected row is updated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CMS.Business.CallLog;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.FollowUp;
using CMS.Business.Notification;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.CallLog.Wizards;
using CMS.Ui.Diary.Beta.Features.MenuCommands;
using CMS.Ui.FollowUp;
using CMS.Ui.Forms;
using CMS.Ui.MenuCommands;
using CMS.Ui.Util;
using CMS.Util;

namespace CMS.Ui.Diary.Beta.Features
{
    public class CallLogListViewControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Set on each mouse-down when the press is a double click. It makes the selection handler
        /// ignore the change and blocks checking. It is cleared only after the call log wizard
        /// closes.
        /// </summary>
        private bool doubleClick = false;
        /// <summary>
        /// Set on each mouse-down for the right button; while true, every check-state change is
        /// reverted.
        /// </summary>
        private bool rightClick = false;
        #endregion

        #region Thread Safe Delegates
        /// <summary>
        /// Matches the single-argument ThreadSafe methods so they can be passed to Control.Invoke
        /// with one argument.
        /// </summary>
        private delegate void ThreadSafeMethod( object obj );
        #endregion

        #region Member Variables
        /// <summary>
        /// One entry per call log ID for each row in the list. The ThreadSafe methods update it
        /// alongside innerListView.Items, and adds are ignored for IDs already present.
        /// </summary>
        private Dictionary<int, CallLogItem> _callLogIdToItemDict = new Dictionary<int, CallLogItem>();

        private IUserInfo currentUser = null;
        private IDDInfoDescriptor currentViewInfo = null;
        /// <summary>
        /// The start date becomes the When of call logs created from the context menu or by
        /// double-clicking an empty selection.
        /// </summary>
        private DateTime currentStartDate = DateTime.Now;
        private DateTime currentEndDate = DateTime.Now;

        /// <summary>
        /// The Modify and Delete commands are created once and reused in every context menu, so
        /// their Enabled flag is reassigned each time the menu is built.
        /// </summary>
        private ArrayList callLogMenuCommands = null;
        #endregion

        #region CallLogHandled Event
        /// <summary>
        /// Raised after the user checks a single row and confirms that the call was returned.
        /// </summary>
        [field : NonSerialized]
        public event CallLogEventHandler CallLogHandled;
        #endregion
        #region SelectedCallLogChanged Event
        /// <summary>
        /// Receives the newly selected call log, or null when no single row is selected.
        /// </summary>
        [field : NonSerialized]
        public event CallLogEventHandler SelectedCallLogChanged;
        #endregion

        #region Properties
        internal CMS.Ui.Forms.BaseListView SummaryListView                      { get { return innerListView; } }
        public IUserInfo CurrentUser                                            { get { return currentUser; } set { currentUser = value; } }
        public IDDInfoDescriptor CurrentViewInfo                                { get { return currentViewInfo; } set { currentViewInfo = value; } }
        public DateTime CurrentStartDate                                        { get { return currentStartDate; } set { currentStartDate = value; } }
        public DateTime CurrentEndDate                                          { get { return currentEndDate; } set { currentEndDate = value; } }
        /// <summary>
        /// Checking a row is how the user marks a call log as handled, so this switch decides
        /// whether that path is available.
        /// </summary>
        public bool CheckBoxes                                                  { get { return innerListView.CheckBoxes; } set { innerListView.CheckBoxes = value; } }
        /// <summary>
        /// Returns the first selected row's call log, or null with no selection. Setting null or a
        /// call log whose ID has no row does nothing.
        /// </summary>
        public CallLogInfo SelectedCallLog
        {
            get
            {
                if (innerListView.SelectedItems.Count == 0)
                {
                    return null;
                }
                return ((CallLogItem)innerListView.SelectedItems[0]).CallLog;
            }
            set
            {
                if ((null == value))
                {
                    return;     // NOP
                }

                if (_callLogIdToItemDict.ContainsKey(value.ID))
                {
                    CallLogItem item = _callLogIdToItemDict[value.ID];
                    item.Selected = true;
                    item.EnsureVisible();
                }
            }
        }
        /// <summary>
        /// Returns a new, possibly empty list in SelectedItems order, never null.
        /// </summary>
        public ArrayList SelectedCallLogs
        {
            get
            {
                ArrayList callLogs = new ArrayList();
                if (innerListView.SelectedItems.Count == 0)
                {
                    return callLogs;
                }
                for (int i = 0; i < innerListView.SelectedItems.Count; i++)
                {
                    callLogs.Add(((CallLogItem)innerListView.SelectedItems[i]).CallLog);
                }
                return callLogs;
            }
        }

        /// <summary>
        /// Returns true for an empty list; the menu builder checks the count first, so an empty
        /// selection never offers Handle.
        /// </summary>
        private bool IsAllUnhandled(ArrayList callLogs)
        {
            foreach (CallLogInfo callLog in callLogs)
            {
                if (CallLogStatus.NotTaken != callLog.Status)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Example: one NotTaken call log linked to a case gives Reply, Handle, separator, Create,
        /// Print, Email, Activity Explorer, separator, Modify, Delete, separator, Follow Up. With
        /// nothing selected, only Create is offered.
        /// </summary>
        private CMSMenuCommand[] ContextMenuCommands
        {
            get
            {
                ArrayList callLogs = this.SelectedCallLogs;
                ArrayList cmds = new ArrayList();

                if (callLogs.Count == 1)
                {
                    cmds.Add(new ReplyToCallLogMenuCommand(this));
                }
                if (callLogs.Count != 0 && IsAllUnhandled(callLogs))
                {
                    cmds.Add(new HandleCallLogMenuCommand(this));
                }
                if (cmds.Count != 0)
                {
                    cmds.Add(new SeparatorMenuCommand());
                }
                cmds.Add(new CreateCallLogMenuCommand(currentUser, this.CurrentStartDate, this.CurrentViewInfo, this));
                if (callLogs.Count != 0)
                {
                    cmds.Add(new PrintCallLogMenuCommand(this));
                    cmds.Add(new EmailCallLogMenuCommand(this));
                    if (callLogs.Count == 1 && ((callLogs[0] as CallLogInfo).InfoDescriptor is ICaseInfoDescriptor || (callLogs[0] as CallLogInfo).InfoDescriptor is IClientInfoDescriptor ))
                    {
                        cmds.Add(new CMS.Ui.MenuCommands.ActivityExplorerMenuCommand((callLogs[0] as CallLogInfo).InfoDescriptor));
                    }
                    cmds.Add(new SeparatorMenuCommand());

                    foreach (CMSMenuCommand menuCmd in callLogMenuCommands)
                    {
                        // With more than one call log selected, Modify is disabled and Delete
                        // stays enabled; the flag is recomputed on every build because the command
                        // objects are shared.
                        menuCmd.Enabled = !(callLogs.Count > 1 && menuCmd is ModifyCallLogMenuCommand);
                        cmds.Add(menuCmd);
                    }

                    // Every selected call log goes into a single follow-up command, labelled with
                    // the description of the CALLLOG notification class.
                    FollowUpMenuCommand followUpMenuCmd = new FollowUpMenuCommand( new List< IFollowUpInfo >( (IFollowUpInfo[])callLogs.ToArray( typeof( IFollowUpInfo ) ) ), EnumUtil.GetDescription( NotificationClass.CALLLOG ),
                        CurrentUser, CurrentStartDate );
                    cmds.Add(new SeparatorMenuCommand());
                    cmds.Add(followUpMenuCmd);
                }

                return (CMSMenuCommand[])cmds.ToArray(typeof(CMSMenuCommand));
            }
        }
        #endregion

        #region IContainer Gumpf
        /// <summary>
        /// Disposed in Dispose along with the control.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Event Handlers
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// InitializeComponent must run first because CustomInitializeComponent attaches to
        /// innerListView, which it creates.
        /// </summary>
        public CallLogListViewControl()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            CustomInitializeComponent();
        }

        /// <summary>
        /// Only the double-click handler is wired here; the check, selection and mouse handlers are
        /// attached in InitializeComponent.
        /// </summary>
        private void CustomInitializeComponent()
        {
            innerListView.DoubleClick += new EventHandler(this.OnCallDoubleClicked);

            callLogMenuCommands = new ArrayList();
            callLogMenuCommands.Add(new ModifyCallLogMenuCommand(this));
            callLogMenuCommands.Add(new DeleteCallLogMenuCommand(this));

            innerListView.AllowColumnReorder = true;
            innerListView.UseColumnMenuCommands = true;
        }


        /// <summary>
        /// Clear the call-log list
        /// </summary>
        public void Clear()
        {
            // Control.Invoke runs the method on the thread that owns the list's handle and waits
            // for it to finish, so these methods can be called from worker threads.
            innerListView.Invoke(new ThreadSafeMethod(ThreadSafeClear), new object[] { innerListView });
        }

        /// <summary>
        /// Add a Call Log list
        /// </summary>
        public void Add(CallLogInfo callLogInfo)
        {
            innerListView.Invoke(new ThreadSafeMethod(ThreadSafeAdd), new object[] { callLogInfo });
        }

        /// <summary>
        /// Add a Call Log list in range
        /// </summary>
        public void AddRange(ArrayList callLogs)
        {
            // Marshals the list in one call, so the whole batch lands between a single BeginUpdate
            // and EndUpdate.
            innerListView.Invoke(new ThreadSafeMethod(ThreadSafeAddRange), new object[] { callLogs });
        }


        /// <summary>
        /// Remove a Call Log
        /// </summary>
        public void Remove(CallLogInfo callLogInfo)
        {
            innerListView.Invoke(new ThreadSafeMethod(ThreadSafeRemove), new object[] { callLogInfo });
        }

        /// <summary>
        /// Update Call Log info
        /// </summary>
        public void Update(CallLogInfo callLogInfo)
        {
            // Rewrites the existing row for that ID; it does not add a row when the ID is unknown.
            innerListView.Invoke(new ThreadSafeMethod(ThreadSafeUpdate), new object[] { callLogInfo });
        }

        #region Other Properties
        /// <summary>
        /// Check any call-log exists.
        /// </summary>
        public bool HasCallLogs
        {
            get
            {
                return innerListView.Items.Count > 0;
            }
        }

        /// <summary>
        /// Return the array of call-logs
        /// </summary>
        public CallLogInfo[] CallLogs
        {
            get
            {
                // Returned in the list's current display order, which follows the active sort.
                ArrayList callLogs = new ArrayList(innerListView.Items.Count);
                foreach (CallLogItem item in innerListView.Items)
                {
                    callLogs.Add(item.CallLog);
                }
                return (CallLogInfo[])callLogs.ToArray(typeof(CallLogInfo));
            }
        }
        #endregion

        #region ThreadSafeMethods
        /// <summary>
        /// Thread Safe Clear of Call Log list
        /// </summary>
        /// <param name="obj">ListView item</param>
        protected void ThreadSafeClear(Object obj)
        {
            innerListView.Items.Clear();
            // The dictionary is cleared with the list; otherwise later adds of the same IDs would
            // be skipped as duplicates.
            _callLogIdToItemDict.Clear();
        }

        /// <summary>
        /// Add Call Log information
        /// </summary>
        /// <param name="obj">ArrayList item</param>
        protected void ThreadSafeAddRange(Object obj)
        {
            try
            {
                ArrayList callLogs = obj as ArrayList;
                if (null == callLogs)
                {
                    return;
                }
                innerListView.BeginUpdate();
                DateTime start = DateTime.Now;

                // The array is sized for every input and trimmed to the count actually created.
                // For example, 5 call logs with 2 IDs already shown give i = 3, and the array is
                // resized to 3. A repeated ID within the same batch is skipped too, because the
                // dictionary is updated inside the loop.
                ListViewItem[ ] arrayItem = new ListViewItem[ callLogs.Count ];
                int i = 0;
                foreach (CallLogInfo callLog in callLogs)
                {
                    if (_callLogIdToItemDict.ContainsKey(callLog.ID))
                    {
                        continue;
                    }
                    CallLogItem item = new CallLogItem(callLog);
                    this._callLogIdToItemDict[callLog.ID] = item;
                    arrayItem[ i++ ] = item;
                }
                Array.Resize( ref arrayItem, i );
                innerListView.Items.AddRange(arrayItem);
                innerListView.EndUpdate();
                CMSLogger.Logger.Debug( string.Format( "ThreadSafeAddRange {0} seconds to process.", new TimeSpan( DateTime.Now.Ticks - start.Ticks ).TotalSeconds ) );
            }
            catch ( Exception exc )
            {
                // Failures are logged and swallowed, so callers of AddRange never see an
                // exception.
                CMSLogger.Logger.Error( exc );
            }
        }

        protected void AddLargeAmount( object threadState )
        {

        }

        /// <summary>
        /// Add Call Log information
        /// </summary>
        /// <param name="obj">CallLog item</param>
        protected void ThreadSafeAdd(Object obj)
        {
            try
            {
                CallLogInfo callLogInfo = obj as CallLogInfo;
                if (null == callLogInfo)
                {
                    return;
                }
                // A duplicate add leaves the existing row as it was; Update is the path that
                // refreshes it.
                if (this._callLogIdToItemDict.ContainsKey(callLogInfo.ID))
                {
                    return;
                }
                CallLogItem item = new CallLogItem(callLogInfo);
                this._callLogIdToItemDict[callLogInfo.ID] = item;
                innerListView.Items.Add(item);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }

        /// <summary>
        /// Remove Call Log information
        /// </summary>
        /// <param name="obj">CallLog item</param>
        protected void ThreadSafeRemove(Object obj)
        {
            try
            {
                CallLogInfo callLogInfo = obj as CallLogInfo;
                if (null == callLogInfo)
                {
                    return;
                }
                if (!this._callLogIdToItemDict.ContainsKey(callLogInfo.ID))
                {
                    return;
                }
                CallLogItem item = this._callLogIdToItemDict[callLogInfo.ID];
                if (null == item.CallLog)
                {
                    return;
                }

                this._callLogIdToItemDict.Remove(callLogInfo.ID);
                // The index is captured before removal so that selection moves to the row that
                // slides into the same position. Example: removing index 4 of 5 leaves 4 rows;
                // since 4 is not below 4, the last row, Items[3], is selected.
                int index = item.Index;
                innerListView.Items.Remove(item);

                int count = innerListView.Items.Count;
                if (index < count)
                {
                    innerListView.Items[index].Selected = true;
                }
                else if (count > 0)
                {
                    innerListView.Items[count - 1].Selected = true;
                }
                else
                {
                    // The list is now empty, so listeners are told that no call log is selected.
                    this.SelectedCallLogChanged( null );
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }

        /// <summary>
        /// Update Call Log information
        /// </summary>
        /// <param name="obj">CallLog item</param>
        protected void ThreadSafeUpdate(Object obj)
        {
            try
            {
                CallLogInfo callLogInfo = obj as CallLogInfo;
                if (null == callLogInfo)
                {
                    return;
                }
                if (!this._callLogIdToItemDict.ContainsKey(callLogInfo.ID))
                {
                    return;
                }
                CallLogItem item = this._callLogIdToItemDict[callLogInfo.ID];
                // The CallLog setter rewrites every column and the colours of the same item, so
                // the dictionary entry stays valid.
                item.CallLog = callLogInfo;

                // Raised only when the updated row is selected.
                if (item.Selected)
                {
                    this.SelectedCallLogChanged( item.CallLog );
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }

        #endregion

        /// <summary>
        /// Ignored during a double click. Zero or several selected rows report null, and exactly
        /// one reports its call log.
        /// </summary>
        private void OnSelectedCallLogChanged(object sender, EventArgs e)
        {
            if (doubleClick)
            {
                return;
            }
            if (innerListView.SelectedItems.Count != 1)
            {
                this.SelectedCallLogChanged( null );
                return;
            }
            CallLogItem item = innerListView.SelectedItems[ 0 ] as CallLogItem;
            if (null == item)
            {
                return;
            }
            this.SelectedCallLogChanged( item.CallLog );
        }

        /// <summary>
        /// Acts only when a row goes from unchecked to checked. With several rows selected the
        /// check is silently undone. Otherwise the user confirms: No unchecks it again, and Yes
        /// raises CallLogHandled. The uncheck re-enters this handler but stops at the Checked test.
        /// </summary>
        private void OnCallLogChecked(object sender, ItemCheckedEventArgs e)
        {
            if (innerListView.CheckedItems.Count == 0)
            {
                return;
            }
            // Only the row whose check state just changed is looked at.
            CallLogItem item = e.Item as CallLogItem;
            if (null == item)
            {
                return;
            }
            if (!item.Checked)
            {
                return;
            }
            CallLogInfo callLog = item.CallLog;
            if (null == callLog)
            {
                return;
            }
            if (innerListView.SelectedItems.Count > 1)
            {
                item.Checked = false;
            }
            else if (MessageBox.Show( "Are you sure this Call Log has been Returned?", DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.No)
            {
                item.Checked = false;
            }
            else if (null != CallLogHandled)
            {
                CallLogHandled.Invoke(item.CallLog);
            }
        }

        /// <summary>
        /// With no selection, a wizard opens for a new call log from the logged-on user at the
        /// current start date, linked to the current view. One selected row opens that call log.
        /// Several rows do nothing, and the doubleClick flag then stays set until the next
        /// mouse-down.
        /// </summary>
        private void OnCallDoubleClicked(object sender, EventArgs e)
        {
            CallLogWizard wizard = null;
            if (innerListView.SelectedItems.Count == 0)
            {
                ArrayList to = new ArrayList();
                to.Add(this.CurrentUser);
                wizard = new CallLogWizard();
                wizard.From = Authentication.Instance.LoggedOnUser;
                wizard.When = currentStartDate;
                wizard.InfoDescriptor = this.CurrentViewInfo;
                wizard.To = new ArrayList();
            }
            else if (innerListView.SelectedItems.Count == 1)
            {
                CallLogItem item = innerListView.SelectedItems[0] as CallLogItem;
                if (null == item)
                {
                    return;
                }
                wizard = new CallLogWizard(item.CallLog);
            }
            else
            {
                return;
            }
            if (null == wizard)
            {
                return;
            }
            wizard.Title = this.Text;
            wizard.StartPosition = FormStartPosition.CenterParent;
            wizard.ShowDialog();
            this.doubleClick = false;
        }

        /// <summary>
        /// MouseDown fires before the ItemCheck it causes, so these flags describe the click that
        /// is trying to change a check box.
        /// </summary>
        private void OnCallLogMouseDown(object sender, MouseEventArgs e)
        {
            this.doubleClick = (e.Clicks == 2);
            this.rightClick = e.Button == MouseButtons.Right;
        }

        /// <summary>
        /// Vetoes a check made by double-clicking, and any check or uncheck made with the right
        /// button.
        /// </summary>
        private void OnAttemptCallLogCheck(object sender, ItemCheckEventArgs e)
        {
            if ((doubleClick && (e.NewValue == CheckState.Checked)) || rightClick)
            {
                e.NewValue = CheckState.Unchecked;
            }
        }

        #endregion

        /// <summary>
        /// Runs on mouse-up with the right button only. The menu is rebuilt from the current
        /// selection each time and shown at the cursor in screen coordinates.
        /// </summary>
        private void OnPopup(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right) return;

            innerListView.MenuCommandsDisplayed = true;

            PopupMenu menu = new PopupMenu();
            menu.MenuCommands.AddRange( this.ContextMenuCommands );
            menu.TrackPopup(this, this.PointToScreen(new Point(e.X, e.Y)));
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Set up by InitializeComponent with eight columns and an initial descending sort on
        /// column 0, the Date/Time column.
        /// </summary>
        private CMS.Ui.Forms.BaseListView innerListView;
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            CMS.Ui.Forms.CustomItemSorter customItemSorter2 = new CMS.Ui.Forms.CustomItemSorter();
            this.innerListView = new CMS.Ui.Forms.BaseListView();
            this.dateTimeHeader = new System.Windows.Forms.ColumnHeader();
            this.dateTimeHeader.Name = "dateTime";
            this.referenceHeader = new System.Windows.Forms.ColumnHeader();
            this.referenceHeader.Name = "reference";
            this.categoryHeader = new System.Windows.Forms.ColumnHeader();
            this.categoryHeader.Name = "category";
            this.attachmentHeader = new System.Windows.Forms.ColumnHeader();
            this.attachmentHeader.Name = "attachment";
            this.subjectHeader = new System.Windows.Forms.ColumnHeader();
            this.subjectHeader.Name = "subject";
            this.fromHeader = new System.Windows.Forms.ColumnHeader();
            this.fromHeader.Name = "from";
            this.statusHeader = new System.Windows.Forms.ColumnHeader();
            this.statusHeader.Name = "status";
            this.followUpHeader = new System.Windows.Forms.ColumnHeader();
            this.followUpHeader.Name = "followUp";
            this.SuspendLayout();
            // 
            // innerListView
            // 
            this.innerListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.dateTimeHeader,
            this.referenceHeader,
            this.attachmentHeader,
            this.subjectHeader,
            this.fromHeader,
            this.statusHeader,
            this.followUpHeader,
            this.categoryHeader});
            customItemSorter2.Column = 0;
            customItemSorter2.Order = System.Windows.Forms.SortOrder.Descending;
            this.innerListView.CustomListItemComparer = customItemSorter2;
            this.innerListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.innerListView.FullRowSelect = true;
            this.innerListView.GridLines = true;
            this.innerListView.HideSelection = false;
            this.innerListView.Location = new System.Drawing.Point(0, 0);
            this.innerListView.Name = "innerListView";
            this.innerListView.PaintSortedColumnBackground = false;
            this.innerListView.Size = new System.Drawing.Size(643, 337);
            this.innerListView.Sorting = System.Windows.Forms.SortOrder.Descending;
            this.innerListView.SortingEnabled = true;
            this.innerListView.SortOrder = System.Windows.Forms.SortOrder.Descending;
            this.innerListView.TabIndex = 1;
            this.innerListView.UseCompatibleStateImageBehavior = false;
            this.innerListView.View = System.Windows.Forms.View.Details;
            this.innerListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.OnCallLogChecked);
            this.innerListView.SelectedIndexChanged += new System.EventHandler(this.OnSelectedCallLogChanged);
            this.innerListView.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.OnAttemptCallLogCheck);
            this.innerListView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnPopup);
            this.innerListView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnCallLogMouseDown);
            // 
            // dateTimeHeader
            // 
            this.dateTimeHeader.Text = "Date/Time";
            this.dateTimeHeader.Width = 134;
            // 
            // referenceHeader
            // 
            this.referenceHeader.Text = "Reference";
            this.referenceHeader.Width = 74;
            // 
            // categoryHeader
            // 
            this.categoryHeader.Text = "Category";
            this.categoryHeader.Width = 74;
            // 
            // attachmentHeader
            // 
            this.attachmentHeader.Text = "Attachment";
            this.attachmentHeader.Width = 130;
            // 
            // subjectHeader
            // 
            this.subjectHeader.Text = "Subject";
            this.subjectHeader.Width = 250;
            // 
            // fromHeader
            // 
            this.fromHeader.Text = "From";
            // 
            // statusHeader
            // 
            this.statusHeader.Text = "Status";
            // 
            // followUpHeader
            // 
            this.followUpHeader.Text = "Follow Up";
            // 
            // dateTimeHeader
            // 
            this.dateTimeHeader.Width = 134;
            // 
            // CallLogListViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.innerListView);
            this.Name = "CallLogListViewControl";
            this.Size = new System.Drawing.Size(643, 337);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// The columns are added in the order Date/Time, Reference, Attachment, Subject, From,
        /// Status, Follow Up, Category. CallLogItem fills sub-items 0 to 7 by position, so changing
        /// this order or count must be matched there.
        /// </summary>
        private ColumnHeader dateTimeHeader;
        private ColumnHeader referenceHeader;
        private ColumnHeader categoryHeader;
        private ColumnHeader attachmentHeader;
        private ColumnHeader subjectHeader;
        private ColumnHeader fromHeader;
        private ColumnHeader statusHeader;
        private ColumnHeader followUpHeader;
    }
}
