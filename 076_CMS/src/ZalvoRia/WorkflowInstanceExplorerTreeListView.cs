/*
 * Shows activity requests that have reminders as a two-level tree in a DevExpress TreeList bound
 * to a private list of ActivityItem rows. Each workflow instance gets one row, with its requests
 * beneath it. AddRequest fetches the request's reminder and workflow instance, and adds a workflow
 * row if that instance is not yet listed. It then adds the request row and refreshes the tree. A
 * request row's ParentID equals its workflow row's ID, which is the instance's XomlId. The
 * CustomNodeCellEdit handler chooses the Handled editor per cell, giving a check box only to
 * request rows.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using CMS.Ui.Util;
using CMS.Business.Reminder;
using CMS.Ui.Forms;

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using CMS.Business.DataDriven;
using CMS.Business.Workflow;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors.Repository;
using CMS.Business.Workflow.Requests;
using CMS.Business.Util;

namespace ZalvoRia
{
    public class WorkflowInstanceExplorerTreeListView : UserControl
    {
        #region Designer Variables

        private DevExpress.XtraTreeList.TreeList treeList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn nameColumn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn handleColumn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn dateTimeColumn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn referenceColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit;
        private RepositoryItemNoControl repositoryItemNoControl;
        private DevExpress.XtraTreeList.Columns.TreeListColumn attachmentColumn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn subjectColumn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn toColumn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn fromColumn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn idColumn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn parentIdColumn;

        #endregion

        private List<ActivityItem> dataSource = null;
        /// <summary>
        /// Empty editor assigned to the Handled cells of workflow rows, so those cells show no
        /// check box.
        /// </summary>
        private class RepositoryItemNoControl : RepositoryItem
        {
            public RepositoryItemNoControl()
            {
            }
        }
        #region Activty Tree Item Class

        /// <summary>
        /// One tree row: a workflow row holds only the instance, while a request row holds the
        /// instance, reminder and request. The columns read its properties by name through their
        /// FieldName values.
        /// </summary>
        private class ActivityItem
        {
            private WorkflowInstanceInfo wiInfo = null;
            private IActivityRequestInfo requestInfo = null;
            private ReminderInfo reminderInfo = null;

            public WorkflowInstanceInfo WorkflowInstance
            {
                get { return wiInfo; }
            }

            public IActivityRequestInfo Request
            {
                get { return requestInfo; }
            }

            public ReminderInfo Reminder
            {
                get { return reminderInfo; }
            }

            public int ID
            {
                get
                {
                    // A request row uses the request's ID; a workflow row has no request and uses
                    // the instance's XomlId, the same number its request rows give as ParentID.
                    return requestInfo != null && wiInfo != null ? requestInfo.ID : wiInfo.XomlId;
                }
            }

            public int ParentID
            {
                get
                {
                    // Gives 0 on workflow rows; request rows point at their workflow's XomlId,
                    // which is that workflow row's ID.
                    return wiInfo != null && requestInfo != null ? wiInfo.XomlId : 0;
                }
            }
            /// <summary>
            /// workflow-based
            /// </summary>
            /// <param name="wiInfo"></param>
            public ActivityItem(WorkflowInstanceInfo wiInfo)
            {
                this.wiInfo = wiInfo;
            }

            public ActivityItem(WorkflowInstanceInfo wiInfo, ReminderInfo reminderInfo, IActivityRequestInfo requestInfo)
            {
                this.wiInfo = wiInfo;
                this.reminderInfo = reminderInfo;
                this.requestInfo = requestInfo;
            }

            /// <summary>
            /// Get the activity or workflow name
            /// </summary>
            public string Name
            {
                get
                {
                    return requestInfo != null ? requestInfo.Name : wiInfo.Name;
                }
            }
            
            public bool Handled
            {
                get
                {
                    // False on workflow rows, which carry no reminder.
                    return reminderInfo != null ? (reminderInfo.Status == ReminderStatus.Handled) : false;
                }
                set
                {
                    // Writes straight onto the ReminderInfo object. Only request rows show a check
                    // box, and they always carry a reminder, because AddRequest skips requests
                    // without one.
                    reminderInfo.Status = (value == true) ? ReminderStatus.Handled : ReminderStatus.Unhandled;
                }
            }
            public string Subject
            {
                get
                {
                    return requestInfo != null ? requestInfo.Name : string.Empty;
                }
            }
            public string DueDateTime
            {
                get
                {
                    // The reminder time is converted to local time and formatted with the
                    // DdMmmYyyy_HhMm custom pattern; workflow rows show nothing.
                    return reminderInfo != null ? reminderInfo.When.ToLocalDt().ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.DdMmmYyyy_HhMm)) : string.Empty;
                }
            }
            public string Reference
            {
                get
                {
                    if (reminderInfo == null)
                    {
                        return string.Empty;
                    }

                    // The client descriptor is tested first, so info that implements both
                    // interfaces shows the client reference; any other kind of info gives an empty
                    // string.
                    if (reminderInfo.Info is IClientInfoDescriptor)
                    {
                        IClientInfoDescriptor cInfo = reminderInfo.Info as IClientInfoDescriptor;

                        if (cInfo != null)
                        {
                            return cInfo.Reference;
                        }
                    }
                    else if (reminderInfo.Info is ICaseInfoDescriptor)
                    {
                        ICaseInfoDescriptor cInfo = reminderInfo.Info as ICaseInfoDescriptor;
                        if (cInfo != null)
                        {
                            return cInfo.Reference;
                        }
                    }
                    return string.Empty;
                }
            }
            public string Attachment
            {
                get
                {
                    // Name of the request's SourceObject; empty on workflow rows.
                    return requestInfo != null ? requestInfo.SourceObject.Name : string.Empty;
                }
            }
            public string To
            {
                get
                {
                    if (reminderInfo == null)
                    {
                        return string.Empty;
                    }
                    return reminderInfo.ToUser.FriendlyName;
                }
            }
            public string From
            {
                get
                {
                    if (reminderInfo == null)
                    {
                        return string.Empty;
                    }

                    return reminderInfo.FromUser.FriendlyName;
                }
            }
        }

        #endregion
 
        #region constructor and init controls

        public WorkflowInstanceExplorerTreeListView()
        {
            InitializeComponent();
            // Binds the tree to a new, empty list. Later additions go into that same list and
            // appear only after RefreshDataSource, since List<T> raises no change notifications.
            CustomInitializeComponent();
        }

        /// <summary>
        /// put any additional component initialization in here - like delegates etc.
        /// </summary>
        private void CustomInitializeComponent()
        {
            dataSource = new List<ActivityItem>();
            this.treeList.DataSource = dataSource;
        }

        /// <summary>
        /// Add request to list
        /// </summary>
        /// <param name="requestInfo"></param>
        public void AddRequest(IActivityRequestInfo requestInfo)
        {

            // A request without a reminder is not shown at all.
            ReminderInfo status = BusinessAdapter.Instance.Reminder.GetReminder(requestInfo);

            if (status == null)
            { 
            }
            else
            {
                // Also adds the parent workflow row when it is missing, so that row is in the list
                // before the request row that points to it.
                WorkflowInstanceInfo wiInfo = GetWorkflowInstanceInfo(requestInfo);
                if (wiInfo == null)
                {
                    // If the workflow instance cannot be found, the request is dropped.
                    return;
                }
                ActivityItem item = new ActivityItem(wiInfo, status, requestInfo);
                this.dataSource.Add(item);
                this.treeList.RefreshDataSource();
            }
        }

        /// <summary>
        /// add request list to list
        /// </summary>
        /// <param name="requests"></param>
        public void AddRequests(List<IActivityRequestInfo> requests)
        {
            // Each AddRequest refreshes the tree, so a list of n requests causes n refreshes.
            foreach (IActivityRequestInfo request in requests)
            {
                AddRequest(request);
            }
        }

        /// <summary>
        /// tells it how to show he Handled control - if there is a reminder for it, there is a checkbox else, nothing
        /// - we assume a 1:1 mapping between request, reminder and wfinstance
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeList1_GetCustomNodeCellEdit(object sender, DevExpress.XtraTreeList.GetCustomNodeCellEditEventArgs e)
        {
            if (e.Column.FieldName == "Handled")
            {
                // Column 0 is the hidden idColumn, so this reads the row's ID.
                int id = (int)e.Node.GetValue(0);
                ActivityItem item = this.GetActivityItem(id);
                // Starts from the empty editor and switches to the check box only when the row
                // carries a request.
                e.RepositoryItem = repositoryItemNoControl;
                if (item != null && item.Request != null)
                {
                    e.RepositoryItem = repositoryItemCheckEdit;
                }
            }
        }

        /// <summary>
        /// Get an activity item by id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private ActivityItem GetActivityItem(int id)
        {
            // Linear scan that returns the first row whose ID equals id, or null when none does.
            foreach (ActivityItem item in this.dataSource)
            {
                if (item.ID == id)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Get workflowInstanceInfo
        /// </summary>
        /// <param name="requestInfo"></param>
        /// <returns></returns>
        private WorkflowInstanceInfo GetWorkflowInstanceInfo(IActivityRequestInfo requestInfo)
        {
            // Returns null when no instance exists for the request's WorkflowInstanceId.
            WorkflowInstanceInfo wiInfo = BusinessAdapter.Instance.Workflow.GetWorkflowInstance(requestInfo.WorkflowInstanceId);
            if (wiInfo == null)
            {
                return null;
            }
            foreach (ActivityItem item in this.dataSource)
            {
                // Reuses the instance of a listed row with the same XomlId, so all requests of one
                // workflow share one parent row.
                if (item.WorkflowInstance.XomlId == wiInfo.XomlId)
                {
                    return item.WorkflowInstance;
                }
            }
            ActivityItem wfItem = new ActivityItem(wiInfo);
            // Added without a refresh; AddRequest refreshes after it adds the request row.
            this.dataSource.Add(wfItem);
            return wiInfo;
        }
        #endregion

        #region Designer generated code

        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// idColumn and parentIdColumn are added first and never made visible, so column index 0 is
        /// the ID. handleColumn is the only visible column that keeps editing enabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.treeList = new DevExpress.XtraTreeList.TreeList();
            this.idColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.parentIdColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.nameColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.handleColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.subjectColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.dateTimeColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.referenceColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.attachmentColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.toColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.fromColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repositoryItemNoControl = new RepositoryItemNoControl();
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemNoControl)).BeginInit();
            this.SuspendLayout();
            // 
            // treeList
            // 
            this.treeList.Appearance.HeaderPanel.Options.UseFont = true;
            this.treeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.idColumn,
            this.parentIdColumn,
            this.nameColumn,
            this.handleColumn,
            this.subjectColumn,
            this.dateTimeColumn,
            this.referenceColumn,
            this.attachmentColumn,
            this.toColumn,
            this.fromColumn});
            this.treeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeList.Location = new System.Drawing.Point(0, 0);
            this.treeList.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
            this.treeList.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
            this.treeList.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
            this.treeList.Name = "treeList";
            this.treeList.OptionsBehavior.AutoChangeParent = false;
            this.treeList.OptionsBehavior.AutoNodeHeight = false;
            this.treeList.OptionsBehavior.AutoSelectAllInEditor = false;
            this.treeList.OptionsBehavior.CloseEditorOnLostFocus = false;
            this.treeList.OptionsBehavior.KeepSelectedOnClick = false;
            this.treeList.OptionsBehavior.ResizeNodes = false;
            this.treeList.OptionsBehavior.SmartMouseHover = false;
            this.treeList.OptionsMenu.EnableFooterMenu = false;
            this.treeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeList.OptionsView.AutoCalcPreviewLineCount = true;
            this.treeList.OptionsView.ShowFocusedFrame = false;
            this.treeList.OptionsView.ShowIndentAsRowStyle = true;
            this.treeList.OptionsView.ShowIndicator = false;
            this.treeList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit,
            this.repositoryItemNoControl});
            this.treeList.Size = new System.Drawing.Size(658, 260);
            this.treeList.TabIndex = 1;
            this.treeList.CustomNodeCellEdit += new DevExpress.XtraTreeList.GetCustomNodeCellEditEventHandler(this.treeList1_GetCustomNodeCellEdit);
            // 
            // idColumn
            // 
            this.idColumn.Caption = "ID";
            this.idColumn.FieldName = "ID";
            this.idColumn.Name = "idColumn";
            this.idColumn.Width = 20;
            // 
            // parentIdColumn
            // 
            this.parentIdColumn.Caption = "ParentID";
            this.parentIdColumn.FieldName = "ParentID";
            this.parentIdColumn.Name = "parentIdColumn";
            this.parentIdColumn.Width = 20;
            // 
            // nameColumn
            // 
            this.nameColumn.AppearanceCell.Options.UseFont = true;
            this.nameColumn.Caption = "Name";
            this.nameColumn.FieldName = "Name";
            this.nameColumn.Name = "nameColumn";
            this.nameColumn.OptionsColumn.AllowEdit = false;
            this.nameColumn.OptionsColumn.AllowFocus = false;
            this.nameColumn.OptionsColumn.AllowMove = false;
            this.nameColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.nameColumn.Visible = true;
            this.nameColumn.VisibleIndex = 0;
            this.nameColumn.Width = 108;
            // 
            // handleColumn
            // 
            this.handleColumn.Caption = "Handled";
            this.handleColumn.FieldName = "Handled";
            this.handleColumn.Name = "handleColumn";
            this.handleColumn.OptionsColumn.AllowMove = false;
            this.handleColumn.OptionsColumn.AllowSort = false;
            this.handleColumn.OptionsColumn.FixedWidth = true;
            this.handleColumn.Visible = true;
            this.handleColumn.VisibleIndex = 1;
            this.handleColumn.Width = 49;
            // 
            // subjectColumn
            // 
            this.subjectColumn.Caption = "Subject";
            this.subjectColumn.FieldName = "Subject";
            this.subjectColumn.Name = "subjectColumn";
            this.subjectColumn.OptionsColumn.AllowEdit = false;
            this.subjectColumn.OptionsColumn.AllowFocus = false;
            this.subjectColumn.OptionsColumn.AllowMove = false;
            this.subjectColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.subjectColumn.Visible = true;
            this.subjectColumn.VisibleIndex = 2;
            this.subjectColumn.Width = 166;
            // 
            // dateTimeColumn
            // 
            this.dateTimeColumn.Caption = "Date/Time";
            this.dateTimeColumn.FieldName = "DueDateTime";
            this.dateTimeColumn.Name = "dateTimeColumn";
            this.dateTimeColumn.OptionsColumn.AllowEdit = false;
            this.dateTimeColumn.OptionsColumn.AllowFocus = false;
            this.dateTimeColumn.OptionsColumn.AllowMove = false;
            this.dateTimeColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.dateTimeColumn.OptionsColumn.FixedWidth = true;
            this.dateTimeColumn.Visible = true;
            this.dateTimeColumn.VisibleIndex = 3;
            this.dateTimeColumn.Width = 94;
            // 
            // referenceColumn
            // 
            this.referenceColumn.Caption = "Reference";
            this.referenceColumn.FieldName = "Reference";
            this.referenceColumn.Name = "referenceColumn";
            this.referenceColumn.OptionsColumn.AllowEdit = false;
            this.referenceColumn.OptionsColumn.AllowFocus = false;
            this.referenceColumn.OptionsColumn.AllowMove = false;
            this.referenceColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.referenceColumn.Visible = true;
            this.referenceColumn.VisibleIndex = 4;
            this.referenceColumn.Width = 70;
            // 
            // attachmentColumn
            // 
            this.attachmentColumn.Caption = "Attachment";
            this.attachmentColumn.FieldName = "Attachment";
            this.attachmentColumn.Name = "attachmentColumn";
            this.attachmentColumn.OptionsColumn.AllowEdit = false;
            this.attachmentColumn.OptionsColumn.AllowFocus = false;
            this.attachmentColumn.OptionsColumn.AllowMove = false;
            this.attachmentColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.attachmentColumn.Visible = true;
            this.attachmentColumn.VisibleIndex = 5;
            this.attachmentColumn.Width = 88;
            // 
            // toColumn
            // 
            this.toColumn.Caption = "To";
            this.toColumn.FieldName = "To";
            this.toColumn.Name = "toColumn";
            this.toColumn.OptionsColumn.AllowEdit = false;
            this.toColumn.OptionsColumn.AllowFocus = false;
            this.toColumn.OptionsColumn.AllowMove = false;
            this.toColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.toColumn.Visible = true;
            this.toColumn.VisibleIndex = 6;
            this.toColumn.Width = 42;
            // 
            // fromColumn
            // 
            this.fromColumn.Caption = "From";
            this.fromColumn.FieldName = "From";
            this.fromColumn.Name = "fromColumn";
            this.fromColumn.OptionsColumn.AllowEdit = false;
            this.fromColumn.OptionsColumn.AllowFocus = false;
            this.fromColumn.OptionsColumn.AllowMove = false;
            this.fromColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.fromColumn.Visible = true;
            this.fromColumn.VisibleIndex = 7;
            this.fromColumn.Width = 39;
            // 
            // repositoryItemCheckEdit
            // 
            this.repositoryItemCheckEdit.Name = "repositoryItemCheckEdit";
            // 
            // repositoryItemNoControl
            // 
            this.repositoryItemNoControl.Name = "repositoryItemNoControl";
            // 
            // WorkflowInstanceExplorerTreeListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeList);
            this.Name = "WorkflowInstanceExplorerTreeListView";
            this.Size = new System.Drawing.Size(658, 260);
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemNoControl)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
