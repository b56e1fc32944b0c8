/*
 * A WinForms user control that lists workflow instances in a five-column list view and keeps a
 * backing list of every instance it was given, including those it hides. Assigning Instances
 * rebuilds both the backing list and the rows through Add, which drops duplicate InstanceIds. Add
 * gives no row to closed instances or to case, client or document sources whose Show flag is off.
 * Each Show setter reassigns the current list to itself so the rows are rebuilt with the new
 * filters. Update and Remove keep the list and the rows in step by InstanceId. A right-click
 * builds a context menu from the WorkflowSession, which must be set before that happens.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.Notification;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Ui.Forms;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Workflow.MenuCommands;

namespace CMS.Ui.Workflow.Forms {
    /// <summary>
    /// A simple <tt>WorkflowInstanceControl</tt> to display a list of workflow instances.
    /// </summary>
    public class WorkflowInstanceControl : System.Windows.Forms.UserControl {
        private BaseListView instanceListView;
        private System.Windows.Forms.ColumnHeader workflowColumn;
        private System.Windows.Forms.ColumnHeader ownerHeader;
        private System.Windows.Forms.ColumnHeader statusHeader;
        private System.Windows.Forms.ColumnHeader nameHeader;
        private System.Windows.Forms.ColumnHeader dateHeader;

        /// <summary>
        /// Read only by the right-click menu handler, which calls GetInstance on it without a null
        /// check, so WorkflowSession must be assigned before the user right-clicks a selected row.
        /// </summary>
        private WorkflowFeatureSession workflow = null;

        private bool showDocuments = false;
        private bool showClients = false;
        private bool showCases = false;
        private bool showClosed = false;

        public delegate void WorkflowInstanceEvent(object sender, WorkflowInstanceInfo wiInfo);
        [field: NonSerialized]
        public event WorkflowInstanceEvent SelectedInstanceChanged;
        [field: NonSerialized]
        public event System.EventHandler RefreshInvoked;

        public WorkflowFeatureSession WorkflowSession {
            set { workflow = value; }
        }

        public bool ShowDocuments {
            get { return showDocuments; }
            set {
                // Reassigning Instances to its own list works because that setter allocates a
                // fresh list before it iterates the value passed in. If Instances was never
                // assigned, the setter gets null and nothing is rebuilt.
                showDocuments = value;
                Instances = instances;
            }
        }

        public bool ShowClients {
            get { return showClients; }
            set {
                showClients = value;
                Instances = instances;
            }
        }

        public bool ShowCases {
            get { return showCases; }
            set {
                showCases = value;
                Instances = instances;
            }
        }

        public bool ShowClosed {
            get { return showClosed; }
            set {
                showClosed = value;
                Instances = instances;
            }
        }

        /// <summary>
        /// Holds every instance passed to Add, including those filtered out of the view. That lets
        /// a Show flag bring rows back later. It is null until Instances is first assigned, and
        /// Add, Update and Remove iterate it, so they need that assignment first.
        /// </summary>
        private List<WorkflowInstanceInfo> instances = null;
        public List<WorkflowInstanceInfo> Instances {
            get { return instances; }
            set {
                // A null value leaves the previous list and rows untouched rather than clearing
                // them.
                if(value == null)
                    return;

                try {
                    instances = new List<WorkflowInstanceInfo>();

                    instanceListView.BeginUpdate();
                    instanceListView.Items.Clear();
                    foreach(WorkflowInstanceInfo instance in value)
                        Add(instance);
                }
                finally {
                    // EndUpdate sits in finally so painting resumes even if Add throws partway
                    // through the rebuild.
                    instanceListView.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Selecting a row raises SelectedIndexChanged and then SelectedInstanceChanged. If a
        /// handler sets SelectedInstance again, this flag makes that inner call return at once
        /// instead of recursing.
        /// </summary>
        private bool selecting = false;
        public WorkflowInstanceInfo SelectedInstance {
            get {
                if(instanceListView.SelectedItems.Count == 0)
                    return null;
                else
                    return instanceListView.SelectedItems[0].Tag as WorkflowInstanceInfo;
            }
            set {
                if(selecting)
                    return;

                selecting = true;
                // Going through Update also stores the given data and refreshes the row. If that
                // instance has no row or is now filtered out, Update returns null and nothing gets
                // selected.
                System.Windows.Forms.ListViewItem loviSelected = this.Update(value);
                if(loviSelected != null)
                    loviSelected.Selected = true;
                selecting = false;
            }
        }

        #region Properties

        public BaseListView InnerListView {
            get { return instanceListView; }
        }

        #endregion

        public WorkflowInstanceControl() {
            InitializeComponent();
            CustomInitializeComponent();
        }

        private void CustomInitializeComponent() {
            instanceListView.AllowColumnReorder = true;
            instanceListView.UseColumnMenuCommands = true;

            instanceListView.SmallImageList = CMSImageList.Instance.Icons;

            instanceListView.SelectedIndexChanged += OnSelectedInstanceChanged;
            instanceListView.MouseUp += OnSelectedInstancePopup;
        }

        /// <summary>
        /// Matches on InstanceId rather than reference, so a fresh copy of the same instance
        /// removes the stored one. Only the first match is removed from the list and from the rows,
        /// and an unknown id changes neither.
        /// </summary>
        public void Remove(WorkflowInstanceInfo wiInfo) {
            WorkflowInstanceInfo removeWI = null;
            foreach(WorkflowInstanceInfo iterWI in instances) {
                if(iterWI.InstanceId != wiInfo.InstanceId)
                    continue;

                removeWI = iterWI;
                break;
            }
            if(removeWI != null)
                instances.Remove(removeWI);

            System.Windows.Forms.ListViewItem removeLVI = null;
            foreach(System.Windows.Forms.ListViewItem iterLVI in instanceListView.Items) {
                WorkflowInstanceInfo instance = iterLVI.Tag as WorkflowInstanceInfo;
                // Rows whose Tag is not a WorkflowInstanceInfo are skipped rather than compared.
                if(instance == null)
                    continue;

                if(instance.InstanceId != wiInfo.InstanceId) 
                    continue;

                removeLVI = iterLVI;
                break;
            }
            if(removeLVI != null)
                instanceListView.Items.Remove(removeLVI);
        }

        /// <summary>
        /// Returns without any change if an instance with the same InstanceId is already stored, so
        /// duplicates never reach the list or the view.
        /// </summary>
        public void Add(WorkflowInstanceInfo wiInfo) {
            foreach(WorkflowInstanceInfo iterWI in instances) {
                if(iterWI.InstanceId != wiInfo.InstanceId)
                    continue;
                else
                    return;
            }
            // Stored before the filters run. For example, a closed case instance added while
            // ShowClosed is false gets no row. Setting ShowClosed to true later rebuilds the view
            // and shows it, provided ShowCases is also true.
            instances.Add(wiInfo);

            if(!ShowClosed && wiInfo.State == WorkflowInstanceState.Closed)
                return;

            // Source objects that are neither cases, clients nor documents pass all three checks
            // and always get a row.
            if(wiInfo.SourceObject is ICaseInfo && !ShowCases)
                return;
            if(wiInfo.SourceObject is IClientInfo && !ShowClients)
                return;
            if(wiInfo.SourceObject is IDocumentInfo && !ShowDocuments)
                return;

            // Cell order must match the column order set in InitializeComponent: Name, Workflow
            // Template, User, Status, Date. The date is converted to local time before formatting.
            System.Windows.Forms.ListViewItem addLuvi = new System.Windows.Forms.ListViewItem(new string[] { wiInfo.SourceObject.Name, wiInfo.Name, wiInfo.InstanceOwner.FriendlyName, wiInfo.State.ToString(), DateTimeUtil.ToString(DateTimeUtil.ToLocalDt(wiInfo.Date), false) });
            addLuvi.ImageIndex = GetImageIndex(wiInfo.SourceObject);

            addLuvi.Tag = wiInfo;
            instanceListView.Items.Add(addLuvi);
        }

        /// <summary>
        /// Replaces the stored entry with the same InstanceId but never adds an unknown one. It
        /// rewrites the existing row's cells and never creates a row, so an instance that was
        /// hidden and now passes the filters stays hidden until the next rebuild. It returns the
        /// row only if it is still visible.
        /// </summary>
        public System.Windows.Forms.ListViewItem Update(WorkflowInstanceInfo wiInfo) {
            if(wiInfo == null)
                return null;

            for(int i = 0; i < instances.Count; i++) {
                if(instances[i].InstanceId != wiInfo.InstanceId)
                    continue;

                instances[i] = wiInfo;
                break;
            }

            System.Windows.Forms.ListViewItem updateLuvi = null;
            foreach(System.Windows.Forms.ListViewItem iterLuvi in
                    instanceListView.Items) {
                WorkflowInstanceInfo instance = iterLuvi.Tag as WorkflowInstanceInfo;
                if(instance == null)
                    continue;

                if(instance.InstanceId != wiInfo.InstanceId) 
                    continue;

                iterLuvi.SubItems[0].Text = wiInfo.SourceObject.Name;
                iterLuvi.SubItems[1].Text = wiInfo.Name;
                iterLuvi.SubItems[2].Text = wiInfo.InstanceOwner.FriendlyName;
                iterLuvi.SubItems[3].Text = wiInfo.State.ToString();
                iterLuvi.SubItems[4].Text = DateTimeUtil.ToString(DateTimeUtil.ToLocalDt(wiInfo.Date), false);
                iterLuvi.Tag = wiInfo;

                updateLuvi = iterLuvi;
                break;
            }
            // The closed check is separate from the source-type chain. Each later check also
            // requires a row, so once one removes it, the others do nothing.
            if(updateLuvi != null && !ShowClosed && wiInfo.State == WorkflowInstanceState.Closed) {
                instanceListView.Items.Remove(updateLuvi);
                updateLuvi = null;
            }
            if(updateLuvi != null && wiInfo.SourceObject is ICaseInfo && !ShowCases) {
                instanceListView.Items.Remove(updateLuvi);
                updateLuvi = null;
            }
            else if(updateLuvi != null && wiInfo.SourceObject is IClientInfo && !ShowClients) {
                instanceListView.Items.Remove(updateLuvi);
                updateLuvi = null;
            }
            else if(updateLuvi != null && wiInfo.SourceObject is IDocumentInfo && !ShowDocuments) {
                instanceListView.Items.Remove(updateLuvi);
                updateLuvi = null;
            }
            return updateLuvi;
        }

        /// <summary>
        /// Public so menu commands or callers can ask listeners to reload. With no subscribers it
        /// does nothing.
        /// </summary>
        public void OnRefreshInvoked() {
            if(RefreshInvoked != null)
                RefreshInvoked(this, new System.EventArgs());
        }

        private void OnSelectedInstancePopup(object sender,
                System.Windows.Forms.MouseEventArgs e) {
            // Only right-clicks with a row selected open the menu; left or middle clicks are
            // ignored.
            if(e.Button != System.Windows.Forms.MouseButtons.Right)
                return;
            
            if(instanceListView.SelectedItems.Count == 0)
                return;

            instanceListView.MenuCommandsDisplayed = true;

            List<CMSMenuCommand> menuCommands = new List<CMSMenuCommand>();
            WorkflowInstanceInfo wiInfo = instanceListView.SelectedItems[0].Tag as WorkflowInstanceInfo;

            // Fetches the instance from the session again so the menu reflects its current state
            // rather than the row's stored copy. If the session no longer returns it, no menu is
            // shown.
            wiInfo = workflow.GetInstance(wiInfo.InstanceId);
            if(wiInfo == null)
                return;

            // Team and terminate commands are offered only while the instance is not closed.
            // History, print preview and refresh are always offered.
            if(wiInfo.State != WorkflowInstanceState.Closed) {
                menuCommands.Add(new WorkflowInstanceTeamMenuCommand(wiInfo));
                menuCommands.Add(new TerminateWorkflowInstanceMenuCommand(wiInfo));
                menuCommands.Add(new SeparatorMenuCommand());
            }
            menuCommands.Add(new WorkflowInstanceHistoryMenuCommand(wiInfo));
            // Print preview gets the whole backing list, including instances the current filters
            // hide.
            menuCommands.Add(new WorkflowInstancePrintPreviewMenuCommand(this.Name, instances));
            menuCommands.Add(new SeparatorMenuCommand());
            menuCommands.Add(new WorkflowRefreshMenuCommand(null));

            PopupMenu popup = new PopupMenu();
            popup.MenuCommands.AddRange(menuCommands);
            popup.TrackPopup(instanceListView, instanceListView.PointToScreen(new System.Drawing.Point(e.X, e.Y)));
        }
        private void OnSelectedInstanceChanged(object sender, System.EventArgs e) {
            // Fires only when exactly one row is selected. Clearing the selection raises nothing,
            // so subscribers are not told when no instance is selected.
            if(instanceListView.SelectedItems.Count != 1)
                return;

            if(SelectedInstanceChanged != null)
                SelectedInstanceChanged(this,
                        instanceListView.SelectedItems[0].Tag as WorkflowInstanceInfo);
        }

        /// <summary>
        /// Checks run in order, so an object that is both a document and a case maps to DOCUMENT.
        /// Any other type also falls back to DOCUMENT.
        /// </summary>
        public NotificationClass GetNotificationClass(IInfo info) {
            if(info is IDocumentInfo)
                return NotificationClass.DOCUMENT;
            else if(info is ICaseInfo)
                return NotificationClass.CASE;
            else if(info is IClientInfo)
                return NotificationClass.CLIENT;
            return NotificationClass.DOCUMENT;
        }

        /// <summary>
        /// Tests concrete descriptor classes rather than interfaces. Any other descriptor gets the
        /// ImportPrecedent icon, and documents take their icon from the document image helper.
        /// </summary>
        private int GetImageIndex(IDDInfoDescriptor info) {
            if(info is ClientInfoDescriptor)
                return CMSImageList.Instance.Client;
            else if(info is CaseInfoDescriptor)
                return CMSImageList.Instance.Case;
            else if(info is DocumentInfoDescriptor)
                return Doc.Images.DocumentImageUtil.GetImageIndex(info as IDocumentInfoDescriptor);
            else
                return CMSImageList.Instance.ImportPrecedent;
        }

        protected override void Dispose(bool disposing) {
            // The list view is a child control, so base.Dispose disposes it. This step only
            // disposes the designer's components container, when it exists.
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.instanceListView = new CMS.Ui.Forms.BaseListView();
            this.nameHeader = new System.Windows.Forms.ColumnHeader();
            this.workflowColumn = new System.Windows.Forms.ColumnHeader();
            this.ownerHeader = new System.Windows.Forms.ColumnHeader();
            this.statusHeader = new System.Windows.Forms.ColumnHeader();
            this.dateHeader = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // instanceListView
            // 
            this.instanceListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameHeader,
            this.workflowColumn,
            this.ownerHeader,
            this.statusHeader,
            this.dateHeader});
            this.instanceListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.instanceListView.FullRowSelect = true;
            this.instanceListView.GridLines = true;
            this.instanceListView.HideSelection = false;
            this.instanceListView.Location = new System.Drawing.Point(0, 0);
            this.instanceListView.Name = "instanceListView";
            this.instanceListView.Size = new System.Drawing.Size(726, 209);
            this.instanceListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.instanceListView.TabIndex = 6;
            this.instanceListView.UseCompatibleStateImageBehavior = false;
            this.instanceListView.View = System.Windows.Forms.View.Details;
            this.instanceListView.MultiSelect = false;
            // 
            // nameHeader
            // 
            this.nameHeader.Text = "Name";
            this.nameHeader.Name = "Name";
            this.nameHeader.Width = 244;
            // 
            // workflowColumn
            // 
            this.workflowColumn.Text = "Workflow Template";
            this.workflowColumn.Name = "WorkflowTemplate";
            this.workflowColumn.Width = 189;
            // 
            // ownerHeader
            // 
            this.ownerHeader.Text = "User";
            this.ownerHeader.Name = "Owner";
            this.ownerHeader.Width = 103;
            // 
            // statusHeader
            // 
            this.statusHeader.Text = "Status";
            this.statusHeader.Name = "Status";
            this.statusHeader.Width = 81;
            // 
            // dateHeader
            // 
            this.dateHeader.Text = "Date";
            this.dateHeader.Name = "Date";
            this.dateHeader.Width = 105;
            // 
            // WorkflowInstanceControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.instanceListView);
            this.Name = "WorkflowInstanceControl";
            this.Size = new System.Drawing.Size(726, 209);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
