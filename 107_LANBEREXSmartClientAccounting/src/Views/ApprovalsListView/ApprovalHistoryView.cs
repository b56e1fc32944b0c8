/*
 * Shows the approval history of one approval job. LoadJob reads the job, fetches all of its tasks
 * on a worker thread and resolves each task's assignee group into security entities. It then fills
 * the header labels, the rejection memo and the task grid. The header status comes from the task
 * with the highest ApprovalTaskID. The grid layout is saved as bytes by OnSaveSettings and
 * restored by LoadJob, so OnApplySettings must have set config before LoadJob runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes;
using Constants = LANBEREX.Accounting.Interface.Constants;
using Microsoft.Practices.CompositeUI;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Interface.Constants;
using Task = System.Threading.Tasks.Task;

namespace LANBEREX.SmartClient.Accounting.Views.ApprovalsListView
{
    public class ApprovalHistoryView : BaseView
    {
        private ApprovalHistoryViewConfig config;
        private System.ComponentModel.IContainer components;

        private DevExpress.XtraGrid.GridControl tasksGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView tasksGridView;
        private DevExpress.XtraEditors.GroupControl subjectGroupControl;
        private BindingSource tasksBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colDecisionDate;
        private DevExpress.XtraGrid.Columns.GridColumn colStatus;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit statusRepositoryItemLookUpEdit;
        private BindingSource statusBindingSource;

        public ApprovalHistoryView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Casts the raw short to ApprovalStatus and returns its display name; the header label
        /// uses this, while the grid shows status through its lookup editor.
        /// </summary>
        public string InvoiceApprovalStatusName(short status)
        {
            return ((ApprovalStatus)status).GetDisplayName();
        }

        private DevExpress.XtraGrid.Columns.GridColumn colTaskName;
        private DevExpress.XtraGrid.Columns.GridColumn colAssignedOn;
        private DevExpress.XtraEditors.LabelControl invoiceDescriptionControl;
        private DevExpress.XtraEditors.LabelControl invoiceStatusControl;

        /// <summary>
        /// Because this is async void, the caller can neither await it nor catch its errors. The
        /// job is fetched on the calling thread; when called from the UI thread, the code after the
        /// await runs back on it to set the controls.
        /// </summary>
        public async void LoadJob(long approvalJobId)
        {
            var job = AccountingService.GetApprovalJob(new ApprovalJobCriteria(approvalJobId)).ApprovalJob;

            var taskData = await Task.Run(() =>
            {
                // ShowAllTasks and ShowDecided, with int.MaxValue as the page size, ask for the
                // whole history in one call.
                var approvalTasks = AccountingService.FindApprovalTasks(new ApprovalTaskCriteria { ApprovalJobID = approvalJobId, ShowAllTasks = true, ShowDecided = true, }, new PageInfo(0, int.MaxValue));
                return PagedListBuilder.Build(approvalTasks, a =>
                {
                    var uiTask = new UIApprovalTask(TranslatorService.Translate<ApprovalTask>(a));

                    //If assignee is a group, the assignee will more than one. We need to list them all out.
                    if (a.AssigneeACL != null)
                    {
                        // One lookup per task with an ACL; deleted and inactive entities are
                        // requested too, so past assignees still appear.
                        var assigneeSecurityEntities = ProfileService.FindSecurityEntities(new SecurityEntityCriteria
                        {
                            SecurityGuids = a.AssigneeACL.ResourceACLEntries.Select(rae => rae.SecurityGuid).ToArray(),
                            ShowDeleted = true,
                            ShowInactive = true,
                        });
                        uiTask.Assignees = assigneeSecurityEntities.Select(se => new UISecurityEntity(TranslatorService.Translate<ISecurityEntity>(se))).ToArray();
                    }
                    else
                    {
                        uiTask.Assignees = null;
                    }

                    return uiTask;
                });
            });
            // The stream is looked up by the job id, so a job with no tasks yet still loads.
            var approvalStream = AccountingService.FindApprovalStream(approvalJobId);
            // Latest means highest ApprovalTaskID, not latest date: for IDs 4, 7 and 9, task 9
            // gives the status. With no tasks it is null and the label shows "-".
            var latestTask = taskData.OrderByDescending(x => x.ApprovalTaskID).FirstOrDefault();

            subjectGroupControl.Text = job.SubjectName + " Approval History";
            invoiceStatusControl.Text = job.SubjectName + " Approval Status: " + (latestTask != null ? InvoiceApprovalStatusName(latestTask.Status) : "-");
            invoiceDescriptionControl.Text = job.SubjectDescription;
            approvalStreamNameControl.Text = "Approval Stream: " + approvalStream.Name;
            // Hidden on every load so a memo from a previously loaded job does not stay visible.
            approvalStreamRejectionMemoEdit.Visible = false;
            if (latestTask != null && latestTask.Status == (short)ApprovalStatus.Rejected)
            {
                approvalStreamRejectionMemoEdit.Visible = true;
                // Same ordering as latestTask, so this is that task's memo.
                approvalStreamRejectionMemoEdit.Text = taskData.OrderByDescending(x => x.ApprovalTaskID).FirstOrDefault().Memo;
            }

            // The Status column maps each short Value to its DisplayName through
            // statusRepositoryItemLookUpEdit, which reads this list.
            this.statusBindingSource.DataSource = EnumUtils.ToBindingList<ApprovalStatus, ApprovalStatusInfo>();
            tasksBindingSource.DataSource = taskData;

            if (config.HistoryViewLayout != null)
            {
                try
                {
                    // A saved layout that cannot be restored is ignored, which leaves the designer
                    // layout in place.
                    tasksGridView.RestoreLayoutFromStream(new MemoryStream(config.HistoryViewLayout));
                }
                catch { }
            }
        }

        protected override void OnApplySettings()
        {
            // Falls back to a new config so LoadJob and OnSaveSettings can read config even when
            // none was saved.
            config = GetViewConfig<ApprovalHistoryViewConfig>();
            if (config == null)
            {
                config = new ApprovalHistoryViewConfig();
            }
        }

        protected override void OnSaveSettings()
        {
            using (var stream = new MemoryStream())
            {
                // Captures the grid's current layout into the config's byte array before the
                // config is saved.
                tasksGridView.SaveLayoutToStream(stream);
                config.HistoryViewLayout = stream.ToArray();
            }
            SaveViewConfig(config);
        }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }
        [ServiceDependency]
        public IProfileService ProfileService { get; set; }
        [ServiceDependency]
        public IEntityTranslatorService TranslatorService { get; set; }
        private DevExpress.XtraGrid.Columns.GridColumn colApproverOrAssigneeName;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid is set up as not editable and not groupable, sorted by AssignedOn ascending.
        /// The Approver, Assignee and Memo columns exist but start hidden, so only a restored
        /// layout shows them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tasksGridControl = new DevExpress.XtraGrid.GridControl();
            this.tasksBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tasksGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colDecisionDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.statusRepositoryItemLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.statusBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.colApproverOrAssigneeName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTaskName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAssignedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colApproverName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAssigneeName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMemo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.subjectGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.approvalStreamNameControl = new DevExpress.XtraEditors.LabelControl();
            this.approvalStreamRejectionMemoEdit = new DevExpress.XtraEditors.MemoEdit();
            this.invoiceDescriptionControl = new DevExpress.XtraEditors.LabelControl();
            this.invoiceStatusControl = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tasksGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tasksBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tasksGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusRepositoryItemLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.subjectGroupControl)).BeginInit();
            this.subjectGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.approvalStreamRejectionMemoEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // tasksGridControl
            // 
            this.tasksGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tasksGridControl.DataSource = this.tasksBindingSource;
            this.tasksGridControl.Location = new System.Drawing.Point(3, 143);
            this.tasksGridControl.MainView = this.tasksGridView;
            this.tasksGridControl.Name = "tasksGridControl";
            this.tasksGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.statusRepositoryItemLookUpEdit});
            this.tasksGridControl.Size = new System.Drawing.Size(677, 320);
            this.tasksGridControl.TabIndex = 0;
            this.tasksGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.tasksGridView});
            // 
            // tasksBindingSource
            // 
            this.tasksBindingSource.DataSource = typeof(UIApprovalTask);
            // 
            // tasksGridView
            // 
            this.tasksGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colDecisionDate,
            this.colStatus,
            this.colApproverOrAssigneeName,
            this.colTaskName,
            this.colAssignedOn,
            this.colApproverName,
            this.colAssigneeName,
            this.colMemo});
            this.tasksGridView.GridControl = this.tasksGridControl;
            this.tasksGridView.Name = "tasksGridView";
            this.tasksGridView.OptionsBehavior.Editable = false;
            this.tasksGridView.OptionsCustomization.AllowGroup = false;
            this.tasksGridView.OptionsView.ShowGroupPanel = false;
            this.tasksGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colAssignedOn, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // colDecisionDate
            // 
            this.colDecisionDate.FieldName = "DecisionDate";
            this.colDecisionDate.Name = "colDecisionDate";
            this.colDecisionDate.Visible = true;
            this.colDecisionDate.VisibleIndex = 0;
            // 
            // colStatus
            // 
            this.colStatus.ColumnEdit = this.statusRepositoryItemLookUpEdit;
            this.colStatus.FieldName = "Status";
            this.colStatus.Name = "colStatus";
            this.colStatus.Visible = true;
            this.colStatus.VisibleIndex = 1;
            // 
            // statusRepositoryItemLookUpEdit
            // 
            this.statusRepositoryItemLookUpEdit.AutoHeight = false;
            this.statusRepositoryItemLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.statusRepositoryItemLookUpEdit.DataSource = this.statusBindingSource;
            this.statusRepositoryItemLookUpEdit.DisplayMember = "DisplayName";
            this.statusRepositoryItemLookUpEdit.Name = "statusRepositoryItemLookUpEdit";
            this.statusRepositoryItemLookUpEdit.ValueMember = "Value";
            // 
            // statusBindingSource
            // 
            this.statusBindingSource.DataSource = typeof(ApprovalStatusInfo);
            // 
            // colApproverOrAssigneeName
            // 
            this.colApproverOrAssigneeName.Caption = "Approval/Assignee";
            this.colApproverOrAssigneeName.FieldName = "ApproverOrAssigneeName";
            this.colApproverOrAssigneeName.Name = "colApproverOrAssigneeName";
            this.colApproverOrAssigneeName.Visible = true;
            this.colApproverOrAssigneeName.VisibleIndex = 2;
            // 
            // colTaskName
            // 
            this.colTaskName.FieldName = "TaskName";
            this.colTaskName.Name = "colTaskName";
            this.colTaskName.OptionsColumn.ReadOnly = true;
            this.colTaskName.Visible = true;
            this.colTaskName.VisibleIndex = 3;
            // 
            // colAssignedOn
            // 
            this.colAssignedOn.FieldName = "AssignedOn";
            this.colAssignedOn.Name = "colAssignedOn";
            this.colAssignedOn.Visible = true;
            this.colAssignedOn.VisibleIndex = 4;
            // 
            // colApproverName
            // 
            this.colApproverName.Caption = "Approver";
            this.colApproverName.FieldName = "ApproverName";
            this.colApproverName.Name = "colApproverName";
            // 
            // colAssigneeName
            // 
            this.colAssigneeName.Caption = "Assignee";
            this.colAssigneeName.FieldName = "AssigneeName";
            this.colAssigneeName.Name = "colAssigneeName";
            // 
            // colMemo
            // 
            this.colMemo.FieldName = "Memo";
            this.colMemo.MinWidth = 25;
            this.colMemo.Name = "colMemo";
            this.colMemo.Width = 94;
            // 
            // subjectGroupControl
            // 
            this.subjectGroupControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.subjectGroupControl.Controls.Add(this.approvalStreamRejectionMemoEdit);
            this.subjectGroupControl.Controls.Add(this.invoiceDescriptionControl);
            this.subjectGroupControl.Controls.Add(this.invoiceStatusControl);
            this.subjectGroupControl.Controls.Add(this.approvalStreamNameControl);
            this.subjectGroupControl.Location = new System.Drawing.Point(3, 3);
            this.subjectGroupControl.Name = "subjectGroupControl";
            this.subjectGroupControl.Size = new System.Drawing.Size(677, 134);
            this.subjectGroupControl.TabIndex = 1;
            this.subjectGroupControl.Text = "Subject";
            // 
            // approvalStreamNameControl
            // 
            this.approvalStreamNameControl.Location = new System.Drawing.Point(21, 110);
            this.approvalStreamNameControl.Name = "approvalStreamNameControl";
            this.approvalStreamNameControl.Size = new System.Drawing.Size(4, 13);
            this.approvalStreamNameControl.TabIndex = 3;
            this.approvalStreamNameControl.Text = "-";
            // 
            // approvalStreamRejectionMemoEdit
            // 
            this.approvalStreamRejectionMemoEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.approvalStreamRejectionMemoEdit.Location = new System.Drawing.Point(339, 27);
            this.approvalStreamRejectionMemoEdit.Name = "approvalStreamRejectionMemoEdit";
            this.approvalStreamRejectionMemoEdit.Properties.ReadOnly = true;
            this.approvalStreamRejectionMemoEdit.Size = new System.Drawing.Size(333, 96);
            this.approvalStreamRejectionMemoEdit.TabIndex = 2;
            // 
            // invoiceDescriptionControl
            // 
            this.invoiceDescriptionControl.Location = new System.Drawing.Point(21, 75);
            this.invoiceDescriptionControl.Name = "invoiceDescriptionControl";
            this.invoiceDescriptionControl.Size = new System.Drawing.Size(4, 13);
            this.invoiceDescriptionControl.TabIndex = 1;
            this.invoiceDescriptionControl.Text = "-";
            // 
            // invoiceStatusControl
            // 
            this.invoiceStatusControl.Location = new System.Drawing.Point(21, 40);
            this.invoiceStatusControl.Name = "invoiceStatusControl";
            this.invoiceStatusControl.Size = new System.Drawing.Size(4, 13);
            this.invoiceStatusControl.TabIndex = 0;
            this.invoiceStatusControl.Text = "-";
            // 
            // ApprovalHistoryView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.subjectGroupControl);
            this.Controls.Add(this.tasksGridControl);
            this.Name = "ApprovalHistoryView";
            this.Size = new System.Drawing.Size(683, 466);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tasksGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tasksBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tasksGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusRepositoryItemLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.subjectGroupControl)).EndInit();
            this.subjectGroupControl.ResumeLayout(false);
            this.subjectGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.approvalStreamRejectionMemoEdit.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        private DevExpress.XtraGrid.Columns.GridColumn colApproverName;
        private DevExpress.XtraGrid.Columns.GridColumn colAssigneeName;
        private DevExpress.XtraGrid.Columns.GridColumn colMemo;
        private DevExpress.XtraEditors.LabelControl approvalStreamNameControl;
        private DevExpress.XtraEditors.MemoEdit approvalStreamRejectionMemoEdit;
    }
}
